/*
 * Serializes a MegaLooper by reusing LooperReadWriter, so its stream is the Looper layout,
 * including the one field chosen by ParisObject.SerializingInstances, and nothing more. Its
 * dependencies extend the Looper list, so the result carries both readers' entries.
 */
namespace ParisSerializer
{
    using Paris.Engine;
    using Paris.Game.Actor;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class MegaLooperReadWriter : LooperReadWriter
    {
        public override List<string> GetDendencies(object obj)
        {
            MegaLooper looper = (MegaLooper) obj;
            List<string> dendencies = base.GetDendencies(obj);
            dendencies.Add("ParisSerializer.MegaLooperReadWriter");
            dendencies.Add("Paris/Game/ParisSerializer/Paris/Game/Actor/MegaLooperSerializer.cs".Replace("/", @"\"));
            return dendencies;
        }

        public override string LinkedClass()
        {
            // Overrides the Looper name so this reader is linked to the derived type.
            return "Paris.Game.Actor.MegaLooper";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            if (obj == null)
            {
                // Creating the MegaLooper first matters: LooperReadWriter.Read only creates a
                // Looper when obj is null, so this object survives the base call.
                obj = new MegaLooper();
            }
            base.Read(reader, ref obj);
            MegaLooper looper = (MegaLooper) obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);
            MegaLooper looper = (MegaLooper) obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }
    }
}
