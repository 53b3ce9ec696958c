using System.Collections.Generic;
using System.IO;
using Paris;
using Paris.Engine;

namespace ParisSerializer
{
	/// <summary>
	/// Serializes a CameraOffsetTrigger as the Trigger base data followed by its CameraOffset enum,
	/// stored as a 32-bit integer when ParisObject.SerializingInstances is set. Outside instance
	/// serialization, nothing beyond the base is written or read. GetDendencies also names the
	/// nested OffsetPosition enum, using the + separator that .NET reflection uses for nested
	/// types.
	/// </summary>
	public class CameraOffsetTriggerReadWriter : TriggerReadWriter
	{
		public override string LinkedClass()
		{
			return "Paris.Game.CameraOffsetTrigger";
		}

		public override void Read(BinaryReader reader, ref object obj)
		{
			if (obj == null)
				obj = new Paris.Game.CameraOffsetTrigger();

			base.Read(reader, ref obj);

			Paris.Game.CameraOffsetTrigger t = ((Paris.Game.CameraOffsetTrigger)obj);

			#region Instance Only

			if (ParisObject.SerializingInstances)
			{
				// The integer is cast straight back to OffsetPosition, so renumbering that enum
				// changes what stored data means.
				t.CameraOffset = (Paris.Game.CameraOffsetTrigger.OffsetPosition)reader.ReadInt32();
			}

			#endregion

		}
		public override void Write(BinaryWriter writer, object obj)
		{
			base.Write(writer, obj);

			Paris.Game.CameraOffsetTrigger t = ((Paris.Game.CameraOffsetTrigger)obj);

			#region Instance Only

			if (ParisObject.SerializingInstances)
			{
				writer.Write((int)t.CameraOffset);
			}

			#endregion

		}

		public override List<string> GetDendencies(object obj)
		{
			Paris.Game.CameraOffsetTrigger t = ((Paris.Game.CameraOffsetTrigger)obj);
			List<string> deps = base.GetDendencies(obj);

			deps.Add("ParisSerializer.CameraOffsetTriggerReadWriter");
			deps.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\CameraOffsetTriggerSerializer.cs");
			deps.Add("Paris.Game.CameraOffsetTrigger+OffsetPosition");
			return deps;
		}

	}
}
