using System.Collections.Generic;
using System.IO;
using Paris;
using Paris.Engine;

namespace ParisSerializer
{
	/// <summary>
	/// Serializes HUDSubMenu directly on top of the ParisObject base and adds no fields in either
	/// mode. MissionReportReadWriter derives from it, so a MissionReport record begins with
	/// whatever this chain writes. GetDendencies passes the base list on with two entries added.
	/// </summary>
	public class HUDSubMenuReadWriter : ParisObjectReadWriter
	{
		public override string LinkedClass()
		{
			return "Paris.Game.HUD.SubMenu.HUDSubMenu";
		}

		public override void Read(BinaryReader reader, ref object obj)
		{
			// A null obj yields a new HUDSubMenu, which is handed back through ref.
			if (obj == null)
				obj = new Paris.Game.HUD.SubMenu.HUDSubMenu();

			base.Read(reader, ref obj);

			Paris.Game.HUD.SubMenu.HUDSubMenu h = ((Paris.Game.HUD.SubMenu.HUDSubMenu)obj);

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

			Paris.Game.HUD.SubMenu.HUDSubMenu h = ((Paris.Game.HUD.SubMenu.HUDSubMenu)obj);

			if (ParisObject.SerializingInstances)
			{
			}
			else
			{
			}
		}

		public override List<string> GetDendencies(object obj)
		{
			Paris.Game.HUD.SubMenu.HUDSubMenu h = ((Paris.Game.HUD.SubMenu.HUDSubMenu)obj);
			List<string> deps = base.GetDendencies(obj);

			// Subclasses such as MissionReportReadWriter receive these two entries before their
			// own.
			deps.Add("ParisSerializer.HUDSubMenuReadWriter");
			deps.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\HUD\\SubMenu\\HUDSubMenuSerializer.cs");
			return deps;
		}

	}
}
