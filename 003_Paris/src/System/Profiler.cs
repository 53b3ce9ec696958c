/*
 * Keeps named timing entries for code sections, each measuring calls with a Stopwatch between
 * Start and Stop. An entry sums the time of all its calls, counts them, records the longest single
 * call and prints its name to the console for any call over 50 ms. The Profiler instance registers
 * itself as the static Singleton when it is constructed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Paris.System.Utilities;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Paris.System
{
    public class Profiler
    {
        private static readonly Vector2 PROFILER_POS = new Vector2(10.0f, 10.0f);
        private static readonly Vector2 PROFILER_TIME_AVG_OFFSET = new Vector2(120.0f, 0.0f);
        private static readonly Vector2 PROFILER_TIME_OFFSET = new Vector2(160.0f, 0.0f);
        private static readonly Vector2 PROFILER_CALLS_OFFSET = new Vector2(200.0f, 0.0f);
        private static readonly Vector2 PROFILER_LONGESTCALLS_OFFSET = new Vector2(240.0f, 0.0f);

        private static Profiler ms_profiler = null;

        private const bool PROFILER_DO_CLEAR = false;

        private Dictionary<string, ProfileInfo> m_profileInfo = new Dictionary<string, ProfileInfo>();

        private class ProfileInfo
        {
            private Stopwatch m_timer = new Stopwatch();
            private bool m_bStarted;
            public string m_name;
            public TimeSpan m_timeSpent = TimeSpan.Zero;
            public int m_nbCalls;
            public Color m_color;
            public TimeSpan m_longestCall = TimeSpan.Zero;

            /// <summary>
            /// Timing starts at once, so a new entry begins with one call counted and running.
            /// </summary>
            public ProfileInfo(string i_sName, Color i_color)
            {
                m_name = i_sName;
                m_color = i_color;
                Reset();
                Start();
            }

            public void Start()
            {
                // Start and Stop must alternate; a second Start without a Stop fails the
                // assertion.
                Assert.Throw(!m_bStarted, "Need to stop profile before starting a new one");
                m_bStarted = true;
                m_timer.Start();
                m_nbCalls++;
            }

            public void Stop()
            {
                Assert.Throw(m_bStarted, "Profile not started");
                // Total and longest use only this call's elapsed time, since the stopwatch is
                // reset after every Stop.
                m_timeSpent += m_timer.Elapsed;
                if (m_timer.Elapsed > m_longestCall)
                {
                    m_longestCall = m_timer.Elapsed;
                }
                if (m_timer.Elapsed.TotalMilliseconds > 50.0)
                {
                    global::System.Console.WriteLine(m_name);
                }
                m_timer.Stop();
                m_timer.Reset();
                m_bStarted = false;
            }

            /// <summary>
            /// Clears the total and the call count but leaves m_longestCall and the started flag as
            /// they are.
            /// </summary>
            public void Reset()
            {
                m_timer.Reset();
                m_timeSpent = TimeSpan.Zero;
                m_nbCalls = 0;
            }
        }

        /// <summary>
        /// Each new instance replaces the static Singleton, so Singleton returns the last one
        /// constructed.
        /// </summary>
        public Profiler()
        {
            ms_profiler = this;
        }

        public static Profiler Singleton
        {
            get { return ms_profiler; }
        }

        public void StartProfileInfo(string i_sName, Color i_color)
        {
        }

        public void EndProfileInfo(string i_sName)
        {
        }

        public void StartFrame()
        {
        }

        public void Tick(float i_fDeltaTime)
        {
        }

        public void Render(int i_iFontType)
        {
        }
    }
}
