using System.Collections.Generic;
using System.IO;
using Paris;
using Paris.Engine;

namespace ParisSerializer
{
	/// <summary>
	/// Handles GunsmithMenu records by delegating to the NPCMenu base. No field of its own is
	/// stored under either setting of ParisObject.SerializingInstances. GetDendencies returns the
	/// base list plus this serializer's name and source path.
	/// </summary>
	public class GunsmithMenuReadWriter : NPCMenuReadWriter
	{
		public override string LinkedClass()
		{
			return "Paris.Game.HUD.SubMenu.GunsmithMenu";
		}

		public override void Read(BinaryReader reader, ref object obj)
		{
			// The menu is created here only when the caller supplies none.
			if (obj == null)
				obj = new Paris.Game.HUD.SubMenu.GunsmithMenu();

			base.Read(reader, ref obj);

			Paris.Game.HUD.SubMenu.GunsmithMenu g = ((Paris.Game.HUD.SubMenu.GunsmithMenu)obj);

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

			Paris.Game.HUD.SubMenu.GunsmithMenu g = ((Paris.Game.HUD.SubMenu.GunsmithMenu)obj);

			if (ParisObject.SerializingInstances)
			{
			}
			else
			{
			}
		}

		public override List<string> GetDendencies(object obj)
		{
			Paris.Game.HUD.SubMenu.GunsmithMenu g = ((Paris.Game.HUD.SubMenu.GunsmithMenu)obj);
			List<string> deps = base.GetDendencies(obj);

			// The entries are appended after the inherited ones.
			deps.Add("ParisSerializer.GunsmithMenuReadWriter");
			deps.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\HUD\\SubMenu\\GunsmithMenuSerializer.cs");
			return deps;
		}

	}
}
