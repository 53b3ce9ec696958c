/*
 * Reads and writes a BossShield as the Actor2dReadWriter data followed by its own fields, calling
 * the base class first in both directions so the two streams line up. When
 * ParisObject.SerializingInstances is set, Read and Write handle the same three values in the same
 * order; otherwise no extra bytes follow the base data.
 */
namespace ParisSerializer
{
    using Paris.Engine;
    using Paris.Game.Actor.Objects;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class BossShieldReadWriter : Actor2dReadWriter
    {
        public override List<string> GetDendencies(object obj)
        {
            BossShield shield = (BossShield) obj;
            List<string> dendencies = base.GetDendencies(obj);
            dendencies.Add("ParisSerializer.BossShieldReadWriter");
            dendencies.Add("Paris/Game/ParisSerializer/Paris/Game/Actor/Objects/BossShieldSerializer.cs".Replace("/", @"\"));
            return dendencies;
        }

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Objects.BossShield";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            // A new BossShield is made only when the caller passes null, so base.Read fills this
            // derived object rather than receiving null.
            if (obj == null)
            {
                obj = new BossShield();
            }
            base.Read(reader, ref obj);
            BossShield shield = (BossShield) obj;
            if (ParisObject.SerializingInstances)
            {
                // Order must match Write: a one-byte bool, then two four-byte ints, nine bytes in
                // all.
                shield.DisablePlayerLock = reader.ReadBoolean();
                shield.ShieldHeight = reader.ReadInt32();
                shield.ShieldWidth = reader.ReadInt32();
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);
            BossShield shield = (BossShield) obj;
            if (ParisObject.SerializingInstances)
            {
                writer.Write(shield.DisablePlayerLock);
                writer.Write(shield.ShieldHeight);
                writer.Write(shield.ShieldWidth);
            }
            else
            {
            }
        }
    }
}
