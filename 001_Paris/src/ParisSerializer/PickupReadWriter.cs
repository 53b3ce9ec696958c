/*
 * Serializes Pickup actors on Actor2dReadWriter, adding the PickupZone rectangle only in the
 * non-instance layout, when ParisObject.SerializingInstances is false. The zone is stored as four
 * Int32 values in the order X, Y, Width, Height, so it adds 16 bytes after the Actor2d fields.
 * Instance-mode streams carry no zone at all.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Paris;
using Paris.Engine;

using Paris.Game.Actor;
using Microsoft.Xna.Framework;
namespace ParisSerializer
{
    public class PickupReadWriter : Actor2dReadWriter //MK read writer change
    {
        public override String LinkedClass()
        {
            return "Paris.Game.Actor.Pickup"; //MK namespace
        }

        public override void Read(BinaryReader reader, ref Object obj)
        {
            if (obj == null)
                obj = (Object)new Paris.Game.Actor.Pickup(); //MK namespace
            base.Read(reader, ref obj);
            Paris.Game.Actor.Pickup objPickup = (Paris.Game.Actor.Pickup)obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
                // These reads must follow the same order as Write; a zone at (10, 20) sized 64 by
                // 32 is stored as 10, 20, 64, 32.
                int pickupZoneX = reader.ReadInt32();
                int pickupZoneY = reader.ReadInt32();
                int pickupZoneW = reader.ReadInt32();
                int pickupZoneH = reader.ReadInt32();

                // The XNA Rectangle is a struct, so the zone is assigned as one new value built
                // from the four integers.
                objPickup.PickupZone = new Rectangle(pickupZoneX, pickupZoneY, pickupZoneW, pickupZoneH);
            }
        }

        public override void Write(BinaryWriter writer, Object obj)
        {
            base.Write(writer, obj);
            Paris.Game.Actor.Pickup objPickup = (Paris.Game.Actor.Pickup)obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
                // Same order as the reads in Read.
                writer.Write(objPickup.PickupZone.X);
                writer.Write(objPickup.PickupZone.Y);
                writer.Write(objPickup.PickupZone.Width);
                writer.Write(objPickup.PickupZone.Height);
            }
        }

        public override List<String> GetDendencies(Object obj) // RW
        {
            Paris.Game.Actor.Pickup objPickup = (Paris.Game.Actor.Pickup)obj;
            List<String> dendencies = base.GetDendencies(obj);// get all the stuff in the extended class
            dendencies.Add("ParisSerializer.PickupReadWriter");
            dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\PickupSerializer.cs");
            return dendencies;
        }
    }
}
