/*
 * Reads and writes EndingLab through EndingReadWriter. Read creates an EndingLab when given null,
 * then the base fills every inherited field; Write and GetDendencies likewise defer to the base
 * first. EndingLab adds no fields in either SerializingInstances mode, so its bytes match the
 * Ending layout exactly.
 */
using System.Collections.Generic;
using System.IO;
using Paris.Game.Actor.GameCutscene;
using Paris.Engine;
using Paris;
using Microsoft.Xna.Framework;


namespace ParisSerializer
{
    public class EndingLabReadWriter : EndingReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.GameCutscene.EndingLab";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
			// The object has to exist before base.Read, since EndingReadWriter builds none itself
			// and sets Zone on whatever it receives.
			if (obj == null)
				obj = new EndingLab();
			
			base.Read(reader, ref obj);

			EndingLab cObj = (EndingLab)obj;

            if (ParisObject.SerializingInstances == false)
            {
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);

            EndingLab cObj = (EndingLab)obj;

            if (ParisObject.SerializingInstances == false)
            {
            }
            else
            {
            }
        }

		public override List<string> GetDendencies(object obj)
		{
			EndingLab cObj = (EndingLab)obj;

			List<string> deps = base.GetDendencies(obj);
			deps.Add("ParisSerializer.EndingLabReadWriter"); 
			deps.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\GameCutscene\\EndingLabSerializer.cs"); 
										
			return deps;
		}
    }    
}
