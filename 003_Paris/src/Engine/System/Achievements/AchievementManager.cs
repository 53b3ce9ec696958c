/*
 * Keeps the game's achievement list, records unlocks in local players' saves, and runs a
 * four-state machine that shows a sliding notice for each fresh host unlock before reporting it to
 * Steam. UnlockAchievement marks a locked entry JustUnlocked for the host or Unlocked for other
 * local players and sends an UnlockMessage. Each Tick, the Idle state scans the host's save for
 * JustUnlocked entries; ShowAchievement slides the box down, AchievementIdle holds it, marks it
 * Unlocked and calls SetAchievement, and HideAchievement slides it back up to Idle. Init must run
 * before any notice, because the show and hide states read the box texture's size.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Paris.Engine.Messaging;
using FSM = Paris.System.FSM;
using Paris.Engine.Steam;
using Paris.Engine.Graphics;
using Paris.Engine.Context;
using Paris.Engine.System.Localisation;
using Microsoft.Xna.Framework.Graphics;

namespace Paris.Engine.System.Achievements
{
	public class AchievementManager
	{
        #region StaticMembers

        static private readonly string AM_BOX_TEXTURE = "2d\\Achievements\\AchievementBox";

        /// <summary>
        /// Offsets inside the notice box, measured from its top-left corner at
        /// m_vAchievementPosition.
        /// </summary>
        static private readonly Vector2 AM_BOX_UNLOCKTEXT_OFFSET = new Vector2(35.0f, 8.0f);
        static private readonly Vector2 AM_BOX_NAME_OFFSET = new Vector2(35.0f, 18.0f);
        static private readonly Vector2 AM_BOX_ICON_OFFSET = new Vector2(1.0f, 0.0f);

        /// <summary>
        /// Slide speed in pixels per second; with a 40-pixel-high box, for example, each slide
        /// takes 40 / 80 = 0.5 seconds.
        /// </summary>
        const float AM_BOX_SPEED = 80.0f;
        /// <summary>
        /// Seconds the notice stays fully shown before it starts to hide.
        /// </summary>
        const float AM_BOX_DURATION = 5.0f;

        #endregion

		#region Members

        /// <summary>
        /// The values are cast to int for SetState and ChangeState, and they line up with the order
        /// in which the constructor adds the state methods.
        /// </summary>
        protected enum States
        {
            Idle,
            ShowAchievement,
            AchievementIdle,
            HideAchievement,
        }

        Texture2D m_textureBox;
        /// <summary>
        /// Top-left corner of the notice box; Y runs from minus the texture height (just above the
        /// screen) to 0 (fully shown).
        /// </summary>
        Vector2 m_vAchievementPosition = Vector2.Zero;
		FSM.FSM m_fsm = new FSM.FSM();
        List<Achievement> m_achievementList = new List<Achievement>();
        /// <summary>
        /// Localisation ID of the "unlocked" caption; it stays 0 until Init sets it.
        /// </summary>
        int m_iAchievementUnlockedTextID = 0;

        /// <summary>
        /// Countdown for AchievementIdle, started at AM_BOX_DURATION.
        /// </summary>
        float m_fLocalTimer = 0.0f;
        static AchievementManager ms_singleton = null;
        /// <summary>
        /// Taken by the saves and menus that read or copy the players' achievement lock states.
        /// </summary>
        object m_threadLock = new object();
        /// <summary>
        /// Index into both m_achievementList and the host's AchievementLockState array for the
        /// notice being shown.
        /// </summary>
        int m_iCurrentUnlockedAchievement = 0;
		#endregion

		#region Properties

        /// <summary>
        /// Retrieve the Singleton instance.
        /// </summary>
        static public AchievementManager Singleton
        {
            get
            {
                // The constructor stores itself in ms_singleton, so a newly constructed instance
                // is returned here.
                if (ms_singleton == null)
                    new AchievementManager();
                return ms_singleton;
            }
        }
        public List<Achievement> Achievements
        {
            get { return m_achievementList; }
        }
        public object ThreadLock
        {
            get { return m_threadLock; }
        }
        public bool CanShowInStartMenu
        {
            get { return true; }
        }

		    #endregion
		
		#region Constructer / Destructer

        public AchievementManager()
        {
            // Every new instance replaces the previous singleton.
            ms_singleton = this;

				m_fsm.AddState(new FSM.FSM.State(StateIdle));
				m_fsm.AddState(new FSM.FSM.State(StateShowAchievement));
				m_fsm.AddState(new FSM.FSM.State(StateAchievementIdle));
				m_fsm.AddState(new FSM.FSM.State(StateHideAchievement));
                m_fsm.SetState((int)States.Idle);
        }

        #endregion
	
		#region core methods

        public void Add(int i_achivementName, int i_achivementDescription, int i_points, string i_achivementTexture, string i_sID)
        {
            m_achievementList.Add(new Achievement(i_achivementName, i_achivementDescription, i_points, i_achivementTexture, i_sID));
        }
        /// <summary>
        /// Only local players are handled, and only an entry that is still Locked changes. Later
        /// calls for the same achievement send no further message.
        /// </summary>
        public void UnlockAchievement(int i_achievementID, int i_playerNetID)
        {
            PlayerInfo p = PlayerManager.Singleton.GetPlayerByNetID(i_playerNetID);
            if (p != null && p.IsLocalPlayer == true)
            {
                // Only the upper bound is checked; the same index is used for both the list and
                // the save's lock-state array.
                if (i_achievementID < m_achievementList.Count)
                {
                    if (p.Save.AchievementLockState[i_achievementID] == LockState.Locked)
                    {
                        PlayerInfo host = PlayerManager.Singleton.HostPlayer;
                        // Only the host gets JustUnlocked, which the Idle state turns into a
                        // notice and a Steam call. Other local players go straight to Unlocked and
                        // get neither.
                        p.Save.AchievementLockState[i_achievementID] = (host.PlayerNetID == i_playerNetID) ? LockState.JustUnlocked : LockState.Unlocked;

                        MessageSystem.Singleton.SendMessage(null, (int)MessageID.UnlockMessage, new UnlockMessage(p.PlayerNetID, m_achievementList[i_achievementID].Icon, LocManager.Singleton.GetString(m_iAchievementUnlockedTextID), m_achievementList[i_achievementID].Name), false, false);
                    }
                }
            }
        }

        /// <summary>
        /// Local players without a save are skipped, because UnlockAchievement reads p.Save without
        /// checking it.
        /// </summary>
        public void UnlockAchievementAll(int i_achivementID)
        {
            for (int i = 0; i < PlayerManager.Singleton.Players.Count; i++)
            {
                if (PlayerManager.Singleton.Players[i].IsLocalPlayer == true)
                {
                    if (PlayerManager.Singleton.Players[i].Save != null)
                    {
                        UnlockAchievement(i_achivementID, PlayerManager.Singleton.Players[i].PlayerNetID);
                    }
                }
            }
        }

        /// <summary>
        /// Stores the caption ID, initialises each achievement, loads the notice texture that the
        /// show and hide states measure, and then sets up the Steam achievement data.
        /// </summary>
        public void Init(int i_achievementUnlockedID)
        {
            m_iAchievementUnlockedTextID = i_achievementUnlockedID;
            foreach (Achievement a in m_achievementList)
            {
                a.Init();
            }

            m_textureBox = ContextManager.Singleton.LoadContent<Texture2D>(AM_BOX_TEXTURE, true);

            SteamWorks.Singleton.InitAchievements();
        }

        /// <summary>
        /// At exit: hands the unlocked achievements and stats to Steam one last time and lets the
        /// notice box texture go.
        /// </summary>
        public void Uninit()
        {
            SteamWorks.Singleton.StoreStats();
            // Dropping back to Idle keeps later Ticks out of the show and hide states, which would
            // read the texture nulled on the next line.
            m_fsm.SetState((int)States.Idle);
            m_textureBox = null;
        }

        public void ShowSystemMenu()
        {
            SteamWorks.ParisSteamFriend_ActivateOverlay(1);
        }


        /// <summary>
        /// The state machine advances first, then every achievement gets its own tick.
        /// </summary>
        public void Tick(float i_fDeltaTime)
        {
            m_fsm.Tick(i_fDeltaTime);
            
            foreach (Achievement a in m_achievementList)
            {
                a.Tick(i_fDeltaTime);
            }
        }


        /// <summary>
        /// Only the show, hold and hide states do anything on Render, each by calling
        /// RenderAchivement.
        /// </summary>
        public void Render()
        {
            m_fsm.Render();
        }

        public void RenderAchivement()
        {
        }


        #endregion

        #region state methods

        public void StateIdle(FSM.FSM.StateStep _stateStep, float _fDeltaTime)
        {
            switch (_stateStep)
            {
                case FSM.FSM.StateStep.Constructor:

                    break;
                case FSM.FSM.StateStep.Tick:
                    // The scan waits until Steam reports stats ready, so that GetAchievementDone
                    // returns meaningful results.
                    if (SteamWorks.Singleton.StatsReady == false)
                        break;

                    PlayerInfo host = PlayerManager.Singleton.HostPlayer;
                    if (host != null && host.Save != null)
                    {
                        for (int i = 0; i < m_achievementList.Count; i++)
                        {
                            // Entries without an icon are never shown by this loop and keep their
                            // JustUnlocked state.
                            if (host.Save.AchievementLockState[i] == LockState.JustUnlocked && m_achievementList[i].Icon != null)
                            {
                                // If Steam already has the achievement, it is marked Unlocked with
                                // no notice, and the scan stops for this tick.
                                if (SteamWorks.Singleton.GetAchievementDone(Achievements[i].ID))
                                {
                                    host.Save.AchievementLockState[i] = LockState.Unlocked;
                                    break;
                                }
                                else
                                {
                                    // The index is recorded for the notice states, and the machine
                                    // is asked to move to ShowAchievement.
                                    m_iCurrentUnlockedAchievement = i;
                                    m_fsm.ChangeState((int)States.ShowAchievement);
                                }
                               
                            }
                        }

                    }

                    break;
                case FSM.FSM.StateStep.Render:

                    break;
                case FSM.FSM.StateStep.Destructor:

                    break;
            }
        }
        public void StateShowAchievement(FSM.FSM.StateStep _stateStep, float _fDeltaTime)
        {
            switch (_stateStep)
            {
                case FSM.FSM.StateStep.Constructor:
                    {
                        Vector2 screenSize = Renderer.Singleton.ScreenSize;
                        // Centres the box horizontally: a 1280-pixel screen and a 300-pixel box
                        // give X = (1280 - 300) / 2 = 490.
                        m_vAchievementPosition.X = (screenSize.X - m_textureBox.Width) / 2;
                        // Starts the box entirely above the screen, so it slides into view.
                        m_vAchievementPosition.Y = -m_textureBox.Height;
                    }
                    break;
                case FSM.FSM.StateStep.Tick:
                    {
                        // Moves down by speed times delta; at 60 frames per second that is about
                        // 1.33 pixels per tick.
                        m_vAchievementPosition.Y += AM_BOX_SPEED * _fDeltaTime;
                        // Achievement reached position 0 so it is shown
                        if (m_vAchievementPosition.Y >= 0.0f)
                        {
                            // Clamps any overshoot so the box rests exactly at the top edge.
                            m_vAchievementPosition.Y = 0.0f;
                            m_fsm.ChangeState((int)States.AchievementIdle);
                        }
                        break;
                    }
                case FSM.FSM.StateStep.Render:
                    {
                        RenderAchivement();
                        break;
                    }
                case FSM.FSM.StateStep.Destructor:

                    break;
            }
        }
        public void StateAchievementIdle(FSM.FSM.StateStep _stateStep, float _fDeltaTime)
        {
            switch (_stateStep)
            {
                case FSM.FSM.StateStep.Constructor:
                    {
                        // Resets the countdown each time this state is entered, so every notice
                        // gets the full duration.
                        m_fLocalTimer = AM_BOX_DURATION;
                    }
                    break;
                case FSM.FSM.StateStep.Tick:
                    {
                        m_fLocalTimer -= _fDeltaTime;
                        if (m_fLocalTimer <= 0)
                        {
                            PlayerInfo host = PlayerManager.Singleton.HostPlayer;
                            if (host != null && host.Save != null)
                            {
                                // Marking it Unlocked stops the Idle scan from picking the same
                                // entry again.
                                host.Save.AchievementLockState[m_iCurrentUnlockedAchievement] = LockState.Unlocked;
                            }

                            // Promote the achievement if I can
                            SteamWorks.Singleton.SetAchievement(Achievements[m_iCurrentUnlockedAchievement].ID);

                            m_fsm.ChangeState((int)States.HideAchievement);
                        }
                        break;
                    }
                case FSM.FSM.StateStep.Render:
                    {
                        RenderAchivement();
                        break;
                    }
                case FSM.FSM.StateStep.Destructor:

                    break;
            }
        }
        public void StateHideAchievement(FSM.FSM.StateStep _stateStep, float _fDeltaTime)
        {
            switch (_stateStep)
            {
                case FSM.FSM.StateStep.Tick:
                    {
                        m_vAchievementPosition.Y -= AM_BOX_SPEED * _fDeltaTime;
                        // Once the box is fully off-screen again, it is clamped there and Idle
                        // resumes scanning on its next tick.
                        if (m_vAchievementPosition.Y <= -m_textureBox.Height)
                        {
                            m_vAchievementPosition.Y = -m_textureBox.Height;
                            m_fsm.ChangeState((int)States.Idle);
                        }
                        break;
                    }
                case FSM.FSM.StateStep.Render:
                    {
                        RenderAchivement();
                        break;
                    }
                case FSM.FSM.StateStep.Constructor:

                    break;
                case FSM.FSM.StateStep.Destructor:

                    break;
            }
        }

        #endregion

    }
}
