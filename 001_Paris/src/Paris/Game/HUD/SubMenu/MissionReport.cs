/*
 * Runs the end-of-mission report screen. Init loads the report menu and binds its named controls.
 * Show does the rest in order: it compares clear times, works out money and rank points, rolls
 * loot, marks unlocks and achievements in the player's save, then switches the state machine to
 * RankUp or ShowReport. Accept moves between those two screens and finally leaves for HQ. Init
 * must run before Show, because every control field stays null until Init looks it up.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Paris;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.Audio;
using Paris.Engine.Menu.Control;
using Paris.Engine.System;
using Paris.Engine.System.Achievements;
using Paris.Engine.Messaging;
using Paris.Engine.Scene;
using Paris.Menu;
using Paris.System;
using Paris.Game;
using Paris.Game.Actor;
using Paris.Game.Data;
using Paris.Game.Menu.Control;
using Paris.Game.HUD;
using Paris.Game.Mission;
using Paris.Game.Mission.MissionTypes;
using Paris.System.FSM;




namespace Paris.Game.HUD.SubMenu
{
    public class MissionReport : HUDSubMenu
    {
        /// <summary>
        /// Content path of the menu layout that Init loads into m_menu.
        /// </summary>
        const string GAME_MENU = @"Menu\Project\MissionReport";

        /// <summary>
        /// Number of loot rows in the layout. Init binds one text control and one value control for
        /// each row, and SelectLoot fills the rows from index 0 upward.
        /// </summary>
        const int MAX_LOOT_ITEMS = 6;

        /// <summary>
        /// Names of objects in the loaded layout, looked up with GetGameObjectByName. Each must
        /// match a layout object of the type it is cast to in Init.
        /// </summary>
        const string MISSIONREPORT_WINDOW = @"MissionReportWindow";
        const string MISSIONREPORT_MISSION_NAME = @"MissionName";
        const string MISSIONREPORT_CLEAR_TIME = @"MRClearTime";
        const string MISSIONREPORT_CLEAR_TIME_STAR = @"MRClearTimeStar";
        const string MISSIONREPORT_FASTEST_TIME = @"MRFastestTime";
        const string MISSIONREPORT_FASTEST_TIME_STAR = @"MRFastestTimeStar";
        const string MISSIONREPORT_BONUS_MAT_TEXT = @"BonusMatText";
        const string MISSIONREPORT_BONUS_MAT_VALUE = @"BonusMatValue";
        const string MISSIONREPORT_MISSION_REWARD = @"MRMissionReward";
        const string MISSIONREPORT_SUBMISSIONS_REWARD = @"MRSubMissionsReward";
        const string MISSIONREPORT_BONUS_REWARD = @"MRBonusReward";
        const string MISSIONREPORT_TOTAL_REWARD = @"MRTotalReward";
        const string MISSIONREPORT_FUNDS = @"MRFunds";
        const string MISSIONREPORT_MISSION_RP = @"MRRPMission";
        const string MISSIONREPORT_SUBMISSIONS_RP = @"MRRPSubMissions";
        const string MISSIONREPORT_TOTAL_RP = @"MRRPTotal";
        const string MISSIONREPORT_CURRENT_RP = @"MRRPCurrent";

        const string RANKUP_WINDOW = @"RankUpWindow";
        const string RANKUP_ICON = @"RankIcon";
        const string RANKUP_NAME = @"RankName";
        const string RANKUP_CURRENT_RP = @"RankUpCurrentRP";


        MenuTextureControl m_missionReportWindow = null;
        MenuTextControl m_missionName = null;

        MenuTextControl m_missionClearTime = null;
        AnimatedObjectControl m_missionClearTimeStar = null;
        MenuTextControl m_missionFastestTime = null;
        AnimatedObjectControl m_missionFastestTimeStar = null;

        /// <summary>
        /// Filled in Init with the controls named BonusMatText0..5 and BonusMatValue0..5.
        /// </summary>
        MenuTextControl[] m_missionBonusMatText = new MenuTextControl[MAX_LOOT_ITEMS];
        FloatTextControl[] m_missionBonusMatValue = new FloatTextControl[MAX_LOOT_ITEMS];

        FloatTextControl m_missionReward = null;
        FloatTextControl m_submissionsReward = null;
        FloatTextControl m_bonusReward = null;

        FloatTextControl m_totalReward = null;

        FloatTextControl m_missionFunds = null;

        FloatTextControl m_missionRP = null;
        FloatTextControl m_submissionsRP = null;

        FloatTextControl m_totalRP = null;

        FloatTextControl m_missionCurrentRP = null;

        /// <summary>
        /// Rank-up popup controls. StateRankUp shows this window over the greyed report window.
        /// </summary>
        MenuTextureControl m_rankupWindow = null;
        AnimatedObjectControl m_rankupIcon = null;
        MenuTextControl m_rankupName = null;
        FloatTextControl m_rankupCurrentRP = null;
        
        #region Override Methods

        /// <summary>
        /// m_menu is assigned before base.Init runs, then every control is fetched by name. An
        /// explicit cast throws if a found object has a different type.
        /// </summary>
        public override void Init()
        {
            ContextManager contextMgr = ContextManager.Singleton;
            m_menu = contextMgr.LoadContent<GameMenu>(GAME_MENU);

            base.Init();

            // The confirm button is labelled as "done", because confirming on the report screen
            // ends it.
            m_buttonDisplay.SetLocID(MenuButtons.Confirm, LocID.mnuDone);

            m_missionReportWindow = (MenuTextureControl) m_menu.GetGameObjectByName(MISSIONREPORT_WINDOW);
            m_missionName = (MenuTextControl)m_menu.GetGameObjectByName(MISSIONREPORT_MISSION_NAME);

            m_missionClearTime = (MenuTextControl)m_menu.GetGameObjectByName(MISSIONREPORT_CLEAR_TIME);
            m_missionFastestTime = (MenuTextControl)m_menu.GetGameObjectByName(MISSIONREPORT_FASTEST_TIME);

            m_missionClearTimeStar = (AnimatedObjectControl)m_menu.GetGameObjectByName(MISSIONREPORT_CLEAR_TIME_STAR);
            m_missionFastestTimeStar = (AnimatedObjectControl)m_menu.GetGameObjectByName(MISSIONREPORT_FASTEST_TIME_STAR);

            for (int i = 0; i < MAX_LOOT_ITEMS; ++i)
            {
                // The index is appended to the base name, so row 2 binds "BonusMatText2" and
                // "BonusMatValue2".
                m_missionBonusMatText[i] = (MenuTextControl)m_menu.GetGameObjectByName(MISSIONREPORT_BONUS_MAT_TEXT + i.ToString());
                m_missionBonusMatValue[i] = (FloatTextControl)m_menu.GetGameObjectByName(MISSIONREPORT_BONUS_MAT_VALUE + i.ToString());
            }

            m_missionReward = (FloatTextControl)m_menu.GetGameObjectByName(MISSIONREPORT_MISSION_REWARD);
            m_submissionsReward = (FloatTextControl)m_menu.GetGameObjectByName(MISSIONREPORT_SUBMISSIONS_REWARD);
            m_bonusReward = (FloatTextControl)m_menu.GetGameObjectByName(MISSIONREPORT_BONUS_REWARD);

            m_totalReward = (FloatTextControl)m_menu.GetGameObjectByName(MISSIONREPORT_TOTAL_REWARD);
            m_missionFunds = (FloatTextControl)m_menu.GetGameObjectByName(MISSIONREPORT_FUNDS);

            m_missionRP = (FloatTextControl)m_menu.GetGameObjectByName(MISSIONREPORT_MISSION_RP);
            m_submissionsRP = (FloatTextControl)m_menu.GetGameObjectByName(MISSIONREPORT_SUBMISSIONS_RP);

            m_totalRP = (FloatTextControl)m_menu.GetGameObjectByName(MISSIONREPORT_TOTAL_RP);

            m_missionCurrentRP = (FloatTextControl)m_menu.GetGameObjectByName(MISSIONREPORT_CURRENT_RP);

            m_rankupWindow = (MenuTextureControl)m_menu.GetGameObjectByName(RANKUP_WINDOW);
            m_rankupIcon = (AnimatedObjectControl)m_menu.GetGameObjectByName(RANKUP_ICON);
            m_rankupName = (MenuTextControl)m_menu.GetGameObjectByName(RANKUP_NAME);
            m_rankupCurrentRP = (FloatTextControl)m_menu.GetGameObjectByName(RANKUP_CURRENT_RP);
        }

        /// <summary>
        /// Adds the three handlers in the same order as the States enum, whose values are passed as
        /// bytes to SetState and ChangeState.
        /// </summary>
        protected override void AddStates()
        {
            base.AddStates();

            m_fsm.AddState(new FSM.State(StateIdle));
            m_fsm.AddState(new FSM.State(StateShowReport));
            m_fsm.AddState(new FSM.State(StateRankUp));
        }

        /// <summary>
        /// Returns to Idle, whose handler changes nothing, so neither window's visibility is
        /// touched until Show picks a state.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
			
            m_fsm.SetState((byte)States.Idle);
        }

        /// <summary>
        /// Left empty so nothing draws at the normal layer. RenderOverDrapes draws both base layers
        /// instead, which puts the whole report above the drapes.
        /// </summary>
        public override void Render()
        {
        }

        public override void RenderOverDrapes()
        {
            base.Render();
            base.RenderOverDrapes();
        }

        #endregion
        //---------------------------------------------
        #region PlayerHud Functions

        protected override bool Accept()
        {
            // base.Accept always runs first. Its result is returned only when the state is neither
            // ShowReport nor RankUp.
            bool bResult = base.Accept();
            switch ((States)m_fsm.CurrentState)
            {
                case States.ShowReport:
                    {
                        // Confirming on the report screen ends it and sends the game back to HQ.
                        MissionData.GoToHQ(false);
                        return true;
                    }
                case States.RankUp:
                    {
                        // Confirming on the rank-up popup only closes it and shows the plain
                        // report, so a rank-up takes two confirms to leave.
                        m_fsm.ChangeState((byte)States.ShowReport);
                        return true;
                    }
            }
            return bResult;
        }

        /// <summary>
        /// Every side effect of finishing a mission happens here, once per call: best time,
        /// completion count, money, stats, loot, unlocks, achievements and rank points. Calling it
        /// twice for one mission would apply all of them twice.
        /// </summary>
        public override void Show(Player i_player)
        {
            base.Show(i_player);

            int rank = GameInfo.Singleton.CurrentMissionRank;
            int mission = GameInfo.Singleton.CurrentMission;

            MissionInfo currentMission = MissionData.CurrentMission;

            // bTimeBetter compares against the mission's target time, not the saved best time. It
            // only raises the loot chances in SelectLoot.
            float previousClearTime = currentMission.TimeToBeat;
            float currentClearTime = currentMission.CompletionTime;
            bool bTimeBetter = currentClearTime <= previousClearTime;

            //If on Intro Mission
            if (MissionData.OnIntro)
            {
                // Intro: both times show dashes and no loot boost applies. previousClearTime is
                // set to 0, so bBestTime below is false and nothing is saved.
                m_missionFastestTimeStar.Visible = false;
                previousClearTime = 0.0f;
                bTimeBetter = false;

                m_missionClearTime.OverrideString = @"--:--";
                m_missionFastestTime.OverrideString = @"--:--";
            }
            //Beat First Time
            else if (i_player.CurrentSave.BestTime[rank][mission] == 0.0f)
            {
                // A stored best time of 0 means no best time has been saved yet. The target time
                // is shown as the time to beat, and previousClearTime stays at TimeToBeat.
                m_missionFastestTime.OverrideString = currentMission.TimeToBeatString;
                m_missionFastestTimeStar.Visible = false;
            }
            //Beaten Before
            else
            {
                // The fastest-time star is shown when the saved best time is still lower than this
                // run.
                previousClearTime = i_player.CurrentSave.BestTime[rank][mission];
                m_missionFastestTime.OverrideString = MissionInfo.ConvertTimeToString(previousClearTime);
                m_missionFastestTimeStar.Visible = previousClearTime < currentClearTime;
            }
            
            // Strictly lower. Example: target 120, first clear in 100 gives the star and saves
            // 100. A later run in 110 compares against 100, so there is no clear star and the
            // fastest star shows.
            bool bBestTime = currentClearTime < previousClearTime;
            m_missionClearTimeStar.Visible = bBestTime;

            //Not an Intro Mission
            if (!MissionData.OnIntro)
            {
                //If this is the best time, save it
                if (bBestTime)
                {
                    // On a first clear the time is saved only if it beats the target. A slower
                    // first clear leaves 0 stored, so the next run is again treated as a first
                    // clear.
                    i_player.CurrentSave.BestTime[rank][mission] = currentClearTime;
                }

                // The completion count rises on every non-intro report, whether or not the time
                // improved.
                ++i_player.CurrentSave.MissionCompletionCount[rank][mission];

                m_missionClearTime.OverrideString = MissionInfo.ConvertTimeToString(currentClearTime);
            }

            m_missionName.OverrideString = currentMission.TitleString;   

            // The RP table index is capped at the player's current rank. Example: a rank 5 player
            // replaying a rank 2 mission uses MISSION_RP_REWARD[2].
            int rankBonus = Math.Min((int)m_player.Rank, rank);

            //Submissions
            float fSubMissionsReward = 0.0f;
            int iSubMissionsRP = 0;
            // Each completed secondary mission adds its money reward and half the mission RP,
            // using integer division. Example: a table value of 25 gives 12 RP per secondary.
            if (currentMission.SecondaryMissions != null)
            {
                for (int i = 0; i < currentMission.SecondaryMissions.Length; ++i)
                {
                    if (currentMission.SecondaryMissions[i].Completed)
                    {
                        fSubMissionsReward += (currentMission.SecondaryMissions[i].Reward);
                        iSubMissionsRP += MissionData.MISSION_RP_REWARD[rankBonus] / 2;
                    }
                }
            }

            //Secret Mission
            float fBonusReward = 0.0f;
            // The secret mission reward is shown and paid in full, without the player split,
            // inventory ratio or tries penalty.
            if (currentMission.SecretMission != null && currentMission.SecretMission.Completed)
            {
                fBonusReward = (currentMission.SecretMission.Reward);
            }
            // This ratio from the inventory scales the main and secondary rewards only.
            float fInventoryDiscount = i_player.Invntry.GetRewardRatioValue();

            int iNumPlayers = PlayerManager.Singleton.Players.Count;
            //Reducing mission payout by the amount of tries used
            float fScorePenalty = 1.0f - (0.25f * (3 - GameInfo.Singleton.NumberOfTriesLeft));

            // The tries penalty is 1.0 with 3 tries left, 0.75 with 2, 0.5 with 1 and 0.25 with 0,
            // and it applies only to the main reward. Example: reward 1000, 2 tries left, 2
            // players, ratio 1.0 gives 1000 * 0.75 / 2 = 375.
            m_submissionsReward.Value = fSubMissionsReward / iNumPlayers * fInventoryDiscount;
            m_missionReward.Value = (currentMission.MainMission.Reward * fScorePenalty) / iNumPlayers * fInventoryDiscount;
            m_bonusReward.Value = fBonusReward;
            // The total is the sum of the three displayed values. This same total is added to the
            // player's money and to the MoneyCollected stat.
            m_totalReward.Value = m_missionReward.Value + m_submissionsReward.Value + m_bonusReward.Value;

            //RP
            m_missionRP.Value = MissionData.MISSION_RP_REWARD[rankBonus];
            // Secondary RP is not scaled by player count or penalties.
            m_submissionsRP.Value = iSubMissionsRP;
            m_totalRP.Value = iSubMissionsRP + m_missionRP.Value;

            //Give the player the money
            i_player.Invntry.Money += m_totalReward.Value;

            //Update Stats
            StatsManagerBase.Singleton.IncrementStat(m_player.CurrentSave, (int)GameStatsID.MoneyCollected, m_totalReward.Value);

            //Do random part
            SelectLoot(bTimeBetter);

            //See if he ranked up
            bool bLastMission = (!MissionData.OnIntro && (mission == MissionData.MISSION_INFO[rank].Length - 1) && ((int)i_player.Rank) == rank);
            // Rank-up needs three things: the rank is below 10, RankPoints are exactly one below
            // the next rank's requirement, and this is the last mission of the player's own rank.
            // The clamp further down holds points at that value. Example: with a requirement of
            // 500, points stop at 499 until the last mission is cleared.
            bool bAdvanceRank = ((int)i_player.Rank < 10 && (i_player.RankPoints == MissionData.RANK_RP_REQUIREMENT[(int)i_player.Rank + 1] - 1) && bLastMission);

            // iNewRank is a local copy; this method never assigns i_player.Rank. The copy drives
            // the rank label, the icon, DoUnlocks and the RP cap.
            Ranks iNewRank = i_player.Rank;
            if (bAdvanceRank)
            {
                // Dialog state in the save is reset whenever the rank advances.
                m_player.CurrentSave.ResetDialogs();
                ++iNewRank;

                // Achievement 25 unlocks when the new rank reaches 10.
                if ((int)iNewRank >= 10) AchievementManager.Singleton.UnlockAchievement(25, i_player.PlayerNetID); 
            }
            // The popup label uses the new rank even when there is no rank-up, in which case it
            // equals the current rank.
            m_rankupName.Text = (LocID)PlayerSettings.RANK_LOC_ID[(int)iNewRank];

            //DoUnlocks
            if (!MissionData.OnIntro)
            {
                // Records per mission whether it was finished without first aid.
                if (!m_player.UsedFirstAid)
                    m_player.CurrentSave.CompletedWithoutFirstAid[rank][mission] = true;

                // The gun counts as default only if every part equals the matching DEFAULT_GUN
                // entry.
                bool bAllDefault = true;
                for (int i=0; i<(int)WeaponParts.Count;i++)
                {
                    if (m_player.Invntry.EquippedWeapon[i] != Inventory.DEFAULT_GUN[i])
                        bAllDefault = false;
                }
                if (bAllDefault)
                    m_player.CurrentSave.CompletedWithBolt45[rank][mission] = true;
            }
            // Runs before rank points are added below, so DoUnlocks sees RankPoints from before
            // this mission.
            DoUnlocks(i_player, currentMission, bAdvanceRank, iNewRank);

            UnlockAchievements();

            //RankUp
            int rpCount = 0;
            // The cap is one below the next requirement while the rank is below 10, and the full
            // requirement at index 11 at rank 10. The table therefore needs entries up to index
            // 11.
            if ((int)iNewRank < 10)
                rpCount = MissionData.RANK_RP_REQUIREMENT[(int)iNewRank + 1] - 1;
            else
                rpCount = MissionData.RANK_RP_REQUIREMENT[(int)iNewRank + 1];

            // Points are clamped to the range 0 to rpCount, and the int cast drops any fraction.
            i_player.RankPoints = (int)ParisMath.Clamp(i_player.RankPoints + m_totalRP.Value,0, rpCount);

            m_missionFunds.Value = i_player.Invntry.Money;
            m_missionCurrentRP.Value = i_player.RankPoints;
            m_rankupCurrentRP.Value = i_player.RankPoints;

            // The icon's animation index equals the rank number. It is paused so the icon stays on
            // one frame.
            m_rankupIcon.Animator.CurrentAnimation = (int)iNewRank;
            m_rankupIcon.Animator.Paused = true;


            // The choice of screen follows bAdvanceRank, so the popup appears only on a rank-up.
            if (bAdvanceRank)
                m_fsm.ChangeState((byte)States.RankUp);
            else
                m_fsm.ChangeState((byte)States.ShowReport);
        }

        /// <summary>
        /// Changes lock states in the save to JustUnlocked and counts them. The counts only choose
        /// which unlock messages go out, and whether their wording is singular or plural.
        /// </summary>
        void DoUnlocks(Player i_player, MissionInfo i_mission, bool i_bRankedUp, Ranks i_newRank)
        {
            int iNewMissionsUnlocked = 0;
            int iNewColorPalettesUnlocked = 0;
            int iNewWeaponsUnlocked = 0;

            bool bCheckGuns = i_bRankedUp;

            //Weapon Unlock
            if (bCheckGuns)
            {
                // Every item whose RequiredRank equals the new rank becomes JustUnlocked; null
                // entries are skipped.
                foreach (var itemkvp in ItemData.ItemInfos.Where(x => x.Value != null && x.Value.RequiredRank == i_newRank))
                {
                    i_player.Invntry.ItemLockState[(int)itemkvp.Value.ItemType] = LockState.JustUnlocked;
                }
                // Below rank 10 both counters are set to 2, so the plural missions message and the
                // gun parts message are sent.
                if ((int)i_newRank < 10)
                {
                    iNewMissionsUnlocked = 2;
                    iNewWeaponsUnlocked = 2;
                }
            }

            //Video Unlock
            for (int i = 0; i < CutsceneData.CUTSCENE_UNLOCK_REQUIREMENT.Length; ++i)
            {
                // Each locked cutscene whose required mission title equals this mission's title
                // becomes JustUnlocked.
                if (i_player.CurrentSave.CutsceneLockState[i] == LockState.Locked && (int)CutsceneData.CUTSCENE_UNLOCK_REQUIREMENT[i] == i_mission.Title)
                {
                    i_player.CurrentSave.CutsceneLockState[i] = LockState.JustUnlocked;
                }
            }
  
            // Each rank maps to one palette in COLOR_TO_UNLOCK_PER_RANK, unlocked on rank-up if
            // still locked.
            if (i_bRankedUp && (int)i_newRank < 11)
            {
                if (i_player.CurrentSave.ColorPalettesStates[PlayerPalettes.COLOR_TO_UNLOCK_PER_RANK[(int)i_newRank]] == LockState.Locked)
                {
                    i_player.CurrentSave.ColorPalettesStates[(int)PlayerPalettes.COLOR_TO_UNLOCK_PER_RANK[(int)i_newRank]] = LockState.JustUnlocked;
                    iNewColorPalettesUnlocked++;
                }
            }

            // When the mission's Title equals 297, palettes 4 to 7 are unlocked, each only if
            // still locked.
            if (i_mission.Title == 297)
            {
                for (int i = 0; i < 4; i++)
                {
                    int index = 4 + i;

                    if (i_player.CurrentSave.ColorPalettesStates[index] == LockState.Locked)
                    {
                        i_player.CurrentSave.ColorPalettesStates[index] = LockState.JustUnlocked;
                        iNewColorPalettesUnlocked++;
                    }
                }
            }

            // Sent once, with the plural wording when more than one palette was unlocked.
            if (iNewColorPalettesUnlocked > 0)
                SendMessageAll((int)MessageID.UnlockMessage, new UnlockMessage(m_player.PlayerNetID, null, iNewColorPalettesUnlocked > 1 ? (int)LocID.unlNewColorPalettePlural : (int)LocID.unlNewColorPalette, (int)LocID.unlNewColorSecondLine));

            //MissionUnlocks
            for (int i = 0; i < MissionData.MISSION_INFO.Length; ++i)
            {
                // Null rank rows are skipped, and the bound Length - 1 leaves out the last mission
                // of each rank. That mission is unlocked only by the check further down.
                for (int j = 0; MissionData.MISSION_INFO[i] != null && j < MissionData.MISSION_INFO[i].Length - 1; ++j)
                {
                    if (MissionData.MISSION_INFO[i][j].MissionRequirement==i_mission.Title && 
                        i_player.CurrentSave.MissionLockState[i][j] == LockState.Locked)
                    {
                        i_player.CurrentSave.MissionLockState[i][j] = LockState.JustUnlocked;
                        iNewMissionsUnlocked++;
                    }
                }
            }

            //Is the next rank a normal rank or a General
            bool bRankedUp = (int)m_player.Rank < 10;
            
            //CheckVariable
            bool bCheckMissions = bRankedUp && ((m_player.Rank == Ranks.General && m_player.RankPoints >= MissionData.GENERAL_PRIMARY_UNLOCK) || m_player.RankPoints == MissionData.RANK_RP_REQUIREMENT[(int)m_player.Rank + 1] - 1);
            // Like bCheckMissions above, this uses m_player.Rank and RankPoints from before this
            // mission. The last mission of the current rank opens once points reach one below the
            // next requirement, or, for General, reach GENERAL_PRIMARY_UNLOCK, and its own
            // requirement is met.
            bool bCheckMissionExists = !MissionData.OnIntro && MissionData.MISSION_INFO[(int)m_player.Rank] != null && MissionData.MISSION_INFO[(int)m_player.Rank].Length > 0;

            //Check if this is the last mission of the Rank
            if (bCheckMissions && bCheckMissionExists && i_player.CurrentSave.MissionLockState[(int)m_player.Rank][MissionData.MISSION_INFO[(int)m_player.Rank].Length - 1] == LockState.Locked &&
                (!MissionData.MISSION_INFO[(int)m_player.Rank][MissionData.MISSION_INFO[(int)m_player.Rank].Length-1].HasRequirement ||
                 m_player.CurrentSave.IsMissionCompleted(MissionData.MISSION_INFO[(int)m_player.Rank][MissionData.MISSION_INFO[(int)m_player.Rank].Length - 1].MissionRequirement)))
            {
                // Setting the counter to 2 makes the message plural, whatever the loop above
                // counted.
                i_player.CurrentSave.MissionLockState[(int)m_player.Rank][MissionData.MISSION_INFO[(int)m_player.Rank].Length - 1] = LockState.JustUnlocked;
                iNewMissionsUnlocked = 2;
            }
            
   
            
            // One message for all mission unlocks, plural when more than one.
            if (iNewMissionsUnlocked > 0)
                SendMessageAll((int)MessageID.UnlockMessage, new UnlockMessage(m_player.PlayerNetID, null, iNewMissionsUnlocked > 1 ? (int)LocID.unlNewMissionPlural : (int)LocID.unlNewMission, (int)LocID.unlNewMissionSecondLine));

            // Only sent on a rank-up below 10, where the counter was set to 2.
            if (iNewWeaponsUnlocked > 0)
                SendMessageAll((int)MessageID.UnlockMessage, new UnlockMessage(m_player.PlayerNetID, null, (int)LocID.mnuUnlockedGunParts, (int)LocID.mnuUnlockedGunPartsInfo));
        }
#endregion

        //---------------------------------------------
        #region Achievements

        void UnlockAchievements()
        {
            // Achievements are only checked for a player with PlayerInfo that is local.
            if (m_player.PlayerInfo != null && m_player.PlayerInfo.IsLocalPlayer)
            {

                if (!MissionData.OnIntro)
                {
                    MissionInfo currentMission = MissionData.CurrentMission;

                    //Papa makak
                    if (currentMission.Title == (int)LocID.msnNoNegotiation)
                    {
                        // The secondary mission at index 1 is cast to MissionRescue. The
                        // achievement needs zero hostages freed in it.
                        if (((MissionRescue)currentMission.SecondaryMissions[1]).HostagesFreed == 0)
                        AchievementManager.Singleton.UnlockAchievement(2, m_player.PlayerNetID);
                    }
                    //Sugar daddy
                    float fCurrencyAmmassed = m_player.CurrentSave.Stats[(int)GameStatsID.MoneyCollected].GetValue();
                    // Show has already added this mission's total to the MoneyCollected stat, so
                    // this run's money counts here.
                    if (fCurrencyAmmassed >= AchievementsData.ACHIEVEMENTINFO[13].m_iRequirement)
                        AchievementManager.Singleton.UnlockAchievement(13, m_player.PlayerNetID);
                    //My Super Sweet 16
                    if (GunData.HasSwat12(m_player.Invntry.EquippedWeapon))
                        AchievementManager.Singleton.UnlockAchievement(1, m_player.PlayerNetID);

                    // Index the per-mission gun record for the current mission.
                    int rank = GameInfo.Singleton.CurrentMissionRank;
                    int mission = GameInfo.Singleton.CurrentMission;
                    //Speedrunner
                    if (AchievementsData.GetSpeedRunnerProgression(m_player.CurrentSave) >= MissionData.GetMissionCount())
                        AchievementManager.Singleton.UnlockAchievement(21, m_player.PlayerNetID);
                    //Wonder Child
                    if (!MissionData.OnIntro)
                    {
                        for (int i = 0; i < (int)WeaponParts.Count; ++i)
                        {
                            // Stores each equipped part for this mission, then compares mission
                            // 0's stored gun with every later mission in the same rank.
                            m_player.CurrentSave.MissionClearGun[rank][mission][i] = m_player.Invntry.EquippedWeapon[i];
                        }

                        if (MissionData.MISSION_INFO[rank] != null)
                        {
                            bool bSame = true;
                            // The loops stop at the first differing part. Example: in a rank of 4
                            // missions, missions 1 to 3 are each compared part by part with
                            // mission 0.
                            for (int currmission = 1; currmission < MissionData.MISSION_INFO[rank].Length && bSame; ++currmission)
                            {
                                for (int gunslot = 0; gunslot < (int)WeaponParts.Count && bSame; ++gunslot)
                                {
                                    if (m_player.CurrentSave.MissionClearGun[rank][0][gunslot] != m_player.CurrentSave.MissionClearGun[rank][currmission][gunslot])
                                        bSame = false;
                                }
                            }
                            if (bSame)
                                AchievementManager.Singleton.UnlockAchievement(5, m_player.PlayerNetID);
                        }
                    }
                    //Safe Driver
                    if (MissionData.GetMissionCount() == MissionData.GetMissionsCompletedCount(m_player.CurrentSave))
                        AchievementManager.Singleton.UnlockAchievement(16, m_player.PlayerNetID);
                    //Road Rage
                    if(AchievementsData.GetMajorPainProgression(m_player.CurrentSave) == MissionData.MISSION_INFO[6].Length)
                        AchievementManager.Singleton.UnlockAchievement(19, m_player.PlayerNetID);
                    //Pistol Pro
                    if (AchievementsData.GetPistolProProgression(m_player.CurrentSave) >= AchievementsData.ACHIEVEMENTINFO[20].m_iRequirement)
                        AchievementManager.Singleton.UnlockAchievement(20, m_player.PlayerNetID);
                  
                }
            }
        }
        #endregion
        //---------------------------------------------
        #region Random Selection
        void SelectLoot(bool i_bBeatScore)
        {
            //Clear the Reload Mats
            m_player.CurrentSave.MatsForSale.Clear();

            // Counts awarded loot, and is also the next free row.
            int hudIndex = 0;

            //Give the player his random loot drop
            MissionInfo currentMission = MissionData.CurrentMission;

            //Turn off any loot he didn't get
            for (int i = 0; i < MAX_LOOT_ITEMS; ++i)
            {
                // Every row is hidden first, so only rows written below are shown.
                m_missionBonusMatText[i].Visible = false;
                m_missionBonusMatValue[i].Visible = false;
            }

            if (currentMission.LootTable != null)
            {
                //Go through the Loot
                for (int i = 0; i < currentMission.LootTable.Length; ++i)
                {
                    // Each table entry is rolled once. Beating the target time scales the chance
                    // by 1.1 and truncates it: 100 becomes 110.
                    int iLootChance = ParisMath.GetRandom(0, 255);
                    int iChanceToWin = currentMission.LootTable[i].m_chance;

                    if (i_bBeatScore)
                        iChanceToWin = (int)(iChanceToWin * 1.1f);

                    // A roll equal to the chance wins. A missed entry with a price above zero is
                    // added once to MatsForSale, which was cleared at the start.
                    if (iLootChance <= iChanceToWin)
                    {
                        // Quantity comes from GetRandom(1, m_qtyMax) and is cast to byte. The same
                        // value is shown and added to the inventory.
                        byte quantity = (byte)ParisMath.GetRandom(1, (int)currentMission.LootTable[i].m_qtyMax);

                        //Give a random mat
                        m_missionBonusMatText[hudIndex].OverrideString = ItemData.GetItemInfo(currentMission.LootTable[i].m_itemType).Name;
                        m_missionBonusMatValue[hudIndex].Value = quantity;

                        m_missionBonusMatText[hudIndex].Visible = true;
                        m_missionBonusMatValue[hudIndex].Visible = true;

                        // Loot goes straight into the inventory count for that item type.
                        m_player.Invntry.ItemQty[(int)(currentMission.LootTable[i].m_itemType)] += quantity;

                        hudIndex++;
                    }
                    else if (!m_player.CurrentSave.MatsForSale.Contains(currentMission.LootTable[i].m_itemType) &&
                             ItemData.GetItemInfo(currentMission.LootTable[i].m_itemType).Price > 0)
                        m_player.CurrentSave.MatsForSale.Add(currentMission.LootTable[i].m_itemType);
                }
            }
        }

        #endregion
        //---------------------------------------------
        #region Render

        void RenderReport()
        {
            // Fills a black box from the origin to the camera size divided by zoom, which is the
            // view's size in world units.
            Renderer renderer = Renderer.Singleton;

            GameCamera2d cam = Scene2d.Active.CurrentCamera;
            
            Vector2 pos = Vector2.Zero;
            Vector2 size = cam.Size / cam.Zoom;
            renderer.DrawBox(new Rectangle((int)pos.X, (int)pos.Y, (int)size.X, (int)size.Y), Color.Black);
        }

        #endregion
        //---------------------------------------------
        #region States

        enum States
        {
            /// <summary>
            /// The order of these values matches the order of the handlers in AddStates.
            /// </summary>
            Idle = 0,
            ShowReport,
            RankUp,
            Count,
            Custom = Count
        }


        /// <summary>
        /// Does nothing in any step. Reset parks the screen here until Show picks a state.
        /// </summary>
        public void StateIdle(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch(i_stateStep)
            {
                case FSM.StateStep.Constructor:
                {
                        break;
                }
                case FSM.StateStep.Tick:
                {
                        break;
                }
                case FSM.StateStep.Destructor:
                    {
                        break;
                    }
            }
        }

        public void StateShowReport(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        // Plain report: the popup is hidden and only the confirm button is active.
                        ActiveButtons = MenuButtons.Confirm;
                        m_rankupWindow.Visible = false;
                        m_missionReportWindow.Visible = true;
                        break;
                    }
                case FSM.StateStep.Tick:
                    {
                        break;
                    }
                case FSM.StateStep.Destructor:
                    {
                        break;
                    }
            }
        }

        public void StateRankUp(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        // The report stays visible behind the popup, with its text greyed until
                        // the destructor clears the forced color.
                        ActiveButtons = MenuButtons.Confirm;
                        m_missionReportWindow.Visible = true;
                        m_rankupWindow.Visible = true;
                        m_missionReportWindow.ForcedTextColor = TEXT_COLOR_GREYED;
                        break;
                    }
                case FSM.StateStep.Tick:
                    {
                        break;
                    }
                case FSM.StateStep.Destructor:
                    {
                        // Clearing the color on leaving means the report text is no longer greyed
                        // once ShowReport is reached.
                        m_missionReportWindow.ForcedTextColor = null;
                        break;
                    }
            }
        }

        #endregion
    }
}
