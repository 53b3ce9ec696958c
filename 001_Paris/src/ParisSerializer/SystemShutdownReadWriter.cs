/*
 * Serializes SystemShutdown through CutsceneReadWriter. Read creates a SystemShutdown when given
 * null and passes it to the base, Write lets the base emit all data, and GetDendencies adds this
 * class to the base list. Neither SerializingInstances branch reads or writes anything here.
 */
using System.Collections.Generic;
using System.IO;
using Paris.Game.Actor.GameCutscene;
using Paris.Engine;
using Paris;
using Microsoft.Xna.Framework;


namespace ParisSerializer
{
    public class SystemShutdownReadWriter : CutsceneReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.GameCutscene.SystemShutdown";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
			if (obj == null)
				obj = new SystemShutdown();
			
			base.Read(reader, ref obj);

			// The cast throws InvalidCastException if obj is some other cutscene type, since only
			// null is replaced with a new SystemShutdown.
			SystemShutdown cObj = (SystemShutdown)obj;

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

            SystemShutdown cObj = (SystemShutdown)obj;

            if (ParisObject.SerializingInstances == false)
            {
            }
            else
            {
            }
        }

		public override List<string> GetDendencies(object obj)
		{
			SystemShutdown cObj = (SystemShutdown)obj;

			List<string> deps = base.GetDendencies(obj);
			deps.Add("ParisSerializer.SystemShutdownReadWriter"); 
			deps.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\GameCutscene\\SystemShutdownSerializer.cs"); 
										
			return deps;
		}
    }    
}
