/*
 * Serializes a MunsterLander through BossReadWriter only: both branches on
 * ParisObject.SerializingInstances are empty, so its stream is the base layout with nothing
 * appended. GetDendencies adds this reader's name and a backslash path to the base list.
 */
namespace ParisSerializer
{
    using Paris.Engine;
    using Paris.Game.Actor;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class MunsterLanderReadWriter : BossReadWriter
    {
        public override List<string> GetDendencies(object obj)
        {
            MunsterLander lander = (MunsterLander) obj;
            List<string> dendencies = base.GetDendencies(obj);
            dendencies.Add("ParisSerializer.MunsterLanderReadWriter");
            dendencies.Add("Paris/Game/ParisSerializer/Paris/Game/Actor/MunsterLanderSerializer.cs".Replace("/", @"\"));
            return dendencies;
        }

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.MunsterLander";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            if (obj == null)
            {
                // Made here only for a null target, so base.Read gets a MunsterLander to fill and
                // the cast below holds.
                obj = new MunsterLander();
            }
            base.Read(reader, ref obj);
            MunsterLander lander = (MunsterLander) obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            // Write mirrors Read: base data only.
            base.Write(writer, obj);
            MunsterLander lander = (MunsterLander) obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }
    }
}
