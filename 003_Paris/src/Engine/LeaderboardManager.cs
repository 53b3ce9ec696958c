/*
 * Steam-backed leaderboard manager: the user name comes from the Steam account, truncated, and
 * Tick starts the Steam side of each leaderboard once Steam reports leaderboards ready. Add
 * numbers each leaderboard by its index in the list, which is the id later passed to Refresh.
 */
using System;
using System.Collections.Generic;
using Paris.Engine.System.Helper;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Paris.Engine.Graphics;
using Paris.Engine.Steam;
using Paris.Engine.System.Leaderboards;

namespace Paris.Engine
{
    public class LeaderboardManager : Paris.Engine.System.Leaderboards.LeaderboardManagerBase
    {
        /// <summary>
        /// Starts as the OS account name; Init replaces it with DefaultUsername.
        /// </summary>
        private string m_sUserName = Environment.UserName;

        public override string Username
        {
            get
            {
                return m_sUserName;
            }

            set
            {
                // Names set here are filtered down to characters that every loaded font can draw.
                m_sUserName = ValidateUsername(value);
            }
        }

        public override string DefaultUsername
        {
            get
            {
                string name = SteamWorks.Singleton.Username;
                // Truncates to 10 characters, so a 13-character Steam name keeps only its first
                // 10.
                if (name.Length > 10)
                {
                    name = name.Remove(10);
                }
                return name;
            }


        }

        public override string UserUniqueID
        {
            // Concatenation of OS user, machine name, OS version text and processor count; two
            // machines that share all four give the same value.
            get { return Environment.UserName + Environment.MachineName + Environment.OSVersion + Environment.ProcessorCount; }
        }
        

        public void Init(string i_sMogadeKey, string i_sMogadeSecret)
        {
            base.Init();
            m_sUserName = DefaultUsername;

        }

        public override void Tick()
        {
            base.Tick();

            if (SteamWorks.Singleton.Initialized)
            {
                foreach (LeaderboardBase leaderboard in this.Leaderboards)
                {
                    Leaderboard lb = (Leaderboard)leaderboard;
                    if (!lb.Initialized)
                    {
                        if (SteamWorks.Singleton.LeaderboardsReady())
                        {
                            lb.InitSteam();
                        }
                        // Returns after the first uninitialised leaderboard whether or not it was
                        // started, so leaderboards initialise in list order, at most one per tick.
                        return;
                    }
                }
            }
        }



        public override int Add(LeaderboardBase i_newLeaderboard)
        {
            
            base.Add(i_newLeaderboard);
            // The new leaderboard is last, so Count-1 is its index; it is stored as the
            // leaderboard's ID and returned, matching the base return value. The entry must be a
            // Leaderboard.
            int id = Leaderboards.Count-1;
            ((Leaderboard)Leaderboards[id]).ID = id;
            return id;
        }
    }
}
