using System.Collections.Generic;
using System.IO;
using Paris;
using Paris.Engine;

namespace ParisSerializer
{
	/// <summary>
	/// Serializes KnifeExpertMenu solely through the NPCMenu base. Read and Write add nothing under
	/// either ParisObject.SerializingInstances branch, so a stored KnifeExpertMenu is a base
	/// record. GetDendencies appends this class's names.
	/// </summary>
	public class KnifeExpertMenuReadWriter : NPCMenuReadWriter
	{
		public override string LinkedClass()
		{
			return "Paris.Game.HUD.SubMenu.KnifeExpertMenu";
		}

		public override void Read(BinaryReader reader, ref object obj)
		{
			// A new KnifeExpertMenu is built when obj is null, before the base reads into it.
			if (obj == null)
				obj = new Paris.Game.HUD.SubMenu.KnifeExpertMenu();

			base.Read(reader, ref obj);

			Paris.Game.HUD.SubMenu.KnifeExpertMenu k = ((Paris.Game.HUD.SubMenu.KnifeExpertMenu)obj);

			if (ParisObject.SerializingInstances)
			{
			}
			else
			{

			}
			
		}
		public override void Write(BinaryWriter writer, object obj)
		{
			// The base writes first, keeping the same order that Read uses.
			base.Write(writer, obj);

			Paris.Game.HUD.SubMenu.KnifeExpertMenu k = ((Paris.Game.HUD.SubMenu.KnifeExpertMenu)obj);

			if (ParisObject.SerializingInstances)
			{
			}
			else
			{
			}
		}

		public override List<string> GetDendencies(object obj)
		{
			Paris.Game.HUD.SubMenu.KnifeExpertMenu k = ((Paris.Game.HUD.SubMenu.KnifeExpertMenu)obj);
			List<string> deps = base.GetDendencies(obj);

			deps.Add("ParisSerializer.KnifeExpertMenuReadWriter");
			deps.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\HUD\\SubMenu\\KnifeExpertMenuSerializer.cs");
			return deps;
		}

	}
}
