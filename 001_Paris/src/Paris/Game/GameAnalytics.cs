using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using NLog;

namespace Paris.Game
{
	/// <summary>
	/// Records the game events posted during a session (event name, area, optional position and
	/// time since Init). Kept on this machine: the events go to the log, nothing is sent anywhere.
	/// </summary>
	public class GameAnalytics
	{
		public struct Event
		{
			public string Name;
			public string Area;
			public Vector3? Position;
			public TimeSpan Time;
		}

		private static Logger log = LogManager.GetCurrentClassLogger();
		private static GameAnalytics ms_singleton = null;

		private List<Event> m_events = new List<Event>();
		private DateTime m_startTime = DateTime.UtcNow;
		private bool m_bInitialized = false;

		public static GameAnalytics Singleton
		{
			get
			{
				if (ms_singleton == null)
					ms_singleton = new GameAnalytics();
				return ms_singleton;
			}
		}

		public List<Event> Events
		{
			get { return m_events; }
		}

		public void Init()
		{
			m_events.Clear();
			m_startTime = DateTime.UtcNow;
			m_bInitialized = true;
		}

		public void Uninit()
		{
			if (m_bInitialized)
				log.Info("Session ended after {0}, {1} events", DateTime.UtcNow - m_startTime, m_events.Count);
			m_bInitialized = false;
		}

		public void PostInfo(string i_sEvent, string i_sArea)
		{
			Post(i_sEvent, i_sArea, null);
		}

		public void PostInfo(string i_sEvent, string i_sArea, Vector3 i_vPosition)
		{
			Post(i_sEvent, i_sArea, i_vPosition);
		}

		private void Post(string i_sEvent, string i_sArea, Vector3? i_vPosition)
		{
			// Events posted outside a session are not recorded.
			if (!m_bInitialized)
				return;

			Event e = new Event { Name = i_sEvent, Area = i_sArea, Position = i_vPosition, Time = DateTime.UtcNow - m_startTime };
			m_events.Add(e);
			log.Info("{0} [{1}] {2}{3}", e.Time, e.Area, e.Name, i_vPosition.HasValue ? " at " + i_vPosition.Value : "");
		}
	}
}
