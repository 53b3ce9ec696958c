/*
 * Serializes HazmatSoldier through EnemyReadWriter with one extra field: when SerializingInstances
 * is true, a LookAt boolean follows the enemy data. Read creates a HazmatSoldier for a null obj,
 * and GetDendencies appends this class to the base list.
 */
using System.Collections.Generic;
using System.IO;
using Paris.Game.Actor;
using Paris.Engine;
using Paris;
using Microsoft.Xna.Framework;


namespace ParisSerializer
{
    public class HazmatSoldierReadWriter : EnemyReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.HazmatSoldier";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
			if (obj == null)
				obj = new HazmatSoldier();
			
			base.Read(reader, ref obj);

			HazmatSoldier cObj = (HazmatSoldier)obj;

            if (ParisObject.SerializingInstances == false)
            {
            }
            else
            {
				// This read must stay paired with writer.Write(cObj.LookAt) in Write. Dropping
				// either one misaligns whatever is read next from the stream by one byte.
				cObj.LookAt = reader.ReadBoolean();
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);

            HazmatSoldier cObj = (HazmatSoldier)obj;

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
			HazmatSoldier cObj = (HazmatSoldier)obj;

			List<string> deps = base.GetDendencies(obj);
			deps.Add("ParisSerializer.HazmatSoldierReadWriter"); 
			deps.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\HazmatSoldierSerializer.cs"); 
										
			return deps;
		}
    }    
}
