/*
 * Reads and writes an AmmunitionTypeControl as a binary record: the MenuObject base fields come
 * first, then one ShowZeroValues flag, which is present only while
 * ParisObject.SerializingInstances is set. Read and Write must run under the same flag value. If
 * they do not, the reader and the writer disagree on whether that byte exists. GetDendencies
 * extends the base list with this class's own names.
 */
using System.Collections.Generic;
using System.IO;
using Paris;
using Paris.Engine;

namespace ParisSerializer
{
	public class AmmunitionTypeControlReadWriter : MenuObjectReadWriter
	{
		public override string LinkedClass()
		{
			return "Paris.Game.HUD.SubMenu.AmmunitionTypeControl";
		}

		public override void Read(BinaryReader reader, ref object obj)
		{
			// A null obj gets a new control here, and the ref parameter hands it back to the
			// caller.
			if (obj == null)
				obj = new Paris.Game.HUD.SubMenu.AmmunitionTypeControl();

			base.Read(reader, ref obj);

			Paris.Game.HUD.SubMenu.AmmunitionTypeControl a = ((Paris.Game.HUD.SubMenu.AmmunitionTypeControl)obj);

			if (ParisObject.SerializingInstances)
			{
				// This is a single byte, written by Write after the base fields.
				a.ShowZeroValues = reader.ReadBoolean();
			}
			else
			{

			}
			
		}
		public override void Write(BinaryWriter writer, object obj)
		{
			base.Write(writer, obj);

			Paris.Game.HUD.SubMenu.AmmunitionTypeControl a = ((Paris.Game.HUD.SubMenu.AmmunitionTypeControl)obj);

			if (ParisObject.SerializingInstances)
			{
				writer.Write(a.ShowZeroValues);
			}
			else
			{
			}
		}

		public override List<string> GetDendencies(object obj)
		{
			Paris.Game.HUD.SubMenu.AmmunitionTypeControl a = ((Paris.Game.HUD.SubMenu.AmmunitionTypeControl)obj);
			List<string> deps = base.GetDendencies(obj);

			deps.Add("ParisSerializer.AmmunitionTypeControlReadWriter");
			deps.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\HUD\\SubMenu\\AmmunitionTypeControlSerializer.cs");
			return deps;
		}

	}
}
