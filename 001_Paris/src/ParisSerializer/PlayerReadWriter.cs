/*
 * Serializes Player actors over CharacterReadWriter, adding the player's Type only in the
 * non-instance layout. The enum is stored as a 4-byte Int32 and cast back on read, and C# accepts
 * that cast even for a number that matches no PlayerType member. GetDendencies also lists the
 * PlayerType enum name because the stream depends on it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Paris;
using Paris.Engine;

using Paris.Game.Actor;
using Microsoft.Xna.Framework;
namespace ParisSerializer
{
    public class PlayerReadWriter : CharacterReadWriter //MK read writer change
    {
        public override String LinkedClass()
        {
            return "Paris.Game.Actor.Player"; //MK namespace
        }

        public override void Read(BinaryReader reader, ref Object obj)
        {
            if (obj == null)
                obj = (Object)new Paris.Game.Actor.Player(); //MK namespace
            base.Read(reader, ref obj);
            Paris.Game.Actor.Player objPlayer = (Paris.Game.Actor.Player)obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
                // Read as Int32 to mirror the (int) cast in Write; an enum member with value 1
                // goes out as 1 and comes back as that member.
                objPlayer.Type = (Paris.Game.Data.PlayerType)(reader.ReadInt32());
            }
        }

        public override void Write(BinaryWriter writer, Object obj)
        {
            base.Write(writer, obj);
            Paris.Game.Actor.Player objPlayer = (Paris.Game.Actor.Player)obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
                writer.Write((int)(objPlayer.Type));
            }
        }

        public override List<String> GetDendencies(Object obj) // RW
        {
            Paris.Game.Actor.Player objPlayer = (Paris.Game.Actor.Player)obj;
            List<String> dendencies = base.GetDendencies(obj);// get all the stuff in the extended class
            dendencies.Add("ParisSerializer.PlayerReadWriter");
            dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\PlayerSerializer.cs");
            // Added after this class's own two entries.
            dendencies.Add("Paris.Game.Data.PlayerType");
            return dendencies;
        }
    }
}
