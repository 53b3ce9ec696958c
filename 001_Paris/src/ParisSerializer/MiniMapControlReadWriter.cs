using System.Collections.Generic;
using System.IO;
using Paris;
using Paris.Engine;

namespace ParisSerializer
{
	/// <summary>
	/// Serializes a MiniMapControl as the MenuObject base data followed by its MapSize vector,
	/// stored as two floats when ParisObject.SerializingInstances is set. Read rebuilds the Vector2
	/// from the X and Y values in the order Write emitted them. GetDendencies appends this class's
	/// serializer names to the base list.
	/// </summary>
	public class MiniMapControlReadWriter : MenuObjectReadWriter
	{
		public override string LinkedClass()
		{
			return "Paris.Game.HUD.SubMenu.MiniMapControl";
		}

		public override void Read(BinaryReader reader, ref object obj)
		{
			// A null obj yields a fresh MiniMapControl, which is handed back through ref.
			if (obj == null)
				obj = new Paris.Game.HUD.SubMenu.MiniMapControl();

			base.Read(reader, ref obj);

			Paris.Game.HUD.SubMenu.MiniMapControl m = ((Paris.Game.HUD.SubMenu.MiniMapControl)obj);

			if (ParisObject.SerializingInstances)
			{
				// These are two 4-byte singles, X before Y; a stored 256 then 128 becomes
				// Vector2(256, 128).
				float mMapSize_X = reader.ReadSingle();
				float mMapSize_Y = reader.ReadSingle();
				m.MapSize = new Microsoft.Xna.Framework.Vector2(mMapSize_X, mMapSize_Y);
			}
			else
			{

			}
			
		}
		public override void Write(BinaryWriter writer, object obj)
		{
			base.Write(writer, obj);

			Paris.Game.HUD.SubMenu.MiniMapControl m = ((Paris.Game.HUD.SubMenu.MiniMapControl)obj);

			if (ParisObject.SerializingInstances)
			{
				writer.Write(m.MapSize.X);
				writer.Write(m.MapSize.Y);
			}
			else
			{
			}
		}

		public override List<string> GetDendencies(object obj)
		{
			Paris.Game.HUD.SubMenu.MiniMapControl m = ((Paris.Game.HUD.SubMenu.MiniMapControl)obj);
			List<string> deps = base.GetDendencies(obj);

			deps.Add("ParisSerializer.MiniMapControlReadWriter");
			deps.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\HUD\\SubMenu\\MiniMapControlSerializer.cs");
			return deps;
		}

	}
}
