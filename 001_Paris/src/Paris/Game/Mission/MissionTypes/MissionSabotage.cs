/*
 * Tracks a mission to destroy a number of objects of one runtime type. If they are breakables,
 * they must also be of one BreakableObjectType. ProcessMessage counts Died messages that match and
 * broadcasts each kill. Tick turns the count into completion, so the mission completes on the
 * first Tick after the last kill rather than inside the message. Reset clears the count and flags
 * every breakable of the target kind in the active scene as an objective.
 */
using System;
using Paris.Engine;
using Paris.Game.Data;
using Paris.Engine.Messaging;
using Paris.Engine.Scene;
using Paris.Engine.System.Localisation;
using Paris.Game.Actor.Objects;
using System.Linq;

namespace Paris.Game.Mission.MissionTypes
{
    public class MissionSabotage : MissionType 
    {
        private Type                m_objectType = null;
        private Int32               m_iObjectNameLocID = 0;

        private Int32               m_iKillCount = 0;
        private Int32               m_iKillsNeeded = 0;

        /// <summary>
        /// Used both to filter which breakables count and to choose which ones Reset flags.
        /// </summary>
        public BreakableObjectType  TargetType { get; private set; }

        public MissionSabotage(Type i_objectType,BreakableObjectType i_breakableObjectType, Int32 i_objectNameLocID,Int32 i_iKillsNeeded, Single i_fReward)
            : base(i_fReward) {
            m_objectType = i_objectType;
            m_iObjectNameLocID = i_objectNameLocID;
            m_iKillsNeeded = i_iKillsNeeded;
            TargetType = i_breakableObjectType;
        }
        

        public override void Reset()
        {
            base.Reset();
            m_iKillCount = 0;
            if (Scene2d.Active != null)
            {
                if (Scene2d.Active != null)
                {
                    // Flagging filters only on BreakableType, not on the runtime type that
                    // ProcessMessage counts.
                    foreach (BreakableObject sabotageObject in Scene2d.Active.GetGameObjectsOfType<BreakableObject>().Where((go) => { return go.BreakableType == TargetType; }))
                    {
                        sabotageObject.IsMissionObjective = true;
                    }
                }
            }
        }

        public override void Tick()
        {
            if (!Completed)
            {
                if (m_iKillCount >= m_iKillsNeeded)
                {
                    Completed = true;
                }
            }
        }

        public override void ProcessMessage(ParisObject i_sender, Int32 i_messageType, MessageExtraInfo i_param)
        {
            switch ((MessageType)i_messageType)
            {
                case MessageType.Died:
                    // The type test is exact, so subclasses of the object type are not counted.
                    if (i_sender.GetType() == m_objectType)
                    {
                        // Senders that are not breakables count by type alone. Breakables must
                        // also match TargetType.
                        if (!(i_sender is BreakableObject) || (i_sender as BreakableObject).BreakableType == TargetType)
                        {
                            // Every matching death sends an update, including the last one. Tick
                            // then sets Completed, which sends another.
                            m_iKillCount++;
                            SendMessageAll((Int32)MessageType.MissionUpdate, null);
                        }
                    }
                    break;
            }
            base.ProcessMessage(i_sender, i_messageType, i_param);
        }

        public override String Description
        {
            get { return String.Format(LocManager.Singleton.GetString((Int32)LocID.mnuMissionSabotageDescription), m_iKillsNeeded, LocManager.Singleton.GetString(m_iObjectNameLocID)); }
        }

        public override String MsnType
        {
            get { return LocManager.Singleton.GetString((Int32)LocID.msnTypeSabotage); }
        }

        public override String Completion
        {
            get { return String.Format("{0}/{1}", m_iKillCount, m_iKillsNeeded); }
        }
    }
}
