using System.IO;

namespace Paris.Engine
{
	/// <summary>
	/// One player stat: a stored value plus the increment gathered since the last Store.
	/// </summary>
	public abstract class Stat
	{
		private string m_sId;

		public Stat(string i_sId)
		{
			m_sId = i_sId;
		}

		/// <summary>
		/// The Steam stat name.
		/// </summary>
		public string ID
		{
			get { return m_sId; }
		}

		public abstract void Reset();

		public abstract float GetValue();

		public abstract void Increment(float i_fIncrement);

		public abstract void Store(bool i_bMainPlayer);

		/// <summary>
		/// Takes the other copy's value when it is higher.
		/// </summary>
		public abstract void Merge(Stat i_other);

		public virtual void Save(BinaryWriter i_writer)
		{
			i_writer.Write(m_sId);
		}

		public virtual void Load(BinaryReader i_reader)
		{
			m_sId = i_reader.ReadString();
		}
	}

	public class StatFloat : Stat
	{
		public StatFloat(string i_sId)
			: base(i_sId)
		{
		}

		float m_value = 0.0f;
		float m_valueIncrement = 0.0f;

		public override void Reset()
		{
			m_value = 0.0f;
			m_valueIncrement = 0.0f;
		}

		public override float GetValue()
		{
			return m_value + m_valueIncrement;
		}

		public override void Increment(float i_fIncrement)
		{
			m_valueIncrement += i_fIncrement;
		}

		public override void Store(bool i_bMainPlayer)
		{
			if (i_bMainPlayer)
			{
				if (!Steam.SteamWorks.Singleton.IncrementFloatStat(ID, m_valueIncrement))
					return;
			}

			m_value += m_valueIncrement;
			m_valueIncrement = 0.0f;
		}

		public override void Merge(Stat i_other)
		{
			if (i_other.GetValue() > GetValue())
			{
				m_value = i_other.GetValue();
				m_valueIncrement = 0.0f;
			}
		}

		public override void Save(BinaryWriter i_writer)
		{
			base.Save(i_writer);
			i_writer.Write(m_value);
			i_writer.Write(m_valueIncrement);
		}

		public override void Load(BinaryReader i_reader)
		{
			base.Load(i_reader);
			m_value = i_reader.ReadSingle();
			m_valueIncrement = i_reader.ReadSingle();
		}
	}

	/// <summary>
	/// The definition of a stat: its Steam name and value type.
	/// </summary>
	public class StatInfo
	{
		public string ID;
		public StatType SType;

		public StatInfo(string i_sId, StatType i_type)
		{
			ID = i_sId;
			SType = i_type;
		}
	}

	/// <summary>
	/// The engine's own stats, in StatID order; game stats are added after them.
	/// </summary>
	public static class StatsData
	{
		public static readonly StatInfo[] STAT_INFO = new StatInfo[]
		{
			new StatInfo("STAT_TIME_PLAYED", StatType.Float), //StatID.TimePlayed
		};
	}
}
