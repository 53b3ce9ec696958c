/*
 * Serializes the animal type named by LinkedClass through AnimalReadWriter alone; it adds nothing
 * in either SerializingInstances branch, so its record is the Animal record.
 */
namespace ParisSerializer
{
    public class FatBirdReadWriter : AnimalReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.FatBird";
        }
        public override void Read(System.IO.BinaryReader reader, ref object obj)
        {
            // Making the FatBird before base.Read means the base readers populate this object, and
            // the cast that follows succeeds.
            if (obj == null) obj = new global::Paris.Game.Actor.FatBird();
            base.Read(reader,ref obj);
            global::Paris.Game.Actor.FatBird objInstance = (global::Paris.Game.Actor.FatBird)obj;

            if (global::Paris.Engine.ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }
        public override void Write(System.IO.BinaryWriter writer, object obj)
        {
            // Only base fields are written, so Read consumes exactly what this method emits.
            base.Write(writer, obj);
            global::Paris.Game.Actor.FatBird objInstance = (global::Paris.Game.Actor.FatBird)obj;

            if (global::Paris.Engine.ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }
        public override System.Collections.Generic.List<string> GetDendencies(object obj)
        {
            global::Paris.Game.Actor.FatBird obj0 = (global::Paris.Game.Actor.FatBird)obj;
            // This reader's type name and source path are appended to the base list, in that
            // order.
            System.Collections.Generic.List<string> dependencies = base.GetDendencies(obj);
			dependencies.Add("ParisSerializer.FatBirdReadWriter");
			dependencies.Add(@"Paris\Game\ParisSerializer\Paris\Game\Actor\FatBirdSerializer.cs");
            return dependencies;
        }
    }
}
