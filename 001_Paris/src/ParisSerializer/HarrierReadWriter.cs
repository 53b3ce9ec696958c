/*
 * Serializes Harrier as a BossReadWriter subclass. After the boss data, and only when
 * SerializingInstances is false, Read and Write handle a single IsBaron boolean; the other mode
 * adds nothing. Read constructs a Harrier when obj is null, so base.Read is never handed null from
 * here.
 */
using System.Collections.Generic;
using System.IO;
using Paris.Game.Actor;
using Paris.Engine;
using Paris;
using Microsoft.Xna.Framework;


namespace ParisSerializer
{
    public class HarrierReadWriter : BossReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Harrier";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
			if (obj == null)
				obj = new Harrier();
			
			base.Read(reader, ref obj);

			Harrier cObj = (Harrier)obj;

            if (ParisObject.SerializingInstances == false)
            {
				// This is one byte, read at the same position Write places it, right after
				// everything BossReadWriter handles.
				cObj.IsBaron = reader.ReadBoolean();
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);

            Harrier cObj = (Harrier)obj;

            if (ParisObject.SerializingInstances == false)
            {
				writer.Write(cObj.IsBaron);
            }
            else
            {
            }
        }

		public override List<string> GetDendencies(object obj)
		{
			Harrier cObj = (Harrier)obj;

			List<string> deps = base.GetDendencies(obj);
			deps.Add("ParisSerializer.HarrierReadWriter"); 
			deps.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\HarrierSerializer.cs"); 
										
			return deps;
		}
    }    
}
