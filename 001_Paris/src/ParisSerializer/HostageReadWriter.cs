/*
 * Serializes Hostage on top of CharacterReadWriter, with different fields per mode. When
 * SerializingInstances is false it handles CanBeKilled, CanTalk, HangingHostage, NpcName and
 * ThanksSnd; when true it handles only TalkText. LocID and SndID values travel as Int32, and
 * GetDendencies lists both enum types alongside this class.
 */
using System.Collections.Generic;
using System.IO;
using Paris.Game.Actor;
using Paris.Game.Data;
using Paris.Engine;
using Paris;
using Microsoft.Xna.Framework;


namespace ParisSerializer
{
    public class HostageReadWriter : CharacterReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Hostage";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
			if (obj == null)
				obj = new Hostage();
			
			base.Read(reader, ref obj);

			Hostage cObj = (Hostage)obj;

            if (ParisObject.SerializingInstances == false)
            {
				// Three one-byte flags are followed by two Int32 enum values, 11 bytes in total,
				// in the same order Write uses.
				cObj.CanBeKilled = reader.ReadBoolean();
				cObj.CanTalk = reader.ReadBoolean();
				cObj.HangingHostage = reader.ReadBoolean();
				cObj.NpcName = (LocID) reader.ReadInt32();
				cObj.ThanksSnd = (SndID) reader.ReadInt32();
            }
            else
            {
				// Instance mode stores only TalkText, as the Int32 value of its LocID, 4 bytes
				// after the character data.
				cObj.TalkText = (LocID) reader.ReadInt32();
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);

            Hostage cObj = (Hostage)obj;

            if (ParisObject.SerializingInstances == false)
            {
				writer.Write(cObj.CanBeKilled);
				writer.Write(cObj.CanTalk);
				writer.Write(cObj.HangingHostage);
				writer.Write((int)cObj.NpcName);
				writer.Write((int)cObj.ThanksSnd);
            }
            else
            {
				writer.Write((int)cObj.TalkText);
            }
        }

		public override List<string> GetDendencies(object obj)
		{
			Hostage cObj = (Hostage)obj;

			List<string> deps = base.GetDendencies(obj);
			deps.Add("ParisSerializer.HostageReadWriter"); 
			deps.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\HostageSerializer.cs"); 
			// These enum types name the values that NpcName, ThanksSnd and TalkText carry in the
			// stream.
			deps.Add("Paris.Game.Data.SndID");
			deps.Add("Paris.Game.Data.LocID");
										
			return deps;
		}
    }    
}
