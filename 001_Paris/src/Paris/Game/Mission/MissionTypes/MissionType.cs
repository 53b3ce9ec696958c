/*
 * Base for all mission kinds. It holds the reward, the completed and failed flags, the priority
 * and the secret flag. Setting Completed or Failed broadcasts MissionUpdate only when the value
 * actually changes, so subclasses can set them freely. Reset clears both flags through the fields,
 * so a reset sends no update. Subclasses supply Tick and the display texts Description, MsnType
 * and Completion.
 */
using System;
using Paris.Engine;
using Paris.Engine.Messaging;
using Paris.Game.Actor;
using Paris.Engine.Types;

namespace Paris.Game.Mission.MissionTypes
{
    public abstract class MissionType : ParisObject
    {
        private Boolean m_bCompleted        = false;
        private Boolean m_bFailed           = false;

        /// <summary>
        /// Priority and the secret flag below are stored apart, and subclasses check one or the
        /// other.
        /// </summary>
        private MissionPriority m_missionPriority = MissionPriority.MainMission;

        private FloatString m_fReward = new FloatString();

        private Boolean m_bSecret = false;

        public MissionType (Single i_fReward)
        {
            // Two decimals after a literal dollar sign, so a reward of 12.5 reads "$12.50".
            m_fReward.Format = "${0:0.00}";
            m_fReward.Value = i_fReward;
        }

        public virtual void Reset()
        {
            m_bCompleted = false;
            m_bFailed = false;
        }

        public abstract void Tick();

        public Single Reward
        {
            get { return m_fReward.Value; }
        }
        public Boolean IsSecret
        {
            get { return m_bSecret; }
            set { m_bSecret = value; }
        }
        public String RewardString
        {
            get { return m_fReward.StringValue; }
        }
        
        public MissionPriority Priority
        {
            get { return m_missionPriority; }
            set 
            {
                m_missionPriority = value;
            }
        }

        public Boolean Completed
        {
            get { return m_bCompleted; }
            set 
            {
                // Comparing first means setting the same value twice broadcasts only once.
                if (m_bCompleted != value)
                {
                    m_bCompleted = value;
                    SendMessageAll((Int32)MessageType.MissionUpdate, null);
                }
            }
        }

        public Boolean Failed
        {
            get { return m_bFailed; }
            set 
            {
                if (m_bFailed != value)
                {
                    m_bFailed = value;
                    SendMessageAll((Int32)MessageType.MissionUpdate, null);
                }
            }
        }

        public abstract String Description
        {
            get;
        }

        public abstract String MsnType
        {
            get;
        }

        public abstract String Completion
        {
            get;
        }
    }
}
