/*
 * A kill-count mission that counts Died messages from enemies of a given type until a required
 * number is reached. Reset zeroes the count and, unless the mission is secret, marks matching
 * non-boss enemies in the active scene for the minimap. ProcessMessage only increments the
 * counter. Tick sets Completed once the count reaches the target, and Completion reports progress
 * as kills over needed.
 */
using System;
using System.Linq;
using System.Text;
using Paris.Engine.Messaging;

using Paris.Game.Actor;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.System.Localisation;
using Paris.Engine.Types;

namespace Paris.Game.Mission.MissionTypes
{
    public class MissionAssassination : MissionType
    {
        public Type EnemyType { get; private set; }

        int m_iEnemyNameLocID = 0;
        IntString m_iKillCount = new IntString();
        int m_iKillsNeeded = 0;

        public MissionAssassination(Type i_enemyType, int i_iKillsNeeded, int i_enemyNameLocID, float i_fReward)
            : base(i_fReward)
        {
            EnemyType = i_enemyType;
            m_iEnemyNameLocID = i_enemyNameLocID;
            m_iKillsNeeded = i_iKillsNeeded;
            // The format fixes the denominator at construction: with 3 needed it is "{0}/3", shown
            // as "2/3" after two kills.
            m_iKillCount.Format = "{0}/" + i_iKillsNeeded.ToString();
        }

        public override void Reset()
        {
            base.Reset();
            m_iKillCount.Value = 0;

            if (Engine.Scene.Scene2d.Active != null)
            {
                // Minimap marking matches the exact type only, while kill counting below also
                // accepts subclasses of EnemyType.
                foreach (Enemy target in Engine.Scene.Scene2d.Active.GetGameObjectsOfType<Enemy>().Where(go => go.GetType() == EnemyType))
                {
                    if (IsSecret == false && !(target is Boss))
                    {
                        target.ShowTargetMinimap = true;
                    }
                }
            }
        }

        public override void ProcessMessage(ParisObject i_sender, int i_messageType, MessageExtraInfo i_param)
        {
            switch ((MessageType)i_messageType)
            {
                case MessageType.Died:
                    {
                        // Kills after completion are ignored, and a null sender is skipped before
                        // GetType is called.
                        if (Completed == false && i_sender != null && 
                            (i_sender.GetType() == EnemyType || i_sender.GetType().IsSubclassOf(EnemyType)))
                        {
                            m_iKillCount.Value++;
                            // Progress updates go out for intermediate kills only: with 3 needed,
                            // kills 1 and 2 send MissionUpdate, kill 3 does not, and the next Tick
                            // marks the mission completed.
                            if (m_iKillCount.Value < m_iKillsNeeded)
                                SendMessageAll((int)MessageType.MissionUpdate, null);
                        }
                        break;
                    }
            }

            base.ProcessMessage(i_sender, i_messageType, i_param);
        }

        public override void Tick()
        {
            if (Completed == false)
            {
                if (m_iKillCount.Value >= m_iKillsNeeded)
                {
                    Completed = true;
                }
            }
        }

        /// <summary>
        /// One-kill missions use a text without the count; the others format the required count
        /// together with the enemy name.
        /// </summary>
        public override string Description { get { if (m_iKillsNeeded == 1) return string.Format(LocManager.Singleton.GetString(260), LocManager.Singleton.GetString(m_iEnemyNameLocID)); else return string.Format(LocManager.Singleton.GetString(1117), m_iKillsNeeded, LocManager.Singleton.GetString(m_iEnemyNameLocID)); } }
        public override string MsnType { get { return LocManager.Singleton.GetString(259); } }
        public override string Completion { get { return m_iKillCount.StringValue; } }
    }
}
