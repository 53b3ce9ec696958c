/*
 * Serializes a MetalWolfProjectile entirely through Actor2dReadWriter: both branches on
 * ParisObject.SerializingInstances are empty, so the stream carries only the base data.
 * GetDendencies appends this reader's name and a path whose forward slashes are replaced with
 * backslashes, and LinkedClass returns the projectile type name.
 */
namespace ParisSerializer
{
    using Paris.Engine;
    using Paris.Game.Actor;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class MetalWolfProjectileReadWriter : Actor2dReadWriter
    {
        public override List<string> GetDendencies(object obj)
        {
            MetalWolfProjectile metalWolfProjectile = (MetalWolfProjectile) obj;
            List<string> dendencies = base.GetDendencies(obj);
            dendencies.Add("ParisSerializer.MetalWolfProjectileReadWriter");
            dendencies.Add("Paris/Game/ParisSerializer/Paris/Game/Actor/MetalWolfProjectileSerializer.cs".Replace("/", @"\"));
            return dendencies;
        }

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.MetalWolfProjectile";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            if (obj == null)
            {
                // Created here only when the caller passes null, which hands base.Read a non-null
                // object of this type.
                obj = new MetalWolfProjectile();
            }
            base.Read(reader, ref obj);
            MetalWolfProjectile metalWolfProjectile = (MetalWolfProjectile) obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            // Base data is written first, exactly as Read consumes it.
            base.Write(writer, obj);
            MetalWolfProjectile metalWolfProjectile = (MetalWolfProjectile) obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }
    }
}
