/*
 * Serializes ReconSoldier enemies through RunnerReadWriter, so the stream carries everything a
 * Runner stores after the enemy base fields: StartRunning in instance mode, FlashOnDeath and
 * RunSpeed otherwise. This class appends nothing of its own. GetDendencies extends the Runner list
 * with its own name and serializer path.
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
    public class ReconSoldierReadWriter : RunnerReadWriter //MK read writer change
    {
        public override String LinkedClass()
        {
            return "Paris.Game.Actor.ReconSoldier"; //MK namespace
        }

        public override void Read(BinaryReader reader, ref Object obj)
        {
            if (obj == null)
                obj = (Object)new Paris.Game.Actor.ReconSoldier(); //MK namespace
            base.Read(reader, ref obj);
            Paris.Game.Actor.ReconSoldier objReconSoldier = (Paris.Game.Actor.ReconSoldier)obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, Object obj)
        {
            base.Write(writer, obj);
            Paris.Game.Actor.ReconSoldier objReconSoldier = (Paris.Game.Actor.ReconSoldier)obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override List<String> GetDendencies(Object obj) // RW
        {
            Paris.Game.Actor.ReconSoldier objReconSoldier = (Paris.Game.Actor.ReconSoldier)obj;
            // The list includes RunnerReadWriter's entries before this class's.
            List<String> dendencies = base.GetDendencies(obj);// get all the stuff in the extended class
            dendencies.Add("ParisSerializer.ReconSoldierReadWriter");
            dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\ReconSoldierSerializer.cs");
            return dendencies;
        }
    }
}
