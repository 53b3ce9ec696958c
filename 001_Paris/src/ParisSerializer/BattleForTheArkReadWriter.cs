/*
 * Maps the cutscene type named by LinkedClass to and from a binary stream by handing all field
 * work to CutsceneReadWriter and adding nothing to either layout. Read and Write each run the base
 * first, so the bytes are exactly the base's, and GetDendencies extends the base list with this
 * reader's own names.
 */
namespace ParisSerializer
{
    public class BattleForTheArkReadWriter : CutsceneReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.GameCutscene.BattleForTheArk";
        }
        public override void Read(System.IO.BinaryReader reader, ref object obj)
        {
            // The concrete object has to exist before base.Read runs, because
            // CutsceneReadWriter.Read makes a plain Cutscene only when obj is still null; with
            // this line it fills the BattleForTheArk instead.
            if (obj == null) obj = new global::Paris.Game.Actor.GameCutscene.BattleForTheArk();
            base.Read(reader,ref obj);
            global::Paris.Game.Actor.GameCutscene.BattleForTheArk objInstance = (global::Paris.Game.Actor.GameCutscene.BattleForTheArk)obj;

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
            global::Paris.Game.Actor.GameCutscene.BattleForTheArk objInstance = (global::Paris.Game.Actor.GameCutscene.BattleForTheArk)obj;

            if (global::Paris.Engine.ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }
        public override System.Collections.Generic.List<string> GetDendencies(object obj)
        {
            global::Paris.Game.Actor.GameCutscene.BattleForTheArk obj0 = (global::Paris.Game.Actor.GameCutscene.BattleForTheArk)obj;
            System.Collections.Generic.List<string> dependencies = base.GetDendencies(obj);
			dependencies.Add("ParisSerializer.BattleForTheArkReadWriter");
			dependencies.Add(@"Paris\Game\ParisSerializer\Paris\Game\Actor\GameCutscene\BattleForTheArkSerializer.cs");
            return dependencies;
        }
    }
}
