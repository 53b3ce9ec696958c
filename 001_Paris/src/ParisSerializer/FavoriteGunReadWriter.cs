/*
 * Serializes FavoriteGun objects after the GameObject2d fields that the base serializer handles.
 * Its own data, PlayerID and SaveSetID, is stored only when ParisObject.SerializingInstances is
 * true, and the other mode adds nothing beyond the base. Read and Write must keep the same order,
 * because the reader consumes bytes in sequence. GetDendencies extends the base list with this
 * serializer's name and path.
 */
using Paris.Game.Actor;
using Paris.Game.Actor.Objects;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Paris;
using Paris.Engine;
using Paris.Engine.Types;
using System.IO;
using Paris.Game.Data;

namespace ParisSerializer
{
    public class FavoriteGunReadWriter : GameObject2dReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Objects.FavoriteGun";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            if (obj == null)
                obj = new FavoriteGun();

            //call read for base class...
            base.Read(reader, ref obj);

            FavoriteGun elem = (FavoriteGun)obj;

            if (ParisObject.SerializingInstances)
            {
                // Each field is read as a single byte. Write must therefore emit exactly one byte
                // per field, PlayerID then SaveSetID, or every later read in the stream shifts.
                elem.PlayerID = reader.ReadByte();
				elem.SaveSetID = reader.ReadByte();
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            //call write for base class...
            base.Write(writer, obj);
            FavoriteGun elem = (FavoriteGun)obj;

            if (ParisObject.SerializingInstances)
            {
                writer.Write(elem.PlayerID);
				writer.Write(elem.SaveSetID);
            }
            else
            {
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            FavoriteGun elem = (FavoriteGun)obj;
            List<string> namespaces = base.GetDendencies(obj);
            namespaces.Add("ParisSerializer.FavoriteGunReadWriter");
            namespaces.Add(@"Paris\Game\ParisSerializer\Paris\Game\Actor\Objects\FavoriteGunSerializer.cs");
			return namespaces;
        }
    }
}
