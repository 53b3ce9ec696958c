/*
 * Serializes the enemy type named by LinkedClass through EnemyReadWriter without extra fields, so
 * its layout is Enemy's in whichever SerializingInstances mode is active.
 */
namespace ParisSerializer
{
    public class FatsoReadWriter : EnemyReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Fatso";
        }
        public override void Read(System.IO.BinaryReader reader, ref object obj)
        {
            // EnemyReadWriter.Read does not create an object, so a null obj is replaced with a
            // Fatso here before the chain reads into it.
            if (obj == null) obj = new global::Paris.Game.Actor.Fatso();
            base.Read(reader,ref obj);
            global::Paris.Game.Actor.Fatso objInstance = (global::Paris.Game.Actor.Fatso)obj;

            if (global::Paris.Engine.ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }
        public override void Write(System.IO.BinaryWriter writer, object obj)
        {
            // This call writes the full Enemy record, and nothing follows it for Fatso.
            base.Write(writer, obj);
            global::Paris.Game.Actor.Fatso objInstance = (global::Paris.Game.Actor.Fatso)obj;

            if (global::Paris.Engine.ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }
        public override System.Collections.Generic.List<string> GetDendencies(object obj)
        {
            global::Paris.Game.Actor.Fatso obj0 = (global::Paris.Game.Actor.Fatso)obj;
            // The list inherits Enemy's entries, including its two enum type names, and appends
            // this reader's own two.
            System.Collections.Generic.List<string> dependencies = base.GetDendencies(obj);
			dependencies.Add("ParisSerializer.FatsoReadWriter");
			dependencies.Add(@"Paris\Game\ParisSerializer\Paris\Game\Actor\FatsoSerializer.cs");
            return dependencies;
        }
    }
}
