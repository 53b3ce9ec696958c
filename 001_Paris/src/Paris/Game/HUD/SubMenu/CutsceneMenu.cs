/*
 * Runs a dialogue cutscene as a menu. Show opens the menu, selects a cutscene's line list from
 * CutsceneData and enters the Talk state. Each line sets the dialog text, the two portraits, and a
 * transceiver window whose channel text comes from FREQUENCIES, indexed by a portrait's animation
 * value. Accept, driven by the confirm button, steps through each line's text and then through the
 * cutscene's lines. After the last line, or when Start is pressed, FadeIn draws a black overlay
 * that fades over one second and then closes the menu.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.AnimationData;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Menu.Control;
using Paris.Game.Actor;
using Paris.Game.Data;
using Paris.Game.Menu.Control;
using Paris.Menu;
using Paris.System.FSM;

namespace Paris.Game.HUD.SubMenu
{
    public class CutsceneMenu : NPCMenu
    {
        private const string GAME_MENU = "Menu\\Project\\CutsceneMenu";

        private const string WINDOW = "CutsceneWindow";
        private const string PORTRAIT_LEFT = "PortraitLeft";
        private const string PORTRAIT_RIGHT = "PortraitRight";
        private const string DIALOG = "TextDialog";
        private const string CHANNEL_NO = "ChannelNo";
        private const string CHANNEL_NAME = "ChannelName";
        private const string TRANSCEIVER_WINDOW = "TransceiverWindow";

        /// <summary>
        /// Sentinel values outside the enum's normal values. NONE hides a portrait, and on the left
        /// it also hides the transceiver window. PLAYER is replaced in SetPortrait by an animation
        /// chosen from the current player's type.
        /// </summary>
        private const TransceivernpcsAnimList PORTRAIT_NONE = (TransceivernpcsAnimList)int.MaxValue;
        private const TransceivernpcsAnimList PORTRAIT_PLAYER = (TransceivernpcsAnimList)int.MinValue;

        #region Control Objects
        private ColoredBoxControl m_window = null;

        private AnimatedObjectControl m_portraitLeft = null;
        private AnimatedObjectControl m_portraitRight = null;
        private MenuTextControl m_channelNo = null;
        private AnimatedObjectControl m_channelName = null;
        private MenuTextureControl m_transceiverWindow = null;

        private DialogControl m_dialogText = null;
        #endregion

        /// <summary>
        /// Channel strings indexed by portrait animation number. Neighbouring entries often repeat,
        /// so switching between two such animations keeps the same channel. Entry 1 is the fallback
        /// when the computed index falls outside the table.
        /// </summary>
        private static readonly string[] FREQUENCIES = 
        {
            "000.00", "BOB.BY", "BOB.BY", "CHO.PY", "CHO.PY", "COL.TK", "COL.TK", "000.00", 
            "000.00", "MSS.Z0", "MSS.Z0", "SPY.CD", "SPY.CD", "BRN.CM", "BRN.CM", "JAM.MD", 
            "JAM.MD", "LAW.LS", "LAW.LS", "IRO.SD", "IRO.SD", "BIO.ER", "BIO.ER", "TBO.NE", 
            "TBO.NE", "ANV.IL", "ANV.IL", "BRO.RW", "BRO.RW", "MAN.DK", "MAN.DK", "BLU.DR", 
            "BLU.DR", "GRF.PT", "GRF.PT", "RSI.ST", "RSI.ST", "GLD.GT", "GLD.GT", "000.00", 
            "000.00", "000.00", "000.00", "000.00", "000.00", "NEI.LL", "NEI.LL", "AGE.NT",
            "AGE.NT", "QUI.NN", "DUK.03",
        };

        private Cutscenes m_currentCutscene = Cutscenes.CS01;
        /// <summary>
        /// Index into the current cutscene's line array. StartCutscene resets it to 0 and Accept
        /// advances it.
        /// </summary>
        private int m_iCurrentLine = 0;

        /// <summary>
        /// Seconds left in FadeIn. It counts down from 1.0 and also sets the overlay's alpha.
        /// </summary>
        private float m_fLocalTimer = 0.0f;
        /// <summary>
        /// FREQUENCIES index last chosen by PlayLine. A value of 0 blocks the squelch and makes the
        /// Talk tick play sound 245 instead of 244.
        /// </summary>
        private int m_currentFrequency = 0;

        /// <summary>
        /// Talk is 2 and FadeIn is 3, matching the order AddStates registers them after the base
        /// states. Custom has the same value as Count.
        /// </summary>
        protected enum CutsceneStates
        {
            Talk = 2,
            FadeIn,

            Count,
            Custom = Count
        }

        public bool Talking
        {
            get { return (m_fsm.IsInState((byte)CutsceneStates.Talk)); }
        }

        public override void Init()
        {
            ContextManager gameContext = ContextManager.Singleton;

            // Load the menu
            m_menu = gameContext.LoadContent<GameMenu>(GAME_MENU);

            // Base init
            base.Init();

            // Set up specific menu objects
            m_window = (ColoredBoxControl)m_menu.GetGameObjectByName(WINDOW);
            m_portraitLeft = (AnimatedObjectControl)m_menu.GetGameObjectByName(PORTRAIT_LEFT);
            m_portraitRight = (AnimatedObjectControl)m_menu.GetGameObjectByName(PORTRAIT_RIGHT);
            m_channelNo = (MenuTextControl)m_menu.GetGameObjectByName(CHANNEL_NO);
            m_channelName = (AnimatedObjectControl)m_menu.GetGameObjectByName(CHANNEL_NAME);
            m_transceiverWindow = (MenuTextureControl)m_menu.GetGameObjectByName(TRANSCEIVER_WINDOW);

            //initialize dialog text
            m_dialogText = (DialogControl)m_menu.GetGameObjectByName(DIALOG);
            // With ClearOnDone off, Accept can still read OnLastLineOfDialog after playback stops,
            // and uses it to decide whether to load the next cutscene line.
            m_dialogText.Dlg.ClearOnDone = false;

            m_buttonDisplay.SetLocID(MenuButtons.Confirm, LocID.mnuContinue);
        }

        protected override void AddStates()
        {
            // The base states must be added first, so that StateTalk and StateFadeIn land at the
            // Talk and FadeIn enum values.
            base.AddStates();

            m_fsm.AddState(new FSM.State(StateTalk));
            m_fsm.AddState(new FSM.State(StateFadeIn));
        }

        public override void Tick(Player i_owner, float i_fDeltaTime)
        {
            base.Tick(i_owner, i_fDeltaTime);
        }

        public void Show(Player i_player, Cutscenes i_cutscene)
        {
            base.Show(i_player);
            StartCutscene(i_cutscene);
            m_fsm.ChangeState((byte)CutsceneStates.Talk);
        }

        private void PlayLine()
        {
            // Start the dialog text
            m_dialogText.Dlg.Play(LocUtils.GetText(CutsceneData.CUTSCENES[(int)m_currentCutscene][m_iCurrentLine].DialogLine), null);

            // Set the portraits
            int iLeftPortrait = m_portraitLeft.Animator.CurrentAnimation;
            int iRightPortrait = m_portraitRight.Animator.CurrentAnimation;
            // Each line's sentinels are resolved here. NONE hides the animator and PLAYER becomes
            // a player-type animation.
            SetPortrait(m_portraitLeft.Animator, CutsceneData.CUTSCENES[(int)m_currentCutscene][m_iCurrentLine].LeftPortrait);
            SetPortrait(m_portraitRight.Animator, CutsceneData.CUTSCENES[(int)m_currentCutscene][m_iCurrentLine].RightPortrait);

            // Flip the right portrait unless it's one of the unknown portraits
            if ((CutsceneData.CUTSCENES[(int)m_currentCutscene][m_iCurrentLine].RightPortrait != TransceivernpcsAnimList.UnknownIdle) &&
                (CutsceneData.CUTSCENES[(int)m_currentCutscene][m_iCurrentLine].RightPortrait != TransceivernpcsAnimList.UnknownTalk))
                m_portraitRight.Animator.HorizontalFlipped = true;
            else
                m_portraitRight.Animator.HorizontalFlipped = false;

            // Move the right portrait if we have to
            if (m_portraitRight.Animator.HorizontalFlipped)
                m_portraitRight.Position = new Vector3(400.0f, 64.0f, 0.0f);
            else
                m_portraitRight.Position = new Vector3(312.0f, 64.0f, 0.0f);

            // Set if the channel window is visible
            if (CutsceneData.CUTSCENES[(int)m_currentCutscene][m_iCurrentLine].LeftPortrait == PORTRAIT_NONE)
                m_transceiverWindow.Visible = false;
            else
            {
                // Check to see if we should play the radio sound effect
                bool bPlaySoundEffect = false;
                // A squelch is due when either portrait switched to a nonzero animation whose
                // channel string differs from its old one. For example, going from animation 1 to
                // 2 keeps the same string and plays nothing, while 2 to 3 changes the string and
                // plays the sound.
                if (m_portraitLeft.Animator.CurrentAnimation != 0 &&
                    m_portraitLeft.Animator.CurrentAnimation != iLeftPortrait &&
                    (FREQUENCIES[m_portraitLeft.Animator.CurrentAnimation] != FREQUENCIES[iLeftPortrait]))
                    bPlaySoundEffect = true;
                if (m_portraitRight.Animator.CurrentAnimation != 0 &&
                    m_portraitRight.Animator.CurrentAnimation != iRightPortrait &&
                    (FREQUENCIES[m_portraitRight.Animator.CurrentAnimation] != FREQUENCIES[iRightPortrait]))
                    bPlaySoundEffect = true;

                // Clamp the frequency
                m_transceiverWindow.Visible = true;
                int iOldFrequency = m_currentFrequency;
                // The left portrait's value is tried first. PLAYER (int.MinValue) is negative, so
                // the right portrait is tried next, and anything still negative or past the table
                // becomes 1. For example, a left of PLAYER with a right of NONE (int.MaxValue)
                // gives frequency 1.
                m_currentFrequency = (int)CutsceneData.CUTSCENES[(int)m_currentCutscene][m_iCurrentLine].LeftPortrait;
                if (m_currentFrequency < 0) m_currentFrequency = (int)CutsceneData.CUTSCENES[(int)m_currentCutscene][m_iCurrentLine].RightPortrait;
                if ((m_currentFrequency < 0) || (m_currentFrequency >= FREQUENCIES.Length)) m_currentFrequency = 1;

                // Play the squelch if we need to
                if ((m_currentFrequency != 0) && bPlaySoundEffect) AudioManager.Singleton.PlaySound(243);

                // Set the text
                m_channelNo.OverrideString = FREQUENCIES[m_currentFrequency];

                // Update the channel header
                bool bDoState = (CutsceneData.CUTSCENES[(int)m_currentCutscene][m_iCurrentLine].LeftPortrait == TransceivernpcsAnimList.DogIdle) ||
                                (CutsceneData.CUTSCENES[(int)m_currentCutscene][m_iCurrentLine].LeftPortrait == TransceivernpcsAnimList.DogTalk);
                // The header shows animation 0 when the left portrait is DogIdle or DogTalk, and
                // animation 1 otherwise.
                m_channelName.Animator.CurrentAnimation = bDoState ? 0 : 1;
            }
        }

        /// <summary>
        /// Hides the animator for NONE. Otherwise it makes the animator visible and sets its
        /// animation: PLAYER maps Empress, King, Playertwo and PlayerBot to 7, 8, 49 and 50. Any
        /// other player type keeps the previous animation. CycleOnLastFrame is turned off for every
        /// visible portrait.
        /// </summary>
        private void SetPortrait(AnimatedObject2d i_animator, TransceivernpcsAnimList i_anim)
        {
            if (i_anim == PORTRAIT_NONE)
                i_animator.Visible = false;
            else
            {
                i_animator.Visible = true;

                if (i_anim == PORTRAIT_PLAYER)
                {
                    switch (m_player.Type)
                    {
                        case PlayerType.Empress:
                            i_animator.CurrentAnimation = 7;
                            break;

                        case PlayerType.King:
                            i_animator.CurrentAnimation = 8;
                            break;

                        case PlayerType.Playertwo:
                            i_animator.CurrentAnimation = 49;
                            break;

                        case PlayerType.PlayerBot:
                            i_animator.CurrentAnimation = 50;
                            break;
                    }
                }
                else
                    i_animator.CurrentAnimation = (int)i_anim;

                i_animator.CycleOnLastFrame = false;
            }
        }

        private void StartCutscene(Cutscenes i_cutscene)
        {
            // Both fields must be set before PlayLine, because PlayLine reads the line at
            // m_currentCutscene and m_iCurrentLine.
            m_currentCutscene = i_cutscene;
            m_iCurrentLine = 0;
            PlayLine();
        }

        /// <summary>
        /// Outside Talk it returns only the base result. While text is playing, it advances at the
        /// end of a line that is not the last one, and otherwise skips to the end of the block.
        /// Once playback stops, the last dialog line moves on to the next cutscene line or to
        /// FadeIn, and an earlier line end advances. It returns true after advancing or entering
        /// FadeIn.
        /// </summary>
        protected override bool Accept()
        {
            bool bAccepted = base.Accept();

            if (m_fsm.IsInState((byte)CutsceneStates.Talk))
            {
                if (m_dialogText.Dlg.IsPlaying)
                {
                    if ((!m_dialogText.Dlg.OnLastLineOfDialog) && m_dialogText.Dlg.OnEndOfLine)
                        m_dialogText.Dlg.Advance();
                    else
                        m_dialogText.Dlg.GoToEndOfBlock();
                }
                else if ((m_dialogText.Dlg.OnLastLineOfDialog))
                {
                    m_iCurrentLine++;
                    // For a three-line cutscene, accepting on index 2 makes it 3, which is not
                    // below Length 3, so FadeIn starts.
                    if (m_iCurrentLine < CutsceneData.CUTSCENES[(int)m_currentCutscene].Length)
                        PlayLine();
                    else
                    {
                        m_fsm.ChangeState((byte)CutsceneStates.FadeIn);
                        return true;
                    }
                }
                else if ((m_dialogText.Dlg.OnEndOfLine))
                {
                    m_dialogText.Dlg.Advance();
                    return true;
                }
            }

            return bAccepted;
        }

        /// <summary>
        /// Shows the window on entry and hides it on exit, with only Confirm active in between.
        /// </summary>
        public void StateTalk(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    ActiveButtons = MenuButtons.Confirm;
                    m_window.Visible = true;
                    break;

                case FSM.StateStep.Tick:
                    // Every tick while the transceiver window is visible, it plays 245 for
                    // frequency 0 and 244 otherwise.
                    if (m_transceiverWindow.Visible)
                    {
                        if (m_currentFrequency == 0)
                            AudioManager.Singleton.PlaySound(245);
                        else
                            AudioManager.Singleton.PlaySound(244);
                    }

                    // Start skips any remaining lines and goes straight to FadeIn. The null check
                    // covers the case where no player is set.
                    if ((m_player != null) && (m_player.Controller.PressedStart()))
                    {
                        m_fsm.ChangeState((byte)CutsceneStates.FadeIn);
                    }
                    break;

                case FSM.StateStep.Destructor:
                    m_window.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Disables all buttons and counts m_fLocalTimer down from 1.0, closing the menu once it
        /// reaches zero or below. Each render draws a full-screen black box whose alpha scales with
        /// the time left.
        /// </summary>
        public void StateFadeIn(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    ActiveButtons = 0;
                    m_fLocalTimer = 1.0f;
                    break;

                case FSM.StateStep.Tick:
                    m_fLocalTimer -= i_fDeltaTime;
                    if (m_fLocalTimer <= 0.0f)
                        Close();
                    break;

                case FSM.StateStep.Render:
                    Color boxColor = Color.Black;
                    // Alpha is 255 times the remaining fraction of the one-second fade. For
                    // example, 0.5 s left gives 127.5, which the cast truncates to 127.
                    boxColor.A = (byte)(255.0f * (m_fLocalTimer / 1.0f));
                    Renderer.Singleton.DrawBox(new Rectangle(0, 0, (int)Constants.GAME_SCREENSIZE.X, (int)Constants.GAME_SCREENSIZE.Y), boxColor);
                    break;

                case FSM.StateStep.Destructor:
                    break;
            }
        }
    }
}
