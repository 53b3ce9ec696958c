/*
 * Adds the Enemy fields on top of CharacterReadWriter and serves as the base for
 * CrusherReadWriter, ElectrocutioneerReadWriter and FatsoReadWriter. The static
 * ParisObject.SerializingInstances flag selects one of two layouts after the base data: when it is
 * set, the respawn flag and view rectangle follow; otherwise the damage, flesh and respawn tuning
 * values do. Read and Write list the fields in the same order and must run under the same flag
 * value, or the stream falls out of step.
 */
namespace ParisSerializer
{
    public class EnemyReadWriter : CharacterReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Enemy";
        }
        public override void Read(System.IO.BinaryReader reader, ref object obj)
        {
            // No instance is created here when obj is null; the derived readers shown create their
            // concrete type before calling in, so this cast receives Crusher, Fatso or
            // Electrocutioneer objects from them.
            base.Read(reader,ref obj);
            global::Paris.Game.Actor.Enemy objInstance = (global::Paris.Game.Actor.Enemy)obj;

            if (global::Paris.Engine.ParisObject.SerializingInstances)
            {
                // One byte for the Boolean, then four Int32 values, 17 bytes in all; a view of (0,
                // 0, 320, 180) is read back as X, Y, Width, Height.
                objInstance.HasRespawn = reader.ReadBoolean();
                System.Int32 ViewDistance_X = reader.ReadInt32();
                System.Int32 ViewDistance_Y = reader.ReadInt32();
                System.Int32 ViewDistance_Width = reader.ReadInt32();
                System.Int32 ViewDistance_Height = reader.ReadInt32();
                objInstance.ViewDistance = new Microsoft.Xna.Framework.Rectangle(ViewDistance_X, ViewDistance_Y, ViewDistance_Width, ViewDistance_Height);
            }
            else
            {
                // Twelve 4-byte values, 48 bytes after the base data; the order here must mirror
                // Write line for line.
                objInstance.BodyElementalDamage = reader.ReadSingle();
                // Enum fields are stored as Int32 and cast back here, matching the (System.Int32)
                // casts in Write.
                objInstance.BodyElementalDamageType = (global::Paris.Game.Data.ElementalType)reader.ReadInt32();
                objInstance.BodyRawDamage = reader.ReadSingle();
                objInstance.ElementalDamage = reader.ReadSingle();
                objInstance.ElementalDamageType = (global::Paris.Game.Data.ElementalType)reader.ReadInt32();
                objInstance.EnemyFlesh = (global::Paris.Game.Actor.Enemy.EnemyFleshType)reader.ReadInt32();
                objInstance.FreezeMaxHealth = reader.ReadSingle();
                objInstance.MaxRespawn = reader.ReadInt32();
                objInstance.RawDamage = reader.ReadSingle();
                objInstance.RespawnRadius = reader.ReadSingle();
                objInstance.RespawnTime = reader.ReadSingle();
                objInstance.SpawnDepletedRespawnTime = reader.ReadSingle();
            }
        }
        public override void Write(System.IO.BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);
            global::Paris.Game.Actor.Enemy objInstance = (global::Paris.Game.Actor.Enemy)obj;

            if (global::Paris.Engine.ParisObject.SerializingInstances)
            {
                writer.Write(objInstance.HasRespawn);
                writer.Write(objInstance.ViewDistance.X);
                writer.Write(objInstance.ViewDistance.Y);
                writer.Write(objInstance.ViewDistance.Width);
                writer.Write(objInstance.ViewDistance.Height);
            }
            else
            {
                writer.Write(objInstance.BodyElementalDamage);
                writer.Write((System.Int32)objInstance.BodyElementalDamageType);
                writer.Write(objInstance.BodyRawDamage);
                writer.Write(objInstance.ElementalDamage);
                writer.Write((System.Int32)objInstance.ElementalDamageType);
                writer.Write((System.Int32)objInstance.EnemyFlesh);
                writer.Write(objInstance.FreezeMaxHealth);
                writer.Write(objInstance.MaxRespawn);
                writer.Write(objInstance.RawDamage);
                writer.Write(objInstance.RespawnRadius);
                writer.Write(objInstance.RespawnTime);
                writer.Write(objInstance.SpawnDepletedRespawnTime);
            }
        }
        public override System.Collections.Generic.List<string> GetDendencies(object obj)
        {
            global::Paris.Game.Actor.Enemy obj0 = (global::Paris.Game.Actor.Enemy)obj;
            System.Collections.Generic.List<string> dependencies = base.GetDendencies(obj);
			dependencies.Add("ParisSerializer.EnemyReadWriter");
			dependencies.Add(@"Paris\Game\ParisSerializer\Paris\Game\Actor\EnemySerializer.cs");
			// The enum types used by the fields are listed too; the '+' marks EnemyFleshType as
			// nested in Enemy, as in .NET type names.
			dependencies.Add("Paris.Game.Data.ElementalType");
			dependencies.Add("Paris.Game.Actor.Enemy+EnemyFleshType");
            return dependencies;
        }
    }
}
