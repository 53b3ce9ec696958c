/*
 * Serializes the object type named by LinkedClass on top of NPCReadWriter and appends its own
 * fields after the base's. The static ParisObject.SerializingInstances flag decides which fields
 * follow: when it is set, only a reference to the Ladder object is stored; otherwise the ladder
 * offset and platform rectangle are. Read and Write must run under the same flag value and keep
 * the same field order, or every later read is misaligned.
 */
namespace ParisSerializer
{
    public class CookReadWriter : NPCReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Objects.Cook";
        }
        public override void Read(System.IO.BinaryReader reader, ref object obj)
        {
            if (obj == null) obj = new global::Paris.Game.Actor.Objects.Cook();
            base.Read(reader,ref obj);
            global::Paris.Game.Actor.Objects.Cook objInstance = (global::Paris.Game.Actor.Objects.Cook)obj;

            if (global::Paris.Engine.ParisObject.SerializingInstances)
            {
                // The handle is rebuilt from the Guid text that Write stores with Id.ToString() as
                // a length-prefixed string; new Guid throws FormatException if the text does not
                // parse.
                objInstance.Ladder = new global::Paris.Engine.GameObject.GameObjectHandle(new System.Guid(reader.ReadString()));
            }
            else
            {
                System.Single LadderOffset_X = reader.ReadSingle();
                System.Single LadderOffset_Y = reader.ReadSingle();
                objInstance.LadderOffset = new Microsoft.Xna.Framework.Vector2(LadderOffset_X, LadderOffset_Y);
                // These are four Int32 values in X, Y, Width, Height order, 16 bytes in all; a
                // platform of (10, 20, 64, 8) is written and read back in exactly that sequence.
                System.Int32 Platform_X = reader.ReadInt32();
                System.Int32 Platform_Y = reader.ReadInt32();
                System.Int32 Platform_Width = reader.ReadInt32();
                System.Int32 Platform_Height = reader.ReadInt32();
                objInstance.Platform = new Microsoft.Xna.Framework.Rectangle(Platform_X, Platform_Y, Platform_Width, Platform_Height);
            }
        }
        public override void Write(System.IO.BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);
            global::Paris.Game.Actor.Objects.Cook objInstance = (global::Paris.Game.Actor.Objects.Cook)obj;

            if (global::Paris.Engine.ParisObject.SerializingInstances)
            {
                writer.Write(objInstance.Ladder.Id.ToString());
            }
            else
            {
                writer.Write(objInstance.LadderOffset.X);
                writer.Write(objInstance.LadderOffset.Y);
                writer.Write(objInstance.Platform.X);
                writer.Write(objInstance.Platform.Y);
                writer.Write(objInstance.Platform.Width);
                writer.Write(objInstance.Platform.Height);
            }
        }
        public override System.Collections.Generic.List<string> GetDendencies(object obj)
        {
            global::Paris.Game.Actor.Objects.Cook obj0 = (global::Paris.Game.Actor.Objects.Cook)obj;
            System.Collections.Generic.List<string> dependencies = base.GetDendencies(obj);
			dependencies.Add("ParisSerializer.CookReadWriter");
			dependencies.Add(@"Paris\Game\ParisSerializer\Paris\Game\Actor\CookSerializer.cs");
            return dependencies;
        }
    }
}
