/*
 * Tracks a mission to capture a set number of enemies of one exact runtime type by stunning them.
 * Reset marks those enemies in the active scene as capture targets and clears the count.
 * ProcessMessage then counts stuns and fails the mission when such an enemy dies. Completion shows
 * progress as "count/needed".
 */
using System;
using Paris.Engine;
using Paris.Game.Data;
using Paris.Engine.Messaging;
using Paris.Game.Actor;
using Paris.Engine.Scene;
using Paris.Engine.System.Localisation;
using System.Linq;
using Paris.Engine.Types;

namespace Paris.Game.Mission.MissionTypes
{
    public class MissionCapture : MissionType
    {
        public Type EnemyType { get; private set; }

        private Int32 m_iEnemyNameLocID = 0;
        private Int32 m_iCountNeeded = 0;

        /// <summary>
        /// Holds the capture count and renders it through the format set in the constructor. With a
        /// count of 3 the format is "{0}/3", so two captures read "2/3".
        /// </summary>
        private IntString m_iCaptureCount = new IntString();
        
        public MissionCapture(Type i_enemyType,Int32 i_iCount,Int32 i_enemyNameLocID, Single i_fReward)
            : base(i_fReward)
        {
            m_iEnemyNameLocID = i_enemyNameLocID;
            EnemyType = i_enemyType;
            m_iCountNeeded = i_iCount;
            m_iCaptureCount.Format = "{0}/"+i_iCount.ToString();
        }

        #region ParisObject Stuff
        public override void ProcessMessage(ParisObject i_sender, Int32 i_messageType, MessageExtraInfo i_param)
        {
            switch ((MessageType)i_messageType)
            {
                case MessageType.Died:
                    // The type test is exact, so subclasses of the target type neither fail nor
                    // advance the mission. Once completed or failed, a death no longer changes
                    // anything.
                    if (i_sender.GetType() == EnemyType
                        && !Completed
                        && !Failed)
                    {
                        Failed = true;
                    }
                    break;
                case MessageType.Stunned:
                    if (i_sender.GetType() == EnemyType
                        && !Completed
                        && !Failed)
                    {
                        // Stunning a boss counts only while it is weak; every other target counts
                        // on any stun.
                        if (!(i_sender is Boss) || (i_sender as Boss).IsWeak)
                        {
                            m_iCaptureCount.Value++;
                            // The capture that reaches the target count sets Completed, and that
                            // setter broadcasts the update itself. Earlier captures send it here.
                            if (m_iCaptureCount.Value >= m_iCountNeeded)
                                Completed = true;
                            else
                                SendMessageAll((Int32)MessageType.MissionUpdate, null);
                        }
                    }
                    break;
            }

            // The base handler runs after this mission's own handling.
            base.ProcessMessage(i_sender, i_messageType, i_param);
        }
        #endregion

        public override void Tick()
        {
        }

        public override void Reset()
        {
            base.Reset();
            m_iCaptureCount.Value = 0;

            // Targets are flagged only for objects present in the active scene when Reset runs.
            if (Scene2d.Active != null)
            {
                foreach (Enemy exterminationEnemy in Scene2d.Active.GetGameObjectsOfType<Enemy>().Where((go) => { return go.GetType() == EnemyType; }))
                {
                    exterminationEnemy.IsCaptureMissionTarget = true;
                    // Bosses are never shown on the minimap, and secret missions show no target at
                    // all.
                    if (!IsSecret && !(exterminationEnemy is Boss))
                    {
                        exterminationEnemy.ShowTargetMinimap = true;
                    }
                }
            }
        }

        public override String Description
        {
            get { return String.Format(LocManager.Singleton.GetString((Int32)LocID.mnuMissionCaptureDescription), LocManager.Singleton.GetString(m_iEnemyNameLocID)); }
        }

        public override String MsnType
        {
            get { return LocManager.Singleton.GetString((Int32)LocID.msnTypeCapture);}
        }

        public override String Completion
        {
            get { return m_iCaptureCount.StringValue; }
        }
    }
}
