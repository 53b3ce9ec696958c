/*
 * Serializes Guard entirely through EnemyReadWriter. Read creates a Guard when obj is null and
 * lets the base fill it. Write and GetDendencies call the base first, and neither
 * SerializingInstances mode adds bytes of its own.
 */
using System.Collections.Generic;
using System.IO;
using Paris.Game.Actor;
using Paris.Engine;
using Paris;
using Microsoft.Xna.Framework;


namespace ParisSerializer
{
    public class GuardReadWriter : EnemyReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Guard";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
			if (obj == null)
				obj = new Guard();
			
			base.Read(reader, ref obj);

			Guard cObj = (Guard)obj;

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

            Guard cObj = (Guard)obj;

            if (ParisObject.SerializingInstances == false)
            {
            }
            else
            {
            }
        }

		public override List<string> GetDendencies(object obj)
		{
			Guard cObj = (Guard)obj;

			// Entries from EnemyReadWriter come first, followed by this class's type name and its
			// serializer path.
			List<string> deps = base.GetDendencies(obj);
			deps.Add("ParisSerializer.GuardReadWriter"); 
			deps.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\GuardSerializer.cs"); 
										
			return deps;
		}
    }    
}
