/*
 * Registers SatteliteRocket with the serialization system without data of its own. Read and Write
 * run the BreakableObject base serializer and leave both SerializingInstances branches empty. Read
 * creates a SatteliteRocket when obj is null so the base receives that type rather than null.
 * GetDendencies appends this serializer's name and source path.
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
    public class SatteliteRocketReadWriter : BreakableObjectReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Objects.SatteliteRocket";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            if (obj == null)
                obj = new SatteliteRocket();

            //call read for base class...
            base.Read(reader, ref obj);

            SatteliteRocket elem = (SatteliteRocket)obj;

            // A rocket's stream is therefore exactly the BreakableObject data in both modes.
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
            SatteliteRocket elem = (SatteliteRocket)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            SatteliteRocket elem = (SatteliteRocket)obj;
            List<string> namespaces = base.GetDendencies(obj);
            namespaces.Add("ParisSerializer.SatteliteRocketReadWriter");
            namespaces.Add(@"Paris\Game\ParisSerializer\Paris\Game\Actor\Objects\SatteliteRocketSerializer.cs");
			return namespaces;
        }
    }
}
