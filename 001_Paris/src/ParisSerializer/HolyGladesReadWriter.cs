/*
 * Serializes HolyGlades as a plain CutsceneReadWriter extension. Read creates a HolyGlades when
 * obj is null and lets the base fill it, and Write lets the base emit all data. GetDendencies adds
 * this class's type name and serializer path to the base list. No SerializingInstances mode adds
 * fields here.
 */
using System.Collections.Generic;
using System.IO;
using Paris.Game.Actor.GameCutscene;
using Paris.Engine;
using Paris;
using Microsoft.Xna.Framework;


namespace ParisSerializer
{
    public class HolyGladesReadWriter : CutsceneReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.GameCutscene.HolyGlades";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
			// A caller that passes null gets a fresh HolyGlades back through the ref parameter.
			if (obj == null)
				obj = new HolyGlades();
			
			base.Read(reader, ref obj);

			HolyGlades cObj = (HolyGlades)obj;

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

            HolyGlades cObj = (HolyGlades)obj;

            if (ParisObject.SerializingInstances == false)
            {
            }
            else
            {
            }
        }

		public override List<string> GetDendencies(object obj)
		{
			HolyGlades cObj = (HolyGlades)obj;

			List<string> deps = base.GetDendencies(obj);
			deps.Add("ParisSerializer.HolyGladesReadWriter"); 
			deps.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\GameCutscene\\HolyGladesSerializer.cs"); 
										
			return deps;
		}
    }    
}
