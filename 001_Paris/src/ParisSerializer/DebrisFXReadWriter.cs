/*
 * Reads and writes the effect type named by LinkedClass by delegating to GameFXReadWriter; it adds
 * no bytes, so the layout and the SerializingInstances branching belong entirely to the base.
 */
namespace ParisSerializer
{
    public class DebrisFXReadWriter : GameFXReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.DebrisFX";
        }
        public override void Read(System.IO.BinaryReader reader, ref object obj)
        {
            // A new DebrisFX is made only when no target is given; an existing object is filled in
            // place by the base readers.
            if (obj == null) obj = new global::Paris.Game.Actor.DebrisFX();
            base.Read(reader,ref obj);
            global::Paris.Game.Actor.DebrisFX objInstance = (global::Paris.Game.Actor.DebrisFX)obj;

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
            global::Paris.Game.Actor.DebrisFX objInstance = (global::Paris.Game.Actor.DebrisFX)obj;

            if (global::Paris.Engine.ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }
        public override System.Collections.Generic.List<string> GetDendencies(object obj)
        {
            global::Paris.Game.Actor.DebrisFX obj0 = (global::Paris.Game.Actor.DebrisFX)obj;
            // Each level of the chain appends to the list its base returns, so entries run from
            // the most basic reader down to this one.
            System.Collections.Generic.List<string> dependencies = base.GetDendencies(obj);
			dependencies.Add("ParisSerializer.DebrisFXReadWriter");
			dependencies.Add(@"Paris\Game\ParisSerializer\Paris\Game\Actor\DebrisFXSerializer.cs");
            return dependencies;
        }
    }
}
