/*
 * Connects the ending cutscene type named by LinkedClass to EndingReadWriter without adding data,
 * so in both SerializingInstances modes its stream is the base stream and only GetDendencies
 * differs.
 */
namespace ParisSerializer
{
    public class EndingCampReadWriter : EndingReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.GameCutscene.EndingCamp";
        }
        public override void Read(System.IO.BinaryReader reader, ref object obj)
        {
            // The object is made before base.Read, so every reader in the chain receives this
            // EndingCamp instead of a null reference.
            if (obj == null) obj = new global::Paris.Game.Actor.GameCutscene.EndingCamp();
            base.Read(reader,ref obj);
            global::Paris.Game.Actor.GameCutscene.EndingCamp objInstance = (global::Paris.Game.Actor.GameCutscene.EndingCamp)obj;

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
            global::Paris.Game.Actor.GameCutscene.EndingCamp objInstance = (global::Paris.Game.Actor.GameCutscene.EndingCamp)obj;

            if (global::Paris.Engine.ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }
        public override System.Collections.Generic.List<string> GetDendencies(object obj)
        {
            global::Paris.Game.Actor.GameCutscene.EndingCamp obj0 = (global::Paris.Game.Actor.GameCutscene.EndingCamp)obj;
            // The base list already holds the entries of every reader above this one; two more are
            // appended here.
            System.Collections.Generic.List<string> dependencies = base.GetDendencies(obj);
			dependencies.Add("ParisSerializer.EndingCampReadWriter");
			dependencies.Add(@"Paris\Game\ParisSerializer\Paris\Game\Actor\GameCutscene\EndingCampSerializer.cs");
            return dependencies;
        }
    }
}
