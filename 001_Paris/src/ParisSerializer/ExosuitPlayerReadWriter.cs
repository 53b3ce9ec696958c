/*
 * Serializes the player type named by LinkedClass through PlayerReadWriter and adds no fields; in
 * either SerializingInstances mode its stream is the player layout written by the base.
 */
namespace ParisSerializer
{
    public class ExosuitPlayerReadWriter : PlayerReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.ExosuitPlayer";
        }
        public override void Read(System.IO.BinaryReader reader, ref object obj)
        {
            // The ExosuitPlayer is constructed here, before the base runs, so the base readers
            // receive an ExosuitPlayer to fill.
            if (obj == null) obj = new global::Paris.Game.Actor.ExosuitPlayer();
            base.Read(reader,ref obj);
            global::Paris.Game.Actor.ExosuitPlayer objInstance = (global::Paris.Game.Actor.ExosuitPlayer)obj;

            if (global::Paris.Engine.ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }
        public override void Write(System.IO.BinaryWriter writer, object obj)
        {
            // Writing defers entirely to PlayerReadWriter, which keeps the byte order that Read
            // expects.
            base.Write(writer, obj);
            global::Paris.Game.Actor.ExosuitPlayer objInstance = (global::Paris.Game.Actor.ExosuitPlayer)obj;

            if (global::Paris.Engine.ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }
        public override System.Collections.Generic.List<string> GetDendencies(object obj)
        {
            global::Paris.Game.Actor.ExosuitPlayer obj0 = (global::Paris.Game.Actor.ExosuitPlayer)obj;
            // The returned list holds PlayerReadWriter's entries, followed by this reader's name
            // and source path.
            System.Collections.Generic.List<string> dependencies = base.GetDendencies(obj);
			dependencies.Add("ParisSerializer.ExosuitPlayerReadWriter");
			dependencies.Add(@"Paris\Game\ParisSerializer\Paris\Game\Actor\ExosuitPlayerSerializer.cs");
            return dependencies;
        }
    }
}
