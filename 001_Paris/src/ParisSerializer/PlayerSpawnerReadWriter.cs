/*
 * Serializes PlayerSpawner objects after the AnimatedGameObject fields that the base writes. All
 * of its own data is stored when ParisObject.SerializingInstances is true: two flags, a counted
 * list of offset positions and the intro flag. The other mode adds nothing. The list is written as
 * a count followed by X,Y float pairs, and Read rebuilds it in place, so the two methods must
 * agree on that order.
 */
using System;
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
    public class PlayerSpawnerReadWriter : AnimatedGameObjectReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Objects.PlayerSpawner";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            if (obj == null)
                obj = new PlayerSpawner();

            //call read for base class...
            base.Read(reader, ref obj);

            PlayerSpawner elem = (PlayerSpawner)obj;

            if (ParisObject.SerializingInstances)
            {
                elem.ExosuitPlayerSpawn = reader.ReadBoolean();
                elem.FaceRightOnStart = reader.ReadBoolean();
                // The count comes first so the loop knows how many pairs follow. With three
                // offsets the list section is 4 + 3 × 8 = 28 bytes, and the whole branch is 31
                // bytes. A count of zero or less reads no pairs.
                int counterPlayerOffsetPositions = reader.ReadInt32();
                // Clearing first makes Read replace the list instead of adding to entries that an
                // existing object already had.
                elem.PlayerOffsetPositions.Clear();
                for (int reader_playerOffsetPositions = 0; reader_playerOffsetPositions < counterPlayerOffsetPositions; reader_playerOffsetPositions++)
                {
                    PropertyVector2 item_playerOffsetPositions = new PropertyVector2();
                    item_playerOffsetPositions.X = reader.ReadSingle();
                    item_playerOffsetPositions.Y = reader.ReadSingle();
                    elem.PlayerOffsetPositions.Add(item_playerOffsetPositions);
                }
                // PlayIntro sits after the list, so a wrong count would make it read from the
                // middle of the pair data.
                elem.PlayIntro = reader.ReadBoolean();
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            //call write for base class...
            base.Write(writer, obj);
            PlayerSpawner elem = (PlayerSpawner)obj;

            if (ParisObject.SerializingInstances)
            {
                writer.Write(elem.ExosuitPlayerSpawn);
                writer.Write(elem.FaceRightOnStart);
                writer.Write(elem.PlayerOffsetPositions.Count);
                for (int writer_playerOffsetPositions = 0; writer_playerOffsetPositions < elem.PlayerOffsetPositions.Count; writer_playerOffsetPositions++)
                {
                    writer.Write(elem.PlayerOffsetPositions[writer_playerOffsetPositions].X);
                    writer.Write(elem.PlayerOffsetPositions[writer_playerOffsetPositions].Y);
                }
                writer.Write(elem.PlayIntro);
            }
            else
            {
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            PlayerSpawner elem = (PlayerSpawner)obj;
            List<string> namespaces = base.GetDendencies(obj);
            namespaces.Add("ParisSerializer.PlayerSpawnerReadWriter");
            namespaces.Add(@"Paris\Game\ParisSerializer\Paris\Game\Actor\Objects\PlayerSpawnerSerializer.cs");
			return namespaces;
        }
    }
}
