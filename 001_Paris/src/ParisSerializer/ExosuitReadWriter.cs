/*
 * Serializes the boss type named by LinkedClass on top of BossReadWriter and appends its own
 * fields after the base's. With ParisObject.SerializingInstances set, it stores the debris
 * material as an Int32; otherwise it stores six Int32 damage values. Read and Write follow the
 * same field order under the same flag value, so changing one means changing the other.
 */
namespace ParisSerializer
{
    public class ExosuitReadWriter : BossReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Exosuit";
        }
        public override void Read(System.IO.BinaryReader reader, ref object obj)
        {
            if (obj == null) obj = new global::Paris.Game.Actor.Exosuit();
            base.Read(reader,ref obj);
            global::Paris.Game.Actor.Exosuit objInstance = (global::Paris.Game.Actor.Exosuit)obj;

            if (global::Paris.Engine.ParisObject.SerializingInstances)
            {
                // The material enum is carried as its Int32 value; Write uses the matching
                // (System.Int32) cast, and GetDendencies names DebrisFX+Materials for it.
                objInstance.Material = (global::Paris.Game.Actor.DebrisFX.Materials)reader.ReadInt32();
            }
            else
            {
                // Six Int32 values, 24 bytes; the sword pairs put the Elm value before the Raw
                // one, and Write must keep that order.
                objInstance.FulguropointDmg = reader.ReadInt32();
                objInstance.FulguropointDmgElm = reader.ReadInt32();
                objInstance.SwordDmgElm = reader.ReadInt32();
                objInstance.SwordDmgRaw = reader.ReadInt32();
                objInstance.SwordPlantDmgElm = reader.ReadInt32();
                objInstance.SwordPlantDmgRaw = reader.ReadInt32();
            }
        }
        public override void Write(System.IO.BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);
            global::Paris.Game.Actor.Exosuit objInstance = (global::Paris.Game.Actor.Exosuit)obj;

            if (global::Paris.Engine.ParisObject.SerializingInstances)
            {
                writer.Write((System.Int32)objInstance.Material);
            }
            else
            {
                writer.Write(objInstance.FulguropointDmg);
                writer.Write(objInstance.FulguropointDmgElm);
                writer.Write(objInstance.SwordDmgElm);
                writer.Write(objInstance.SwordDmgRaw);
                writer.Write(objInstance.SwordPlantDmgElm);
                writer.Write(objInstance.SwordPlantDmgRaw);
            }
        }
        public override System.Collections.Generic.List<string> GetDendencies(object obj)
        {
            global::Paris.Game.Actor.Exosuit obj0 = (global::Paris.Game.Actor.Exosuit)obj;
            System.Collections.Generic.List<string> dependencies = base.GetDendencies(obj);
			dependencies.Add("ParisSerializer.ExosuitReadWriter");
			dependencies.Add(@"Paris\Game\ParisSerializer\Paris\Game\Actor\ExosuitSerializer.cs");
			// The '+' form names the Materials enum nested in DebrisFX.
			dependencies.Add("Paris.Game.Actor.DebrisFX+Materials");
            return dependencies;
        }
    }
}
