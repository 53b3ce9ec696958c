/*
 * Serializes a Looper after the EnemyReadWriter data, storing one field for each mode of
 * ParisObject.SerializingInstances: the animation direction for instances and the top speed
 * otherwise. MegaLooperReadWriter derives from this class and calls its Read and Write, so the
 * layout here is also part of every MegaLooper stream.
 */
namespace ParisSerializer
{
    using Paris.Engine;
    using Paris.Game.Actor;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class LooperReadWriter : EnemyReadWriter
    {
        public override List<string> GetDendencies(object obj)
        {
            Looper looper = (Looper) obj;
            List<string> dendencies = base.GetDendencies(obj);
            dendencies.Add("ParisSerializer.LooperReadWriter");
            dendencies.Add("Paris/Game/ParisSerializer/Paris/Game/Actor/LooperSerializer.cs".Replace("/", @"\"));
            return dendencies;
        }

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Looper";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            // When a derived reader has already created its object, obj is not null and that
            // object is kept rather than replaced by a Looper.
            if (obj == null)
            {
                obj = new Looper();
            }
            base.Read(reader, ref obj);
            Looper looper = (Looper) obj;
            if (ParisObject.SerializingInstances)
            {
                looper.ReverseAnimation = reader.ReadBoolean();
            }
            else
            {
                looper.MaxSpeed = reader.ReadSingle();
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);
            Looper looper = (Looper) obj;
            if (ParisObject.SerializingInstances)
            {
                writer.Write(looper.ReverseAnimation);
            }
            else
            {
                writer.Write(looper.MaxSpeed);
            }
        }
    }
}
