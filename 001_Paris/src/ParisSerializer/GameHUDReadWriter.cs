using System.Collections.Generic;
using System.IO;
using Paris;
using Paris.Engine;
using Paris.Engine.Scene.HUD;

namespace ParisSerializer
{
    /// <summary>
    /// Read/writer of GameHUD. The base HUD keeps only run-time state (pause, owner, selection),
    /// no design data, so its part of the stream is the ParisObject part.
    /// </summary>
    public class GameHUDReadWriter : ParisObjectReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Engine.Scene.HUD.GameHUD";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            if (obj == null)
                obj = new GameHUD();

            base.Read(reader, ref obj);
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);

            // Only the type is checked: a wrong object fails here rather than in a subclass.
            GameHUD hud = (GameHUD)obj;
        }

        public override List<string> GetDendencies(object obj)
        {
            List<string> dendencies = base.GetDendencies(obj);
            dendencies.Add("ParisSerializer.GameHUDReadWriter");
            dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Engine\\Scene\\HUD\\GameHUDSerializer.cs");
            return dendencies;
        }
    }
}
