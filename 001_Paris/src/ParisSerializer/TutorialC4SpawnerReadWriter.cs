/*
 * Serializes TutorialC4Spawner objects over GameObject2dReadWriter, so they use the game-object
 * layout rather than any actor one. Read and Write add no bytes under either value of
 * ParisObject.SerializingInstances. LinkedClass names the spawner type, and GetDendencies appends
 * this read-writer's class name and serializer path to the base list.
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
    public class TutorialC4SpawnerReadWriter : GameObject2dReadWriter //MK read writer change
    {
        public override String LinkedClass()
        {
            return "Paris.Game.Actor.Objects.TutorialC4Spawner"; //MK namespace
        }

        public override void Read(BinaryReader reader, ref Object obj)
        {
            // When obj is null, the spawner is created here before base.Read runs, so
            // GameObject2dReadWriter fills this object rather than making its own.
            if (obj == null)
                obj = (Object)new Paris.Game.Actor.Objects.TutorialC4Spawner(); //MK namespace
            base.Read(reader, ref obj);
            Paris.Game.Actor.Objects.TutorialC4Spawner objTutorialC4Spawner = (Paris.Game.Actor.Objects.TutorialC4Spawner)obj;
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
            Paris.Game.Actor.Objects.TutorialC4Spawner objTutorialC4Spawner = (Paris.Game.Actor.Objects.TutorialC4Spawner)obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override List<String> GetDendencies(Object obj) // RW
        {
            Paris.Game.Actor.Objects.TutorialC4Spawner objTutorialC4Spawner = (Paris.Game.Actor.Objects.TutorialC4Spawner)obj;
            // The base game-object entries come first.
            List<String> dendencies = base.GetDendencies(obj);// get all the stuff in the extended class
            dendencies.Add("ParisSerializer.TutorialC4SpawnerReadWriter");
            dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\Objects\\TutorialC4SpawnerSerializer.cs");
            return dendencies;
        }
    }
        
        
}
