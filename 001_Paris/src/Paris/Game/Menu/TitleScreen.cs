/*
 * Title screen that plays the logo animation, waits for any input device to press start, and moves
 * to the main menu once the save system has loaded. The logo and press-start animations are set up
 * through the global content manager and ticked every frame. Before start is pressed, a blink
 * timer toggles each second once the logo finishes, and after fifteen idle seconds a random
 * recording from the Recordings folder starts playing. Pressing start rebuilds the player list
 * around the device that pressed it and requests a save load, and the context switch waits for
 * that load.
 */
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Save;
using Paris.Engine.System;
using Paris.Game.Controller;
using Paris.Game.Menu.Control;
using Paris.System.Input;
using Paris.System.Helper;
using Paris;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Paris.Game.Menu
{
    public class TitleScreen : MenuBase
    {
        private const String TITLESCREEN_BG = @"Menu\Title\Background";

        private static readonly Vector2 TITLESCREEN_LOGO_POS = new Vector2(240f, 120f);
        private const String TITLESCREEN_LOGO = "2d\\Animations\\Menu\\MKLogo\\Mklogo";

        private static readonly Vector2 TITLESCREEN_PRESSSTART_POS = new Vector2(240f, 205f);
        private const String TITLESCREEN_PRESSSTART_TXT = "PRESS START";
        private const String TITLESCREEN_PRESSSTART = "2d\\Animations\\Menu\\Title\\PressStart\\Pressstart";
        private static readonly Color TITLESCREEN_TEXT_COLOR = Color.White;

        private static readonly Vector2 TITLESCREEN_COPY_LINE_SHADOW_OFFSET = new Vector2(0, 1f);

        private static readonly Vector2 TITLESCREEN_COPY_LINE1_POS = new Vector2(240f, 233f);
        private const String TITLESCREEN_COPY_LINE_1 = "Closed Beta Version";

        private static readonly Vector2 TITLESCREEN_COPY_LINE2_POS = new Vector2(240f, 243f);
        private const String TITLESCREEN_COPY_LINE_2 = "Copyright ©2013 Northwind Studio Ltd";

        private const int TITLESCREEN_FRAME_TO_PLAY_SND = 13;
        private const float TITLESCREEN_FADE_DURACTION = 1f;
        private const float DEMO_DELAY = 15;

        /// <summary>
        /// Seconds since the logo finished without a demo starting; past DEMO_DELAY it starts a
        /// recording and resets.
        /// </summary>
        private float m_idleTimer = 0;
        private bool m_bRequestStart;
        private bool m_bBlinkedOut = true;
        /// <summary>
        /// Counts down from TITLESCREEN_FADE_DURACTION; each time it reaches zero, m_bBlinkedOut
        /// flips and the countdown restarts.
        /// </summary>
        private float m_fLocalTimer = TITLESCREEN_FADE_DURACTION;

        private AnimatedObject2d m_title = new AnimatedObject2d();
        private AnimatedObject2d m_pressStart = new AnimatedObject2d();

        public TitleScreen() : base(MenuButtons.Confirm, TITLESCREEN_BG)
        {
            
        }

        public override void Init()
        {
            base.Init();

            SaveSystemBase.Singleton.Disabled = false;

            ContextManager contextMgr = ContextManager.Singleton;

            // Both animations are set up while the global content manager is selected, and the
            // flag is turned off again before Init returns.
            contextMgr.UseGlobalContentManager = true;
            m_title.AnimationSetPath = TITLESCREEN_LOGO;
            m_title.SetPosition(TITLESCREEN_LOGO_POS);
            m_title.CurrentAnimation = 0;

            // Starts signed out; PressedStart later requests a load.
            SaveSystemBase.Singleton.SignedIn = false;

            m_pressStart.AnimationSetPath = TITLESCREEN_PRESSSTART;
            m_pressStart.SetPosition(TITLESCREEN_PRESSSTART_POS);

            contextMgr.UseGlobalContentManager = false;

        }

        private void PopulatePlayerList()
        {

        }
        public override void Tick(float i_fDeltaTime)
        {
            this.m_title.Tick(i_fDeltaTime);
            this.m_pressStart.Tick(i_fDeltaTime);
            // After start is pressed, base.Tick is skipped, so menu input stops and the screen
            // only waits for SaveSystemBase to become Ready before switching to MainMenu.
            if (m_bRequestStart)
            {
                if (SaveSystemBase.Singleton.Ready)
                {
                    PopulatePlayerList();
                    ContextManager.Singleton.SwitchToContext(typeof(MainMenu).AssemblyQualifiedName, 1f, Color.Black);
                }
            }
            else
            {
                base.Tick(i_fDeltaTime);
                // Nothing reacts, not even start, until the logo animation has finished.
                if (m_title.Finished)
                {
                    m_fLocalTimer -= i_fDeltaTime;
                    if (m_fLocalTimer <= 0)
                    {
                        m_fLocalTimer = TITLESCREEN_FADE_DURACTION;
                        m_bBlinkedOut = !m_bBlinkedOut;
                    }

                    m_idleTimer += i_fDeltaTime;
                    if (m_idleTimer > DEMO_DELAY)
                    {
                        m_idleTimer = 0;
                        // Recordings live under the raw data path in raw data mode and under the
                        // content root otherwise. A missing folder ends this tick, and since the
                        // idle timer was already reset, the next attempt comes after another full
                        // delay.
                        string recs = global::System.IO.Path.Combine(ParisContentManager.RawDataMode ? ParisContentManager.RawDataPath : ContextManager.Singleton.ContentManager.RootDirectory, "Recordings");
                        if (!global::System.IO.Directory.Exists(recs))
                            return;

                        List<string> files = global::System.IO.Directory.EnumerateFiles(recs, "*.rec").ToList();
                        // With no .rec files the tick falls through to the start check.
                        if (files.Count > 0)
                        {
                            string file = files[ParisMath.GetRandom(0, files.Count - 1)];
                            GameRecording rec = GameRecording.Load(file);
                            GameRecorder.Singleton.StartPlayback(rec);
                            // Returning skips the start check on the frame playback begins.
                            return;
                        }
                    }

                    ParisInputType i = InputManager.Singleton.SomeonePressedStart(false);
                    if (i != ParisInputType.None)
                    {
                        PressedStart(i);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces all players with one using the device that pressed start, and makes its
        /// controller the popup's main controller and this menu's controller. It then asks the save
        /// system to load; Tick completes the switch once loading reports Ready.
        /// </summary>
        private void PressedStart(ParisInputType i_inputType)
        {
            PlayerManager.Singleton.ResetPlayers();
            PlayerManager.Singleton.AddPlayer(i_inputType);

            ContextManager.Singleton.Popup.MainController = PlayerManager.Singleton.Players[0].Controller;
            m_controller = (PlayerController)PlayerManager.Singleton.Players[0].Controller;

            SaveSystemBase.Singleton.RequestLoad();


            m_bBlinkedOut = false;
            m_bRequestStart = true;
        }

        public override void Uninit()
        {
            base.Uninit();
        }

        public override void Render()
        {
            base.Render();

            int emptyint = 0;

            Renderer rend = Renderer.Singleton;
            m_title.Render();
            m_pressStart.Render();
            // Each copy line is drawn first in black one pixel lower as a shadow, then in the text
            // color on top, both centered on the line position.
            rend.DrawTextAligned(emptyint, TITLESCREEN_COPY_LINE1_POS + TITLESCREEN_COPY_LINE_SHADOW_OFFSET, TITLESCREEN_COPY_LINE_1, Color.Black, Renderer.Alignement.Centered);
            rend.DrawTextAligned(emptyint, TITLESCREEN_COPY_LINE1_POS, TITLESCREEN_COPY_LINE_1, TITLESCREEN_TEXT_COLOR, Renderer.Alignement.Centered);


            rend.DrawTextAligned(emptyint, TITLESCREEN_COPY_LINE2_POS + TITLESCREEN_COPY_LINE_SHADOW_OFFSET, TITLESCREEN_COPY_LINE_2, Color.Black, Renderer.Alignement.Centered);
            rend.DrawTextAligned(emptyint, TITLESCREEN_COPY_LINE2_POS, TITLESCREEN_COPY_LINE_2, TITLESCREEN_TEXT_COLOR, Renderer.Alignement.Centered);
        }
    }
}
