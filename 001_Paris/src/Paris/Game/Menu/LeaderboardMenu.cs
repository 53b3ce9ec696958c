/*
 * Shows one leaderboard at a time as a scrolling list of up to ten visible rows, with clickable
 * arrows and a filter prompt, and lets the player switch boards, scroll ranks, page through
 * fetched results and cycle the fetch filter. A small state machine drives it: Init refreshes the
 * board at m_showingLeaderBoard and waits, Idle handles keyboard, controller and mouse input, and
 * TurnPage asks the shared LeaderboardManagerBase singleton for a refresh or a previous or next
 * page, then waits until Refreshing clears. m_showingLeaderBoard is the board being drawn and
 * m_nextLeaderboard the one being loaded; TurnPage's destructor copies the second into the first.
 * m_iSelection indexes the fetched HighScores list and m_iShowingStart is the first visible row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Paris.Engine.Audio;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.System;
using Paris.Engine.System.Leaderboards;
using Paris.Engine.System.Localisation;
using Paris.Game.Data;
using Paris.Game.Menu.Control;
using Paris.System;
using Paris.System.FSM;
using Paris.System.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Paris.Game.Menu
{
    class LeaderboardMenu : MenuBase
    {
        /// <summary>
        /// Values are indices into LEADERBOARD_ARROWS, LEADERBOARD_ARROWS_POS and m_arrow, so all
        /// three must keep this order; Count is the loop bound for mouse hit-testing.
        /// </summary>
        private enum ArrowType
        {
            UpRanks,
            DownRanks,
            LeftFilter,
            RightFilter,
            Count
        }

        static readonly Vector2 LEADERBOARD_LEADERBOARD_FILTER_POS = new Vector2(150, 56);
        static readonly Color LEADERBOARD_SELECTED_COLOR = new Color(0, 3, 81);
        static readonly Color LEADERBOARD_HEADER_COLOR = new Color(255, 189, 64);
        static readonly Vector2 LEADERBOARD_LEADERBOARD_TITLE = new Vector2(Constants.GAME_SCREENSIZE.X / 2, 46);
        static readonly Vector2 LEADERBOARD_LEADERBOARD_HEADER_RANK_POS = new Vector2(40, 69);
        static readonly Vector2 LEADERBOARD_LEADERBOARD_HEADER_GAMERTAG_POS = new Vector2(60, 69);
        static readonly Vector2 LEADERBOARD_LEADERBOARD_HEADER_SCORE_POS = new Vector2(356, 69);

        /// <summary>
        /// StateIdle splits this zone's 90-pixel height into ten rows of 9 pixels, the same step as
        /// LEADERBOARD_HIGHSCORE_OFFSET.Y, to turn a mouse Y into a row.
        /// </summary>
        static readonly Rectangle LEADERBOARD_SCORE_ZONE = new Rectangle(24, 80, 338, 90);
        static readonly Vector2 LEADERBOARD_HIGHSCORE_START_POS = new Vector2(40, 79);
        static readonly Vector2 LEADERBOARD_HIGHSCORE_OFFSET = new Vector2(0, 9);
        static readonly Vector2 LEADERBOARD_HIGHSCORE_GAMERTAG_OFFSET = new Vector2(20, 0);
        static readonly Vector2 LEADERBOARD_HIGHSCORE_SCORE_OFFSET = new Vector2(316, 0);
        static readonly Vector2 LEADERBOARD_SELECTION_BAR_POS = new Vector2(24, 81);

        static readonly Vector2 LEADERBOARD_FILTER_BUTTON_POS = new Vector2(167, 185);
        static readonly Vector2 LEADERBOARD_FILTER_TEXTOFFSET = new Vector2(1, 12);

        /// <summary>
        /// Loaded into m_arrow in this order and drawn at the matching entry of
        /// LEADERBOARD_ARROWS_POS.
        /// </summary>
        static readonly string[] LEADERBOARD_ARROWS = new string[]
        {
            "Menu\\Rankings\\arrow_up",
            "Menu\\Rankings\\arrow_down",
            "Menu\\Rankings\\arrow_left",
            "Menu\\Rankings\\arrow_right"
        };

        static readonly Vector2[] LEADERBOARD_ARROWS_POS = new Vector2[]
        {
            new Vector2(189, 73),
            new Vector2(189, 172),
            new Vector2(164, 48),
            new Vector2(216, 48)
        };
        /// <summary>
        /// Count is a starting value; Init sets it again each time the menu opens.
        /// </summary>
        private LeaderboardData.LeaderboardType m_showingLeaderBoard = LeaderboardData.LeaderboardType.Count;
        private LeaderboardData.LeaderboardType m_nextLeaderboard = LeaderboardData.LeaderboardType.Count;

        private const string LEADERBOARD_SELECTION_BAR = "Menu\\Rankings\\selector";
        private bool m_bIdle = false;
        private const string LEADERBOARD_FILTER_BUTTON = "Menu\\ButtonX";
        private const string LEADERBOARD_FILTER_KEY = "Menu\\KeyN";

        private Texture2D m_filterButton = null;
        private Texture2D m_selectionBar = null;

        /// <summary>
        /// First fetched entry shown at the top of the list; the visible rows are m_iShowingStart
        /// up to m_iShowingStart + 9.
        /// </summary>
        private int m_iShowingStart = 0;
        private int m_iSelection = 0;
        /// <summary>
        /// Set by ChangeFilter so TurnPage does a full refresh even though the board has not
        /// changed.
        /// </summary>
        private bool m_bChangedFilter = false;
        /// <summary>
        /// Base rank wanted by a page move; TurnPage compares it with FetchedBaseRank to choose the
        /// previous or the next page.
        /// </summary>
        private int m_requestedBaseRank = 0;
        /// <summary>
        /// Set when paging back, so TurnPage's destructor selects the bottom of the new page
        /// instead of the top.
        /// </summary>
        private bool m_bMovedUp = false;
        /// <summary>
        /// Rank of the selected entry just before paging back, searched for again in the new page.
        /// </summary>
        private int m_iPreviousRankSelection = 0;
        private List<Texture2D> m_arrow = new List<Texture2D>();
        private Vector2 m_vFilterTextPos = Vector2.Zero;
        public LeaderboardMenu()
            : base(MenuButtons.Cancel, "")
        {
        }

        public override void Init()
        {
            base.Init();
            m_bIdle = false;
            m_bChangedFilter = false;
            m_bMovedUp = false;
            m_showingLeaderBoard = LeaderboardData.LeaderboardType.Count;
            m_nextLeaderboard = m_showingLeaderBoard;

            // Controller1 to Controller4 get the button icon and any other input type gets the key
            // icon; this relies on those four enum values being consecutive.
            if (m_controller.GetControllerType() >= ParisInputType.Controller1 && m_controller.GetControllerType() <= ParisInputType.Controller4)
                m_filterButton = ContextManager.Singleton.LoadContent<Texture2D>(LEADERBOARD_FILTER_BUTTON);
            else
                m_filterButton = ContextManager.Singleton.LoadContent<Texture2D>(LEADERBOARD_FILTER_KEY);
            // The filter label sits to the right of the icon: a 16-pixel-wide icon gives (167 + 1
            // + 16, 185 + 12) = (184, 197).
            m_vFilterTextPos = LEADERBOARD_FILTER_BUTTON_POS + LEADERBOARD_FILTER_TEXTOFFSET;
            m_vFilterTextPos.X += m_filterButton.Width;
            m_selectionBar = ContextManager.Singleton.LoadContent<Texture2D>(LEADERBOARD_SELECTION_BAR);
            for(int i =0 ; i < LEADERBOARD_ARROWS.Length ; i++)
            {
                m_arrow.Add(ContextManager.Singleton.LoadContent<Texture2D>(LEADERBOARD_ARROWS[i]));
            }

            // StateIdle only reads the mouse while it is visible; Uninit hides it again.
            Renderer.Singleton.IsMouseVisible = true;

            // The states must already be registered by AddStates before this call.
            m_fsm.SetState((byte)States.Init);
        }

        protected override void AddStates()
        {
            base.AddStates();
            // Registered in the same order as the States values Idle, Init and TurnPage, which
            // SetState and ChangeState receive as byte ids.
            m_fsm.AddState(new FSM.State(StateIdle));
            m_fsm.AddState(new FSM.State(StateInit));
            m_fsm.AddState(new FSM.State(StateTurnPage));
        }

        public override void Uninit()
        {
            base.Uninit();
            Renderer.Singleton.IsMouseVisible = false;
        }

        protected override bool Cancel()
        {
            base.Cancel();
            // Leaving this menu always returns to MainMenu through a black transition.
            ContextManager.Singleton.SwitchToContext(typeof(MainMenu).AssemblyQualifiedName, 1, Color.Black);
            return true;
        }

        protected override void PressedLeft()
        {
            base.PressedLeft();
            if (m_bIdle)
            {
                // The enum may step below zero here; UpdateFilter wraps it back into range.
                m_nextLeaderboard--;
                UpdateFilter();               
            }
        }

        protected override void PressedRight()
        {
            base.PressedRight();
            if (m_bIdle)
            {
                m_nextLeaderboard++;
                UpdateFilter();
            }
        }

        /// <summary>
        /// Wraps m_nextLeaderboard around the valid board types: with three types, stepping left
        /// from 0 gives -1 and becomes 2, and stepping right from 2 gives 3 and becomes 0.
        /// TurnPage's constructor then sees a different board and refreshes it.
        /// </summary>
        private void UpdateFilter()
        {
            if (m_nextLeaderboard < 0)
            {
                m_nextLeaderboard = LeaderboardData.LeaderboardType.Count - 1;
            }
            else
            {
                if (m_nextLeaderboard >= LeaderboardData.LeaderboardType.Count)
                {
                    m_nextLeaderboard = 0;
                }
            }
            m_fsm.ChangeState((byte)States.TurnPage);
        }

        protected override void PressedDown()
        {
            base.PressedDown();
            if(m_bIdle)
            {
                MoveDownInRanks();
            }            
        }

        /// <summary>
        /// Moves the selection down within the fetched list and scrolls so it stays among the ten
        /// visible rows: from start 0, going from index 9 to 10 gives 10 - 0 &gt; 9, so start
        /// becomes 1. Past the last fetched entry it asks for the page 50 ranks further on, when
        /// the board reports one.
        /// </summary>
        private void MoveDownInRanks()
        {
            LeaderboardManagerBase manager = LeaderboardManagerBase.Singleton;
            if (m_iSelection + 1 < manager.Leaderboards[(int)m_showingLeaderBoard].HighScores.Count)
            {
                m_iSelection++;
                if (m_iSelection - m_iShowingStart > 9)
                {
                    m_iShowingStart = m_iSelection - 9;
                }
            }
            else
            {
                if (manager.Leaderboards[(int)m_showingLeaderBoard].HasNextPage)
                {
                    m_requestedBaseRank = manager.Leaderboards[(int)m_showingLeaderBoard].FetchedBaseRank + 50;
                    m_fsm.ChangeState((byte)States.TurnPage);
                }
            }
        }

        protected override void PressedUp()
        {
            base.PressedUp();
            if (m_bIdle)
            {
                MoveUpInRanks();
            }
        } 

        /// <summary>
        /// Mirror of MoveDownInRanks: scrolls the window up with the selection, and at index 0 asks
        /// for the page 50 ranks earlier; TurnPage then sees a requested base below FetchedBaseRank
        /// and fetches the previous page.
        /// </summary>
        private void MoveUpInRanks()
        {
            LeaderboardManagerBase manager = LeaderboardManagerBase.Singleton;
            if (m_iSelection - 1 >= 0)
            {
                m_iSelection--;
                if (m_iShowingStart > m_iSelection)
                {
                    m_iShowingStart = m_iSelection;
                }
            }
            else
            {
                if (manager.Leaderboards[(int)m_showingLeaderBoard].HasPreviousPage)
                {
                    m_requestedBaseRank = manager.Leaderboards[(int)m_showingLeaderBoard].FetchedBaseRank - 50;
                    m_fsm.ChangeState((byte)States.TurnPage);
                }
            }
        }

        /// <summary>
        /// The title, column headers and arrows are always drawn; the filter prompt only while
        /// idle, the score rows only while idle and not refreshing, and otherwise a single
        /// localized message in the first row.
        /// </summary>
        public override void Render()
        {
            base.Render();
            Renderer renderer = Renderer.Singleton;
            renderer.DrawTextAligned(0, LEADERBOARD_LEADERBOARD_TITLE, LeaderboardManagerBase.Singleton.Leaderboards[(int)m_showingLeaderBoard].Name, Color.White, Renderer.Alignement.Centered);
            renderer.DrawTextAligned(0, LEADERBOARD_LEADERBOARD_HEADER_RANK_POS, LocManager.Singleton.GetString(925).ToUpper(), LEADERBOARD_HEADER_COLOR, Renderer.Alignement.Centered);
            renderer.DrawText(0, LEADERBOARD_LEADERBOARD_HEADER_GAMERTAG_POS, LocManager.Singleton.GetString(10), LEADERBOARD_HEADER_COLOR);
            renderer.DrawTextAligned(0, LEADERBOARD_LEADERBOARD_HEADER_SCORE_POS, LocManager.Singleton.GetString(11), LEADERBOARD_HEADER_COLOR, Renderer.Alignement.Right);

            for(int i = 0 ; i < m_arrow.Count ; i++)
            {
                renderer.DrawTexture(m_arrow[i], Vector2.Zero, Vector2.Zero, LEADERBOARD_ARROWS_POS[i], Vector2.Zero, Color.White);
            }

            if (m_bIdle)
            {
                LeaderboardManagerBase manager = LeaderboardManagerBase.Singleton;
                renderer.DrawTexture(m_filterButton, Vector2.Zero, Vector2.Zero, LEADERBOARD_FILTER_BUTTON_POS, Vector2.Zero, Color.White);
                renderer.DrawText(0, m_vFilterTextPos, LocManager.Singleton.GetString(9));
                if (!manager.Leaderboards[(int)m_showingLeaderBoard].Refreshing)
                {
                    // The bar moves by the selection's row within the window: selection 12 with
                    // start 3 is row 9, so its Y is 81 + 9 * 9 = 162.
                    renderer.DrawTexture(m_selectionBar, Vector2.Zero, Vector2.Zero, LEADERBOARD_SELECTION_BAR_POS + (LEADERBOARD_HIGHSCORE_OFFSET * (m_iSelection - m_iShowingStart)), Vector2.Zero, Color.White);
                    Vector2 position = LEADERBOARD_HIGHSCORE_START_POS;

                    // Draws at most ten rows, fewer when the fetched list ends sooner.
                    for (int i = m_iShowingStart, max = Math.Min(manager.Leaderboards[(int)m_showingLeaderBoard].HighScores.Count, m_iShowingStart + 10) ; i < max ; i++)
                    {
                        Color color = Color.White;
                        if(i == m_iSelection)
                            color = LEADERBOARD_SELECTED_COLOR;
                        
                        // Entries with a negative rank show their place in the fetched page
                        // instead: FetchedBaseRank 50 and index 0 give 51.
                        if (LeaderboardManagerBase.Singleton.Leaderboards[(int)m_showingLeaderBoard].HighScores[i].m_iRank >= 0)
                            renderer.DrawTextAligned(0, position, LeaderboardManagerBase.Singleton.Leaderboards[(int)m_showingLeaderBoard].HighScores[i].m_iRank.ToString(), color, Renderer.Alignement.Centered);
                        else
                            renderer.DrawTextAligned(0, position, (manager.Leaderboards[(int)m_showingLeaderBoard].FetchedBaseRank + i + 1).ToString(), color, Renderer.Alignement.Centered);
                        
                        renderer.DrawText(0, position + LEADERBOARD_HIGHSCORE_GAMERTAG_OFFSET, LeaderboardManagerBase.Singleton.Leaderboards[(int)m_showingLeaderBoard].HighScores[i].m_sName, color);
                        renderer.DrawTextAligned(0, position + LEADERBOARD_HIGHSCORE_SCORE_OFFSET, LeaderboardManagerBase.Singleton.Leaderboards[(int)m_showingLeaderBoard].HighScores[i].m_value.ToString(), color, Renderer.Alignement.Right);
                        position += LEADERBOARD_HIGHSCORE_OFFSET;
                    }
                }
            }
            else
            {
                renderer.DrawText(LEADERBOARD_HIGHSCORE_START_POS + LEADERBOARD_HIGHSCORE_GAMERTAG_OFFSET, LocManager.Singleton.GetString(12), Color.White);
            }
        }

        /// <summary>
        /// Moves CurrentFilter on by one and keeps the same board; m_bChangedFilter forces TurnPage
        /// to refresh it and reselect the user's row.
        /// </summary>
        private void ChangeFilter()
        {
            m_nextLeaderboard = m_showingLeaderBoard;
            LeaderboardManagerBase manager = LeaderboardManagerBase.Singleton;
            manager.CurrentFilter = (LeaderboardManagerBase.FilterType)((int)manager.CurrentFilter + 1);
            m_bChangedFilter = true;
            m_fsm.ChangeState((byte)States.TurnPage);
        }

        /// <summary>
        /// Only for an Overall fetch, resets to the top and, when the user's position falls inside
        /// the fetched range, selects it with up to five rows above it: base 50, user position 63
        /// and 20 entries give selection 13 and start 8. Other fetch types keep the current
        /// selection.
        /// </summary>
        private void SelectUserSelection()
        {
            LeaderboardManagerBase manager = LeaderboardManagerBase.Singleton;
            LeaderboardBase current = manager.Leaderboards[(int)m_showingLeaderBoard];
            if(current.FetchType == LeaderboardManagerBase.FilterType.Overall)
            {
                m_iSelection = 0;
                m_iShowingStart = 0;
                if (current.UserPosition >= current.FetchedBaseRank && current.UserPosition < current.FetchedBaseRank + current.HighScores.Count)
                {
                    m_iSelection = current.UserPosition - current.FetchedBaseRank;
                    m_iShowingStart = Math.Max(0, m_iSelection - 5);// Show userposition in middle (rather than bottom)
                }
            }
        }

        /// <summary>
        /// Custom equals Count, the first id after the three states used here.
        /// </summary>
        protected enum States
        {
            Idle = 0,
            Init,
            TurnPage,
            Count,
            Custom = Count
        }

        /// <summary>
        /// The constructor starts a refresh and each tick polls it; once it is done the user's row
        /// is selected and the menu goes idle.
        /// </summary>
        public void StateInit(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    LeaderboardManagerBase.Singleton.Refresh((int)m_showingLeaderBoard);
                    break;
                case FSM.StateStep.Tick:
                    if (!LeaderboardManagerBase.Singleton.Leaderboards[(int)m_showingLeaderBoard].Refreshing)
                    {
                        SelectUserSelection();
                        m_fsm.ChangeState((byte)States.Idle);
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// m_bIdle is true only while this state is active, so the input handlers and score
        /// rendering do nothing during Init and TurnPage.
        /// </summary>
        public void StateIdle(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    m_bIdle = true;
                    break;
                case FSM.StateStep.Tick:
                    if (Renderer.Singleton.IsMouseVisible)
                    {
                        Vector2 mousePosition = InputManager.Singleton.GetMousePosition();
                        float mouseSpeed = 0;
                        if (m_controller != null)
                            InputManager.Singleton.GetMouseDeltaPosition().Length();
                        // On a left-button release each arrow's rectangle, built from its position
                        // and texture size, is tested; the first hit acts and the loop stops.
                        if (InputManager.Singleton.IsMouseLeftJustReleased())
                        {
                            for (int i = 0 ; i < (int)LeaderboardMenu.ArrowType.Count ; i++)
                            {
                                Rectangle mouseOnHighScore = new Rectangle((int)LEADERBOARD_ARROWS_POS[i].X, (int)LEADERBOARD_ARROWS_POS[i].Y,
                                                                            m_arrow[i].Width, m_arrow[i].Height);

                                if (mouseOnHighScore.Contains((int)mousePosition.X, (int)mousePosition.Y))
                                {
                                    switch((LeaderboardMenu.ArrowType)i)
                                    {                                  
                                        case LeaderboardMenu.ArrowType.LeftFilter:
                                            m_nextLeaderboard--;
                                            UpdateFilter();
                                            break;
                                        case LeaderboardMenu.ArrowType.RightFilter:
                                            m_nextLeaderboard++;
                                            UpdateFilter();
                                            break;
                                        case LeaderboardMenu.ArrowType.UpRanks:
                                            MoveUpInRanks();
                                            break;
                                        case LeaderboardMenu.ArrowType.DownRanks:
                                            MoveDownInRanks();
                                            break;
                                    }
                                    break;
                                }
                            }
                        }
                        else if (mouseSpeed > 1)
                        {
                            if (LEADERBOARD_SCORE_ZONE.Contains((int)mousePosition.X, (int)mousePosition.Y))
                            {
                                // Converts mouse Y into a row of 90 / 10 = 9 pixels: Y 107 gives
                                // (107 - 80) / 9 = 3, so with start 5 the selection becomes 8.
                                m_iSelection = m_iShowingStart +
                                                (int)((mousePosition.Y - LEADERBOARD_SCORE_ZONE.Y) /
                                                        (LEADERBOARD_SCORE_ZONE.Height / 10));
                                // Clamps to the last fetched entry, or to 0 when the list is
                                // empty.
                                if (m_iSelection >= LeaderboardManagerBase.Singleton.Leaderboards[(int)m_showingLeaderBoard].HighScores.Count)
                                    m_iSelection = Math.Max(0, LeaderboardManagerBase.Singleton.Leaderboards[(int)m_showingLeaderBoard].HighScores.Count - 1);
                            }
                        }
                    }
                    // The filter input is read on every idle tick, whether or not the mouse is
                    // visible.
                    if(m_controller.PressedFilter())
                    {
                        ChangeFilter();
                    }
                    break;
                case FSM.StateStep.Destructor:
                    m_bIdle = false;
                    break;
            }
        }

        public void StateTurnPage(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                // A new board or filter means a full refresh of m_nextLeaderboard; otherwise this
                // is a page move, and the requested base rank picks its direction.
                case FSM.StateStep.Constructor:
                    m_bMovedUp = false;
                    if (m_bChangedFilter || m_showingLeaderBoard != m_nextLeaderboard)
                    {
                        LeaderboardManagerBase.Singleton.Refresh((int)m_nextLeaderboard);
                    }
                    else
                    {
                        if (m_requestedBaseRank < LeaderboardManagerBase.Singleton.Leaderboards[(int)m_nextLeaderboard].FetchedBaseRank)
                        {
                            m_bMovedUp = true;
                            // Page moves up only happen from index 0, so this records the rank of
                            // the top fetched entry.
                            m_iPreviousRankSelection = LeaderboardManagerBase.Singleton.Leaderboards[(int)m_nextLeaderboard].HighScores[m_iSelection].m_iRank;
                            LeaderboardManagerBase.Singleton.Leaderboards[(int)m_nextLeaderboard].GetPreviousPage();
                        }
                        else
                            LeaderboardManagerBase.Singleton.Leaderboards[(int)m_nextLeaderboard].GetNextPage();
                    }
                    // The selection resets before the new data arrives; the destructor and
                    // SelectUserSelection place it afterwards.
                    m_iSelection = 0;
                    m_iShowingStart = 0;
                    break;
                case FSM.StateStep.Tick:
                    // Waits for the board being loaded, which may differ from the one still being
                    // shown.
                    if (!LeaderboardManagerBase.Singleton.Leaderboards[(int)m_nextLeaderboard].Refreshing)
                        m_fsm.ChangeState((byte)States.Idle);
                        
                    break;
                case FSM.StateStep.Destructor:
                    // After paging back, selects from the end the last entry whose rank is not
                    // above the remembered one: ranks 1 to 50 with a remembered rank of 51 give
                    // index 49, and the window then starts at 40.
                    if (m_bMovedUp)
                    {
                        if (m_iPreviousRankSelection >= 0)
                        {
                            m_iSelection = LeaderboardManagerBase.Singleton.Leaderboards[(int)m_nextLeaderboard].HighScores.Count - 1;
                            while (m_iSelection >= 0 && LeaderboardManagerBase.Singleton.Leaderboards[(int)m_nextLeaderboard].HighScores[m_iSelection].m_iRank > m_iPreviousRankSelection)
                            {
                                m_iSelection--;
                            }
                        }
                        else
                            m_iSelection = LeaderboardManagerBase.Singleton.Leaderboards[(int)m_nextLeaderboard].HighScores.Count - 1;
                        m_iShowingStart = Math.Max(0,m_iSelection - 9);
                        m_bMovedUp = false;
                    }

                    // Only here does the shown board change, after its data has finished loading,
                    // and the user's row is then selected on it.
                    if (m_bChangedFilter || m_showingLeaderBoard != m_nextLeaderboard)
                    {
                        m_showingLeaderBoard = m_nextLeaderboard;
                        SelectUserSelection();
                        m_bChangedFilter = false;
                    }
                    break;
            }
        }



    }
}
