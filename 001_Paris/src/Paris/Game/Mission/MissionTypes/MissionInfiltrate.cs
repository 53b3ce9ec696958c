/*
 * Tracks a mission that completes as soon as a player stands in a named extraction zone. Reset
 * looks the zone up in the active scene and Tick polls it. If no zone is found, the mission never
 * completes. Completion reads "1/1" once done and "0/1" before.
 */
using System;
using Paris.Engine.Scene;
using Paris.Engine.System.Localisation;
using Paris.Game.Data;

namespace Paris.Game.Mission.MissionTypes
{
    public class MissionInfiltrate : MissionType
    {
        private String              m_sInfiltrateZone = null;
        private ExtractionZone      m_extractionZone = null;
        private Int32               m_iInfiltrateDescription = 0;
        

        public MissionInfiltrate(String i_sInfiltrateZone, LocID i_iDescription, Single i_fReward)
            : base(i_fReward)
        {
            m_sInfiltrateZone = i_sInfiltrateZone;
            // The description text is chosen per mission through this ID rather than a shared
            // string.
            m_iInfiltrateDescription = (Int32)i_iDescription;;
        }

        public override void Reset()
        {
            base.Reset();
            m_extractionZone = (ExtractionZone)Scene2d.Active.GetGameObject2dByName(m_sInfiltrateZone);
        }

        public override void Tick()
        {
            // Once completed, the zone is no longer polled, so leaving it does not undo
            // completion.
            if (!Completed)
            {
                if (m_extractionZone != null && m_extractionZone.PlayerInExtraction)
                {
                    Completed = true;
                }
            }
        }

        public override String Description
        {
            get { return LocManager.Singleton.GetString(m_iInfiltrateDescription); }
        }

        public override String MsnType
        {
            get { return LocManager.Singleton.GetString((Int32)LocID.msnTypeInfiltration);}
        }

        public override String Completion
        {
            get { return String.Format("{0}/1", Completed?1:0); }
        }
    }
}
