/*
 * Serializes a CameraZoneTrigger as the Trigger base data plus its CameraZone rectangle, stored as
 * four 32-bit integers only under ParisObject.SerializingInstances. Read and Write keep the order
 * X, Y, Width, Height. The two must stay in step, because the format carries no field names.
 * GetDendencies adds only this class's two names to the base list.
 */
using System.Collections.Generic;
using System.IO;
using Paris;
using Paris.Engine;

namespace ParisSerializer
{
	public class CameraZoneTriggerReadWriter : TriggerReadWriter
	{
		public override string LinkedClass()
		{
			return "Paris.Game.CameraZoneTrigger";
		}

		public override void Read(BinaryReader reader, ref object obj)
		{
			if (obj == null)
				obj = new Paris.Game.CameraZoneTrigger();

			base.Read(reader, ref obj);

			Paris.Game.CameraZoneTrigger t = ((Paris.Game.CameraZoneTrigger)obj);

			#region Instance Only

			if (ParisObject.SerializingInstances)
			{
				// These are sixteen bytes in all; a zone at (10, 20) sized 300 by 200 reads back
				// as Rectangle(10, 20, 300, 200).
				int tCameraZone_X = reader.ReadInt32();
				int tCameraZone_Y = reader.ReadInt32();
				int tCameraZone_Width = reader.ReadInt32();
				int tCameraZone_Height = reader.ReadInt32();
				t.CameraZone = new Microsoft.Xna.Framework.Rectangle(tCameraZone_X, tCameraZone_Y, tCameraZone_Width, tCameraZone_Height);
			}

			#endregion

		}
		public override void Write(BinaryWriter writer, object obj)
		{
			base.Write(writer, obj);

			Paris.Game.CameraZoneTrigger t = ((Paris.Game.CameraZoneTrigger)obj);

			#region Instance Only

			if (ParisObject.SerializingInstances)
			{
				writer.Write(t.CameraZone.X);
				writer.Write(t.CameraZone.Y);
				writer.Write(t.CameraZone.Width);
				writer.Write(t.CameraZone.Height);
			}

			#endregion

		}

		public override List<string> GetDendencies(object obj)
		{
			Paris.Game.CameraZoneTrigger t = ((Paris.Game.CameraZoneTrigger)obj);
			List<string> deps = base.GetDendencies(obj);

			deps.Add("ParisSerializer.CameraZoneTriggerReadWriter");
			deps.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\CameraZoneTriggerSerializer.cs");
			return deps;
		}

	}
}
