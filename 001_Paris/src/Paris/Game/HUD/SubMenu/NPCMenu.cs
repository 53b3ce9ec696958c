/*
 * Runs the HUD submenu for talking to an NPC. Init looks up the talk window controls by name, and
 * a two-state machine (Idle, Main) decides what is shown. Show resets the selection and enters
 * Main, which hides every menu object, then reveals only the talk window, enables Confirm and
 * Cancel, and focuses the selection list. Each tick, a changed selection replays the description
 * text for the selected item. Talk steps through the player's rank-specific lines, records each as
 * seen and refreshes the talk entry's lock marker, while entering Idle sends Quit to the linked
 * NPC and unlinks it.
 */
using System.Text;

using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Menu.Control;
using Microsoft.Xna.Framework;

using Paris.Engine.System.Localisation;

using Paris.Game.Data;
using Paris.Game.Actor;
using Paris.Game.Menu.Control;

namespace Paris.Game.HUD.SubMenu
{
  public class NPCMenu : HUDSubMenu
  {
    protected const string TALK_WINDOWGROUP_NAME = "TalkWindow";
    protected const string TALK_WINDOW_NAME = "TalkWindowDlg";
    protected const string TALK_WINDOW_MAIN_SELECTION = "MainSelection";
    protected const string TALK_WINDOW_MAIN_WINDOW = "MainWindow";

    protected SelectionMenuControl m_mainSelection = null;
    protected DialogControl m_descriptionDlg = null;

    protected Paris.Engine.Menu.Control.GroupControl m_talkWnd = null;
    protected Paris.Engine.Menu.Control.MenuTextureControl m_talkMainWnd = null;

    /// <summary>
    /// Returns null here, so Talk does nothing unless a subclass overrides it. The outer array is
    /// indexed by the player's rank cast to int, and each inner array lists that rank's lines in
    /// play order.
    /// </summary>
    protected virtual LocID[][] TalkList { get { return null; } }
    public ITalkableCharacter LinkedNPC { get; set; }
    /// <summary>
    /// Only Talk changes this index, so it carries over between Show and Close.
    /// </summary>
    private int m_iCurrentTalkLine = 0;

    protected enum States
    {
      Idle,
      Main,

      Count,
      /// <summary>
      /// Custom equals Count, the first value after Idle and Main.
      /// </summary>
      Custom = Count,
    }

    public enum Event
    {
      Enter,
      Talk,
      Quit,
    }

    public override void Init()
    {
      base.Init();

      ContextManager l_contextManager = ContextManager.Singleton;

      if (m_menu != null)
      {

        // A null lookup casts to null, but a named object of another type makes the cast throw.
        m_talkWnd = (Paris.Engine.Menu.Control.GroupControl)m_menu.GetGameObjectByName(TALK_WINDOWGROUP_NAME);
        m_talkMainWnd = (Paris.Engine.Menu.Control.MenuTextureControl)m_menu.GetGameObjectByName(TALK_WINDOW_MAIN_WINDOW);
        m_descriptionDlg = (DialogControl)m_menu.GetGameObjectByName(TALK_WINDOW_NAME);
        m_mainSelection = (SelectionMenuControl)m_menu.GetGameObjectByName(TALK_WINDOW_MAIN_SELECTION);

      }
    }
    #region MANAGE_STATES
    public override void Reset()
    {
      base.Reset();
      // Entering Idle runs its constructor step, which sends Quit to any linked NPC and clears the
      // link.
      m_fsm.ChangeState((byte)States.Idle);
    }
    protected override void AddStates()
    {
      base.AddStates();

      m_fsm.AddState(new Paris.System.FSM.FSM.State(StateIdle));
      m_fsm.AddState(new Paris.System.FSM.FSM.State(StateMain));
    }

    #endregion

    public override void Tick(Player i_owner, float i_fDeltaTime)
    {
      base.Tick(i_owner, i_fDeltaTime);

      if ((m_mainSelection != null) && (m_mainSelection.Changed == true))
        UpdateMainDescription();
    }

    private void UpdateMainDescription()
    {
      if ((m_mainSelection != null) && (m_mainSelection.Items.Count > 0))
      {
        // The selected item's Tag is read as an integer localisation id.
        this.m_descriptionDlg.Dlg.Play(LocManager.Singleton.GetString((int)m_mainSelection.SelectedItem.Tag), null);
      }
    }

    protected void Talk()
    {
      if (TalkList != null)
      {
        if (LinkedNPC != null)
          LinkedNPC.MenuEvent(Event.Talk);

        // Wraps before reading as well, in case the rank's list is shorter than the stored index:
        // index 3 against a 2-line list restarts at 0.
        if (m_iCurrentTalkLine >= TalkList[(int)m_player.Rank].Length)
          m_iCurrentTalkLine = 0;

        LocID l_text = TalkList[(int)m_player.Rank][m_iCurrentTalkLine];

        // Marked seen before the NPC and the talk item are refreshed below, so both see the
        // updated save.
        m_player.CurrentSave.SetNPCDialogSeen( l_text);

        this.m_descriptionDlg.Dlg.Play(LocManager.Singleton.GetString((int)l_text), null);

        m_iCurrentTalkLine++;

        // With 3 lines, playing index 2 moves it to 3, which wraps to 0 for the next Talk.
        if (m_iCurrentTalkLine >= TalkList[(int)m_player.Rank].Length)
          m_iCurrentTalkLine = 0;

        NPC l_npc = LinkedNPC as NPC;

        if (l_npc != null)
        {
          l_npc.RefreshNPCDialogLeft();
        }

        RefreshTalkState();
      }
    }

    public override void Show(Actor.Player i_player)
    {
      base.Show(i_player);

      if (m_mainSelection != null)
        m_mainSelection.ResetSelection();

      // The selection is reset first so the description shown on entering Main matches the reset
      // item.
      m_fsm.ChangeState((byte)States.Main);
    }

    public override void Close()
    {
      base.Close();

      m_fsm.ChangeState((byte)States.Idle);
    }

    protected override bool Cancel()
    {
      bool l_bValid = base.Cancel();

      States l_eState = (States)m_fsm.CurrentState;

      // Only Main is handled: it closes the menu and reports true, and other states return the
      // base result.
      switch (l_eState)
      {
        case States.Main:
          Close();
          return true;
      }

      return l_bValid;
    }
    public override bool GoBack()
    {
      // Idle reports true without consulting the base class.
      if (m_fsm.IsInState((byte)States.Idle))
        return true;

      return base.GoBack();
    }

    private void RefreshTalkState()
    {
      if (m_mainSelection != null)
        for (int l_i = 0; l_i < m_mainSelection.Items.Count; ++l_i)
        {
          if (m_mainSelection.Items[l_i] is LockStateSelectionItem)
          {
            LockStateSelectionItem m_lockItem = (LockStateSelectionItem)m_mainSelection.Items[l_i];

            if (m_lockItem.Name == LocID.mnuTalk)
            {
              // The talk entry defaults to Unlocked. It becomes JustUnlocked with an exclamation
              // mark only when the NPC has unseen dialog for this player, and turning off
              // AutoResetState keeps that mark.
              m_lockItem.State =  Engine.LockState.Unlocked;
              if ( (LinkedNPC != null) && (m_player != null) && LinkedNPC is NPC)
              {
                if (((NPC)LinkedNPC).HasDialogToView(m_player.PlayerInfo.PlayerID))
                {
                  m_lockItem.AutoResetState = false;

                  m_lockItem.ShowExclaimOnUnlock = true;
                  m_lockItem.State = Engine.LockState.JustUnlocked;
                }
              }
            }
          }
        }
    }

    #region STATES

    public virtual void StateIdle(Paris.System.FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
    {
      switch (i_stateStep)
      {
        case Paris.System.FSM.FSM.StateStep.Constructor:
          ActiveButtons = 0;
          if (LinkedNPC != null)
          {
            // Quit is sent before the link is cleared. The Destructor step sends Enter when
            // leaving Idle, if an NPC was linked beforehand.
            LinkedNPC.MenuEvent(Event.Quit);
            LinkedNPC = null;
          }
          break;
        case Paris.System.FSM.FSM.StateStep.Tick:
          break;
        case Paris.System.FSM.FSM.StateStep.Destructor:
          if (LinkedNPC != null)
          {
            LinkedNPC.MenuEvent(Event.Enter);
          }
          break;
      }
    }
    public virtual void StateMain(Paris.System.FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
    {
      switch (i_stateStep)
      {
        case Paris.System.FSM.FSM.StateStep.Constructor:

          RefreshTalkState();

          // Everything is hidden first, so only the talk group and main window are visible
          // afterwards.
          if (this.m_menu != null)
            foreach (MenuObject l_object in m_menu.ObjectList)
              l_object.Visible = false;


          //enable buttons
          ActiveButtons = MenuButtons.Confirm | MenuButtons.Cancel;

          UpdateMainDescription();

          //refresh visibility and interaction
          if (m_talkWnd != null)
            m_talkWnd.Visible = true;

          if (m_talkMainWnd != null)
            m_talkMainWnd.Visible = true;

          m_menu.Focus = (MenuObject)m_mainSelection;

          break;
        case Paris.System.FSM.FSM.StateStep.Destructor:
          break;
        case Paris.System.FSM.FSM.StateStep.Tick:
          break;
      }
    }
    #endregion
  }


}
