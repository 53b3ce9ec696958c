/*
 * Drives the loading screen and the voice-chat indicator. Init loads a menu layout and looks up
 * its controls by name once. UpdateMissionInfo fills those controls from the current mission, the
 * tip list and each player's save, and Tick, RenderLoading and Render animate and draw them. The
 * loading menu is ticked and drawn only when the loading animation type is not Normal; otherwise
 * the base loading render runs. The voice icon is ticked every frame but drawn only when the last
 * heard voice maps to a player with a loaded save, and Init must run before UpdateMissionInfo.
 */
#region Using directives

using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.System;

using Paris.Menu;
using Paris.Game.Data;
using Paris.AnimationData;
using Paris.Engine.Menu.Control;
using Paris.Game.Menu.Control;
using Paris.Game.HUD.SubMenu;
using Paris.Engine.Audio;

#endregion

namespace Paris.Game
{
    public class GameContextManager : ContextManager
    {
        //Menu
        private GameMenu m_menu = null;

        //Menu lookups
        private const String GAME_MENU = "Menu\\Project\\Loading";
        private const String VOICECHAT_ICON = "2d\\Animations\\Menu\\VoiceChatIcon\\Voicechaticon";

        /// <summary>
        /// Names of controls inside the loaded menu. Init casts each lookup to a fixed control
        /// type, so a control of another type under one of these names makes that cast throw.
        /// </summary>
        private const String MISSIONINFO_WINDOW = "MissionInfoWindow";
        private const String MISSIONINFO_NAME = "MissionInfoName";
        private const String MISSIONINFO_REWARD = "MissionInfoReward";
        private const String MISSIONINFO_TIMELIMIT = "MissionInfoTimeLimit";
        private const String MISSIONINFO_MAIN_OBJ = "MissionInfoMainDesc";
        private const String MISSIONINFO_SUBA_OBJ = "MissionInfoSubADesc";
        private const String MISSIONINFO_SUBB_OBJ = "MissionInfoSubBDesc";
        private const String MISSIONINFO_MAIN_STATUS = "MissionInfoMainValue";
        private const String MISSIONINFO_SUBA_STATUS = "MissionInfoSubAValue";
        private const String MISSIONINFO_SUBB_STATUS = "MissionInfoSubBValue";
        private const String TIP_DLG = "Tip";

        //Visual helper string IDs
        private const String GOINGTOMISSION_BG = "GoingToMissionBG";
        private const String CHOPPY = "Choppy";

        //Found UI elements
        private MenuTextureControl m_missionInfoWindow = null;
        private MenuTextControl m_missionInfoName = null;
        private MenuTextControl m_missionInfoTimeLimit = null;
        private FloatTextControl m_missionInfoReward = null;
        private MenuTextControl m_missionInfoMainDesc = null;
        private MenuTextControl m_missionInfoSubADesc = null;
        private MenuTextControl m_missionInfoSubBDesc = null;
        private MenuTextControl m_missionInfoMainValue = null;
        private MenuTextControl m_missionInfoSubAValue = null;
        private MenuTextControl m_missionInfoSubBValue = null;

        private AnimatedObject2d m_voiceAnim = new AnimatedObject2d();
        private DialogControl m_tip = null;
        private AnimatedObjectControl m_goingToMissionBG = null, m_choppy = null;
        /// <summary>
        /// Indexed [character type][player slot]. Init builds a 4 by 4 grid, so PlayerType.Count
        /// and PlayerManager.MAX_PLAYERS must stay at or below 4 for the loops in
        /// UpdateMissionInfo.
        /// </summary>
        private AnimatedObjectControl[][] m_players = new AnimatedObjectControl[4][];

        /// <summary>
        /// Filled on the first GetTip call and then reused for every later call.
        /// </summary>
        private List<LocID> m_tips = new List<LocID>();
        private static readonly Vector2 VOICEICON_POS = new Vector2(460, 268);

        public GameContextManager(Microsoft.Xna.Framework.Game i_game)
            : base(i_game)
        {
        }

        public override void Init()
        {
            base.Init();

            // The loads and lookups between this line and the reset at the end of Init run with
            // the global content manager flag set. Turning it back off leaves this context's later
            // loads unaffected.
            this.UseGlobalContentManager = true;

            m_menu = LoadContent<GameMenu>(GAME_MENU);
           
            m_missionInfoWindow = (MenuTextureControl)m_menu.GetGameObjectByName(MISSIONINFO_WINDOW);
            m_missionInfoName = (MenuTextControl)m_menu.GetGameObjectByName(MISSIONINFO_NAME);
            m_missionInfoTimeLimit = (MenuTextControl)m_menu.GetGameObjectByName(MISSIONINFO_TIMELIMIT);
            m_missionInfoReward = (FloatTextControl)m_menu.GetGameObjectByName(MISSIONINFO_REWARD);
            m_missionInfoMainDesc = (MenuTextControl)m_menu.GetGameObjectByName(MISSIONINFO_MAIN_OBJ);
            m_missionInfoSubADesc = (MenuTextControl)m_menu.GetGameObjectByName(MISSIONINFO_SUBA_OBJ);
            m_missionInfoSubBDesc = (MenuTextControl)m_menu.GetGameObjectByName(MISSIONINFO_SUBB_OBJ);
            m_missionInfoMainValue = (MenuTextControl)m_menu.GetGameObjectByName(MISSIONINFO_MAIN_STATUS);
            m_missionInfoSubAValue = (MenuTextControl)m_menu.GetGameObjectByName(MISSIONINFO_SUBA_STATUS);
            m_missionInfoSubBValue = (MenuTextControl)m_menu.GetGameObjectByName(MISSIONINFO_SUBB_STATUS);
            for (int j = 0; j < 4; j++)
            {
                m_players[j] = new AnimatedObjectControl[4];
                for (int i = 0; i < 4; i++)
                {
                    // Control names join the type index and slot index as text, so j = 2 and i = 3
                    // looks up "23". Every figure starts on the bare-handed idle animation.
                    m_players[j][i] = (AnimatedObjectControl)m_menu.GetGameObjectByName(j + i.ToString());
                    m_players[j][i].Animator.CurrentAnimation = (int)EmpressAnimList.IdleBarehanded;
                }
            }
            m_tip = (DialogControl)m_menu.GetGameObjectByName(TIP_DLG);
            
            m_goingToMissionBG = (AnimatedObjectControl)m_menu.GetGameObjectByName(GOINGTOMISSION_BG);
            m_choppy = (AnimatedObjectControl)m_menu.GetGameObjectByName(CHOPPY);

            m_voiceAnim.AnimationSetPath = VOICECHAT_ICON;
            // The icon sits 4 units right of and 8 units above the point where Render draws the
            // speaker's name.
            m_voiceAnim.SetPosition(VOICEICON_POS + new Vector2(4.0f, -8.0f));
            m_voiceAnim.AnimColor = HUDSubMenu.TEXT_COLOR_YELLOW;
            m_voiceAnim.CurrentAnimation = 1;

            this.UseGlobalContentManager = false;
        }

        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);
            // The loading menu is only animated, and the loading track only requested, while a
            // themed loading animation is showing. A Normal type falls back to the base loading
            // render.
            if ( m_loadingAnimation.Visible && m_loadingAnimType != LoadingAnimType.Normal )
            {
                AudioManager.Singleton.PlaySound((int)SndID.ChopperLoading_Loop);
                m_menu.Tick(i_fDeltaTime);
            }
            // This is ticked outside the loading check, so the icon keeps animating whenever
            // Render shows it.
            m_voiceAnim.Tick(i_fDeltaTime);
        }

        /// <summary>
        /// Picks a random localized tip. The candidates are every LocID whose enum name starts with
        /// "tip", gathered by enumerating the enum on first use. ParisMath.GetRandom is given the
        /// first and last list index.
        /// </summary>
        private string GetTip()
        {
            // lazy init tips
            if (m_tips.Count == 0)
            {
                foreach (LocID l in Enum.GetValues(typeof(LocID)))
                    if (l.ToString().StartsWith("tip"))
                        m_tips.Add(l);
            }

            // get tip
            int tipIndex = ParisMath.GetRandom(0, m_tips.Count - 1);

            // return tip
            return LocUtils.GetText(m_tips[tipIndex]);
        }

        /// <summary>
        /// Refreshes the loading-screen controls and must be called after Init. The tip,
        /// background, figures and mirroring are set on every call. Mission texts change only when
        /// MissionData.CurrentMission is not null, and otherwise keep their previous values.
        /// </summary>
        public void UpdateMissionInfo()
        {
            m_tip.Dlg.Play(GetTip());
            m_tip.Dlg.GoToEndOfBlock();
            m_goingToMissionBG.Visible = m_loadingAnimType == LoadingAnimType.MovingOut;
            // The Choppy control and the player figures are mirrored for every loading type except
            // MovingOut, which is the only type that shows the going-to-mission background.
            m_choppy.HorizontalFlipped = !m_goingToMissionBG.Visible;
            for (int x = 0; x < PlayerManager.MAX_PLAYERS; x++)
            {
                // -1 matches no type index y. It is replaced whenever the slot has a save.
                PlayerType t = (PlayerType)(-1);
                if (x < PlayerManager.Singleton.Players.Count && PlayerManager.Singleton.Players[x].Save != null)
                {
                    SaveGame sa = (SaveGame)PlayerManager.Singleton.Players[x].Save;
                    t = sa.m_playerType;
                    for (int y = 0; y < (int)PlayerType.Count; y++)
                    {
                        // Only the control for the saved character type is shown in this slot. For
                        // example, slot 1 saved as type 2 shows m_players[2][1] and hides the
                        // other types. Every type's control still receives the saved palette
                        // texture.
                        m_players[y][x].Visible = (int)t == y;
                        m_players[y][x].Animator.CurrentAnimationTexture = PlayerPalettes.PALETTES[(int)sa.m_playerType][(int)sa.m_playerPalette].PaletteID;
                        m_players[y][x].HorizontalFlipped = !m_goingToMissionBG.Visible;
                    }
                }
                else
                {
                    // Slots beyond the player count, or without a save, hide all their figures.
                    for (int y = 0; y < (int)PlayerType.Count; y++)
                        m_players[y][x].Visible = false;
                }
            }
            MissionInfo m = MissionData.CurrentMission;
            if (m != null)
            {
                m_missionInfoMainDesc.OverrideString = m.MainMission.Description;
                m_missionInfoName.OverrideString = m.TitleString;
                m_missionInfoReward.FormatLocID = LocID.mnuMoneyFormat;
                m_missionInfoReward.Value = m.MainMission.Reward;
                // During the intro a placeholder replaces the mission's time limit.
                if (MissionData.OnIntro)
                    m_missionInfoTimeLimit.OverrideString = "--:--";
                else
                    m_missionInfoTimeLimit.OverrideString = m.TimeLimitString;
                
                // Both secondary descriptions are reset before the objectives are checked. This
                // keeps an earlier mission's text from remaining when this mission has fewer
                // secondary objectives.
                m_missionInfoSubADesc.Text = LocID.mnuNone;
                m_missionInfoSubBDesc.Text = LocID.mnuNone;
                m_missionInfoSubADesc.OverrideString = "";
                m_missionInfoSubBDesc.OverrideString = "";

                m_missionInfoMainValue.OverrideString = m.MainMission.Completion;
                // Completed objectives use the normal text colour and open ones the greyed colour.
                // The secondary values below follow the same rule.
                m_missionInfoMainValue.TextColor = (m.MainMission.Completed) ? HUDSubMenu.TEXT_COLOR : HUDSubMenu.TEXT_COLOR_GREYED;
                
                // Each secondary value control is shown only when that objective exists. A short
                // or null array hides the missing ones, and their descriptions keep the reset
                // values set above.
                if (m.SecondaryMissions != null)
                {
                    if (m.SecondaryMissions.Length >= 1)
                    {
                        m_missionInfoSubAValue.OverrideString = m.SecondaryMissions[0].Completion;
                        m_missionInfoSubAValue.TextColor = (m.SecondaryMissions[0].Completed) ? HUDSubMenu.TEXT_COLOR : HUDSubMenu.TEXT_COLOR_GREYED;
                        m_missionInfoSubADesc.OverrideString = m.SecondaryMissions[0].Description;
                        m_missionInfoSubAValue.Visible = true;
                    }
                    else
                        m_missionInfoSubAValue.Visible = false;

                    if (m.SecondaryMissions.Length >= 2)
                    {
                        m_missionInfoSubBValue.OverrideString = m.SecondaryMissions[1].Completion;
                        m_missionInfoSubBValue.TextColor = (m.SecondaryMissions[1].Completed) ? HUDSubMenu.TEXT_COLOR : HUDSubMenu.TEXT_COLOR_GREYED;
                        m_missionInfoSubBDesc.OverrideString = m.SecondaryMissions[1].Description;
                        m_missionInfoSubBValue.Visible = true;
                    }
                    else
                        m_missionInfoSubBValue.Visible = false;
                }
                else
                {
                    m_missionInfoSubAValue.Visible = false;
                    m_missionInfoSubBValue.Visible = false;
                }
            }
        }
        
        public override void Render()
        {
            base.Render();

            // Only values below MAX_PLAYERS are treated as a player network ID; any higher value
            // draws nothing.
            byte voiceHeard = AudioManager.Singleton.LastVoiceHeard;
            if (voiceHeard < PlayerManager.MAX_PLAYERS)
            {
                Renderer renderer = Renderer.Singleton;

                PlayerInfo player = PlayerManager.Singleton.GetPlayerByNetID(voiceHeard);
                // Both name and icon are skipped unless the speaker has a loaded save, because the
                // drawn name comes from that save.
                if (player != null && player.Save != null && player.Save.Loaded)
                {
                    // The name is drawn left-aligned at VOICEICON_POS, and the icon is drawn at
                    // the offset set in Init.
                    renderer.DrawTextAligned((int)HUDSubMenu.FONT_ID, VOICEICON_POS, player.Save.PlayerName, HUDSubMenu.TEXT_COLOR_YELLOW, Renderer.Alignement.Left);
                    m_voiceAnim.Render();
                }
            }
        }

        protected override void RenderLoading()
        {
            if (m_loadingAnimType != LoadingAnimType.Normal)
            {
                m_menu.Render();
            }
            else
            {
                base.RenderLoading();
            }
            
        }
    }

}
