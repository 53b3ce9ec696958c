/*
 * Serializes HostileCook by deferring to EnemyReadWriter. Read creates a HostileCook for a null
 * obj and lets the base read its data, and Write lets the base write it. Neither
 * SerializingInstances mode adds fields, so the stream layout is the enemy layout unchanged.
 */
using System.Collections.Generic;
using System.IO;
using Paris.Game.Actor;
using Paris.Engine;
using Paris;
using Microsoft.Xna.Framework;


namespace ParisSerializer
{
    public class HostileCookReadWriter : EnemyReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.HostileCook";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
			if (obj == null)
				obj = new HostileCook();
			
			base.Read(reader, ref obj);

			HostileCook cObj = (HostileCook)obj;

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

            HostileCook cObj = (HostileCook)obj;

            if (ParisObject.SerializingInstances == false)
            {
            }
            else
            {
            }
        }

		public override List<string> GetDendencies(object obj)
		{
			HostileCook cObj = (HostileCook)obj;

			// Starts from EnemyReadWriter's list and appends this class's type name and serializer
			// path, in that order.
			List<string> deps = base.GetDendencies(obj);
			deps.Add("ParisSerializer.HostileCookReadWriter"); 
			deps.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\HostileCookSerializer.cs"); 
										
			return deps;
		}
    }    
}
