/*
 * Serializes EndingTemple by extending EndingReadWriter without adding fields. Read builds a new
 * EndingTemple for a null obj and then relies on the base for all data, Write emits only what the
 * base emits, and GetDendencies returns the base list plus two entries.
 */
using System.Collections.Generic;
using System.IO;
using Paris.Game.Actor.GameCutscene;
using Paris.Engine;
using Paris;
using Microsoft.Xna.Framework;


namespace ParisSerializer
{
    public class EndingTempleReadWriter : EndingReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.GameCutscene.EndingTemple";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
			if (obj == null)
				obj = new EndingTemple();
			
			// base.Read must come after the null check, because in SerializingInstances mode the
			// Ending base assigns Zone on this object.
			base.Read(reader, ref obj);

			EndingTemple cObj = (EndingTemple)obj;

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

            EndingTemple cObj = (EndingTemple)obj;

            if (ParisObject.SerializingInstances == false)
            {
            }
            else
            {
            }
        }

		public override List<string> GetDendencies(object obj)
		{
			EndingTemple cObj = (EndingTemple)obj;

			List<string> deps = base.GetDendencies(obj);
			deps.Add("ParisSerializer.EndingTempleReadWriter"); 
			deps.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\GameCutscene\\EndingTempleSerializer.cs"); 
										
			return deps;
		}
    }    
}
