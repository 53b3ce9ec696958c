/*
 * Serializes Intro through CutsceneReadWriter alone. Read creates an Intro when obj is null before
 * the base reads into it, and Write and GetDendencies call the base first. No SerializingInstances
 * branch reads or writes extra data, so Intro's bytes equal the cutscene bytes.
 */
using System.Collections.Generic;
using System.IO;
using Paris.Game.Actor.GameCutscene;
using Paris.Engine;
using Paris;
using Microsoft.Xna.Framework;


namespace ParisSerializer
{
    public class IntroReadWriter : CutsceneReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.GameCutscene.Intro";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
			if (obj == null)
				obj = new Intro();
			
			base.Read(reader, ref obj);

			// Because the cast comes after base.Read, an object passed in that is not an Intro
			// throws InvalidCastException here, after base.Read has already run.
			Intro cObj = (Intro)obj;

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

            Intro cObj = (Intro)obj;

            if (ParisObject.SerializingInstances == false)
            {
            }
            else
            {
            }
        }

		public override List<string> GetDendencies(object obj)
		{
			Intro cObj = (Intro)obj;

			List<string> deps = base.GetDendencies(obj);
			deps.Add("ParisSerializer.IntroReadWriter"); 
			deps.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\GameCutscene\\IntroSerializer.cs"); 
										
			return deps;
		}
    }    
}
