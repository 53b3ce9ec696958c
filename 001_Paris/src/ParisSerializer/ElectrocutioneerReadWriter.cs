/*
 * Serializes the enemy type named by LinkedClass through EnemyReadWriter only and writes no extra
 * fields. In instance mode its record therefore ends with Enemy's HasRespawn and ViewDistance
 * values; otherwise it ends with Enemy's damage and respawn values.
 */
namespace ParisSerializer
{
    public class ElectrocutioneerReadWriter : EnemyReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Electrocutioneer";
        }
        public override void Read(System.IO.BinaryReader reader, ref object obj)
        {
            // EnemyReadWriter.Read creates nothing itself, so the Electrocutioneer made here is
            // the object the whole chain fills.
            if (obj == null) obj = new global::Paris.Game.Actor.Electrocutioneer();
            base.Read(reader,ref obj);
            global::Paris.Game.Actor.Electrocutioneer objInstance = (global::Paris.Game.Actor.Electrocutioneer)obj;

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
            global::Paris.Game.Actor.Electrocutioneer objInstance = (global::Paris.Game.Actor.Electrocutioneer)obj;

            if (global::Paris.Engine.ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }
        public override System.Collections.Generic.List<string> GetDendencies(object obj)
        {
            global::Paris.Game.Actor.Electrocutioneer obj0 = (global::Paris.Game.Actor.Electrocutioneer)obj;
            // The returned list holds Enemy's entries, then this reader's name and source path.
            System.Collections.Generic.List<string> dependencies = base.GetDendencies(obj);
			dependencies.Add("ParisSerializer.ElectrocutioneerReadWriter");
			dependencies.Add(@"Paris\Game\ParisSerializer\Paris\Game\Actor\ElectrocutioneerSerializer.cs");
            return dependencies;
        }
    }
}
