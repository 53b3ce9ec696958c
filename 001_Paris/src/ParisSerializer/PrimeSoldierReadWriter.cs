/*
 * Serializes PrimeSoldier bosses over BossReadWriter, adding attack-point data only in the
 * non-instance layout. After the boss fields come BulletFrame, the bullet offset, GrenadeFrame,
 * the grenade offset, the hang offset and MeleeRange, in that order. Write emits the same
 * sequence, and the two must stay aligned field for field. Instance-mode streams add nothing
 * beyond the base.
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
    public class PrimeSoldierReadWriter : BossReadWriter //MK read writer change
    {
        public override String LinkedClass()
        {
            return "Paris.Game.Actor.PrimeSoldier"; //MK namespace
        }

        public override void Read(BinaryReader reader, ref Object obj)
        {
            if (obj == null)
                obj = (Object)new Paris.Game.Actor.PrimeSoldier(); //MK namespace
            base.Read(reader, ref obj);
            Paris.Game.Actor.PrimeSoldier objPrimeSoldier = (Paris.Game.Actor.PrimeSoldier)obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
                // The layout is Int32, three singles, Int32, three singles, three singles, Int32,
                // which adds 4 + 12 + 4 + 12 + 12 + 4 = 48 bytes after the boss data.
                objPrimeSoldier.BulletFrame = reader.ReadInt32();
                float bulletOffsetX = reader.ReadSingle();
                float bulletOffsetY = reader.ReadSingle();
                float bulletOffsetZ = reader.ReadSingle();
                // Each Vector3 is rebuilt from X, Y and Z read in that order, matching how Write
                // splits it.
                objPrimeSoldier.BulletOffset = new Vector3(bulletOffsetX, bulletOffsetY, bulletOffsetZ);
                objPrimeSoldier.GrenadeFrame = reader.ReadInt32();
                float grenadeOffsetX = reader.ReadSingle();
                float grenadeOffsetY = reader.ReadSingle();
                float grenadeOffsetZ = reader.ReadSingle();
                objPrimeSoldier.GrenadeOffset = new Vector3(grenadeOffsetX, grenadeOffsetY, grenadeOffsetZ);
                // Unlike the bullet and grenade offsets, the hang offset has no frame number
                // before it.
                float hangOffsetX = reader.ReadSingle();
                float hangOffsetY = reader.ReadSingle();
                float hangOffsetZ = reader.ReadSingle();
                objPrimeSoldier.HangOffset = new Vector3(hangOffsetX, hangOffsetY, hangOffsetZ);
                objPrimeSoldier.MeleeRange = reader.ReadInt32();
            }
        }

        public override void Write(BinaryWriter writer, Object obj)
        {
            base.Write(writer, obj);
            Paris.Game.Actor.PrimeSoldier objPrimeSoldier = (Paris.Game.Actor.PrimeSoldier)obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
                // Mirrors Read exactly; adding or reordering a field here without the same change
                // in Read shifts every later value in the stream.
                writer.Write(objPrimeSoldier.BulletFrame);
                writer.Write(objPrimeSoldier.BulletOffset.X);
                writer.Write(objPrimeSoldier.BulletOffset.Y);
                writer.Write(objPrimeSoldier.BulletOffset.Z);
                writer.Write(objPrimeSoldier.GrenadeFrame);
                writer.Write(objPrimeSoldier.GrenadeOffset.X);
                writer.Write(objPrimeSoldier.GrenadeOffset.Y);
                writer.Write(objPrimeSoldier.GrenadeOffset.Z);
                writer.Write(objPrimeSoldier.HangOffset.X);
                writer.Write(objPrimeSoldier.HangOffset.Y);
                writer.Write(objPrimeSoldier.HangOffset.Z);
                writer.Write(objPrimeSoldier.MeleeRange);
            }
        }

        public override List<String> GetDendencies(Object obj) // RW
        {
            Paris.Game.Actor.PrimeSoldier objPrimeSoldier = (Paris.Game.Actor.PrimeSoldier)obj;
            List<String> dendencies = base.GetDendencies(obj);// get all the stuff in the extended class
            dendencies.Add("ParisSerializer.PrimeSoldierReadWriter");
            dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\PrimeSoldierSerializer.cs");
            return dendencies;
        }
    }
}
