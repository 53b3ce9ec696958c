/*
 * Handles EndingResistance objects by delegating to EndingReadWriter. Read allocates an
 * EndingResistance when obj is null before the base fills inherited data, and Write lets the base
 * emit everything. GetDendencies appends this class's entries after the base ones. Neither mode
 * writes extra fields, so reading and writing stay symmetric.
 */
using System.Collections.Generic;
using System.IO;
using Paris.Game.Actor.GameCutscene;
using Paris.Engine;
using Paris;
using Microsoft.Xna.Framework;


namespace ParisSerializer
{
    public class EndingResistanceReadWriter : EndingReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.GameCutscene.EndingResistance";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
			if (obj == null)
				obj = new EndingResistance();
			
			base.Read(reader, ref obj);

			// The cast throws InvalidCastException if a caller passes an object of another type,
			// for instance a plain Ending.
			EndingResistance cObj = (EndingResistance)obj;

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

            EndingResistance cObj = (EndingResistance)obj;

            if (ParisObject.SerializingInstances == false)
            {
            }
            else
            {
            }
        }

		public override List<string> GetDendencies(object obj)
		{
			EndingResistance cObj = (EndingResistance)obj;

			List<string> deps = base.GetDendencies(obj);
			deps.Add("ParisSerializer.EndingResistanceReadWriter"); 
			deps.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\GameCutscene\\EndingResistanceSerializer.cs"); 
										
			return deps;
		}
    }    
}
