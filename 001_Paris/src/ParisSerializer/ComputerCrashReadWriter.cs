/*
 * Serializes the cutscene type named by LinkedClass through the CutsceneReadWriter chain and adds
 * no bytes of its own in either SerializingInstances mode. Read builds the concrete object when
 * none is supplied and passes it up the chain, while Write and GetDendencies defer to the base, so
 * only the dependency list grows.
 */
namespace ParisSerializer
{
    public class ComputerCrashReadWriter : CutsceneReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.GameCutscene.ComputerCrash";
        }
        public override void Read(System.IO.BinaryReader reader, ref object obj)
        {
            // An object passed in by the caller is filled in place; if it is of another type, the
            // cast below throws InvalidCastException.
            if (obj == null) obj = new global::Paris.Game.Actor.GameCutscene.ComputerCrash();
            base.Read(reader,ref obj);
            global::Paris.Game.Actor.GameCutscene.ComputerCrash objInstance = (global::Paris.Game.Actor.GameCutscene.ComputerCrash)obj;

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
            global::Paris.Game.Actor.GameCutscene.ComputerCrash objInstance = (global::Paris.Game.Actor.GameCutscene.ComputerCrash)obj;

            if (global::Paris.Engine.ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }
        public override System.Collections.Generic.List<string> GetDendencies(object obj)
        {
            global::Paris.Game.Actor.GameCutscene.ComputerCrash obj0 = (global::Paris.Game.Actor.GameCutscene.ComputerCrash)obj;
            System.Collections.Generic.List<string> dependencies = base.GetDendencies(obj);
			dependencies.Add("ParisSerializer.ComputerCrashReadWriter");
			dependencies.Add(@"Paris\Game\ParisSerializer\Paris\Game\Actor\GameCutscene\ComputerCrashSerializer.cs");
            return dependencies;
        }
    }
}
