/*
 * Holds one SndID value as an object; it starts as SndID.Custom unless one is given, and its text
 * is that ID's.
 */
using Paris;
using Paris.Engine;
using Paris.Game.Data;
using Paris.Game.Actor;

namespace Paris.Game.Actor
{
	[BinaryDependency (typeof (Paris.Game.Data.SndID))]
	public class SoundItem
	{
		SndID	m_snd;

		public SoundItem()
		{
			m_snd = SndID.Custom;
		}

		public SoundItem(SndID _snd)
		{
			m_snd = _snd;
		}

		public override string ToString()
		{
			// Delegates to the enum's own ToString, so a defined ID shows by its name.
			return Snd.ToString();
		}

		public SndID Snd
		{
			get { return m_snd; }
			set { m_snd = value; }
		}
	}
}
