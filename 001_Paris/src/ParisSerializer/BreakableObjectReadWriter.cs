/*
 * Serializes a BreakableObject after the data handled by CharacterReadWriter, with
 * ParisObject.SerializingInstances choosing between two layouts. In instance mode only the item
 * drop follows the base data; otherwise ten class-level settings follow. GetDendencies adds this
 * reader and the enum types stored as integers, naming nested enums in the .NET Outer+Nested form.
 * Read and Write must visit fields in identical order, since nothing in the stream marks where one
 * field ends.
 */
namespace ParisSerializer
{
    using Paris.Engine;
    using Paris.Game.Actor;
    using Paris.Game.Actor.Objects;
    using Paris.Game.Data;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class BreakableObjectReadWriter : CharacterReadWriter
    {
        public override List<string> GetDendencies(object obj)
        {
            BreakableObject obj2 = (BreakableObject) obj;
            List<string> dendencies = base.GetDendencies(obj);
            dendencies.Add("ParisSerializer.BreakableObjectReadWriter");
            dendencies.Add("Paris/Game/ParisSerializer/Paris/Game/Actor/Objects/BreakableObjectSerializer.cs".Replace("/", @"\"));
            dendencies.Add("Paris.Game.Actor.Objects.BreakableObjectType");
            // The plus sign is the .NET separator between an outer type and its nested type, here
            // Materials inside DebrisFX.
            dendencies.Add("Paris.Game.Actor.DebrisFX+Materials");
            dendencies.Add("Paris.Game.Actor.BigExplosionFX+Patterns");
            dendencies.Add("Paris.Game.Data.ItemType");
            return dendencies;
        }

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Objects.BreakableObject";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            if (obj == null)
            {
                obj = new BreakableObject();
            }
            base.Read(reader, ref obj);
            BreakableObject obj2 = (BreakableObject) obj;
            if (ParisObject.SerializingInstances)
            {
                // The int is cast back without a check, so a value that names no ItemType member
                // still loads.
                obj2.ItemDrop = (ItemType) reader.ReadInt32();
            }
            else
            {
                // The class layout takes 25 bytes: five four-byte values (four enums as ints and
                // one float) and five one-byte bools, in the order Write emits them.
                obj2.BreakableType = (BreakableObjectType) reader.ReadInt32();
                obj2.ClassItemDrop = (ItemType) reader.ReadInt32();
                obj2.DeathTimer = reader.ReadSingle();
                obj2.ExplosionPattern = (BigExplosionFX.Patterns) reader.ReadInt32();
                obj2.HasGravity = reader.ReadBoolean();
                obj2.Material = (DebrisFX.Materials) reader.ReadInt32();
                obj2.NeverDeflect = reader.ReadBoolean();
                obj2.OnlyDestroyableByC4 = reader.ReadBoolean();
                obj2.PhysicalCollision = reader.ReadBoolean();
                obj2.SpawnDebrisOnDeath = reader.ReadBoolean();
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);
            BreakableObject obj2 = (BreakableObject) obj;
            if (ParisObject.SerializingInstances)
            {
                // Enums are stored as their underlying int so Read can cast them back.
                writer.Write((int) obj2.ItemDrop);
            }
            else
            {
                writer.Write((int) obj2.BreakableType);
                writer.Write((int) obj2.ClassItemDrop);
                writer.Write(obj2.DeathTimer);
                writer.Write((int) obj2.ExplosionPattern);
                writer.Write(obj2.HasGravity);
                writer.Write((int) obj2.Material);
                writer.Write(obj2.NeverDeflect);
                writer.Write(obj2.OnlyDestroyableByC4);
                writer.Write(obj2.PhysicalCollision);
                writer.Write(obj2.SpawnDebrisOnDeath);
            }
        }
    }
}
