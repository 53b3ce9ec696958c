/*
 * Serializes the enemy type named by LinkedClass entirely through EnemyReadWriter and adds no
 * fields, so its stream layout is the Enemy layout for whichever SerializingInstances mode is
 * active.
 */
namespace ParisSerializer
{
    public class CrusherReadWriter : EnemyReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Crusher";
        }
        public override void Read(System.IO.BinaryReader reader, ref object obj)
        {
            // EnemyReadWriter.Read does not create an object itself, so a null obj is replaced
            // here before the Enemy fields are read into it.
            if (obj == null) obj = new global::Paris.Game.Actor.Crusher();
            base.Read(reader,ref obj);
            global::Paris.Game.Actor.Crusher objInstance = (global::Paris.Game.Actor.Crusher)obj;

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
            global::Paris.Game.Actor.Crusher objInstance = (global::Paris.Game.Actor.Crusher)obj;

            if (global::Paris.Engine.ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }
        public override System.Collections.Generic.List<string> GetDendencies(object obj)
        {
            global::Paris.Game.Actor.Crusher obj0 = (global::Paris.Game.Actor.Crusher)obj;
            // The returned list carries Enemy's entries, including the ElementalType and
            // EnemyFleshType names, ahead of this reader's two.
            System.Collections.Generic.List<string> dependencies = base.GetDendencies(obj);
			dependencies.Add("ParisSerializer.CrusherReadWriter");
			dependencies.Add(@"Paris\Game\ParisSerializer\Paris\Game\Actor\CrusherSerializer.cs");
            return dependencies;
        }
    }
}
