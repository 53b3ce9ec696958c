/*
 * Serializes Runner enemies over EnemyReadWriter, with a different tail for each value of
 * ParisObject.SerializingInstances. Instance mode stores StartRunning, while the other layout
 * stores FlashOnDeath and then RunSpeed. ReconSoldierReadWriter builds on this class, so changing
 * these fields also changes its format.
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
    public class RunnerReadWriter : EnemyReadWriter //MK read writer change
    {
        public override String LinkedClass()
        {
            return "Paris.Game.Actor.Runner"; //MK namespace
        }

        public override void Read(BinaryReader reader, ref Object obj)
        {
            // Subclasses such as ReconSoldierReadWriter create their own object first, so a plain
            // Runner is made only when this class is used directly.
            if (obj == null)
                obj = (Object)new Paris.Game.Actor.Runner(); //MK namespace
            base.Read(reader, ref obj);
            Paris.Game.Actor.Runner objRunner = (Paris.Game.Actor.Runner)obj;
            if (ParisObject.SerializingInstances)
            {
                // BinaryWriter stores a bool as one byte, so in instance mode this adds a single
                // byte after the enemy fields.
                objRunner.StartRunning = reader.ReadBoolean();
            }
            else
            {
                // The non-instance tail is a 1-byte bool followed by a 4-byte single, 5 bytes in
                // all, in the same order as Write.
                objRunner.FlashOnDeath = reader.ReadBoolean();
                objRunner.RunSpeed = reader.ReadSingle();
            }
        }

        public override void Write(BinaryWriter writer, Object obj)
        {
            base.Write(writer, obj);
            Paris.Game.Actor.Runner objRunner = (Paris.Game.Actor.Runner)obj;
            if (ParisObject.SerializingInstances)
            {
                writer.Write(objRunner.StartRunning);
            }
            else
            {
                writer.Write(objRunner.FlashOnDeath);
                writer.Write(objRunner.RunSpeed);
            }
        }

        public override List<String> GetDendencies(Object obj) // RW
        {
            Paris.Game.Actor.Runner objRunner = (Paris.Game.Actor.Runner)obj;
            List<String> dendencies = base.GetDendencies(obj);// get all the stuff in the extended class
            dendencies.Add("ParisSerializer.RunnerReadWriter");
            dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\RunnerSerializer.cs");
            return dendencies;
        }
    }
}
