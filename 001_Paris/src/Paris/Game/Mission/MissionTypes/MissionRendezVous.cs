/*
 * Tracks a mission that completes when a chosen NPC, identified by its Guid, finishes talking.
 * ProcessMessage watches DoneTalking messages from that object. Reset flags the NPC as a mission
 * objective unless the mission is secret. Tick does nothing, so completion comes only through
 * messages.
 */
using System;
using Paris.Engine;
using Paris.Game.Data;
using Paris.Engine.Messaging;
using Paris.Engine.Scene;
using Paris.Engine.System.Localisation;
using Paris.Game.Actor;
using Microsoft.Xna.Framework;

namespace Paris.Game.Mission.MissionTypes
{
    public class MissionRendezVous : MissionType
    {
        private Guid m_npcGuid;
        private Int32 m_npcLocID;

        public MissionRendezVous( Guid i_npcGuid, Int32 i_npcNameLocID, Single i_fReward ) : base( i_fReward ) 
        {
            m_npcGuid       = i_npcGuid;
            m_npcLocID       = i_npcNameLocID;
        }

        public override void ProcessMessage(ParisObject i_sender, Int32 i_messageType, MessageExtraInfo i_param)
        {
            switch ((MessageType)i_messageType)
            {
                case MessageType.DoneTalking:
                    // The sender is matched by Id, not by type, so a DoneTalking message from any
                    // other object is ignored.
                    if (i_sender is GameObject2d && ((GameObject2d)i_sender).Id == m_npcGuid && !Completed)
                    {
                        Completed = true;
                    }
                    break;
            }
            base.ProcessMessage(i_sender, i_messageType, i_param);
        }

        public override void Reset()
        {
            base.Reset();

            // The secret check here reads Priority rather than IsSecret. The two are separate
            // fields on MissionType, and setting one leaves the other unchanged.
            if (Scene2d.Active != null && Priority != MissionPriority.Secret)
            {
                Paris.Engine.Graphics.Playfield.GameObjectLayer.GameObjectData data = Scene2d.Active.GetGameObjectDataByID(m_npcGuid);
                if (data != null)
                {
                    GameObject2d npc = data.m_gameObject;
                    // The marker is set only when the object with that Guid is an NPC.
                    if (npc is NPC)
                    {
                        ((NPC)npc).IsMissionObjective = true;
                    }
                }
            }
        }
        public override void Tick()
        {

        }

        public override String Description
        {
            get { return String.Format(LocManager.Singleton.GetString((Int32)LocID.mnuMissionRendezVousDescription), LocManager.Singleton.GetString(m_npcLocID)); }
        }

        public override String MsnType
        {
            get { return LocManager.Singleton.GetString((Int32)LocID.msnTypeRendezVous); }
        }

        public override String Completion
        {
            get { if (Completed) return "1/1"; return "0/1"; }
        }
    }
}
