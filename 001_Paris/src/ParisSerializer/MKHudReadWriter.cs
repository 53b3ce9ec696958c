using System.Collections.Generic;
using System.IO;
using Paris;
using Paris.Engine;

namespace ParisSerializer
{
	/// <summary>
	/// Serializes an MKHud by delegating entirely to the GameHUD base. Neither branch on
	/// ParisObject.SerializingInstances adds data, so its stored form matches a GameHUD record.
	/// </summary>
	public class MKHudReadWriter : GameHUDReadWriter
	{
		public override string LinkedClass()
		{
			return "Paris.Game.HUD.MKHud";
		}

		public override void Read(BinaryReader reader, ref object obj)
		{
			// Creating the MKHud here lets the base fill the derived type.
			if (obj == null)
				obj = new Paris.Game.HUD.MKHud();

			base.Read(reader, ref obj);

			Paris.Game.HUD.MKHud m = ((Paris.Game.HUD.MKHud)obj);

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

			Paris.Game.HUD.MKHud m = ((Paris.Game.HUD.MKHud)obj);

			if (ParisObject.SerializingInstances)
			{
			}
			else
			{
			}
		}

		public override List<string> GetDendencies(object obj)
		{
			Paris.Game.HUD.MKHud m = ((Paris.Game.HUD.MKHud)obj);
			List<string> deps = base.GetDendencies(obj);

			// The serializer name and source path follow the base's entries.
			deps.Add("ParisSerializer.MKHudReadWriter");
			deps.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\HUD\\MKHudSerializer.cs");
			return deps;
		}

	}
}
