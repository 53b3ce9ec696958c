/*
 * Serializes the boss type named by LinkedClass on top of BossReadWriter. When
 * ParisObject.SerializingInstances is off, two float width offsets follow the base fields; when it
 * is on, nothing is added. Read must see the same flag value that Write did.
 */
namespace ParisSerializer
{
    public class DogTankReadWriter : BossReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.DogTank";
        }
        public override void Read(System.IO.BinaryReader reader, ref object obj)
        {
            if (obj == null) obj = new global::Paris.Game.Actor.DogTank();
            base.Read(reader,ref obj);
            global::Paris.Game.Actor.DogTank objInstance = (global::Paris.Game.Actor.DogTank)obj;

            if (global::Paris.Engine.ParisObject.SerializingInstances)
            {
            }
            else
            {
                // Reads the two Single values in the order Write emits them, 8 bytes after the
                // base data; because both are floats, swapping the order would silently exchange
                // the two offsets.
                objInstance.SideWalkZonesWidthOffset = reader.ReadSingle();
                objInstance.SideZonesWidthOffset = reader.ReadSingle();
            }
        }
        public override void Write(System.IO.BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);
            global::Paris.Game.Actor.DogTank objInstance = (global::Paris.Game.Actor.DogTank)obj;

            if (global::Paris.Engine.ParisObject.SerializingInstances)
            {
            }
            else
            {
                writer.Write(objInstance.SideWalkZonesWidthOffset);
                writer.Write(objInstance.SideZonesWidthOffset);
            }
        }
        public override System.Collections.Generic.List<string> GetDendencies(object obj)
        {
            global::Paris.Game.Actor.DogTank obj0 = (global::Paris.Game.Actor.DogTank)obj;
            System.Collections.Generic.List<string> dependencies = base.GetDendencies(obj);
			// Unlike EnemyReadWriter and ExosuitReadWriter, this reader adds no enum type names,
			// since these fields are plain floats.
			dependencies.Add("ParisSerializer.DogTankReadWriter");
			dependencies.Add(@"Paris\Game\ParisSerializer\Paris\Game\Actor\DogTankSerializer.cs");
            return dependencies;
        }
    }
}
