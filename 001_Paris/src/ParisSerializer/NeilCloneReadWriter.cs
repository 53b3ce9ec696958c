/*
 * Serializes a NeilClone after the EnemyReadWriter data, adding its name and talk text only when
 * ParisObject.SerializingInstances is false; instance streams carry nothing extra. GetDendencies
 * lists LocID because both fields are stored as that enum's int value.
 */
namespace ParisSerializer
{
    using Paris.Engine;
    using Paris.Game.Actor;
    using Paris.Game.Data;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class NeilCloneReadWriter : EnemyReadWriter
    {
        public override List<string> GetDendencies(object obj)
        {
            NeilClone clone = (NeilClone) obj;
            List<string> dendencies = base.GetDendencies(obj);
            dendencies.Add("ParisSerializer.NeilCloneReadWriter");
            dendencies.Add("Paris/Game/ParisSerializer/Paris/Game/Actor/NeilCloneSerializer.cs".Replace("/", @"\"));
            dendencies.Add("Paris.Game.Data.LocID");
            return dendencies;
        }

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.NeilClone";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            if (obj == null)
            {
                // Created only for a null target so base.Read fills a NeilClone.
                obj = new NeilClone();
            }
            base.Read(reader, ref obj);
            NeilClone clone = (NeilClone) obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
                // Eight bytes in all: two ints cast back to LocID without a range check, in the
                // order Write emits them.
                clone.NpcName = (LocID) reader.ReadInt32();
                clone.TalkText = (LocID) reader.ReadInt32();
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);
            NeilClone clone = (NeilClone) obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
                // NpcName must precede TalkText to match Read.
                writer.Write((int) clone.NpcName);
                writer.Write((int) clone.TalkText);
            }
        }
    }
}
