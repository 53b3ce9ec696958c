/*
 * Serializes a ConditionnalObject as the AnimatedGameObjectReadWriter data plus one visibility
 * setting, calling the base class first in both Read and Write. The setting is stored only when
 * ParisObject.SerializingInstances is false; in instance mode nothing follows the base data.
 * GetDendencies also lists the nested VisibleCondition enum, written in the .NET Outer+Nested
 * form.
 */
namespace ParisSerializer
{
    using Paris.Engine;
    using Paris.Game.Actor.Objects;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class ConditionnalObjectReadWriter : AnimatedGameObjectReadWriter
    {
        public override List<string> GetDendencies(object obj)
        {
            ConditionnalObject obj2 = (ConditionnalObject) obj;
            List<string> dendencies = base.GetDendencies(obj);
            dendencies.Add("ParisSerializer.ConditionnalObjectReadWriter");
            dendencies.Add("Paris/Game/ParisSerializer/Paris/Game/Actor/Objects/ConditionnalObjectSerializer.cs".Replace("/", @"\"));
            dendencies.Add("Paris.Game.Actor.Objects.ConditionnalObject+VisibleCondition");
            return dendencies;
        }

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Objects.ConditionnalObject";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            if (obj == null)
            {
                // Made here only for a null target, so base.Read receives this derived instance.
                obj = new ConditionnalObject();
            }
            base.Read(reader, ref obj);
            ConditionnalObject obj2 = (ConditionnalObject) obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
                // Four bytes are read back as the enum without a range check, matching the int
                // cast in Write.
                obj2.VisibilityCondition = (ConditionnalObject.VisibleCondition) reader.ReadInt32();
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);
            ConditionnalObject obj2 = (ConditionnalObject) obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
                writer.Write((int) obj2.VisibilityCondition);
            }
        }
    }
}
