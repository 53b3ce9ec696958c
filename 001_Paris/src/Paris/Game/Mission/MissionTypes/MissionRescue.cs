/*
 * Tracks a mission to free a number of hostages. It fails once too many have died for the target
 * to still be reached. Reset counts hostages and abductors in the active scene as the hostage pool
 * and, unless the mission is secret, marks them on the minimap. ProcessMessage counts frees and
 * deaths and rebuilds the cached description when the language changes.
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
    public class MissionRescue : MissionType
    {
        private Int32 m_iHostagesToFree= 0;
        private Int32 m_iHostagesFreed = 0;

        /// <summary>
        /// Set only by Reset, so the fail check in ProcessMessage works only after Reset has
        /// counted the scene.
        /// </summary>
        private Int32 m_iHostagesInMission = 0;
        private Int32 m_iHostagesDead      = 0;

        private String m_sDescription = "";

        public MissionRescue( Single i_fReward, Int32 i_iHostagesToFree) : base( i_fReward ) 
        {
            m_iHostagesToFree = i_iHostagesToFree;

            // The description is built at construction, so the localisation manager must already
            // be usable then.
            UpdateDescription();
        }

        public override void Tick()
        {
        }

        public override void Reset()
        {
            base.Reset();
            m_iHostagesFreed = 0;
            m_iHostagesInMission = 0;
            m_iHostagesDead = 0;
            if (Scene2d.Active != null)
            {
                var characters = Scene2d.Active.GetGameObjectsOfType<Character>();
                foreach (Character character in characters)
                {
                    // Abductors count toward the pool as well, since each one's hostage can die
                    // through AbductorHostageDied.
                    if (character is Hostage || character is Abductor)
                    {
                        if (!IsSecret)
                        {
                            character.ShowHostageMinimap = true;
                        }
                        m_iHostagesInMission++;
                    }
                }
            }
        }
        
        public override void ProcessMessage(ParisObject i_sender, Int32 i_messageType, MessageExtraInfo i_param)
        {
            // Once completed, all messages are ignored, including language changes.
            if (!Completed)
            {
                switch ((MessageType)i_messageType)
                {
                    case MessageType.AbductorHostageDied:
                        m_iHostagesDead++;
                        // This fails when fewer hostages can still be saved than are needed. For
                        // example, with 3 in the mission and 2 needed, one death leaves 2 and play
                        // goes on. A second death leaves 1, which is less than 2, so the mission
                        // fails.
                        if (m_iHostagesToFree > m_iHostagesInMission - m_iHostagesDead)
                            Failed = true;
                        break;
                    case MessageType.Died:
                        if (i_sender is Hostage )
                        {
                            m_iHostagesDead++;
                            if (m_iHostagesToFree > m_iHostagesInMission - m_iHostagesDead)
                                Failed = true;
                        }
                        break;
                    case MessageType.LanguageChanged:
                        UpdateDescription();
                        break;
                    case MessageType.Freed:
                        // Frees are counted without checking the sender.
                        m_iHostagesFreed++;
                        if (m_iHostagesFreed >= m_iHostagesToFree)
                            Completed = true;
                        else
                            SendMessageAll((Int32)MessageType.MissionUpdate, null);
                        break;
                }
            }

            base.ProcessMessage(i_sender, i_messageType, i_param);
        }

        private void UpdateDescription()
        {
            // A target of one or less uses the singular text. Larger targets fill the count into
            // the plural text.
            if (m_iHostagesToFree <= 1)
                m_sDescription = LocManager.Singleton.GetString((Int32)LocID.mnuMissionRescueDescription);
            else
                m_sDescription=string.Format( LocManager.Singleton.GetString((Int32)LocID.mnuMissionRescueDescriptionPlural), m_iHostagesToFree );
        }

        public override String Description
        {
            get { return m_sDescription; }
        }

        public override String MsnType
        {
            get { return LocManager.Singleton.GetString((Int32)LocID.msnTypeRescue); }
        }

        public override String Completion
        {
            get { return String.Format("{0}/{1}", m_iHostagesFreed, m_iHostagesToFree); }
        }

        public Int32 HostagesFreed
        {
            get { return m_iHostagesFreed; }
        }
    }
}
