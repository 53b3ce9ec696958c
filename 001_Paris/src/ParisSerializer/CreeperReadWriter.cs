/*
 * Handles the actor type named by LinkedClass by passing everything through RunnerReadWriter; it
 * adds no fields in either SerializingInstances mode, so the stream holds only the base layout.
 */
namespace ParisSerializer
{
    public class CreeperReadWriter : RunnerReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Creeper";
        }
        public override void Read(System.IO.BinaryReader reader, ref object obj)
        {
            // The Creeper is created before base.Read, so every base reader receives a non-null
            // Creeper to fill.
            if (obj == null) obj = new global::Paris.Game.Actor.Creeper();
            base.Read(reader,ref obj);
            global::Paris.Game.Actor.Creeper objInstance = (global::Paris.Game.Actor.Creeper)obj;

            if (global::Paris.Engine.ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }
        public override void Write(System.IO.BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);
            global::Paris.Game.Actor.Creeper objInstance = (global::Paris.Game.Actor.Creeper)obj;

            if (global::Paris.Engine.ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }
        public override System.Collections.Generic.List<string> GetDendencies(object obj)
        {
            global::Paris.Game.Actor.Creeper obj0 = (global::Paris.Game.Actor.Creeper)obj;
            // Base entries come first, and this reader's class name and source path are appended
            // after them.
            System.Collections.Generic.List<string> dependencies = base.GetDendencies(obj);
			dependencies.Add("ParisSerializer.CreeperReadWriter");
			dependencies.Add(@"Paris\Game\ParisSerializer\Paris\Game\Actor\CreeperSerializer.cs");
            return dependencies;
        }
    }
}
