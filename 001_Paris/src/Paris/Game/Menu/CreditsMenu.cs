/*
 * Runs the credits screen, which pairs a small text terminal with a rotating display of team
 * credits. A command typed into the terminal reaches DoCommand through PushCommand, either from
 * Accept or from a pad player's Enter. DoCommand fills a queue of output lines, and TickTerminal
 * moves them one at a time into a display list that Render draws upward from the input box.
 * Separately, a three-state machine fades in, holds and fades out one TEAM category at a time.
 * RenderMainCredits sets the text opacity from the timer m_fLocalTimer, which the state handlers
 * count down.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.System;
using Paris.Game.Controller;
using Paris.Game.Data;
using Paris.Game.HUD.SubMenu;
using Paris.Game.Menu.Control;
using Paris.System.FSM;
using Paris.System.Input;

namespace Paris.Game.Menu
{
    public class CreditsMenu : MenuBase
    {
        const string GAME_MENU    = "Menu\\Project\\Credits";
        const string TERMINAL     = "TerminalInput";
        /// <summary>
        /// Each TEAM category stays on screen for FADE_DURATION + IDLE_DURATION + FADE_DURATION,
        /// that is 1 + 5 + 1 = 7 seconds.
        /// </summary>
        const float FADE_DURATION = 1f;
        const float IDLE_DURATION = 5f;

        static readonly Vector2 CREDITS_POS = new Vector2( 114, 87 );
        static readonly Vector2 CATEGORY_POS = new Vector2( 114, 112 );
        static readonly Vector2 NAME_OFFSET = new Vector2( 0, 13 );

        enum States : int
        {
            FadeIn,
            Idle,
            FadeOut,
            Count
        };

        /// <summary>
        /// The input box the player types into; PushCommand reads its Value and then clears it.
        /// </summary>
        private TextEditControl      m_terminal              = null;
        /// <summary>
        /// Output lines of the last command that are not shown yet; TickTerminal takes them from
        /// the front.
        /// </summary>
        private List<string>         m_terminalStringsQueue  = new List<string>();
        /// <summary>
        /// Lines currently drawn, oldest first; TickTerminal keeps at most 16 of them.
        /// </summary>
        private List<string>         m_terminalStringsToDisplay  = new List<string>();
        /// <summary>
        /// Countdown to the next line reveal; it starts at zero, so the first queued line appears
        /// on the first tick.
        /// </summary>
        private float                m_fTerminalTimer        = 0;

        /// <summary>
        /// Shared by all three states: each state's Constructor step reloads it and its Tick step
        /// counts it down.
        /// </summary>
        private float m_fLocalTimer = 0;
        
        /// <summary>
        /// Index into CreditsData.TEAM of the category on screen; StateFadeOut advances it and
        /// wraps it to zero.
        /// </summary>
        private int  m_iCurrentNameCatefory = 0;

        public CreditsMenu() :
            base( MenuButtons.Cancel, "" )
        {
                
        }

        public override void Init()
        {   
            ContextManager context = ContextManager.Singleton;

            m_menu = context.LoadContent<GameMenu>( GAME_MENU );
            m_menu.Ctrl = PlayerManager.Singleton.Players[0].Controller;
            m_terminal = (TextEditControl) m_menu.GetGameObjectByName( TERMINAL );

            // Giving the terminal focus sends typed text into it.
            m_menu.Focus = m_terminal;

            base.Init();

            // Queues the full backer listing so the terminal opens filled, since an unfiltered
            // "dir" matches every non-empty name.
            DoCommand( "dir" );

            // Typed letters must not drive the player while this screen is open; Uninit turns the
            // keyboard controller back on.
            PlayerController.SuspendKeyboardController = true;

            // Starts the credits cycle on TEAM category 0 with a fade-in.
            m_fsm.SetState((byte)States.FadeIn);
        }

        public override void Uninit()
        {
            base.Uninit();
            PlayerController.SuspendKeyboardController = false;
        }

        protected override void AddStates()
        {
            base.AddStates();
            m_fsm.AddState( new FSM.State( StateFadeIn ) );
            m_fsm.AddState( new FSM.State( StateIdle ) );
            m_fsm.AddState( new FSM.State( StateFadeOut ) );
        }

        protected override bool Cancel()
        {
            base.Cancel();
            // Goes back to the main menu with a one-second transition through black.
            ContextManager.Singleton.SwitchToContext( typeof( MainMenu ).AssemblyQualifiedName, 1.0f, Color.Black );
            return true;
        }

        protected override bool Accept( bool i_bMouseClick )
        {
            base.Accept( i_bMouseClick );

            // Returns false when the box is empty, so an empty Accept consumes nothing.
            return PushCommand();
        }

        /// <summary>
        /// Each command replaces the whole queue, so lines from an earlier command that were still
        /// waiting are dropped. The command itself is queued first as an echo.
        /// </summary>
        private void DoCommand( string i_sCommand )
        {
            m_terminalStringsQueue.Clear();
            m_terminalStringsQueue.Add( i_sCommand );

            // Matching ignores case: the command is lowered here, and each category and name is
            // lowered before it is compared.
            string lower         = i_sCommand.ToLower();
            int    iResultCount  = 0;
            bool   bStartsWithDir = lower.StartsWith( "dir" );
            if ( bStartsWithDir )
            {
                // Drops the first four characters, so "dir bob" filters on "bob". "dir" or any
                // four-character command gives an empty filter.
                string sNameFilter = 4 < lower.Length ? lower.Remove( 0, 4 ) : "";
                foreach ( CreditsData.CreditCategory category in CreditsData.BACKERS )
                {
                    bool bDisplayCategory = false;
                    // A matching category brings in all of its names; otherwise each name is
                    // tested on its own.
                    bool bCategoryAdded = ShouldBeIncluded( sNameFilter, category.CategoryName.ToLower() );
                    foreach ( string name in category.Names )
                    {
                        bool bShouldAdd = bCategoryAdded || ShouldBeIncluded(sNameFilter, name.ToLower());
                        if ( bShouldAdd )
                        {
                            // The header is written once, just before the first matching name, so
                            // a category with no match adds no lines.
                            if ( !bDisplayCategory )
                            {
                                bDisplayCategory = true;
                                
                                // A blank separator goes before every header but the first; before
                                // the first header the queue holds only the echo.
                                if( 1 < m_terminalStringsQueue.Count )
                                    m_terminalStringsQueue.Add( "" );

                                m_terminalStringsQueue.Add( category.CategoryName + "\\" );
                            }

                            char sIndentChar = Convert.ToChar( 128 );
                            string result = " " + sIndentChar + name;
                            m_terminalStringsQueue.Add( result );
                            iResultCount++;
                        }
                    }
                }

                // E.g. "dir bob" with two matches in one category queues the echo, the header
                // ending in a backslash, two indented names and "2 Found".
                m_terminalStringsQueue.Add( string.Format( "{0} Found", iResultCount ) );
            }
            else if ( lower == "help" )
            {
                m_terminalStringsQueue.Add( "dir [name]: List files and folders." );
                m_terminalStringsQueue.Add( "cls: Clears screen." );                
            }
            else if ( lower == "cls" )
            {
                // Unlike other commands, cls also removes its own echo and clears the lines
                // already on screen.
                m_terminalStringsQueue.Clear();
                m_terminalStringsToDisplay.Clear();
            }
            else
            {
                m_terminalStringsQueue.Add( "Invalid Command" );
            }
        }

        /// <summary>
        /// Returns true when the name is non-empty and contains the filter. An empty filter
        /// therefore matches every non-empty name, and an empty name never matches.
        /// </summary>
        private bool ShouldBeIncluded( string i_sCommand, string i_sName )
        {
            if ( 0 < i_sName.Length )
            {
                return i_sName.Contains( i_sCommand );
            }
            
            return false;
        }

        private bool PushCommand()
        {
            if ( 0 < m_terminal.Value.Length )
            {
                DoCommand( m_terminal.Value );
                m_terminal.Value = "";
                return true;
            }

            return false;
        }

        public override void Tick( float i_fDeltaTime )
        {
            base.Tick( i_fDeltaTime );

            TickTerminal( i_fDeltaTime );
        }

        private void TickTerminal( float i_fDeltaTime )
        {
            // Enter is read here only for a pad player; the keyboard player's Enter goes through
            // Accept instead.
            if ( m_menu.Ctrl.GetControllerType() != ParisInputType.Keyboard )
            {
                // With an empty box PushCommand returns false, so the press does nothing and plays
                // no sound.
                if ( InputManager.Singleton.IsKeyJustPressed( Keys.Enter ) )
                {
                    if(PushCommand())
                        AudioManager.Singleton.PlaySound( 37 );
                }
            }

            // Shows one queued line every 0.2 seconds. After the last line the timer stays at 0.2
            // while the queue is empty, so the next command's echo appears 0.2 seconds after it is
            // queued.
            if ( 0 < m_terminalStringsQueue.Count )
            {
                m_fTerminalTimer -= i_fDeltaTime;
                if ( m_fTerminalTimer <= 0 )
                {
                    m_fTerminalTimer = 0.2f;

                    m_terminalStringsToDisplay.Add( m_terminalStringsQueue[0] );
                    m_terminalStringsQueue.RemoveAt( 0 );

                    // Scrolls by dropping the oldest lines once more than 16 are shown.
                    while ( 16 < m_terminalStringsToDisplay.Count )
                        m_terminalStringsToDisplay.RemoveAt( 0 );
                }
            }
        }

        public override void Render()
        {
            base.Render();

            Renderer renderer = Renderer.Singleton;

            Vector2 renderPos = m_terminal.Position2D - new Vector2( 0, 26 );
            for ( int i = m_terminalStringsToDisplay.Count - 1; -1 < i; --i )
            {
                renderer.DrawText( (int)FontData.FontType.ComputerFontSmall, renderPos, m_terminalStringsToDisplay[i], Color.White );
                renderPos -= new Vector2( 0, 8 );
            }

            RenderMainCredits();
        }

        private void RenderMainCredits()
        {
            Color textColor   = Color.White;
            Color accentColor = HUDSubMenu.TEXT_COLOR_ORANGE;
            float fInverseFade = 1.0f;
            if ( m_fsm.IsInState((byte)States.FadeIn) )
            {
                // During the fade-in the timer falls from 1 to 0, so opacity rises; halfway
                // through, 1 - 0.5 gives alpha 127.
                fInverseFade = 1.0f - ( m_fLocalTimer / FADE_DURATION );
            }            
            else if ( m_fsm.IsInState((byte)States.FadeOut) )
            {
                // During the fade-out opacity equals the remaining time, falling from 255 to 0; in
                // Idle the factor stays at 1.
                fInverseFade = ( m_fLocalTimer / FADE_DURATION );
            }

            textColor.A   = (byte)( 255.0f * fInverseFade );
            accentColor.A = (byte)( 255.0f * fInverseFade );

            Renderer renderer = Renderer.Singleton;

            // Render Category
            renderer.DrawTextAligned( (int)FontData.FontType.MenuFont, CREDITS_POS, "CREDITS", Color.White, Renderer.Alignement.Centered );
            
            // The "CREDITS" title above uses plain white and stays fully opaque; only the category
            // name and the names below fade.
            Vector2 renderPos = CATEGORY_POS;
            renderer.DrawTextAligned( (int)FontData.FontType.MenuFont, renderPos, CreditsData.TEAM[m_iCurrentNameCatefory].CategoryName, accentColor, Renderer.Alignement.Centered );

            // Render Names
            foreach ( var info in CreditsData.TEAM[m_iCurrentNameCatefory].Info )
            {
                // Each name sits 13 pixels below the line before it, starting under the category
                // heading.
                renderPos += NAME_OFFSET;
                // Entries flagged Title use the accent colour; all others use the text colour.
                renderer.DrawTextAligned( (int)FontData.FontType.MenuFont, renderPos, info.Name, info.Title ? accentColor : textColor, Renderer.Alignement.Centered );
            }
            
        }

        /// <summary>
        /// Counts down FADE_DURATION and then moves to Idle; meanwhile RenderMainCredits reads the
        /// remaining time to set opacity.
        /// </summary>
        public void StateFadeIn( FSM.StateStep i_stateStep, float i_fDeltaTime )
        {
            switch ( i_stateStep )
            {
                case FSM.StateStep.Constructor:
                {
                    m_fLocalTimer = FADE_DURATION;
                    break;
                }

                case FSM.StateStep.Tick:
                {
                    m_fLocalTimer -= i_fDeltaTime;
                    if ( m_fLocalTimer <= 0 )
                       m_fsm.ChangeState((byte)States.Idle);

                    break;
                }

                case FSM.StateStep.Destructor:
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Keeps the current category fully visible for IDLE_DURATION, then starts the fade-out.
        /// </summary>
        public void StateIdle( FSM.StateStep i_stateStep, float i_fDeltaTime )
        {
            switch ( i_stateStep )
            {
                case FSM.StateStep.Constructor:
                    {
                        m_fLocalTimer = IDLE_DURATION;
                        break;
                    }

                case FSM.StateStep.Tick:
                    {
                        m_fLocalTimer -= i_fDeltaTime;
                        if ( m_fLocalTimer <= 0 )
                        {
                             m_fsm.ChangeState((byte)States.FadeOut);
                        }
                        break;
                    }

                case FSM.StateStep.Destructor:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Counts down FADE_DURATION, then moves to the next TEAM category, wrapping to the first
        /// after the last, and fades in again.
        /// </summary>
        public void StateFadeOut( FSM.StateStep i_stateStep, float i_fDeltaTime )
        {
            switch ( i_stateStep )
            {
                case FSM.StateStep.Constructor:
                    {
                        m_fLocalTimer = FADE_DURATION;
                        break;
                    }

                case FSM.StateStep.Tick:
                    {
                        m_fLocalTimer -= i_fDeltaTime;
                        if ( m_fLocalTimer <= 0 )
                        {
                            m_iCurrentNameCatefory++;
                            if ( m_iCurrentNameCatefory >= CreditsData.TEAM.Length )
                                m_iCurrentNameCatefory = 0;
                            m_fsm.ChangeState( (byte)States.FadeIn );
                        }
                        break;
                    }

                case FSM.StateStep.Destructor:
                    {
                        break;
                    }
            }
        }
    }
}
