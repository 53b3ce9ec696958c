/*
 * Registers the serializer for BluebellMenu under its full type name. It reads and writes nothing
 * beyond the NPCMenu base, so a BluebellMenu record has the same layout as its base record. Each
 * dependency list is the base list with two entries appended.
 */
using System.Collections.Generic;
using System.IO;
using Paris;
using Paris.Engine;

namespace ParisSerializer
{
	public class BluebellMenuReadWriter : NPCMenuReadWriter
	{
		public override string LinkedClass()
		{
			return "Paris.Game.HUD.SubMenu.BluebellMenu";
		}

		public override void Read(BinaryReader reader, ref object obj)
		{
			// The object is created before base.Read, so the base fills a BluebellMenu and does
			// not build one of its own.
			if (obj == null)
				obj = new Paris.Game.HUD.SubMenu.BluebellMenu();

			base.Read(reader, ref obj);

			Paris.Game.HUD.SubMenu.BluebellMenu b = ((Paris.Game.HUD.SubMenu.BluebellMenu)obj);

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

			Paris.Game.HUD.SubMenu.BluebellMenu b = ((Paris.Game.HUD.SubMenu.BluebellMenu)obj);

			if (ParisObject.SerializingInstances)
			{
			}
			else
			{
			}
		}

		public override List<string> GetDendencies(object obj)
		{
			Paris.Game.HUD.SubMenu.BluebellMenu b = ((Paris.Game.HUD.SubMenu.BluebellMenu)obj);
			List<string> deps = base.GetDendencies(obj);

			// These entries are the serializer's type name and a source path, added after
			// everything the base returned.
			deps.Add("ParisSerializer.BluebellMenuReadWriter");
			deps.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\HUD\\SubMenu\\BluebellMenuSerializer.cs");
			return deps;
		}

	}
}
