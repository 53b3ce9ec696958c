/*
 * Serializes a Neil after the BossReadWriter data, storing three class-level values only when
 * ParisObject.SerializingInstances is false; the instance branch adds nothing. Read and Write both
 * call the base class first, then handle MaxHP2ndForm, the name and the talk text in one fixed
 * order.
 */
namespace ParisSerializer
{
    using Paris.Engine;
    using Paris.Game.Actor;
    using Paris.Game.Data;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class NeilReadWriter : BossReadWriter
    {
        public override List<string> GetDendencies(object obj)
        {
            Neil neil = (Neil) obj;
            List<string> dendencies = base.GetDendencies(obj);
            dendencies.Add("ParisSerializer.NeilReadWriter");
            dendencies.Add("Paris/Game/ParisSerializer/Paris/Game/Actor/NeilSerializer.cs".Replace("/", @"\"));
            dendencies.Add("Paris.Game.Data.LocID");
            return dendencies;
        }

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Neil";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            if (obj == null)
            {
                // Only a null target is replaced, so the base call fills this Neil.
                obj = new Neil();
            }
            base.Read(reader, ref obj);
            Neil neil = (Neil) obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
                // Twelve bytes: an int for MaxHP2ndForm, then two ints cast to LocID without a
                // range check.
                neil.MaxHP2ndForm = reader.ReadInt32();
                neil.NpcName = (LocID) reader.ReadInt32();
                neil.TalkText = (LocID) reader.ReadInt32();
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);
            Neil neil = (Neil) obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
                // Same order as Read; a change on one side needs the same change on the other.
                writer.Write(neil.MaxHP2ndForm);
                writer.Write((int) neil.NpcName);
                writer.Write((int) neil.TalkText);
            }
        }
    }
}
