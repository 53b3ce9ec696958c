/*
 * Serializes PreEnding. PreEndingReadWriter extends CutsceneReadWriter directly, not
 * EndingReadWriter, so no Zone rectangle is stored. Read creates a PreEnding for a null obj, and
 * Write and GetDendencies defer to the base. Neither SerializingInstances mode adds fields.
 */
using System.Collections.Generic;
using System.IO;
using Paris.Game.Actor.GameCutscene;
using Paris.Engine;
using Paris;
using Microsoft.Xna.Framework;


namespace ParisSerializer
{
    public class PreEndingReadWriter : CutsceneReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.GameCutscene.PreEnding";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
			if (obj == null)
				obj = new PreEnding();
			
			base.Read(reader, ref obj);

			PreEnding cObj = (PreEnding)obj;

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

            PreEnding cObj = (PreEnding)obj;

            if (ParisObject.SerializingInstances == false)
            {
            }
            else
            {
            }
        }

		public override List<string> GetDendencies(object obj)
		{
			PreEnding cObj = (PreEnding)obj;

			// The returned list holds the base entries followed by this class's type name and
			// serializer path.
			List<string> deps = base.GetDendencies(obj);
			deps.Add("ParisSerializer.PreEndingReadWriter"); 
			deps.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\GameCutscene\\PreEndingSerializer.cs"); 
										
			return deps;
		}
    }    
}
