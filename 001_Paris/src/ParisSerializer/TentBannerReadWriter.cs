/*
 * Serializes TentBanner objects, from the TentObjects namespace, after the AnimatedGameObject
 * fields that the base handles. Its only own field, PlayerID, is stored as a single byte when
 * ParisObject.SerializingInstances is true, and the other mode adds nothing. GetDendencies appends
 * this serializer's name and its path under the TentObjects folder.
 */
using Paris.Game.Actor;
using Paris.Game.Actor.Objects;
using Paris.Game.Actor.Objects.TentObjects;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Paris;
using Paris.Engine;
using Paris.Engine.Types;
using System.IO;
using Paris.Game.Data;

namespace ParisSerializer
{
    public class TentBannerReadWriter : AnimatedGameObjectReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Objects.TentObjects.TentBanner";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            if (obj == null)
                obj = new TentBanner();

            //call read for base class...
            base.Read(reader, ref obj);

            TentBanner elem = (TentBanner)obj;

            if (ParisObject.SerializingInstances)
            {
                // ReadByte consumes exactly one byte, so Write must emit PlayerID as one byte too,
                // or every later field in the stream is read from the wrong offset.
                elem.PlayerID = reader.ReadByte();
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            //call write for base class...
            base.Write(writer, obj);
            TentBanner elem = (TentBanner)obj;

            if (ParisObject.SerializingInstances)
            {
                writer.Write(elem.PlayerID);
            }
            else
            {
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            TentBanner elem = (TentBanner)obj;
            List<string> namespaces = base.GetDendencies(obj);
            namespaces.Add("ParisSerializer.TentBannerReadWriter");
            namespaces.Add(@"Paris\Game\ParisSerializer\Paris\Game\Actor\Objects\TentObjects\TentBannerSerializer.cs");
			return namespaces;
        }
    }
}
