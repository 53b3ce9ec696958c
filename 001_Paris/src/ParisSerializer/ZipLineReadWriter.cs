/*
 * Serializes ZipLine objects over GameObject2dReadWriter, storing the End point only in instance
 * mode, when ParisObject.SerializingInstances is true. End is a Vector2 sent as two singles, X
 * then Y, so instance streams gain 8 bytes after the base fields. In the other layout the format
 * matches the base exactly.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Paris;
using Paris.Engine;

using Paris.Game.Actor.Objects;
using Microsoft.Xna.Framework;
namespace ParisSerializer
{
    public class ZipLineReadWriter : GameObject2dReadWriter //MK read writer change
    {
        public override String LinkedClass()
        {
            return "Paris.Game.Actor.Objects.ZipLine"; //MK namespace
        }

        public override void Read(BinaryReader reader, ref Object obj)
        {
            // Creating the ZipLine before base.Read keeps the game-object base from building its
            // own object.
            if (obj == null)
                obj = (Object)new Paris.Game.Actor.Objects.ZipLine(); //MK namespace
            base.Read(reader, ref obj);
            Paris.Game.Actor.Objects.ZipLine objZipLine = (Paris.Game.Actor.Objects.ZipLine)obj;
            if (ParisObject.SerializingInstances)
            {
                // X and Y are read in the order Write emits them; an end at (300, 40) is stored as
                // 300 and then 40.
                float xvalue = reader.ReadSingle();
                float yvalue = reader.ReadSingle();
                objZipLine.End = new Vector2(xvalue, yvalue);
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, Object obj)
        {
            base.Write(writer, obj);
            Paris.Game.Actor.Objects.ZipLine objZipLine = (Paris.Game.Actor.Objects.ZipLine)obj;
            if (ParisObject.SerializingInstances)
            {
                // BinaryWriter has no Vector2 overload, so the point goes out as two singles.
                writer.Write(objZipLine.End.X);
                writer.Write(objZipLine.End.Y);
            }
            else
            {
            }
        }

        public override List<String> GetDendencies(Object obj) // RW
        {
            Paris.Game.Actor.Objects.ZipLine objZipLine = (Paris.Game.Actor.Objects.ZipLine)obj;
            List<String> dendencies = base.GetDendencies(obj);// get all the stuff in the extended class
            dendencies.Add("ParisSerializer.ZipLineReadWriter");
            dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\Objects\\ZipLineSerializer.cs");
            return dendencies;
        }
    }
}
