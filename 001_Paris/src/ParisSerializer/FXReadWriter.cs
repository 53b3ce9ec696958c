/*
 * Serializes FX effects on top of GameObject2d data, not AnimatedGameObject data. It stores its
 * own animation set name and then the DieOnFinish flag in class data, with nothing extra in
 * instance data. The dependency list gains the animation file when a set is named.
 */
using System.Collections.Generic;
using System.IO;
using Paris;
using Paris.Engine;
using Paris.Engine.Effects;

namespace ParisSerializer
{
    /// <summary>
    /// Read/writer of FX: adds the animation set and whether the effect dies when its animation
    /// ends, both class data.
    /// </summary>
    public class FXReadWriter : GameObject2dReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Engine.Effects.FX";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            // Created before base.Read so that the base fills this FX rather than a plain
            // GameObject2d.
            if (obj == null)
                obj = new FX();

            base.Read(reader, ref obj);

            FX fx = (FX)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
                // Same order as Write: animation set, then die on finish.
                fx.AnimationSet = reader.ReadString();
                fx.DieOnFinish = reader.ReadBoolean();
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);

            FX fx = (FX)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
                // A null set is written as "" and reads back as ""; the flag follows as one byte.
                writer.Write(fx.AnimationSet == null ? "" : fx.AnimationSet);
                writer.Write(fx.DieOnFinish);
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            FX fx = (FX)obj;
            List<string> dendencies = base.GetDendencies(obj);
            dendencies.Add("ParisSerializer.FXReadWriter");
            dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Engine\\Effects\\FXSerializer.cs");
            // E.g. a set X adds Data\X; an empty or null set adds no data file.
            if (fx.AnimationSet != null && fx.AnimationSet.Length > 0) dendencies.Add("Data\\" + fx.AnimationSet);
            return dendencies;
        }
    }
}
