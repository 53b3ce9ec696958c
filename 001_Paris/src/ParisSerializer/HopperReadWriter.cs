/*
 * Serializes Hopper using only EnemyReadWriter. Read constructs a Hopper when obj is null and
 * passes it to the base, and Write defers fully to the base. Both SerializingInstances branches
 * add nothing, so Hopper data is exactly the enemy data.
 */
using System.Collections.Generic;
using System.IO;
using Paris.Game.Actor;
using Paris.Engine;
using Paris;
using Microsoft.Xna.Framework;


namespace ParisSerializer
{
    public class HopperReadWriter : EnemyReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Hopper";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
			if (obj == null)
				obj = new Hopper();
			
			base.Read(reader, ref obj);

			Hopper cObj = (Hopper)obj;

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

            Hopper cObj = (Hopper)obj;

            if (ParisObject.SerializingInstances == false)
            {
            }
            else
            {
            }
        }

		public override List<string> GetDendencies(object obj)
		{
			Hopper cObj = (Hopper)obj;

			// Base entries come first; this class appends its own type name and serializer path.
			List<string> deps = base.GetDendencies(obj);
			deps.Add("ParisSerializer.HopperReadWriter"); 
			deps.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\HopperSerializer.cs"); 
										
			return deps;
		}
    }    
}
