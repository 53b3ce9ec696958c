/*
 * Serializes the animal type named by LinkedClass through AnimalReadWriter with no fields of its
 * own; Read and Write defer wholly to the base, so its bytes match the Animal layout.
 */
namespace ParisSerializer
{
    public class DeerReadWriter : AnimalReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Deer";
        }
        public override void Read(System.IO.BinaryReader reader, ref object obj)
        {
            // Creating the Deer ahead of base.Read ensures the object the base fills is a Deer,
            // which the cast below relies on.
            if (obj == null) obj = new global::Paris.Game.Actor.Deer();
            base.Read(reader,ref obj);
            global::Paris.Game.Actor.Deer objInstance = (global::Paris.Game.Actor.Deer)obj;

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
            global::Paris.Game.Actor.Deer objInstance = (global::Paris.Game.Actor.Deer)obj;

            if (global::Paris.Engine.ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }
        public override System.Collections.Generic.List<string> GetDendencies(object obj)
        {
            global::Paris.Game.Actor.Deer obj0 = (global::Paris.Game.Actor.Deer)obj;
            // The two entries added next name this reader and its source path in the dependency
            // list.
            System.Collections.Generic.List<string> dependencies = base.GetDendencies(obj);
			dependencies.Add("ParisSerializer.DeerReadWriter");
			dependencies.Add(@"Paris\Game\ParisSerializer\Paris\Game\Actor\DeerSerializer.cs");
            return dependencies;
        }
    }
}
