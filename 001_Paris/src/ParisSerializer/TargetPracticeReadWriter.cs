/*
 * Handles TargetPractice objects entirely through EnemyReadWriter. Both SerializingInstances
 * branches in Read and Write are empty, so the stream holds only what the enemy serializer reads
 * and writes. Read creates a TargetPractice when obj is null so the base receives that type rather
 * than null. GetDendencies adds this serializer's name and path after the base entries.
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
    public class TargetPracticeReadWriter : EnemyReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Objects.TargetPractice";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            if (obj == null)
                obj = new TargetPractice();

            //call read for base class...
            base.Read(reader, ref obj);

            TargetPractice elem = (TargetPractice)obj;

            // No TargetPractice fields exist in either mode. Adding one means writing it in the
            // matching Write branch at the same position.
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            //call write for base class...
            base.Write(writer, obj);
            TargetPractice elem = (TargetPractice)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            TargetPractice elem = (TargetPractice)obj;
            List<string> namespaces = base.GetDendencies(obj);
            namespaces.Add("ParisSerializer.TargetPracticeReadWriter");
            namespaces.Add(@"Paris\Game\ParisSerializer\Paris\Game\Actor\Objects\TargetPracticeSerializer.cs");
			return namespaces;
        }
    }
}
