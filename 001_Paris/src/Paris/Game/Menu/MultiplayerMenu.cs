/*
 * Network menu with two screens: a main list with Create Game and Join Game, and a list of found
 * sessions. The FSM moves between MainMenu, FindingGames and ChoseLobby. Join Game enters
 * FindingGames, which clears the list and starts a search. That state polls until the lobby list
 * is ready, fills the list, and moves to ChoseLobby. There, picking a session joins it, and once
 * the join is ready the context switches to the lobby level. Create Game hosts a public game, and
 * Tick switches to the same level whenever hosting reports ready, whatever the current state.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

using Paris.Game.Controller;

using Paris.Engine.Types;
using Paris.Engine.Audio;
using Paris.Engine.Context;
using Paris.Engine.System.Achievements;
using Paris.Engine.System.Localisation;
using Paris.Engine.Graphics;
using Paris.Game.Menu.Control;
using Paris.Game.Actor;
using Paris.Engine.System.Networking;
using Paris.Game.Data;
using Paris.Engine;
using Paris.System.FSM;

namespace Paris.Game.Menu
{
    public class MultiplayerMenu : MenuBase
    {
        /// <summary>
        /// The level opened after a successful host or join.
        /// </summary>
        private const string LOBBY_CONTEXT = "2d\\Level\\Scene2d\\Gym\\JF\\GYM001";
        private static readonly Vector2 MULTIMENU_ITEM_OFFSET           = new Vector2(0, 16);
        private static readonly Vector2 MULTIMENU_POS                   = new Vector2(240, 120);

        private SelectionMenuControl m_menuControl          = new SelectionMenuControl();
        private SelectionMenuControl m_lobbyListControl     = new SelectionMenuControl();


        /// <summary>
        /// Localisation ids for the main-list entries, indexed by NetworkMenuItems; it needs at
        /// least NetworkMenuItems.Count entries.
        /// </summary>
        private static readonly int [] MULTIMENU_ITEMS_LOC = 
        {
            14,
            15,
        };

        private enum NetworkMenuItems
        {
            CreateGame,
            JoinGame,
            Count,
        }

        public MultiplayerMenu()
            : base(MenuButtons.Confirm | MenuButtons.Cancel, "")
        {}

        protected override void AddStates()
        {
            base.AddStates();
            // Handlers are registered in the same order as the States values that SetState and
            // ChangeState receive as byte ids.
            m_fsm.AddState(new FSM.State(StateMainMenu));
            m_fsm.AddState(new FSM.State(StateChoseLobby));
            m_fsm.AddState(new FSM.State(StateFindingGames));
        }

        public override void Init()
        {
            base.Init();

            m_menuControl.Offset = MULTIMENU_ITEM_OFFSET;
            m_menuControl.Position2D = MULTIMENU_POS;

            // Items are added in enum order, so Items[0] is Create Game and Items[1] is Join Game;
            // the callbacks below depend on that order.
            for (int i = 0; i < (int)NetworkMenuItems.Count; i++)
            {
                m_menuControl.Add(new TextSelectionItem(LocManager.Singleton.GetString(MULTIMENU_ITEMS_LOC[i]),
                    0,
                    Color.Red,
                    Color.White,
                    Color.Gray));
            }
            
            m_menuControl.Items[0].SelectCallback = CreateGame;
            m_menuControl.Items[1].SelectCallback = GoToFindGame;

            m_lobbyListControl.Offset = MULTIMENU_ITEM_OFFSET;
            m_lobbyListControl.Position2D = MULTIMENU_POS;

            // The starting state is set here because AddStates has already run inside base.Init.
            m_fsm.SetState((byte)States.MainMenu);
        }

        public override void Tick( float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);

            //Temp create game exit!
            if (NetworkManagerBase.Singleton.IsCreateGameReady())
            {
                ContextManager.Singleton.SwitchToContext(LOBBY_CONTEXT, 1.0f, Color.Black);
            }
        }

        public override void Render()
        {
            base.Render();
            
            if (m_fsm.IsInState((byte)States.MainMenu))
                m_menuControl.Render();
            else if (m_fsm.IsInState((byte)States.ChoseLobby))
            {
                // During FindingGames neither branch matches, so only the base drawing appears
                // while the search runs.
                if(m_lobbyListControl.Items.Count > 0)
                    m_lobbyListControl.Render();
                else
                    Renderer.Singleton.DrawTextAligned(0, MULTIMENU_POS, "No Games Available", Color.Red, Renderer.Alignement.Centered);
            }
        }

        /// <summary>
        /// Only vertical movement is handled; left and right do nothing on this menu.
        /// </summary>
        protected override void PressedDown()
        {
            base.PressedDown();

            if (m_fsm.IsInState((byte)States.MainMenu))
                m_menuControl.MoveDown();
            else if (m_fsm.IsInState((byte)States.ChoseLobby))
                m_lobbyListControl.MoveDown();
        }

        protected override void PressedUp()
        {
            base.PressedUp();

            if (m_fsm.IsInState((byte)States.MainMenu))
                m_menuControl.MoveUp();
            else if (m_fsm.IsInState((byte)States.ChoseLobby))
                m_lobbyListControl.MoveUp();
        }

        protected override bool Accept(bool i_bMouseClick)
        {
            bool bReturn = base.Accept(i_bMouseClick);
            // In both list states Accept reports true, so MenuBase plays the confirm sound. During
            // FindingGames it falls back to the base result of false.
            if (m_fsm.IsInState((byte)States.MainMenu))
            {
                m_menuControl.Select();
                return true;
            }
            else if (m_fsm.IsInState((byte)States.ChoseLobby))
            {
                m_lobbyListControl.Select();
                return true;
            }
            return bReturn;
        }

        protected override bool Cancel()
        {
            bool bReturn = base.Cancel();
            // Cancel only steps back from the session list to the main list. From the main list it
            // returns the base false, so nothing happens and no sound plays.
            if (m_fsm.IsInState((byte)States.ChoseLobby))
            {
                m_fsm.ChangeState((byte)States.MainMenu);
                return true;
            }
            return bReturn;
        }

        private void CreateGame(SelectionItem i_selection)
        {
            // This only starts hosting; the context switch happens later in Tick, once
            // IsCreateGameReady returns true.
            NetworkManagerBase.Singleton.HostGame(NetworkGameType.Public, 4);
        }

        private void GoToFindGame(SelectionItem i_selection)
        {
            m_fsm.ChangeState((byte)States.FindingGames);
        }

        private void FillLobbyList()
        {
            // The list is cleared before a new search so sessions from an earlier search do not
            // remain.
            m_lobbyListControl.Clear();

            //Start to do the find game
            NetworkManagerBase.Singleton.FindGames();
        }

        private void AddItemsToLobbyList()
        {
            Dictionary<string, object> lobbyList = NetworkManagerBase.Singleton.LobbyList;

            foreach (var lobbySession in lobbyList)
            {
                // The label uses the dictionary key. The value is kept in Tag and handed to
                // JoinGame when the item is selected.
                string sessionContent = "Available session from " + lobbySession.Key;
                TextSelectionItem item = new TextSelectionItem(sessionContent,
                    0,
                    Color.Red,
                    Color.White,
                    Color.Gray);

                item.Tag = lobbySession.Value;
                item.SelectCallback = JoinSelectedGame;
                m_lobbyListControl.Add(item);
            }
        }

        private void JoinSelectedGame(SelectionItem i_item)
        {
            NetworkManagerBase.Singleton.JoinGame(i_item.Tag);
        }


        /// <summary>
        /// Custom shares its value with Count, the first id after the built-in states.
        /// </summary>
        protected enum States
        {
            MainMenu,
            ChoseLobby,
            FindingGames,

            Count,
            Custom = Count
        }

        //=================
        // FSM methodes
        //================= 
        public void StateMainMenu(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor: break;
                case FSM.StateStep.Tick:
                    {
                        //Local player have the control
                        m_menuControl.Tick(i_fDeltaTime);
                    }
                    break;
                case FSM.StateStep.Destructor: break;
            }
        }

        public void StateFindingGames(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    FillLobbyList();
                    break;
                case FSM.StateStep.Tick:
                    {
                        // Polled every tick with no timeout; the FSM stays here until the network
                        // manager reports the list ready.
                        if (NetworkManagerBase.Singleton.IsLobbyListReady())
                        {
                            AddItemsToLobbyList();
                            m_fsm.ChangeState((byte)States.ChoseLobby);
                        }
                    }
                    break;
                case FSM.StateStep.Destructor: break;
            }
        }

        public void StateChoseLobby(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor: break;
                case FSM.StateStep.Tick:
                    {
                        //Local player have join a server, switch context to next level.
                        m_lobbyListControl.Tick(i_fDeltaTime);

                        // Joining is checked every tick while in this state, and the context
                        // switches once the join completes.
                        if (NetworkManagerBase.Singleton.IsJoinGameReady())
                        {
                            ContextManager.Singleton.SwitchToContext(LOBBY_CONTEXT, 1.0f, Color.Black);
                        }
                    }
                    break;
                case FSM.StateStep.Destructor: break;
            }
        }
    }
}
