/*
 * Serializes the data shared by Ending cutscenes on top of CutsceneReadWriter. After the base has
 * handled its fields, and only when SerializingInstances is true, Read and Write add the Zone
 * rectangle as four Int32 values; the other mode adds nothing. EndingLab, EndingMandrakes,
 * EndingResistance and EndingTemple create their concrete object before calling into it.
 */
using System.Collections.Generic;
using System.IO;
using Paris.Game.Actor.GameCutscene;
using Paris.Engine;
using Paris;
using Microsoft.Xna.Framework;


namespace ParisSerializer
{
    public class EndingReadWriter : CutsceneReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.GameCutscene.Ending";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {    
			base.Read(reader, ref obj);

			Ending cObj = (Ending)obj;

			if (ParisObject.SerializingInstances == false)
			{
			}
			else
			{
				// Field order must mirror Write: X, Y, Width, Height, 16 bytes in all. A Zone of
				// (10, 20, 300, 40) is written as 10, 20, 300, 40 and comes back as new
				// Rectangle(10, 20, 300, 40).
				int zoneX = reader.ReadInt32();
				int zoneY = reader.ReadInt32();
				int zoneW = reader.ReadInt32();
				int zoneH = reader.ReadInt32();
				cObj.Zone = new Rectangle(zoneX, zoneY, zoneW, zoneH);
			}
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);

			Ending cObj = (Ending)obj;

			if (ParisObject.SerializingInstances == false)
			{
			}
			else
			{
				writer.Write(cObj.Zone.X);
				writer.Write(cObj.Zone.Y);
				writer.Write(cObj.Zone.Width);
				writer.Write(cObj.Zone.Height);
			}
        }

		public override List<string> GetDendencies(object obj)
		{
			Ending cObj = (Ending)obj;

			List<string> deps = base.GetDendencies(obj);
			deps.Add("ParisSerializer.EndingReadWriter"); 
			deps.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\GameCutscene\\EndingSerializer.cs"); 
										
			return deps;
		}
    }    
}
