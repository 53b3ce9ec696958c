/*
 * Serializes EnemyItem objects on top of the Actor2d serializer. Read and Write call the base
 * first and then handle the item's own data, so the stream holds the base fields followed by
 * these. When ParisObject.SerializingInstances is false the base animation is stored as one Int32,
 * and the other mode adds no item fields. GetDendencies appends this serializer and the animation
 * enum type to the base list.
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
using Paris.AnimationData;

namespace ParisSerializer
{
    public class EnemyItemReadWriter : Actor2dReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Objects.EnemyItem";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            if (obj == null)
                obj = new EnemyItem();

            //call read for base class...
            base.Read(reader, ref obj);

            EnemyItem elem = (EnemyItem)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
				// The enum travels as its underlying Int32, and the cast does no range check, so a
				// stored 7 comes back as (EnemyitemsAnimList)7 whether or not a member has that
				// value.
				elem.BaseAnimation = (EnemyitemsAnimList)reader.ReadInt32();
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            //call write for base class...
            base.Write(writer, obj);
            EnemyItem elem = (EnemyItem)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
                writer.Write((int)elem.BaseAnimation);
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            EnemyItem elem = (EnemyItem)obj;
            List<string> namespaces = base.GetDendencies(obj);
            namespaces.Add("ParisSerializer.EnemyItemReadWriter");
            namespaces.Add(@"Paris\Game\ParisSerializer\Paris\Game\Actor\Objects\EnemyItemSerializer.cs");
			namespaces.Add("Paris.AnimationData.EnemyitemsAnimList");
			return namespaces;
        }
    }
}
