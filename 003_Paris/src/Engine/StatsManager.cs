/*
 * Links statistics to Steam: the manager pushes stats to Steam after the base store and counts one
 * load per Init. StatInt keeps an integer stat as a committed value plus a pending increment.
 * Increments build up until Store, which for the main player first sends the pending amount to
 * Steam and folds it into the committed value only if Steam accepts it.
 */
using Paris.Engine;
using Paris.Engine.System;
using Paris.Engine.Steam;
using Paris.Engine.System.Helper;
using System.Xml.Serialization;
using System.IO;
using Microsoft.Xna.Framework;
using Paris.Engine.Graphics;

namespace Paris.Engine
{
    public class StatsManager : StatsManagerBase
    {
        public override void Store()
        {
            base.Store();
            SteamWorks.Singleton.StoreStats();
        }
    public override void Init()
        {
            base.Init();
            SteamWorks.Singleton.IncrementFloatStat("STAT_NB_LOADS", 1);
        }
    }
}


namespace Paris.Engine
{
	public class StatInt : Stat
	{
		public StatInt(string i_sId)
			: base(i_sId)
		{
		}

		/// <summary>
		/// Committed total and the amount added since the last successful Store; GetValue reports
		/// their sum.
		/// </summary>
		int m_value=0;
		int m_valueIncrement=0;


		public override void Reset()
		{
			m_value = 0;
			m_valueIncrement = 0;
		}

		public override float GetValue()
		{
			return m_value + m_valueIncrement;
		}

		public override void Increment(float i_fIncrement)
		{
			// Fractions are truncated toward zero: Increment(2.7f) adds 2 and Increment(-1.5f)
			// adds -1.
			m_valueIncrement += (int)i_fIncrement;
		}

		public override void Store(bool i_bMainPlayer)
		{
            if (i_bMainPlayer)
            {
                // On a Steam failure the early return leaves the increment pending, so the next
                // Store sends it again; for other players it is folded in locally without Steam.
                if (SteamWorks.Singleton.IncrementIntStat(ID, m_valueIncrement))
                {

                }
                else
                {
                    return;
                }
            }
			
            

			m_value += m_valueIncrement;
			m_valueIncrement = 0;
		}

		public override void Merge(Stat i_other)
		{
			// Keeps the larger of the two totals; adopting the other's total drops the local
			// pending increment, so local 5+2 against another total of 9 becomes 9+0.
			if (i_other.GetValue() > GetValue())
			{
				m_value = (int)i_other.GetValue();
				m_valueIncrement = 0;
			}
		}

		public override void Save(BinaryWriter i_writer)
		{
			base.Save(i_writer);
			// Writes the value then the increment after the base data; Load reads them back in the
			// same order.
			i_writer.Write(m_value);
			i_writer.Write(m_valueIncrement);

		}

		public override void Load(BinaryReader i_reader)
		{
			base.Load(i_reader);
			m_value = i_reader.ReadInt32();
			m_valueIncrement = i_reader.ReadInt32();
		}


	}
}
