/*
 * Serializes Ghost on top of EnemyReadWriter. After the enemy data, and only when
 * SerializingInstances is false, it stores CanShoot and UseTurnAnimation as one byte each. Read
 * creates a Ghost if none is supplied, and GetDendencies adds this class to the base list.
 */
using System.Collections.Generic;
using System.IO;
using Paris.Game.Actor;
using Paris.Engine;
using Paris;
using Microsoft.Xna.Framework;


namespace ParisSerializer
{
    public class GhostReadWriter : EnemyReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Ghost";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
			if (obj == null)
				obj = new Ghost();
			
			base.Read(reader, ref obj);

			Ghost cObj = (Ghost)obj;

            if (ParisObject.SerializingInstances == false)
            {
				// Read order matches Write: CanShoot then UseTurnAnimation. Swapping either side
				// would silently exchange the two flags.
				cObj.CanShoot = reader.ReadBoolean();
				cObj.UseTurnAnimation = reader.ReadBoolean();
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);

            Ghost cObj = (Ghost)obj;

            if (ParisObject.SerializingInstances == false)
            {
				writer.Write(cObj.CanShoot);
				writer.Write(cObj.UseTurnAnimation);
            }
            else
            {
            }
        }

		public override List<string> GetDendencies(object obj)
		{
			Ghost cObj = (Ghost)obj;

			List<string> deps = base.GetDendencies(obj);
			deps.Add("ParisSerializer.GhostReadWriter"); 
			deps.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\GhostSerializer.cs"); 
										
			return deps;
		}
    }    
}
