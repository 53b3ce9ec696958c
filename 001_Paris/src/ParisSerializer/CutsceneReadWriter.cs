/*
 * Forms the Cutscene layer between GameObject2dReadWriter and readers such as
 * BattleForTheArkReadWriter and ComputerCrashReadWriter, and writes nothing beyond the base fields
 * in either SerializingInstances mode. Derived readers call its Read, Write and GetDendencies
 * first and then add their own part.
 */
namespace ParisSerializer
{
    public class CutsceneReadWriter : GameObject2dReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.GameCutscene.Cutscene";
        }
        public override void Read(System.IO.BinaryReader reader, ref object obj)
        {
            // This line sees null only when Cutscene itself is being read; the derived readers
            // shown here pass an object they have already created, so its type is kept.
            if (obj == null) obj = new global::Paris.Game.Actor.GameCutscene.Cutscene();
            base.Read(reader,ref obj);
            global::Paris.Game.Actor.GameCutscene.Cutscene objInstance = (global::Paris.Game.Actor.GameCutscene.Cutscene)obj;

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
            global::Paris.Game.Actor.GameCutscene.Cutscene objInstance = (global::Paris.Game.Actor.GameCutscene.Cutscene)obj;

            if (global::Paris.Engine.ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }
        public override System.Collections.Generic.List<string> GetDendencies(object obj)
        {
            global::Paris.Game.Actor.GameCutscene.Cutscene obj0 = (global::Paris.Game.Actor.GameCutscene.Cutscene)obj;
            // Entries from GameObject2dReadWriter come first in this list.
            System.Collections.Generic.List<string> dependencies = base.GetDendencies(obj);
			dependencies.Add("ParisSerializer.CutsceneReadWriter");
			dependencies.Add(@"Paris\Game\ParisSerializer\Paris\Game\Actor\GameCutscene\CutsceneSerializer.cs");
            return dependencies;
        }
    }
}
