/*
 * Serializes TheSnitch with CutsceneReadWriter handling every field. Read creates a TheSnitch for
 * a null obj, and Write defers to the base. Neither SerializingInstances mode adds data, so the
 * layout is the cutscene layout unchanged.
 */
using System.Collections.Generic;
using System.IO;
using Paris.Game.Actor.GameCutscene;
using Paris.Engine;
using Paris;
using Microsoft.Xna.Framework;


namespace ParisSerializer
{
    public class TheSnitchReadWriter : CutsceneReadWriter
    {
        public override string LinkedClass()
        {
            // Returns the fully qualified name of the type this class reads and writes, the same
            // type Read instantiates.
            return "Paris.Game.Actor.GameCutscene.TheSnitch";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
			if (obj == null)
				obj = new TheSnitch();
			
			base.Read(reader, ref obj);

			TheSnitch cObj = (TheSnitch)obj;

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

            TheSnitch cObj = (TheSnitch)obj;

            if (ParisObject.SerializingInstances == false)
            {
            }
            else
            {
            }
        }

		public override List<string> GetDendencies(object obj)
		{
			TheSnitch cObj = (TheSnitch)obj;

			// Base entries come first, then this class's name and serializer path.
			List<string> deps = base.GetDendencies(obj);
			deps.Add("ParisSerializer.TheSnitchReadWriter"); 
			deps.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\GameCutscene\\TheSnitchSerializer.cs"); 
										
			return deps;
		}
    }    
}
