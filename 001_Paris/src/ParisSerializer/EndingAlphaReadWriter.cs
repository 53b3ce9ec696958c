/*
 * Handles the ending cutscene type named by LinkedClass via EndingReadWriter and adds no fields in
 * either SerializingInstances mode, so reading and writing it produce exactly the base's byte
 * sequence.
 */
namespace ParisSerializer
{
    public class EndingAlphaReadWriter : EndingReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.GameCutscene.EndingAlpha";
        }
        public override void Read(System.IO.BinaryReader reader, ref object obj)
        {
            // Creating the EndingAlpha first means base.Read gets a non-null object and fills it,
            // keeping the concrete type that the cast after it expects.
            if (obj == null) obj = new global::Paris.Game.Actor.GameCutscene.EndingAlpha();
            base.Read(reader,ref obj);
            global::Paris.Game.Actor.GameCutscene.EndingAlpha objInstance = (global::Paris.Game.Actor.GameCutscene.EndingAlpha)obj;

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
            global::Paris.Game.Actor.GameCutscene.EndingAlpha objInstance = (global::Paris.Game.Actor.GameCutscene.EndingAlpha)obj;

            if (global::Paris.Engine.ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }
        public override System.Collections.Generic.List<string> GetDendencies(object obj)
        {
            global::Paris.Game.Actor.GameCutscene.EndingAlpha obj0 = (global::Paris.Game.Actor.GameCutscene.EndingAlpha)obj;
            // The list from base.GetDendencies is extended in place and returned, with this
            // reader's two entries last.
            System.Collections.Generic.List<string> dependencies = base.GetDendencies(obj);
			dependencies.Add("ParisSerializer.EndingAlphaReadWriter");
			dependencies.Add(@"Paris\Game\ParisSerializer\Paris\Game\Actor\GameCutscene\EndingAlphaSerializer.cs");
            return dependencies;
        }
    }
}
