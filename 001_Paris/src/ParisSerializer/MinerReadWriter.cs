/*
 * Serializes a Miner by deferring wholly to EnemyReadWriter: the branches on
 * ParisObject.SerializingInstances are empty, so no bytes follow the base data. The class adds its
 * own dependency entries and names the linked Miner type.
 */
namespace ParisSerializer
{
    using Paris.Engine;
    using Paris.Game.Actor;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class MinerReadWriter : EnemyReadWriter
    {
        public override List<string> GetDendencies(object obj)
        {
            Miner miner = (Miner) obj;
            List<string> dendencies = base.GetDendencies(obj);
            dendencies.Add("ParisSerializer.MinerReadWriter");
            dendencies.Add("Paris/Game/ParisSerializer/Paris/Game/Actor/MinerSerializer.cs".Replace("/", @"\"));
            return dendencies;
        }

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Miner";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            if (obj == null)
            {
                // A new Miner replaces only a null target, so base.Read fills this derived object.
                obj = new Miner();
            }
            base.Read(reader, ref obj);
            Miner miner = (Miner) obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            // Only base data is written, matching Read.
            base.Write(writer, obj);
            Miner miner = (Miner) obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }
    }
}
