/*
 * Handles KingsOfViolence cutscene objects, with CutsceneReadWriter doing all the work. Read
 * allocates a KingsOfViolence when obj is null, Write defers to the base, and GetDendencies
 * appends this class's type name and serializer path. Both SerializingInstances modes add nothing,
 * so reading and writing stay symmetric.
 */
using System.Collections.Generic;
using System.IO;
using Paris.Game.Actor.GameCutscene;
using Paris.Engine;
using Paris;
using Microsoft.Xna.Framework;


namespace ParisSerializer
{
    public class KingsOfViolenceReadWriter : CutsceneReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.GameCutscene.KingsOfViolence";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
			if (obj == null)
				obj = new KingsOfViolence();
			
			base.Read(reader, ref obj);

			KingsOfViolence cObj = (KingsOfViolence)obj;

            if (ParisObject.SerializingInstances == false)
            {
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            // Base data is written first so the layout matches Read, which also calls the base
            // before touching this type.
            base.Write(writer, obj);

            KingsOfViolence cObj = (KingsOfViolence)obj;

            if (ParisObject.SerializingInstances == false)
            {
            }
            else
            {
            }
        }

		public override List<string> GetDendencies(object obj)
		{
			KingsOfViolence cObj = (KingsOfViolence)obj;

			List<string> deps = base.GetDendencies(obj);
			deps.Add("ParisSerializer.KingsOfViolenceReadWriter"); 
			deps.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\GameCutscene\\KingsOfViolenceSerializer.cs"); 
										
			return deps;
		}
    }    
}
