/*
 * Maps EndingMandrakes onto the Ending serialization chain. Read creates the concrete object when
 * obj is null and hands it to EndingReadWriter, while Write and GetDendencies extend the base
 * behaviour. Neither SerializingInstances branch adds bytes, so the stream holds only what the
 * base classes write.
 */
using System.Collections.Generic;
using System.IO;
using Paris.Game.Actor.GameCutscene;
using Paris.Engine;
using Paris;
using Microsoft.Xna.Framework;


namespace ParisSerializer
{
    public class EndingMandrakesReadWriter : EndingReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.GameCutscene.EndingMandrakes";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
			if (obj == null)
				obj = new EndingMandrakes();
			
			base.Read(reader, ref obj);

			EndingMandrakes cObj = (EndingMandrakes)obj;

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

            EndingMandrakes cObj = (EndingMandrakes)obj;

            if (ParisObject.SerializingInstances == false)
            {
            }
            else
            {
            }
        }

		public override List<string> GetDendencies(object obj)
		{
			EndingMandrakes cObj = (EndingMandrakes)obj;

			// The returned list keeps the base entries first, then this class's type name and the
			// path of its serializer source.
			List<string> deps = base.GetDendencies(obj);
			deps.Add("ParisSerializer.EndingMandrakesReadWriter"); 
			deps.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\GameCutscene\\EndingMandrakesSerializer.cs"); 
										
			return deps;
		}
    }    
}
