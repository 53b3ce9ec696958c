/*
 * Serializes the animal type named by LinkedClass via AnimalReadWriter with no fields of its own;
 * the base governs the byte layout in both SerializingInstances modes.
 */
namespace ParisSerializer
{
    public class FoxReadWriter : AnimalReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Fox";
        }
        public override void Read(System.IO.BinaryReader reader, ref object obj)
        {
            // A new Fox is created only when the caller supplies none, so base.Read always has a
            // Fox to fill.
            if (obj == null) obj = new global::Paris.Game.Actor.Fox();
            base.Read(reader,ref obj);
            global::Paris.Game.Actor.Fox objInstance = (global::Paris.Game.Actor.Fox)obj;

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
            global::Paris.Game.Actor.Fox objInstance = (global::Paris.Game.Actor.Fox)obj;

            if (global::Paris.Engine.ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }
        public override System.Collections.Generic.List<string> GetDendencies(object obj)
        {
            global::Paris.Game.Actor.Fox obj0 = (global::Paris.Game.Actor.Fox)obj;
            // This reader's name and source path are added after the base entries, and the list is
            // returned.
            System.Collections.Generic.List<string> dependencies = base.GetDendencies(obj);
			dependencies.Add("ParisSerializer.FoxReadWriter");
			dependencies.Add(@"Paris\Game\ParisSerializer\Paris\Game\Actor\FoxSerializer.cs");
            return dependencies;
        }
    }
}
