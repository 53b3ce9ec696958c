/*
 * Serializes CookMenu purely through the NPCMenu base. Under either value of
 * ParisObject.SerializingInstances it adds no bytes, so its records read and write exactly as the
 * base's do. GetDendencies appends the serializer name and source path.
 */
using System.Collections.Generic;
using System.IO;
using Paris;
using Paris.Engine;

namespace ParisSerializer
{
	public class CookMenuReadWriter : NPCMenuReadWriter
	{
		public override string LinkedClass()
		{
			return "Paris.Game.HUD.SubMenu.CookMenu";
		}

		public override void Read(BinaryReader reader, ref object obj)
		{
			// A null input produces a fresh CookMenu, which base.Read then fills.
			if (obj == null)
				obj = new Paris.Game.HUD.SubMenu.CookMenu();

			base.Read(reader, ref obj);

			Paris.Game.HUD.SubMenu.CookMenu c = ((Paris.Game.HUD.SubMenu.CookMenu)obj);

			if (ParisObject.SerializingInstances)
			{
			}
			else
			{

			}
			
		}
		public override void Write(BinaryWriter writer, object obj)
		{
			base.Write(writer, obj);

			Paris.Game.HUD.SubMenu.CookMenu c = ((Paris.Game.HUD.SubMenu.CookMenu)obj);

			if (ParisObject.SerializingInstances)
			{
			}
			else
			{
			}
		}

		public override List<string> GetDendencies(object obj)
		{
			Paris.Game.HUD.SubMenu.CookMenu c = ((Paris.Game.HUD.SubMenu.CookMenu)obj);
			// The base list is extended in place and returned.
			List<string> deps = base.GetDendencies(obj);

			deps.Add("ParisSerializer.CookMenuReadWriter");
			deps.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\HUD\\SubMenu\\CookMenuSerializer.cs");
			return deps;
		}

	}
}
