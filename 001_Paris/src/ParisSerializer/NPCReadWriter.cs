/*
 * Serializes an NPC after the AnimatedTriggerReadWriter data, with
 * ParisObject.SerializingInstances choosing the layout: instances store facing and talk text,
 * while the class block stores animation indices, a camp animation project, its offset, gift,
 * names and tutorial text. GetDendencies also lists the LocID and nested GiftType enums and, when
 * set, the camp animation project as a data file. Read and Write must keep the same field order
 * because the stream has no field markers.
 */
namespace ParisSerializer
{
    using Microsoft.Xna.Framework;
    using Paris.Engine;
    using Paris.Game.Actor;
    using Paris.Game.Data;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class NPCReadWriter : AnimatedTriggerReadWriter
    {
        public override List<string> GetDendencies(object obj)
        {
            NPC npc = (NPC) obj;
            List<string> dendencies = base.GetDendencies(obj);
            dendencies.Add("ParisSerializer.NPCReadWriter");
            dendencies.Add("Paris/Game/ParisSerializer/Paris/Game/Actor/NPCSerializer.cs".Replace("/", @"\"));
            dendencies.Add("Paris.Game.Data.LocID");
            dendencies.Add("Paris.Game.Actor.NPC+GiftType");
            // A null or empty project adds no entry; for a project X the entry is Data\X.
            if ((npc.CampAnimationProject != null) && (npc.CampAnimationProject.Length > 0))
            {
                dendencies.Add("Data\\" + npc.CampAnimationProject);
            }
            return dendencies;
        }

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.NPC";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            if (obj == null)
            {
                obj = new NPC();
            }
            base.Read(reader, ref obj);
            NPC npc = (NPC) obj;
            if (ParisObject.SerializingInstances)
            {
                npc.LookLeft = reader.ReadBoolean();
                npc.TalkText = (LocID) reader.ReadInt32();
            }
            else
            {
                npc.BlinkAnimation = reader.ReadInt32();
                // A string written as "" for a null project comes back empty, not null, and
                // GetDendencies skips it either way.
                npc.CampAnimationProject = reader.ReadString();
                // The offset is stored as two four-byte floats, X before Y, and rebuilt into a
                // Vector2.
                float x = reader.ReadSingle();
                float y = reader.ReadSingle();
                npc.CampOffset = new Vector2(x, y);
                npc.Gift = (NPC.GiftType) reader.ReadInt32();
                npc.GoodbyeAnimation = reader.ReadInt32();
                npc.IdleAnimation = reader.ReadInt32();
                npc.IsCampPresentIfAbsent = reader.ReadBoolean();
                npc.NpcName = (LocID) reader.ReadInt32();
                npc.TalkAnimation = reader.ReadInt32();
                npc.Tutorial = (LocID) reader.ReadInt32();
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);
            NPC npc = (NPC) obj;
            if (ParisObject.SerializingInstances)
            {
                writer.Write(npc.LookLeft);
                writer.Write((int) npc.TalkText);
            }
            else
            {
                writer.Write(npc.BlinkAnimation);
                // BinaryWriter cannot write a null string, so null is stored as an empty one.
                writer.Write((npc.CampAnimationProject == null) ? "" : npc.CampAnimationProject);
                writer.Write(npc.CampOffset.X);
                writer.Write(npc.CampOffset.Y);
                writer.Write((int) npc.Gift);
                writer.Write(npc.GoodbyeAnimation);
                writer.Write(npc.IdleAnimation);
                writer.Write(npc.IsCampPresentIfAbsent);
                writer.Write((int) npc.NpcName);
                writer.Write(npc.TalkAnimation);
                writer.Write((int) npc.Tutorial);
            }
        }
    }
}
