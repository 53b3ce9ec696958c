using System.Collections.Generic;
using System.IO;
using Paris;
using Paris.Engine;

namespace ParisSerializer
{
	/// <summary>
	/// Serializes MainHUD entirely through the GameHUD base, adding no fields in either mode.
	/// GetDendencies appends this class's serializer name and source path to the inherited list.
	/// </summary>
	public class MainHUDReadWriter : GameHUDReadWriter
	{
		public override string LinkedClass()
		{
			return "Paris.Game.HUD.MainHUD";
		}

		public override void Read(BinaryReader reader, ref object obj)
		{
			// When obj is null, the MainHUD is made here and returned through ref after base.Read.
			if (obj == null)
				obj = new Paris.Game.HUD.MainHUD();

			base.Read(reader, ref obj);

			Paris.Game.HUD.MainHUD m = ((Paris.Game.HUD.MainHUD)obj);

			if (ParisObject.SerializingInstances)
			{
			}
			else
			{

			}
			
		}
		public override void Write(BinaryWriter writer, object obj)
		{
			// The base record is all that is written.
			base.Write(writer, obj);

			Paris.Game.HUD.MainHUD m = ((Paris.Game.HUD.MainHUD)obj);

			if (ParisObject.SerializingInstances)
			{
			}
			else
			{
			}
		}

		public override List<string> GetDendencies(object obj)
		{
			Paris.Game.HUD.MainHUD m = ((Paris.Game.HUD.MainHUD)obj);
			List<string> deps = base.GetDendencies(obj);

			deps.Add("ParisSerializer.MainHUDReadWriter");
			deps.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\HUD\\MainHUDSerializer.cs");
			return deps;
		}

	}
}
