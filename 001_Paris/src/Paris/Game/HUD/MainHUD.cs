/*
 * Drives the in-game HUD through a mission's lifecycle with a finite state machine, and forwards
 * messages to the current mission's objectives. Each tick, Idle picks a state from the active
 * level's type. A mission runs until its main objective completes or fails, then goes through a
 * victory or failure sequence, a timed banner and finally the mission report or a return to HQ.
 * Several of these phases share one countdown field, m_fLocalTimer, so only the current state
 * should write it. Level music switches between the mission track and any boss track while a boss
 * fight is active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.Messaging;
using Paris.Engine.Save;
using Paris.Engine.Scene;
using Paris.Engine.Scene.HUD;
using Paris.Engine.System;
using Paris.Game.Actor;
using Paris.Game.Actor.Objects;
using Paris.Game.Data;
using Paris.Game.Mission;
using Paris.Game.Mission.MissionTypes;
using Paris.System.FSM;

namespace Paris.Game.HUD
{
    /// <summary>
    /// Each state method is called by the FSM with a Constructor, Tick, Destructor or Render step,
    /// so each method holds the entry, per-frame and drawing logic for one phase.
    /// </summary>
    public class MainHUD : GameHUD
    {
        /// <summary>
        /// Completed is 0 and Failed is 1, and these values index the rows of
        /// MISSIONSTATUS_TEXTURES and m_missionStatusTexture, so their order must match those
        /// arrays.
        /// </summary>
        public enum MissionStatus
        {
            Completed,
            Failed,
            Count
        }

        /// <summary>
        /// UpdateMissionCompletion moves to the next value with ++ and indexes MISSIONBANNER_TIMING
        /// with it, so the order Show, Rumble, Flash, Idle is the banner's play order.
        /// </summary>
        public enum BannerState
        {
            Show,
            Rumble,
            Flash,
            Idle,
            Count
        }

        /// <summary>
        /// Values are cast to int or byte and passed to m_fsm.ChangeState, SetState and IsInState,
        /// so each value must land on the state method registered at that position in AddStates.
        /// </summary>
        private enum States
        {
            Idle,
            OnMission,
            ShowVictory,
            DelayMissionComplete,
            MainMissionComplete,
            ShowFailure,
            MissionFailed,
            ShowMissionReport,
            StartingMission,
            Hunting,
            InHQ,
            DebugMissionCompletion,
            Count,
            Custom = Count
        }

        /// <summary>
        /// This countdown in seconds is shared by the banner steps, the StartingMission delay and
        /// sub-states 1 and 2 of DelayMissionComplete; each state's Constructor or sub-state step
        /// reloads it before counting down.
        /// </summary>
        private float m_fLocalTimer = 0;

        private const string HQ_TRACK = "00_Guns_under_the_sun";
        private const string HUNTING_TRACK = "13_Hunting";

        /// <summary>
        /// Row 0 is for a completed mission and row 1 for a failed one; column 0 is the banner
        /// itself and column 1 the flash overlay drawn over it.
        /// </summary>
        private static readonly string[][] MISSIONSTATUS_TEXTURES = new string[][]
        {
            new string[] {"Menu\\MissionComplete\\missioncomplete", "Menu\\MissionComplete\\missioncompleteFlash"},
            new string[] {"Menu\\MissionComplete\\missionfailed", "Menu\\MissionComplete\\missionfailedFlash"}
        };

        /// <summary>
        /// Durations in seconds, one per BannerState: Show 0.21, Rumble 0.033, Flash 0.15, Idle 5.
        /// A full banner therefore runs about 5.39 seconds before its Idle step acts.
        /// </summary>
        public static readonly float[] MISSIONBANNER_TIMING = new float[] {0.21f, 0.033f, 0.15f, 5f};

        /// <summary>
        /// Filled by Init from MISSIONSTATUS_TEXTURES with the same [status][variant] layout.
        /// </summary>
        private Texture2D[][] m_missionStatusTexture = new Texture2D[2][];

        public MKHud[] PlayerHUD { get { return m_mkHuds; } }

        /// <summary>
        /// One MKHud per slot, four in all, created in Init and released in Uninit.
        /// </summary>
        private MKHud[] m_mkHuds = new MKHud[4];

        private BannerState m_missionBannerState = BannerState.Show;

        /// <summary>
        /// Gathered once in Init from the Enemy objects present in the active scene; FindBoss and
        /// UpdateLevelMusic only search this list.
        /// </summary>
        private List<IBossShieldActivator> mBosses = new List<IBossShieldActivator>();

        /// <summary>
        /// True while the mission report is up, or in a single-player game with a single camera
        /// whose own HUD reports paused. StateOnMission checks this value before ticking the
        /// mission.
        /// </summary>
        public override bool Paused
        {
            get
            {
                return m_fsm.IsInState((byte) States.ShowMissionReport) ||
                       ((PlayerManager.Singleton.Players.Count == 1) && (Scene2d.Active.GameCameras.Count == 1) &&
                        (Scene2d.Active.GameCameras[0].HUD != null) && (Scene2d.Active.GameCameras[0].HUD.Paused));
            }
        }

        /// <summary>
        /// Init waits for the pool manager first. It then runs the base setup, builds the player
        /// HUDs and loads the banners. Boss lookup and the message links follow, so mission
        /// messages start arriving only after these fields exist.
        /// </summary>
        public override void Init()
        {
            // Blocks until the pool manager has reached the GameHud preloading step, so the
            // objects created below can rely on it.
            ContextManager.Singleton.WaitUntilPoolManagerIsInitialized(ContextManager.PreloadingState.GameHud);

            base.Init();

            // Four MKHud instances are always created, whatever the number of players, because the
            // mission-complete countdown later loops over every slot.
            for (int i = 0; i < 4; i++)
            {
                m_mkHuds[i] = new MKHud();
                m_mkHuds[i].Init();
            }

            // Two statuses times two variants gives four textures; the inner length comes from
            // each row, so a row with more variants would load them too.
            for (int i = 0; i < 2; i++)
            {
                m_missionStatusTexture[i] = new Texture2D[MISSIONSTATUS_TEXTURES[i].Length];
                for (int j = 0; j < MISSIONSTATUS_TEXTURES[i].Length; j++)
                {
                    m_missionStatusTexture[i][j] = ContextManager.Singleton.LoadContent<Texture2D>(MISSIONSTATUS_TEXTURES[i][j]);
                }
            }

            // The filter keeps only the enemies that implement IBossShieldActivator. A level
            // without bosses leaves the list empty, which turns off boss music handling.
            mBosses = Scene2d.Active
                 .GetGameObjectsOfType<Enemy>()
                 .Where(e => e is IBossShieldActivator)
                 .Select(e => e as IBossShieldActivator)
                 .ToList();

            // Link messages
            LinkMessage((int) MessageType.ActivateMissionCompletion);
            LinkMessage((int)MessageType.DeactivateMissionCompletion);
            LinkMessage((int) MessageType.Died);
            LinkMessage((int) MessageType.DeadForGood);
            LinkMessage((int) MessageType.UseSharedTry);
            LinkMessage((int) MessageType.UseTransceiver);
            LinkMessage((int) MessageType.StartingMission);
            LinkMessage((int) MessageType.PushDialog);
            LinkMessage((int) MessageType.QuitMissionAndSave);
            LinkMessage((int) MessageType.QuitMission);
            LinkMessage((int)MessageType.SkipCurrentScene);
            LinkMessage((int)MessageType.Cinematic);
            // What the current mission's objectives count (ProcessMessage hands every message on to it).
            LinkMessage((int)MessageType.Stunned);
            LinkMessage((int)MessageType.Pickup);
            LinkMessage((int)MessageType.DoneTalking);
            LinkMessage((int)MessageType.Freed);
            LinkMessage((int)MessageType.AbductorHostageDied);

            // Set the level
            GameInfo.Singleton.ResetLevel();

            // Asks the save system for a PlayerSave save after the level has been reset.
            SaveSystemBase.Singleton.RequestSave(typeof(PlayerSave));
        }

        /// <summary>
        /// Music is stopped and each player HUD is released and cleared. The null check lets Uninit
        /// run again without touching slots that are already freed.
        /// </summary>
        public override void Uninit()
        {
            base.Uninit();

            AudioManager.Singleton.StopMusic(false);

            for (int i = 0; i < 4; i++)
            {
                if (m_mkHuds[i] != null)
                {
                    m_mkHuds[i].Uninit();
                    m_mkHuds[i] = null;
                }
            }
        }

        /// <summary>
        /// Each AddState call registers one state method after the base states. The position of
        /// each call is the number a States value selects, so a new state needs both an enum entry
        /// and a call in the same position.
        /// </summary>
        protected override void AddStates()
        {
            base.AddStates();

            // Note: Make sure you add the states in the same order as the States enum
            m_fsm.AddState(StateIdle);
            m_fsm.AddState(StateOnMission);
            m_fsm.AddState(StateShowVictory);
            m_fsm.AddState(StateDelayMissionComplete);
            m_fsm.AddState(StateMainMissionComplete);
            m_fsm.AddState(StateShowFailure);
            m_fsm.AddState(StateMissionFailed);
            m_fsm.AddState(StateShowMissionReport);
            m_fsm.AddState(StateStartMission);
            m_fsm.AddState(StateHunting);
            m_fsm.AddState(StateInHQ);
            m_fsm.AddState(StateDebugMissionCompletion);
        }

        /// <summary>
        /// Returns true only when the FSM is outside Idle, InHQ, StartingMission, Hunting and
        /// OnMission. That covers the victory, failure, delay, banner, report and debug states.
        /// </summary>
        public bool OnEndLevel()
        {
            return !( m_fsm.CurrentState == (int)States.Idle ||
                      m_fsm.CurrentState == (int)States.InHQ ||
                      m_fsm.CurrentState == (int)States.StartingMission ||
                      m_fsm.CurrentState == (int) States.Hunting ||
                      m_fsm.CurrentState == (int) States.OnMission );
        }

        /// <summary>
        /// Starts the current mission's track; without a current mission nothing plays and the
        /// current music is left as it is.
        /// </summary>
        public void PlayMusic()
        {
            MissionInfo currentMission = MissionData.CurrentMission;

            if (currentMission != null)
                AudioManager.Singleton.PlayMusic(currentMission.MusicTrack, true, false);
        }

        /// <summary>
        /// Only the delay is cleared here; mMissionCompleteSubState is reset by
        /// StateDelayMissionComplete's Constructor instead.
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            mMissionCompleteDelay = 0;

            m_fsm.SetState((byte) States.Idle);
        }

        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);
        }

        /// <summary>
        /// Returns the first boss in mBosses whose runtime type is enemyType or derives from it, or
        /// null if there is none. For example, a subclass of the requested enemy type matches.
        /// </summary>
        private IBossShieldActivator FindBoss(Type enemyType)
        {
            IBossShieldActivator boss = null;

            for (int i = 0; i < mBosses.Count; i++)
            {
                IBossShieldActivator target = mBosses[i];
                Type type = target.GetType();
                if (enemyType.IsAssignableFrom(type))
                {
                    boss = target;
                    break;
                }
            }

            return boss;
        }

        /// <summary>
        /// With fighting false this returns the first boss in the list. With fighting true it
        /// returns the first boss that is fighting and either has a player in its zone or the
        /// exosuit spawn is set.
        /// </summary>
        private IBossShieldActivator FindBoss(bool fighting)
        {
            IBossShieldActivator boss = null;

            for (int i = 0; i < mBosses.Count; i++)
            {
                IBossShieldActivator target = mBosses[i];
                if (!fighting || (target.IsFighting && (target.HasPlayerInZone || PlayerSpawner.Singleton.ExosuitPlayerSpawn)))
                {
                    boss = target;
                    break;
                }
            }

            return boss;
        }

        /// <summary>
        /// Runs every OnMission tick, but only in levels with bosses. A boss that is really
        /// fighting gets its track. Otherwise, if music is playing, the mission track is restored,
        /// or the music is stopped when there is no mission. When nothing is playing and no boss
        /// fights, the music stays silent.
        /// </summary>
        private void UpdateLevelMusic()
        {
            if (mBosses.Count > 0)
            {
                IBossShieldActivator boss = FindBoss(true);
                if (boss != null)
                {
                    // Checking the song name first keeps the boss track from restarting every
                    // frame while it already plays.
                    if (!AudioManager.Singleton.IsMusicPlaying || AudioManager.Singleton.CurrentSongName != boss.BossMusicTrackName)
                        AudioManager.Singleton.PlayMusic(boss.BossMusicTrackName, true, true);
                }
                else if (AudioManager.Singleton.IsMusicPlaying)
                {
                    // Reached only when no boss is fighting and some song is playing, so the
                    // mission track comes back after a boss fight ends.
                    if (MissionData.CurrentMission != null)
                    {
                        if (AudioManager.Singleton.CurrentSongName != MissionData.CurrentMission.MusicTrack)
                            AudioManager.Singleton.PlayMusic(MissionData.CurrentMission.MusicTrack, true, true);
                    }
                    else
                    {
                        AudioManager.Singleton.StopMusic(false);
                    }
                }
            }
        }

        /// <summary>
        /// Every message goes to the current mission first, so objectives see it before the HUD
        /// changes state. The message is then handled below and finally passed to the base class.
        /// </summary>
        public override void ProcessMessage(ParisObject i_sender, int i_messageType, MessageExtraInfo i_param)
        {
            GameInfo gameInfo = GameInfo.Singleton;
            MissionInfo currentMission = MissionData.CurrentMission;

            // Objective messages such as Stunned, Pickup or Freed are linked only for this
            // forwarding and have no case in the switch below.
            if (currentMission != null)
                currentMission.ProcessMessage(i_sender, i_messageType, i_param);

            // Messages linked in Init but not listed here, such as Died or PushDialog, get only
            // the mission forwarding and the base handling.
            switch ((MessageType) i_messageType)
            {
                    // If the player has lost all his lives and his continues, send him back to the HQ
                case MessageType.DeadForGood:
                {
                    // Don't trigger if we are currently changing map!
                    if (m_fsm.IsInState((byte)States.OnMission))
                    {
                        // Yeah, the game is over. However, we don't want to brutally send the player back to the HUB. 
                        // I chose to create a fake mission completion. 
                        GameInfo.Singleton.NumberOfTriesLeft = 0;
                        

                        // The out-of-lives case reuses the normal failure path, so the players
                        // still get the Lose message, the failure banner and the trip to HQ.
                        m_fsm.ChangeState((int) States.ShowFailure);

                        // Send info to the analytics
                        GameAnalytics.Singleton.PostInfo("MissionFailed:OutOfLives", MissionData.CurrentAreaName());
                    }
                }
                    break;

                    // Reduce shared try
                case MessageType.UseSharedTry:
                {
                    // Decrements only while tries remain, so the count never goes below zero.
                    if (GameInfo.Singleton.NumberOfTriesLeft > 0)
                        GameInfo.Singleton.NumberOfTriesLeft--;
                }
                    break;

                    // Reduce transceiver batteries left
                case MessageType.UseTransceiver:
                {
                    // The parameter is cast to TransceiverParamInfo, and the call indexes the
                    // transceiver cost table.
                    TransceiverCall call = ((TransceiverParamInfo) i_param).Call;
                    // Subtracts the call's BPCost when enough batteries are left and clamps to
                    // zero otherwise; for example, 3 batteries and a cost of 5 leave 0.
                    if (GameInfo.Singleton.BatteriesLeft >= TransceiverData.TRANSCEIVERCALL_INFO[(int) call].BPCost)
                        GameInfo.Singleton.BatteriesLeft -= TransceiverData.TRANSCEIVERCALL_INFO[(int) call].BPCost;
                    else
                        GameInfo.Singleton.BatteriesLeft = 0;
                }
                    break;

                    // Start the next mission! Present the briefing
                case MessageType.StartingMission:
                {
						// The guard stops repeated StartingMission messages from entering the
						// state again while its countdown is already running.
						if(!m_fsm.IsInState((int)States.StartingMission))
						{
                    		m_fsm.ChangeState((int) States.StartingMission);
						}
                }
                    break;
                    // Abandon mission, and go back to HQ
                case MessageType.QuitMission:
                {
                    // Quitting without saving rolls back each player's inventory changes from this
                    // mission before leaving for HQ.
                    foreach (Player player in PlayerSpawner.Singleton.Players)
                    {
                        if (player.Invntry != null)
                            player.Invntry.RevertMission();
                    }
                    MissionData.GoToHQ(false);
                }
                    break;

                    // Abandon mission and go to HQ while saving progress
                case MessageType.QuitMissionAndSave:
                {
                    // Unlike QuitMission, inventories are not reverted, so what was gained in the
                    // mission is kept.
                    MissionData.GoToHQ(false);
                }
                break;
            }

            // Base handling runs after the state changes above, so it sees the HUD already in its
            // new state.
            base.ProcessMessage(i_sender, i_messageType, i_param);
        }

        /// <summary>
        /// Moves the banner one step each time the shared timer runs out and loads the next step's
        /// duration. The Idle step either opens the report, sends the players to HQ, or restarts
        /// the banner, depending on the current FSM state.
        /// </summary>
        public void UpdateMissionCompletion(float i_fDeltaTime, MissionStatus i_missionStatus)
        {
            // The timer can go below zero by one frame's time; that extra time is not carried into
            // the next step because each step loads a fresh duration.
            m_fLocalTimer -= (float) i_fDeltaTime;

            if (m_fLocalTimer <= 0)
            {
                // Go to next stage
                switch (m_missionBannerState)
                {
                        // Display idle banner
                    case BannerState.Show:
                    {
                        // Show to Rumble: the zoomed-in banner has just landed, so the camera
                        // shakes and the stamp sound plays.
                        m_missionBannerState++;
                        m_fLocalTimer = MISSIONBANNER_TIMING[(int) m_missionBannerState];

                            // Shaky!
                        Scene2d.Active.ApplyGeneralCameraShake(new Vector2(0, 10), 0.3f);
                        AudioManager.Singleton.PlaySound((int)SndID.MissionStamp);
                    }
                        break;

                        // Shake Mission text
                    case BannerState.Rumble:
                    {
                        m_missionBannerState++;
                        m_fLocalTimer = MISSIONBANNER_TIMING[(int) m_missionBannerState];
                    }
                        break;

                        // Flash banner
                    case BannerState.Flash:
                    {
                        // The sound depends on the status passed in, so the debug state, which
                        // passes Failed, plays the same sound as a real failure.
                        AudioManager.Singleton.PlaySound(i_missionStatus == MissionStatus.Completed ? (int)SndID.ObjectiveComplete : (int)SndID.CantDo);
                        m_missionBannerState++;
                        m_fLocalTimer = MISSIONBANNER_TIMING[(int) m_missionBannerState];
                    }
                        break;

                        // Stop here, summary screen will come up soon
                    case BannerState.Idle:
                    {
                        // Only MainMissionComplete and MissionFailed leave the banner.
                        // StateDebugMissionCompletion ends up in the last branch and loops the
                        // banner forever.
                        if (m_fsm.CurrentState == (int)States.MainMissionComplete)
                        {
                            // Mission complete, show summary
                            m_fsm.ChangeState((int) States.ShowMissionReport);
                        }
                        else if (m_fsm.CurrentState == (int)States.MissionFailed)
                        {
                            // Mission Failed, show send the player to HQ
                            MissionData.GoToHQ(false);
                        }
                        else
                        {
                            // Restarting at Show with its 0.21 s timer replays the zoom animation.
                            m_missionBannerState = BannerState.Show;
                            m_fLocalTimer = MISSIONBANNER_TIMING[(int) m_missionBannerState];
                        }
                    }
                        break;
                }
            }
        }

        /// <summary>
        /// Seconds left before the mission-complete countdown starts; StateDelayMissionComplete
        /// sets it and may refill it.
        /// </summary>
        float mMissionCompleteDelay = 0;
        /// <summary>
        /// Step of the DelayMissionComplete sequence: 0 waits for the delay, 1 plays the short
        /// jingle, 2 holds for the stats music.
        /// </summary>
        int mMissionCompleteSubState = 0;

        /// <summary>
        /// Draws the banner centred on the game screen. During Show it shrinks from ten times its
        /// size down to normal size; during Flash the flash texture is drawn over it with fading
        /// alpha.
        /// </summary>
        private void RenderMissionCompletion(MissionStatus i_missionStatus)
        {
            Renderer renderer = Renderer.Singleton;
            // Zoom follows the time left in Show: 0.21 s left gives 10, 0.105 s gives 5.5 and 0
            // gives 1. Every other step draws at zoom 1.
            float fZoom = (m_missionBannerState == BannerState.Show) ? 9 * (m_fLocalTimer / MISSIONBANNER_TIMING[0]) + 1 : 1.0f;

            Vector2 size = new Vector2(m_missionStatusTexture[(int) i_missionStatus][0].Width, m_missionStatusTexture[(int) i_missionStatus][0].Height);
            Vector2 actualSize = size * fZoom;
            // Subtracting half the scaled size from the screen centre keeps the banner centred
            // while it shrinks.
            Vector2 position = Constants.GAME_SCREENSIZE / 2 - actualSize / 2;
            renderer.DrawTexture(m_missionStatusTexture[(int) i_missionStatus][0], Vector2.Zero, Vector2.Zero, position,
                actualSize, 0, Vector2.Zero, SpriteEffects.None, Color.White, 0);

            // Render flash
            if (m_missionBannerState == BannerState.Flash)
            {
                Color color = Color.White;

                // Alpha is the fraction of the Flash time left: 0.15 s gives 255, 0.075 s gives
                // 127 and 0 gives 0, so the flash fades out.
                color.A = (byte) ((255) * (m_fLocalTimer / MISSIONBANNER_TIMING[2]));
                renderer.DrawTexture(m_missionStatusTexture[(int) i_missionStatus][1], Vector2.Zero, Vector2.Zero, position,
                    actualSize, 0, Vector2.Zero, SpriteEffects.None, color, 0);
            }
        }

        /// <summary>
        /// Picks the starting state from the level type on the first tick where the type is Level,
        /// HQ or HuntingGrounds. Other level types keep the HUD in Idle.
        /// </summary>
        public void StateIdle(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    break;
                case FSM.StateStep.Tick:

                    if(Scene2d.Active.TypeOfLevel == Scene2d.LevelType.Level)
                    {
                        m_fsm.ChangeState((int) States.OnMission);
                    }
                    else if(Scene2d.Active.TypeOfLevel == Scene2d.LevelType.HQ)
                    {
                        m_fsm.ChangeState((int)States.InHQ);
                    }
                    else if(Scene2d.Active.TypeOfLevel == Scene2d.LevelType.HuntingGrounds)
                    {
                        m_fsm.ChangeState((int)States.Hunting);
                    }

                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// On entry the current mission is reset and its music starts.
        /// </summary>
        public void StateOnMission(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            GameInfo gameInfo = GameInfo.Singleton;
            MissionInfo currentMission = MissionData.CurrentMission;

            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:

                    if (currentMission != null)
                    {
                        currentMission.Reset();
                        PlayMusic();
                    }
                    break;
                case FSM.StateStep.Tick:
                    // Mission logic and the win and fail checks run only when the scene is ready
                    // and the HUD is not paused. The boss music update below still runs every
                    // tick.
                    if (currentMission != null && Scene2d.Active.Ready && !Paused)
                    {
                        currentMission.Tick(i_fDeltaTime);

                        // Mission win check
                        if (currentMission.MainMission.Completed)
                        {
                            // A completed main objective is checked first, so if the mission is
                            // completed and also out of time in the same tick, it counts as a
                            // victory.
                            m_fsm.ChangeState((int) States.ShowVictory);

                            // Send info to the analytics
                            GameAnalytics.Singleton.PostInfo("MissionComplete", MissionData.CurrentAreaName());
                            break;
                        }
                            // Mission Fail check
                        else if (currentMission.MainMission.Failed || currentMission.TimeUp)
                        {
                            // A failed main objective and a time-out both lead to the same failure
                            // sequence; only the analytics label tells them apart.
                            m_fsm.ChangeState((int) States.ShowFailure);

                            // Send info to the analytics
                            GameAnalytics.Singleton.PostInfo("MissionFailed:" + (currentMission.TimeUp ? "TimeUp" : "Failure"), MissionData.CurrentAreaName());
                        }


                    }

                    // Update the music, in case we have boss battles!
                    UpdateLevelMusic();

                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// Sends Win to all objects on entry, then waits until PlayerSpawner reports that every
        /// player has finished the victory sequence.
        /// </summary>
        public void StateShowVictory(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    SendMessageAll((int) MessageType.Win, null);
                    break;
                case FSM.StateStep.Tick:
                    // Go to the next state when every player is done with the victory IGC
                    if (PlayerSpawner.Singleton.DidEveryoneDoVictory())
                        m_fsm.ChangeState((int) States.DelayMissionComplete);
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// Mirrors the victory state: Lose is sent on entry and the same DidEveryoneDoVictory check
        /// ends the wait.
        /// </summary>
        public void StateShowFailure(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    SendMessageAll((int) MessageType.Lose, null);
                    break;
                case FSM.StateStep.Tick:
                    if (PlayerSpawner.Singleton.DidEveryoneDoVictory())
                    {
                        // Go to the next state when every player is done with the failure IGC
                        m_fsm.ChangeState((int) States.MissionFailed);
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// Starts the HQ track on entry and does nothing per tick.
        /// </summary>
        public void StateInHQ(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    AudioManager.Singleton.PlayMusic(HQ_TRACK, true, false);
                    break;
                case FSM.StateStep.Tick:
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// Starts the hunting track on entry and does nothing per tick.
        /// </summary>
        public void StateHunting(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    AudioManager.Singleton.PlayMusic(HUNTING_TRACK, true, false);
                    break;
                case FSM.StateStep.Tick:
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// Waits before the mission-complete banner with a three-step sequence. First an optional
        /// delay and a wait for an assassination target to finish dying, then a 3 s jingle, then 4
        /// s of stats music before MainMissionComplete.
        /// </summary>
        public void StateDelayMissionComplete(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        // A sabotage main mission waits 5 s before the countdown; every other type
                        // starts right away unless the assassination check below adds time.
                        mMissionCompleteDelay = (MissionData.CurrentMission.MainMission is MissionSabotage) ? 5 : 0;
                        mMissionCompleteSubState = 0;

                        // Stop the boss music
                        AudioManager.Singleton.StopMusic(false);
                    }
                    break;
                case FSM.StateStep.Tick:
                    {
                        switch (mMissionCompleteSubState)
                        {
                            // Wait sequence:
                            // - if target isn't shuffing dead yet
                            // - transition out of level
                            case 0:
                                {
                                    // Wait boss defeat first
                                    {
                                        // While the assassination target is still dying, the delay
                                        // is set back to 4 every tick. The countdown only starts 4
                                        // s after the target has finished dying.
                                        if (MissionData.CurrentMission.MainMission is MissionAssassination)
                                        {
                                            MissionAssassination lMissionAssassination = (MissionAssassination) MissionData.CurrentMission.MainMission;
                                            IBossShieldActivator boss = FindBoss(lMissionAssassination.EnemyType);
                                            if (boss != null && !boss.IsDoneDying)
                                                mMissionCompleteDelay = 4;
                                        }
                                    }

                                    // Other mission types wait only for the delay set in the
                                    // Constructor, 5 s for sabotage or none.
                                    mMissionCompleteDelay -= i_fDeltaTime;
                                    if (mMissionCompleteDelay <= 0)
                                    {
                                        // Mission Over, start the countdown back to camp
                                        foreach (MKHud hud in m_mkHuds)
                                        {
                                            // Every one of the four player HUDs gets the same 7 s
                                            // back-to-camp countdown, whether or not its player
                                            // slot is in use.
                                            float fCountDown = 7.0f;
                                            hud.StartBackToCampCountDown(fCountDown);
                                        }

                                        AudioManager.Singleton.PlayMusic("10_Mission_Complete_Short", false, false);
                                        // The shared timer is reloaded here because sub-states 1
                                        // and 2 count it down.
                                        m_fLocalTimer = 3.0f;
                                        mMissionCompleteSubState++;
                                    }
                                }
                                break;
                            case 1:
                                {
                                    m_fLocalTimer -= i_fDeltaTime;
                                    if (m_fLocalTimer < 0)
                                    {
                                        // After the 3 s jingle, the looping stats track starts and
                                        // a 4 s wait begins.
                                        AudioManager.Singleton.PlayMusic("11_Mission_Complete_Stats", true, true);
                                        m_fLocalTimer = 4.0f;
                                        mMissionCompleteSubState++;
                                    }
                                }
                                break;
                            case 2:
                                {
                                    m_fLocalTimer -= i_fDeltaTime;
                                    if (m_fLocalTimer < 0)
                                    {
                                        // About 7 s after the countdown started, which matches the
                                        // back-to-camp countdown given to the player HUDs.
                                        m_fsm.ChangeState((int)States.MainMissionComplete);
                                    }
                                }
                                break;
                        }
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }


        /// <summary>
        /// Plays the stats music, starts the completed banner, updates the local leaderboard and
        /// counts a completed mission for all players. The banner then ticks and renders until
        /// UpdateMissionCompletion opens the report.
        /// </summary>
        public void StateMainMissionComplete(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    // The same track already started in sub-state 1 of DelayMissionComplete, so
                    // this call may only restart or keep it.
                    AudioManager.Singleton.PlayMusic("11_Mission_Complete_Stats", true, true);
                    m_missionBannerState = BannerState.Show;
                    // Loads Show's 0.21 s so the zoom in RenderMissionCompletion starts at full
                    // size.
                    m_fLocalTimer = MISSIONBANNER_TIMING[(int) m_missionBannerState];

                        // Update local leaderboard if mission was not failed
                    MissionInfo mission = MissionData.CurrentMission;
                    // Without a current mission the leaderboard update is skipped, but the stat is
                    // still counted.
                    if (mission != null)
                    {
                        mission.UpdateLeaderboard();
                    }

                    StatsManagerBase.Singleton.IncrementStatAll((int)GameStatsID.MissionComplete, 1.0f);
                    break;
                case FSM.StateStep.Tick:
                    UpdateMissionCompletion(i_fDeltaTime, MissionStatus.Completed);
                    break;
                case FSM.StateStep.Destructor:
                    break;
                case FSM.StateStep.Render:
                    // Render Completion
                    RenderMissionCompletion(MissionStatus.Completed);
                    break;
            }
        }

        /// <summary>
        /// Starts the failed banner, sends Lose to all objects again, plays the failure track once
        /// and counts a failed mission for all players. When the banner reaches Idle,
        /// UpdateMissionCompletion sends the players to HQ.
        /// </summary>
        public void StateMissionFailed(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        m_missionBannerState = BannerState.Show;
                        m_fLocalTimer = MISSIONBANNER_TIMING[(int) m_missionBannerState];
                        SendMessageAll((int) MessageType.Lose, null);

                        AudioManager.Singleton.PlayMusic("12_Mission_Failed", false, false);

                        StatsManagerBase.Singleton.IncrementStatAll((int)GameStatsID.MissionFail, 1.0f);
                    }
                    break;
                case FSM.StateStep.Tick:
                    UpdateMissionCompletion(i_fDeltaTime, MissionStatus.Failed);
                    break;
                case FSM.StateStep.Destructor:
                    break;
                case FSM.StateStep.Render:
                    // Render Completion
                    RenderMissionCompletion(MissionStatus.Failed);
                    break;
            }
        }

        /// <summary>
        /// Pauses the HUD through the Paused property and tells every object to show the mission
        /// report. The state has no exit of its own.
        /// </summary>
        public void StateShowMissionReport(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    SendMessageAll((int) MessageType.ShowMissionReport, null);
                    break;
                case FSM.StateStep.Tick:
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// Waits 3 s before going to a set mission, or 0.5 s when there is no mission. Without a
        /// mission, the HQ leads to the hunting grounds and any other level leads back to HQ.
        /// </summary>
        public void StateStartMission(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    // The timer is set here and is not reset while the state stays active, because
                    // ProcessMessage refuses to change to StartingMission again.
                    m_fLocalTimer = (MissionData.CurrentMission == null)? 0.5f : 3.0f;
                    break;
                case FSM.StateStep.Tick:
                    m_fLocalTimer -= (float) i_fDeltaTime;
                    if (m_fLocalTimer <= 0)
                    {
                        MissionInfo currentMission = MissionData.CurrentMission;
                        if (currentMission != null)
                            currentMission.GoToMission();
                        else
                        {
                            if (Scene2d.Active.TypeOfLevel == Scene2d.LevelType.HQ)
                                MissionData.GoToHuntingGrounds();
                            else
                                MissionData.GoToHQ(false);
                        }
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// Plays the failed banner in a loop without sending any message, playing music or changing
        /// stats. Its Idle step restarts the banner rather than going to HQ.
        /// </summary>
        public void StateDebugMissionCompletion(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                {
                    m_missionBannerState = BannerState.Show;
                    m_fLocalTimer = MISSIONBANNER_TIMING[(int) m_missionBannerState];
                }
                    break;
                case FSM.StateStep.Tick:
                    UpdateMissionCompletion(i_fDeltaTime, MissionStatus.Failed);
                    break;
                case FSM.StateStep.Destructor:
                    break;
                case FSM.StateStep.Render:
                    // Render Completion
                    RenderMissionCompletion(MissionStatus.Failed);
                    break;
            }
        }
    }
}
