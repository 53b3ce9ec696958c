/*
 * Tracks a mission that is done once every enemy in a named extermination zone is dead. Reset
 * looks up the zone in the active scene by name and passes it the mission's secret status. Tick
 * then derives the kill count from the zone's totals and completes the mission once the zone
 * reports all enemies dead.
 */
using System;
using Paris.Engine;
using Paris.Game.Data;
using Paris.Engine.Messaging;
using Paris.Game.Actor;
using Paris.Engine.Scene;
using Paris.Engine.System.Localisation;
using Paris.Game.Controller;
using Paris.Engine.Types;

namespace Paris.Game.Mission.MissionTypes
{
    public class MissionExtermination : MissionType
    {
        private String      m_sExterminationZone = null;
        private ExterminationZone m_exterminationZone = null;

        private IntString m_iEnemiesKilled = new IntString();

        public MissionExtermination(String i_sExterminationZone, Single i_fReward)
            : base(i_fReward)
        {
            m_sExterminationZone = i_sExterminationZone;
        }

        public override void Reset()
        {
            base.Reset();

            // The named object is cast to ExterminationZone. If the lookup yields null, Tick does
            // nothing and Completion shows a blank.
            m_exterminationZone = (ExterminationZone)Scene2d.Active.GetGameObject2dByName(m_sExterminationZone);
            m_iEnemiesKilled.Value = 0;
            if (m_exterminationZone != null)
            {
                m_exterminationZone.IsSecret = Priority == MissionPriority.Secret;
                // The total comes from the zone at Reset. For example, a zone of 5 enemies gives
                // "{0}/5".
                m_iEnemiesKilled.Format = "{0}/" + m_exterminationZone.EnemiesInZone;
            }
        }

        public override void Tick()
        {
            if (!Completed && m_exterminationZone != null)
            {
                // Kills are derived rather than counted from messages. With 5 in the zone and 2
                // left, this gives 3 and Completion reads "3/5".
                int enemiesKilled = m_exterminationZone.EnemiesInZone - m_exterminationZone.EnemiesLeft;
                if (enemiesKilled != m_iEnemiesKilled.Value)
                {
                    m_iEnemiesKilled.Value = enemiesKilled;
                    // When the last kill is seen, the Completed setter below sends the update
                    // instead.
                    if (!m_exterminationZone.AllEnemiesDead)
                        SendMessageAll((Int32)MessageType.MissionUpdate, null);
                }
                if (m_exterminationZone != null && m_exterminationZone.AllEnemiesDead)
                {
                    Completed = true;
                }
            }
        }

        public override String Description
        {
            get { return LocManager.Singleton.GetString((Int32)LocID.mnuMissionExtermination); }            
        }

        public override String MsnType
        {
            get { return LocManager.Singleton.GetString((Int32)LocID.msnTypeExtermination);}
        }

        public override String Completion
        {
            get { if(m_exterminationZone!=null)
                    return m_iEnemiesKilled.StringValue;
                  return " "; 
            }
        }
    }
}
