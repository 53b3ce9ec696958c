/*
 * Serializes GrenadeGordon over EnemyReadWriter. The enemy data is handled first; then, only when
 * SerializingInstances is true, one LookAt boolean follows. Read makes a new GrenadeGordon when
 * obj is null, and GetDendencies extends the base list with this class's name and serializer path.
 */
using System.Collections.Generic;
using System.IO;
using Paris.Game.Actor;
using Paris.Engine;
using Paris;
using Microsoft.Xna.Framework;


namespace ParisSerializer
{
    public class GrenadeGordonReadWriter : EnemyReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.GrenadeGordon";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
			if (obj == null)
				obj = new GrenadeGordon();
			
			base.Read(reader, ref obj);

			GrenadeGordon cObj = (GrenadeGordon)obj;

            if (ParisObject.SerializingInstances == false)
            {
            }
            else
            {
				// In this mode LookAt is the last byte of the object's data, and Write emits it at
				// the same point, right after base.Write.
				cObj.LookAt = reader.ReadBoolean();
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);

            GrenadeGordon cObj = (GrenadeGordon)obj;

            if (ParisObject.SerializingInstances == false)
            {
            }
            else
            {
				writer.Write(cObj.LookAt);
            }
        }

		public override List<string> GetDendencies(object obj)
		{
			GrenadeGordon cObj = (GrenadeGordon)obj;

			List<string> deps = base.GetDendencies(obj);
			deps.Add("ParisSerializer.GrenadeGordonReadWriter"); 
			deps.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\GrenadeGordonSerializer.cs"); 
										
			return deps;
		}
    }    
}
