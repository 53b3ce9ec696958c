using System.Collections.Generic;
using System.IO;
using Paris;
using Paris.Engine;

namespace ParisSerializer
{
	/// <summary>
	/// Serializes a MinimapIcon on top of the GameObject2d base data. Under
	/// ParisObject.SerializingInstances it adds AnimationID as a 32-bit integer and then
	/// AnimationSet as a length-prefixed string. GetDendencies also lists the icon's animation set
	/// under the Data folder when one is named.
	/// </summary>
	public class MinimapIconReadWriter : GameObject2dReadWriter
	{
		public override string LinkedClass()
		{
			return "Paris.Game.HUD.MinimapIcon";
		}

		public override void Read(BinaryReader reader, ref object obj)
		{
			if (obj == null)
				obj = new Paris.Game.HUD.MinimapIcon();

			base.Read(reader, ref obj);

			Paris.Game.HUD.MinimapIcon m = ((Paris.Game.HUD.MinimapIcon)obj);

			#region Instance Only

			if (ParisObject.SerializingInstances)
			{
				// This order must match Write: the integer comes first, then the string.
				m.AnimationID = reader.ReadInt32();
				m.AnimationSet = reader.ReadString();
			}

			#endregion

		}
		public override void Write(BinaryWriter writer, object obj)
		{
			base.Write(writer, obj);

			Paris.Game.HUD.MinimapIcon m = ((Paris.Game.HUD.MinimapIcon)obj);

			#region Instance Only

			if (ParisObject.SerializingInstances)
			{
				writer.Write(m.AnimationID);
				// A null set is written as an empty string and so comes back as "", not null.
				writer.Write(m.AnimationSet == null ? "" : m.AnimationSet);
			}

			#endregion

		}

		public override List<string> GetDendencies(object obj)
		{
			Paris.Game.HUD.MinimapIcon m = ((Paris.Game.HUD.MinimapIcon)obj);
			List<string> deps = base.GetDendencies(obj);

			deps.Add("ParisSerializer.MinimapIconReadWriter");
			deps.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\HUD\\MinimapIconSerializer.cs");
			// Null or empty sets add nothing; a set named Icons adds Data\Icons.
			if (m.AnimationSet != null && m.AnimationSet.Length > 0) deps.Add("Data\\" + m.AnimationSet);
			
			return deps;
		}

	}
}
