/*
 * Shows a text in a box one letter at a time, wrapped into lines that are grouped into blocks of
 * as many lines as the box holds. Play resets the cursors and wraps the text through ParseText;
 * each Tick then reveals letters, and at the end of a block it waits for Accept, a fixed duration
 * or the auto-advance delay before Advance moves to the next block or Stop ends the dialog. An
 * optional choice list is laid out right to left under the box, can be picked with left/right or
 * the mouse on the last line, and its index goes to the callback from Stop. Render draws the box,
 * the arrow or the choices and the part of the current block revealed so far. Lines per box come
 * from BoxSize, TextOffset and LineOffset, so these should be set before Init or Play.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Graphics.Font;
using Paris.Engine.Context;
using Paris.System.Input;
using Paris.Engine.Controller;

namespace Paris.Engine.DialogSystem
{
    public class Dialog
    {
        /// <summary>
        /// Right end of the choice row: the last choice ends at this X and the others are placed to
        /// its left, all at this Y; Offset is added only when drawing.
        /// </summary>
        private static readonly Vector2 DIALOG_CHOICE_BASE_POS = new Vector2(286.0f, 194.0f);
        private const float DIALOG_CHOICE_CHOICE_OFFSET = 14.0f;
        /// <summary>
        /// Subtracted from a choice position to place the arrow, so it sits 11 pixels left of and 2
        /// pixels below the choice.
        /// </summary>
        private static readonly Vector2 DIALOG_CHOICE_ARROW_OFFSET = new Vector2(11.0f, -2.0f);
        /// <summary>
        /// Seconds between two revealed letters by default.
        /// </summary>
        private const float DIALOG_TEXT_SPEED = 0.015f;
        private const float DIALOG_CHOICE_OFFSET = 16.0f;
        private string m_sPath = "";
        private Texture2D m_boxText;
        private int m_iFontType;
        /// <summary>
        /// Set by Play; the first Tick after Play only clears it, so no letter and no input is
        /// handled in that call.
        /// </summary>
        private bool m_bInit = true;
        private AnimatedObject2d m_moreArrowAnim = new AnimatedObject2d();
        /// <summary>
        /// Wrapped lines of the whole text; the line on screen is at index m_iCurrentBlock *
        /// m_iNbLinesPerBox + m_iCurrentLine.
        /// </summary>
        private List<string> m_sDialog = new List<string>();
        /// <summary>
        /// True once the current block is fully shown and the dialog waits to move on.
        /// </summary>
        private bool m_bWaitForNext;
        /// <summary>
        /// Greater than zero only after Play(text, duration); it then advances blocks on a timer
        /// and input is ignored while waiting.
        /// </summary>
        private float m_fWaitForNextDuration;
        private float m_fWaitForNextTimer;
        private List<Vector2> m_vChoicePos = new List<Vector2>();
        private Vector2 m_vOffset = Vector2.Zero;
        private int m_iCurrentLine;
        /// <summary>
        /// Number of characters of the current line drawn so far.
        /// </summary>
        private int m_iCurrentLetter;
        private int m_iCurrentBlock;
        /// <summary>
        /// Countdown to the next letter; stays at zero or below for spaces, so they appear on the
        /// next Tick.
        /// </summary>
        private float m_fDelayLetter;
        private float m_fTextSpeed = DIALOG_TEXT_SPEED;
        private List<string> m_choiceList;
        private DialogChoiceCallback m_callback;
        private int m_iSelectedChoice = 0;
        private Vector2 m_vPos = Vector2.Zero;
        private Vector2 m_vSize = Vector2.Zero;
        private Vector2 m_vTextOffset = Vector2.Zero;
        private Vector2 m_vLineOffset = new Vector2(0.0f, DIALOG_CHOICE_OFFSET);
        private Color m_vTextColor = Color.White;
        private Vector2 m_vDropShadowOffest = Vector2.Zero;
        private Color m_vDropShadowTextColor = Color.Black;
        private BaseController m_controller;
        /// <summary>
        /// Pixel width words are wrapped to: BoxSize.X minus TextOffset.X on both sides.
        /// </summary>
        private float m_fTextWidth;
        private int m_iNbLinesPerBox;
        /// <summary>
        /// Lets the arrow show even on the last line; every Play(text, controller) resets it to
        /// false, so it must be set after Play.
        /// </summary>
        private bool m_bWillHaveMoreToAdd;
        private bool m_bCenterText;
        private float m_fAutoAdvanceTimer;
        /// <summary>
        /// Countdown from AutoAdvanceTimer, restarted each time a block finishes.
        /// </summary>
        private float m_fAutoAdvanceDelay;
        /// <summary>
        /// When false, the last line stays on screen after the text is out: Tick ends the dialog
        /// without waiting and Render keeps drawing the lines.
        /// </summary>
        private bool m_bClearOnDone = true;
        private bool m_bSilent;
        /// <summary>
        /// Starts true so IsPlaying is false until a Play with non-empty text.
        /// </summary>
        private bool m_bDone = true;
        /// <summary>
        /// Arrow position relative to Position, used for the non-choice arrow.
        /// </summary>
        private Vector2 m_vArrowPos = Vector2.Zero;

        /// <summary>
        /// Receives the index of the selected choice; Stop calls it, so it also runs with index 0
        /// when no choice was shown.
        /// </summary>
        public delegate void DialogChoiceCallback(int i_choiceSelected);

        public Dialog()
        {

        }

        public bool IsPlaying
        {
            get
            {
                return !m_bDone;
            }
        }

        public bool Silent
        {
            get { return m_bSilent; }
            set { m_bSilent = value; }
        }

        /// <summary>
        /// Sound id played as each letter appears (not for spaces, not while Silent); -1 plays
        /// none.
        /// </summary>
        public int TextSound
        {
            get { return m_iTextSound; }
            set { m_iTextSound = value; }
        }

        private int m_iTextSound = -1;

        public float TextSpeed
        {
            set { m_fTextSpeed = value; }
            get { return m_fTextSpeed; }
        }

        public Vector2 Offset
        {
            set { m_vOffset = value; }
            get { return m_vOffset; }
        }

        public int FontType
        {
            get 
            { 
                return m_iFontType; 
            }
            set 
            { 
                m_iFontType = value; 
            }
        }

        public Color TextColor
        {
            get { return m_vTextColor; }
            set { m_vTextColor = value; }
        }

        /// <summary>
        /// Only the class reads it back, in Render.
        /// </summary>
        public bool WillHaveMoreToAdd
        {
            private get { return m_bWillHaveMoreToAdd; }
            set { m_bWillHaveMoreToAdd = value; }
        }

        public Color DropShadowColor
        {
            private get { return m_vDropShadowTextColor; }
            set { m_vDropShadowTextColor = value; }
        }

        /// <summary>
        /// Zero turns the drop shadow off for both text lines and choices.
        /// </summary>
        public Vector2 DropShadowOffset
        {
            set { m_vDropShadowOffest = value; }
            get { return m_vDropShadowOffest; }
        }

        public bool CenterText
        {
            get { return m_bCenterText; }
            set { m_bCenterText = value; }
        }

        public bool ClearOnDone
        {
            get { return m_bClearOnDone; }
            set { m_bClearOnDone = value; }
        }

        /// <summary>
        /// Seconds before a finished block moves on by itself; zero waits for Accept instead and
        /// lets Accept skip to the end of a block while typing.
        /// </summary>
        public float AutoAdvanceTimer
        {
            get { return m_fAutoAdvanceTimer; }
            set { m_fAutoAdvanceTimer = value; }
        }

        public bool OnLastLineOfDialog
        {
            get { return (m_iCurrentBlock * m_iNbLinesPerBox + m_iCurrentLine + 1 >= m_sDialog.Count); }
        }

        /// <summary>
        /// True on the last line slot of the box, whether or not the text fills it.
        /// </summary>
        private bool OnLastBlockLine
        {
            get { return ((m_iCurrentLine + 1) >= m_iNbLinesPerBox); }
        }
        /// <summary>
        /// Also moves the arrow, so the arrow follows the box when it is moved after MoreArrowPos
        /// was set.
        /// </summary>
        public Vector2 Position
        {
            set
            {
                m_vPos = value;
                m_moreArrowAnim.SetPosition(Position + m_vArrowPos + Offset);
            }
            get
            {
                return m_vPos;
            }
        }

        /// <summary>
        /// Recomputes text width and lines per box.
        /// </summary>
        public Vector2 BoxSize
        {
            set
            {
                m_vSize = value;

                UpdateTextWidth();
            }
            get
            {
                return m_vSize;
            }
        }

        /// <summary>
        /// A non-empty path loads the texture and replaces BoxSize with its pixel size, so an
        /// explicit BoxSize must be set after this; an empty path removes the texture but keeps the
        /// size.
        /// </summary>
        public string BoxTexture
        {
            set
            {
                m_sPath = value;

                if( m_sPath != "" )
                {
                    m_boxText = ContextManager.Singleton.LoadContent<Texture2D>(m_sPath);

                    BoxSize = new Vector2(m_boxText.Width, m_boxText.Height);
                }
                else
                {
                    m_boxText = null;
                }
			}
            get
            {
                return m_sPath;
            }
        }


        /// <summary>
        /// True while a finished block waits, not at the end of each line.
        /// </summary>
        public bool OnEndOfLine
        {
            get
            {
                return m_bWaitForNext;
            }
        }

        public Vector2 TextOffset
        {
            set
            {
                m_vTextOffset = value;

                UpdateTextWidth();
            }
            get
            {
                return m_vTextOffset;
            }
        }

        /// <summary>
        /// Unlike BoxSize and TextOffset, this does not recompute lines per box; that happens on
        /// the next Init, BoxSize or TextOffset set.
        /// </summary>
        public Vector2 LineOffset
        {
            set
            {
                m_vLineOffset = value;
            }
            get
            {
                return m_vLineOffset;
            }
        }

        public string MoreArrowPath
        {

            get
            {
                return m_moreArrowAnim.AnimationSetPath;
            }
            set
            {
                m_moreArrowAnim.AnimationSetPath = value;
            }

        }

        public Vector2 MoreArrowPos
        {
            set
            {
                m_vArrowPos = value;
                m_moreArrowAnim.SetPosition(Position + m_vArrowPos + Offset);
            }
            get
            {
                return m_vArrowPos;
            }
        }

        /// <summary>
        /// Makes the arrow align to the screen and refreshes the text layout from the current box
        /// settings.
        /// </summary>
        public void Init()
        {
            m_moreArrowAnim.AlignScreen = true;
            UpdateTextWidth();
        }

        /// <summary>
        /// Drops the callback before Stop so no choice is reported, and forces ClearOnDone so the
        /// lines are removed.
        /// </summary>
        public void Uninit()
        {
            m_callback = null;
            ClearOnDone = true;
            Stop();
        }

        /// <summary>
        /// E.g. BoxSize (300, 70), TextOffset (10, 3) and LineOffset.Y 16 give a width of 280, a
        /// height of 64 and 64 / 16 = 4 lines; a LineOffset.Y of zero or less gives one line.
        /// </summary>
        private void UpdateTextWidth()
        {
            m_fTextWidth = BoxSize.X - (TextOffset.X * 2.0f);

            m_iNbLinesPerBox = 1;
            if( m_vLineOffset.Y > 0.0f)
            {

                float fHeight = BoxSize.Y - (TextOffset.Y * 2.0f);
                m_iNbLinesPerBox = (int)( fHeight / m_vLineOffset.Y );
            }
        }

        /// <summary>
        /// The duration is stored after the inner Play, because that call resets it to zero.
        /// </summary>
        public void Play(string i_sText, float i_fDuration)
        {
            Play(i_sText, null);

            m_fWaitForNextDuration = i_fDuration;
            m_fWaitForNextTimer = i_fDuration;
        }

        /// <summary>
        /// Plays without a controller or timer: the text is shown and stays once it is out.
        /// </summary>
        public void Play(string i_sText)
        {
            Play(i_sText, (BaseController)null);
        }

        /// <summary>
        /// Empty text does nothing and leaves any running dialog as it is. Otherwise all cursors
        /// and choices are reset and ParseText rebuilds the lines; a null controller means blocks
        /// only move on through a duration or AutoAdvanceTimer.
        /// </summary>
        public void Play( string i_sText, BaseController i_baseController)
        {
            m_fWaitForNextDuration = 0.0f;

            if (i_sText.Length > 0)
            {
                m_bDone = false;

                m_choiceList = null;
                m_callback = null;
                m_sDialog.Add(i_sText);
                m_fDelayLetter = m_fTextSpeed;
                m_iCurrentLetter = 0;
                m_iCurrentLine = 0;
                m_iCurrentBlock = 0;
                m_controller = i_baseController;
                m_bInit = true;
                m_bWaitForNext = false;
                WillHaveMoreToAdd = false;

                ParseText(i_sText);
            }
        }

        /// <summary>
        /// Choices are measured from last to first so each sits left of the next; e.g. widths 40
        /// and 30 put the second at X 286 - 30 = 256 and the first at 256 - 14 - 40 = 202.
        /// </summary>
        public void Play(string i_sText, BaseController i_baseController, List<string> i_choices, DialogChoiceCallback i_callback)
        {
            Play(i_sText, i_baseController);

            m_choiceList = i_choices;
            m_callback = i_callback;
            m_iSelectedChoice = 0;

            Renderer renderer = Renderer.Singleton;

            m_vChoicePos.Clear();
            
            if (m_choiceList != null)
            {
                Vector2 vChoicePos = DIALOG_CHOICE_BASE_POS;
                for (int i = m_choiceList.Count - 1; i >= 0; i--)
                {
                    Vector2 vSize = renderer.MeasureString( FontType, m_choiceList[i] );
                    vChoicePos.X -= vSize.X;
                    m_vChoicePos.Insert(0, vChoicePos);
                    vChoicePos.X -= DIALOG_CHOICE_CHOICE_OFFSET;
                }
            }
        }

        /// <summary>
        /// Wraps greedily by pixel width: words split on spaces are added while the measured line
        /// plus " " + word fits m_fTextWidth, else a new line starts. A word is never split, so one
        /// wider than the box gets a line to itself.
        /// </summary>
        private void ParseText(string i_sText)
        {
            Renderer renderer = Renderer.Singleton;

            // Starts from one empty line that the first word is appended to.
            m_sDialog.Clear();
            m_sDialog.Add("");

            
            char[] acSeparator = { ' ' };

            string[] asLines = i_sText.Split(acSeparator);

            int iLine = 0;
            while( iLine < asLines.Length )
            {
                int fTextLengthX = (int)renderer.MeasureString( FontType, m_sDialog[m_sDialog.Count-1] ).X;

                // A newline inside a word ends the line after the part before it; that part goes
                // on the current line if it fits, else on a line of its own, and an empty line is
                // then opened.
                if (asLines[iLine].Contains("\n"))
                {
                    int index = asLines[iLine].IndexOf("\n");
                    
                    string sWordToAdd = " " + asLines[iLine].Substring(0, index);
 
                    if( fTextLengthX + (int)renderer.MeasureString( FontType, sWordToAdd ).X <= m_fTextWidth )
                    {

                        m_sDialog[m_sDialog.Count-1] += sWordToAdd;
 
                        m_sDialog.Add("");

                    }
                    else
                    {
                        m_sDialog.Add(asLines[iLine].Substring(0, index));
                        m_sDialog.Add("");
                    }

                    // The rest after the newline replaces the word and iLine is not increased, so
                    // the same slot is handled again, one newline per pass.
                    asLines[iLine] = asLines[iLine].Substring(index + 1);

                }
                else
                {

                    int iWordLengthX = (int)renderer.MeasureString(FontType, " " + asLines[iLine]).X;
                    
                    if (fTextLengthX + iWordLengthX > m_fTextWidth)
                    {
                        // The reset width means the separating space below is not added to the
                        // fresh line.
                        m_sDialog.Add("");
                        fTextLengthX = 0;
                    }
                    else if (m_sDialog[m_sDialog.Count - 1].Length > 0)
                    {
                        m_sDialog[m_sDialog.Count - 1] += " ";
                    }

                    m_sDialog[m_sDialog.Count-1] += asLines[iLine];

                    iLine++;
                }
            }
        }

        /// <summary>
        /// Ends the dialog and reports m_iSelectedChoice to the callback, if one is set; lines are
        /// kept when ClearOnDone is false so Render can still draw them.
        /// </summary>
        public void Stop()
        {
            if (ClearOnDone)
            {
                m_sDialog.Clear();
            }
            m_bDone = true;

            if (m_callback != null)
            {
                m_callback(m_iSelectedChoice);               
            }
        }

        /// <summary>
        /// Each call either reveals letters or, once a block is out, waits: a timed wait from
        /// Play(text, duration) wins over input and AutoAdvanceTimer.
        /// </summary>
        public void Tick(float i_fDeltaTime)
        {
            if (IsPlaying)
            {
                if (!m_bInit)
                {
                    if (m_bWaitForNext)
                    {
                        if( m_fWaitForNextDuration > 0.0f )
                        {
                            m_fWaitForNextTimer -= i_fDeltaTime;
                            if( m_fWaitForNextTimer <= 0.0f )
                            {
                                m_fWaitForNextTimer = m_fWaitForNextDuration;
                                Advance();
                            }
                        }
                        else
                        {
                            // The arrow animates in place except on the last line with choices,
                            // where input moves the selection and the arrow follows it.
                            bool isLastLine = OnLastLineOfDialog;
                            if (!isLastLine || m_choiceList == null)
                            {
                                m_moreArrowAnim.Tick(i_fDeltaTime);
                            }
                            else if(isLastLine && m_choiceList != null )
                            {

                                // Left and right wrap around the choice list.
                                if (m_controller.JustPressedRight())
                                {
                                    ++m_iSelectedChoice;
                                    if (m_iSelectedChoice >= m_choiceList.Count)
                                    {
                                        m_iSelectedChoice = 0;
                                    }
                                }
                                else if (m_controller.JustPressedLeft())
                                {
                                    --m_iSelectedChoice;
                                    if (m_iSelectedChoice < 0)
                                    {
                                        m_iSelectedChoice = m_choiceList.Count - 1;
                                    }
                                }
                                else
                                {
                                    Vector2 vPointPosition = InputManager.Singleton.GetMousePosition();

                                    float workingMouseVelocity = InputManager.Singleton.GetMouseDeltaPosition().Length();
                                    // The mouse only picks a choice while it moves more than 0.5
                                    // pixels in a frame, so a still cursor leaves a keyboard
                                    // selection alone.
                                    if( workingMouseVelocity > 0.5f )
                                    {
                                        for (int iChoice = 0; iChoice < m_choiceList.Count; iChoice++)
                                        {
                                            Vector2 vTextDimensions = Renderer.Singleton.MeasureString(m_choiceList[iChoice]);

                                            // Hit box is the stored choice position and its
                                            // measured size.
                                            Rectangle rect = new Rectangle((int)m_vChoicePos[iChoice].X, (int)m_vChoicePos[iChoice].Y, (int)vTextDimensions.X, (int)vTextDimensions.Y);

                                            if (rect.Contains((int)vPointPosition.X, (int)vPointPosition.Y))
                                            {
                                                m_iSelectedChoice = iChoice;
                                                break;
                                            }
                                        }
                                    }
                                }

                                m_moreArrowAnim.SetPosition(m_vChoicePos[m_iSelectedChoice] - DIALOG_CHOICE_ARROW_OFFSET + Offset);
                                m_moreArrowAnim.Tick(i_fDeltaTime);
                            }

                            // With AutoAdvanceTimer at zero only Accept or a mouse accept moves
                            // on; otherwise the delay set when the block finished counts down.
                            if (AutoAdvanceTimer == 0.0f)
                            {
                                if (m_controller != null && (m_controller.Accept() || m_controller.MouseAccept() ))
                                {
                                    Advance();
                                }
                            }
                            else
                            {
                                m_fAutoAdvanceDelay -= i_fDeltaTime;

                                if (m_fAutoAdvanceDelay <= 0.0f)
                                {
                                    Advance();
                                }
                            }
                        }

                    }
                    else
                    {
                        if (m_fDelayLetter > 0.0f)
                        {
                            m_fDelayLetter -= i_fDeltaTime;
                        }
                        else
                        {
                            
                            // Reaching Length - 1 counts as the end of the line, since the full
                            // line is drawn once the next line or the wait begins; an empty line
                            // ends at once.
                            if (m_iCurrentLetter >= m_sDialog[m_iCurrentBlock * m_iNbLinesPerBox + m_iCurrentLine].Length - 1 )
                            {
                                if (OnLastLineOfDialog || OnLastBlockLine )
                                {
                                    // With ClearOnDone off the last line is shown in full and the
                                    // dialog ends without waiting.
                                    if (OnLastLineOfDialog && !ClearOnDone)
                                    {
                                        m_iCurrentLetter = m_sDialog[m_iCurrentBlock * m_iNbLinesPerBox + m_iCurrentLine].Length;
                                        m_bDone = true;
                                    }
                                    else
                                    {
                                        SetArrowAnimation();

                                        m_fAutoAdvanceDelay = AutoAdvanceTimer;

                                        m_bWaitForNext = true;
                                    }
                                }
                                else
                                {
                                    // More lines in this block: start the next one.
                                    ++m_iCurrentLine;
                                    m_iCurrentLetter = 0;
                                }
                            }
                            else
                            {
                                ++m_iCurrentLetter;

                                string sCurrentLine = m_sDialog[m_iCurrentBlock * m_iNbLinesPerBox + m_iCurrentLine];
                                Color unused;
                                // A non-negative result is taken as the length of a color code at
                                // the search position and the cursor jumps past it, capped at the
                                // line length; e.g. at letter 1 with a result of 3 the cursor goes
                                // to 5. Letter 1 searches from 0 so a code at the start of a line
                                // is found.
                                int iCodeLength = GameFont.FindColorCode(m_iCurrentLetter == 1 ? 0 : m_iCurrentLetter, sCurrentLine, out unused);
                                if (iCodeLength >= 0)
                                {
                                    m_iCurrentLetter = Math.Min(sCurrentLine.Length, m_iCurrentLetter + iCodeLength + 1);
                                }
                            }

                            // Delay and sound come only with a visible letter, so spaces are
                            // revealed without waiting.
                            if (!m_bDone && m_iCurrentLetter < m_sDialog[m_iCurrentBlock * m_iNbLinesPerBox + m_iCurrentLine].Length && m_sDialog[m_iCurrentBlock * m_iNbLinesPerBox + m_iCurrentLine][m_iCurrentLetter] != ' ')
                            {
                                m_fDelayLetter = m_fTextSpeed;

                                if (!m_bSilent && m_iTextSound >= 0)
                                {
                                    Paris.Engine.Audio.AudioManager.Singleton.PlaySound(m_iTextSound);
                                }
                            }
                        }

                        // Accept while typing jumps to the end of the block, but not on the last
                        // line slot and not with an auto-advance delay.
                        if (!OnLastBlockLine)
                        {
                            if (m_controller != null && (m_controller.Accept() || m_controller.MouseAccept()) )
                            {
                                if (AutoAdvanceTimer == 0.0f)
                                {
                                    GoToEndOfBlock();
                                }
                            }
                        }
                    }
                }
            }
            // Cleared on every call, including while not playing.
            m_bInit = false;
        }

        /// <summary>
        /// Jumps to the last used line of the current block, e.g. 4 lines per box, 10 lines and
        /// block 2 give min(4, 10 - 8) - 1 = 1, then ends or waits as Tick would when typing
        /// finishes.
        /// </summary>
        public void GoToEndOfBlock()
        {
            m_iCurrentLine = Math.Min(m_iNbLinesPerBox, m_sDialog.Count - (m_iCurrentBlock * m_iNbLinesPerBox)) - 1;

            if (OnLastLineOfDialog && !ClearOnDone)
            {
                m_iCurrentLetter = m_sDialog[m_iCurrentBlock * m_iNbLinesPerBox + m_iCurrentLine].Length;
                m_bDone = true;
            }
            else
            {
                m_bWaitForNext = true;
            }
            SetArrowAnimation();
 
        }

        /// <summary>
        /// On the last line this ends the dialog through Stop; otherwise it starts the next block
        /// from its first letter.
        /// </summary>
        public void Advance()
        {
            if (OnLastLineOfDialog)
            {
                Stop();
            }
            else
            {
                ++m_iCurrentBlock;
                m_iCurrentLine = 0;
                m_iCurrentLetter = 0;
            }

            m_bWaitForNext = false;
        }

        /// <summary>
        /// Animation 1 next to the selected choice when choices follow the last line, else
        /// animation 0 at the box arrow position.
        /// </summary>
        private void SetArrowAnimation()
        {
            bool bOnLastLine = (m_iCurrentBlock * m_iNbLinesPerBox + m_iCurrentLine >= m_sDialog.Count - 1);
            if (bOnLastLine && m_choiceList != null)
            {
                m_moreArrowAnim.CurrentAnimation = 1;
                m_moreArrowAnim.SetPosition(m_vChoicePos[m_iSelectedChoice] - DIALOG_CHOICE_ARROW_OFFSET +Offset);
            }
            else 
            {
                m_moreArrowAnim.CurrentAnimation = 0;
                m_moreArrowAnim.SetPosition(Position + m_vArrowPos +Offset);
            }

    
        }

        public void Render()
        {
            

            // Draws while playing, after the end when ClearOnDone kept the lines, and always in
            // editor mode.
            if (IsPlaying || ((!ClearOnDone && m_sDialog.Count > 0 ) || ContextManager.Singleton.EditorMode ))
            {
                Renderer renderer = Renderer.Singleton;

                if (m_boxText != null )
                {
			        renderer.DrawTexture( m_boxText, Vector2.Zero, Vector2.Zero, m_vPos, BoxSize, 0.0f, 
				        Vector2.Zero, SpriteEffects.None, Color.White, 1.0f );
                }

                // The arrow and choices appear only while a finished block waits.
                if (m_bWaitForNext )
                {
                    bool bOnLastLine = (m_iCurrentBlock * m_iNbLinesPerBox + m_iCurrentLine >= m_sDialog.Count - 1);

                    if (bOnLastLine && m_choiceList != null)
                    {
                        if(m_moreArrowAnim.AnimationSetPath != "" )
                        {
                            m_moreArrowAnim.Render(1.0f);
                        }
                        
                        for (int i = 0; i < m_choiceList.Count; i++)
                        {
                            renderer.DrawText( m_vChoicePos[i] + Offset, m_choiceList[i], TextColor);
                            if (DropShadowOffset != Vector2.Zero)
                            {
                                renderer.DrawText(m_vChoicePos[i] + Offset + DropShadowOffset, m_choiceList[i], DropShadowColor);
                            }
                        }
                    }
                    else
                    {
                        // On the last line the arrow shows only when more text is expected.
                        if( !bOnLastLine || WillHaveMoreToAdd)
                        {	
                            if(m_moreArrowAnim.AnimationSetPath != "" )
                            {
                                m_moreArrowAnim.Render(1.0f);
                            }
                        }
                    }
                }

                if (m_sDialog.Count > 0)
                {
                    Vector2 vTextPos = m_vPos + m_vTextOffset + Offset;

                    if (CenterText)
                    {
                        vTextPos.X += m_fTextWidth / 2.0f;
                    }

                    Color vLastColor = TextColor;
                    // Lines of the block up to the current one are drawn; the current line is cut
                    // at the letter cursor until the block is done, then drawn whole.
                    for (int i = 0; i < m_iNbLinesPerBox && i <= m_iCurrentLine; i++)
                    {
                        int i_iRealLine = m_iNbLinesPerBox * m_iCurrentBlock + i;
                        string sLine = "";
                        if (i == m_iCurrentLine && !m_bWaitForNext)
                        {
                            if (m_iCurrentLetter > 0)
                            {
                                sLine = m_sDialog[i_iRealLine].Substring(0, m_iCurrentLetter);
                            }
                        }
                        else if (i_iRealLine < m_sDialog.Count)
                        {
                            sLine = m_sDialog[i_iRealLine];
                        }

                        Vector2 vTextOffset = Vector2.Zero;

                        if (CenterText)
                        {
                            // Centering uses the full line width, so a line being typed stays in
                            // place instead of shifting as it grows.
                            vTextOffset.X -= renderer.MeasureString(FontType, m_sDialog[i_iRealLine]).X / 2.0f;
                        }

                        DrawText(vTextPos, vTextOffset, sLine, vLastColor);

                        // The color at the end of a line starts the next, so a color code carries
                        // over a wrap.
                        vLastColor = renderer.LastDrawTextColor;

                        vTextPos += m_vLineOffset;

                    }
                }
            }
        }

        /// <summary>
        /// The shadow is drawn first so the text lies on top of it.
        /// </summary>
        private void DrawText(Vector2 i_vTextPos, Vector2 i_vTextOffset, string i_sLine, Color i_color)
        {
            Renderer renderer = Renderer.Singleton;

            if (this.DropShadowOffset != Vector2.Zero)
            {
                renderer.DrawText(FontType, i_vTextPos + i_vTextOffset + DropShadowOffset, i_sLine, DropShadowColor);
            }

            renderer.DrawText(FontType, i_vTextPos + i_vTextOffset, i_sLine, i_color);

        }

        /// <summary>
        /// Shows one placeholder line per line slot, the arrow and, when selected, the text area as
        /// a blue rectangle.
        /// </summary>
        public void RenderEditor( bool i_bSelected )
        {
            Renderer renderer = Renderer.Singleton;
            Vector2 vTextPos = m_vPos + TextOffset + Offset;

            if (CenterText)
            {
                vTextPos.X += m_fTextWidth / 2.0f;
            }

            for (int i = 0; i < m_iNbLinesPerBox; i++)
            {
                Vector2 vTextOffset = Vector2.Zero;

                String sText = "Dialog Line " + (i + 1);

                if (CenterText)
                {
                    vTextOffset.X -= renderer.MeasureString(FontType, sText).X / 2.0f;
                }

                DrawText(vTextPos, vTextOffset, sText, TextColor);

                vTextPos += m_vLineOffset;
            }

            if( m_moreArrowAnim.AnimationSetPath != "" )
            {
                m_moreArrowAnim.Render(1.0f);
            }

            if (i_bSelected)
            {
                Rectangle r = new Rectangle();

                r.X = (int) (Position.X + Offset.X + TextOffset.X);
                r.Y = (int) (Position.Y + Offset.Y + TextOffset.Y);

                r.Width = (int)m_fTextWidth; 
                r.Height = (int) (BoxSize.Y - (TextOffset.Y * 2.0f));


                renderer.DrawRectangle(r, Color.Blue);
            }
        }
    }
}
