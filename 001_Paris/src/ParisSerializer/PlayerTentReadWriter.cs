/*
 * Serializes PlayerTent objects after the AnimatedGameObject fields that the base writes. In
 * instance mode it stores the door handle as text plus the player ID. Otherwise it stores the door
 * offset as two floats. Read and Write list the fields in matching order within each branch.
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
    public class PlayerTentReadWriter : AnimatedGameObjectReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Objects.PlayerTent";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            if (obj == null)
                obj = new PlayerTent();

            //call read for base class...
            base.Read(reader, ref obj);

            PlayerTent elem = (PlayerTent)obj;

            if (ParisObject.SerializingInstances)
            {
                // The door handle is rebuilt from the string form of its Id. The Guid constructor
                // throws FormatException if the text is not a valid GUID, so a corrupt string
                // stops the read here.
                elem.Door = new Paris.Engine.GameObject.GameObjectHandle(new Guid(reader.ReadString()));
                elem.PlayerID = reader.ReadInt32();
            }
            else
            {
                float doorOffsetX = reader.ReadSingle();
				float doorOffsetY = reader.ReadSingle();
				elem.DoorOffset = new Vector2(doorOffsetX, doorOffsetY);
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            //call write for base class...
            base.Write(writer, obj);
            PlayerTent elem = (PlayerTent)obj;

            if (ParisObject.SerializingInstances)
            {
                // Write(string) adds a length prefix, which is how ReadString in Read knows where
                // the Id text ends and the Int32 PlayerID begins.
                writer.Write(elem.Door.Id.ToString());
                writer.Write(elem.PlayerID);
            }
            else
            {
                writer.Write(elem.DoorOffset.X);
                writer.Write(elem.DoorOffset.Y);
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            PlayerTent elem = (PlayerTent)obj;
            List<string> namespaces = base.GetDendencies(obj);
            namespaces.Add("ParisSerializer.PlayerTentReadWriter");
            namespaces.Add(@"Paris\Game\ParisSerializer\Paris\Game\Actor\Objects\PlayerTentSerializer.cs");
			return namespaces;
        }
    }
}
