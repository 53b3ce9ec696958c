/*
 * Serializes the ending cutscene type named by LinkedClass via EndingReadWriter and contributes no
 * bytes. Read, Write and GetDendencies each call the base first; none of them adds to the data,
 * and only two dependency names are added.
 */
namespace ParisSerializer
{
    public class EndingChoppyReadWriter : EndingReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.GameCutscene.EndingChoppy";
        }
        public override void Read(System.IO.BinaryReader reader, ref object obj)
        {
            // With null input a new EndingChoppy is built; with an existing one, the base readers
            // overwrite its fields in place.
            if (obj == null) obj = new global::Paris.Game.Actor.GameCutscene.EndingChoppy();
            base.Read(reader,ref obj);
            global::Paris.Game.Actor.GameCutscene.EndingChoppy objInstance = (global::Paris.Game.Actor.GameCutscene.EndingChoppy)obj;

            if (global::Paris.Engine.ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }
        public override void Write(System.IO.BinaryWriter writer, object obj)
        {
            // All serialized data comes from this base call, since this reader writes nothing
            // further in either mode.
            base.Write(writer, obj);
            global::Paris.Game.Actor.GameCutscene.EndingChoppy objInstance = (global::Paris.Game.Actor.GameCutscene.EndingChoppy)obj;

            if (global::Paris.Engine.ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }
        public override System.Collections.Generic.List<string> GetDendencies(object obj)
        {
            global::Paris.Game.Actor.GameCutscene.EndingChoppy obj0 = (global::Paris.Game.Actor.GameCutscene.EndingChoppy)obj;
            System.Collections.Generic.List<string> dependencies = base.GetDendencies(obj);
			dependencies.Add("ParisSerializer.EndingChoppyReadWriter");
			dependencies.Add(@"Paris\Game\ParisSerializer\Paris\Game\Actor\GameCutscene\EndingChoppySerializer.cs");
            return dependencies;
        }
    }
}
