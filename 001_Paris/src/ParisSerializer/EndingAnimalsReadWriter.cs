/*
 * Serializes the ending cutscene type named by LinkedClass by deferring to EndingReadWriter. Read
 * creates the object if needed and lets the base read everything, and Write likewise emits only
 * base fields.
 */
namespace ParisSerializer
{
    public class EndingAnimalsReadWriter : EndingReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.GameCutscene.EndingAnimals";
        }
        public override void Read(System.IO.BinaryReader reader, ref object obj)
        {
            // Passing null yields a new EndingAnimals; passing an object of another type makes the
            // cast below throw InvalidCastException.
            if (obj == null) obj = new global::Paris.Game.Actor.GameCutscene.EndingAnimals();
            base.Read(reader,ref obj);
            global::Paris.Game.Actor.GameCutscene.EndingAnimals objInstance = (global::Paris.Game.Actor.GameCutscene.EndingAnimals)obj;

            if (global::Paris.Engine.ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }
        public override void Write(System.IO.BinaryWriter writer, object obj)
        {
            // Base fields are written first, matching the order in which Read consumes them.
            base.Write(writer, obj);
            global::Paris.Game.Actor.GameCutscene.EndingAnimals objInstance = (global::Paris.Game.Actor.GameCutscene.EndingAnimals)obj;

            if (global::Paris.Engine.ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }
        public override System.Collections.Generic.List<string> GetDendencies(object obj)
        {
            global::Paris.Game.Actor.GameCutscene.EndingAnimals obj0 = (global::Paris.Game.Actor.GameCutscene.EndingAnimals)obj;
            // The list ends with this reader's name and its serializer source path, after all base
            // entries.
            System.Collections.Generic.List<string> dependencies = base.GetDendencies(obj);
			dependencies.Add("ParisSerializer.EndingAnimalsReadWriter");
			dependencies.Add(@"Paris\Game\ParisSerializer\Paris\Game\Actor\GameCutscene\EndingAnimalsSerializer.cs");
            return dependencies;
        }
    }
}
