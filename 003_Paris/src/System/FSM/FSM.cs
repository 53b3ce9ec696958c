/*
 * Runs a finite state machine whose states are delegates, numbered by the order in which they are
 * added. Tick and Render forward to the current delegate with the matching StateStep. ChangeState
 * calls Destructor on the old state and Constructor on the new one, then records the previous
 * state. HasChanged reports whether a switch happened since the last Tick. The value 255 means no
 * state is active.
 */
using System;
using System.Collections.Generic;

namespace Paris.System.FSM
{
    public class FSM
    {
        public enum StateStep : int
        {
            Constructor = 0,
            Tick,
            Render,
            Destructor
        }

        private bool m_bHasChanged;
        public bool HasChanged
        {
            get
            {
                return m_bHasChanged;
            }
        }

        public delegate void State(StateStep i_stateStep, float i_fDeltaTime);

        /// <summary>
        /// 255 is the "no state" marker, so only indices 0 to 254 can name a real state.
        /// </summary>
        byte m_iCurrentState = 255;
        byte m_iNextState = 255;
        byte m_iPreviousState = 255;

        /// <summary>
        /// States are addressed by their position in this list, so the order of AddState calls
        /// fixes each state's number.
        /// </summary>
        List<State> m_states = new List<State>();

        public byte CurrentState { get { return m_iCurrentState; } }
        public byte NextState { get { return m_iNextState; } }
        public string CurrentStateName
        {
            get
            {
                if (CurrentState == 255)
                    return "None";
                if (CurrentState >= m_states.Count)
                    return "Invalid";

                // The display name is the name of the method that was registered as the delegate.
                return m_states[CurrentState].Method.Name;
            }
        }
        public byte PreviousState { get { return m_iPreviousState;} }

        public void Init()
        {
            m_iCurrentState = 255;
            m_bHasChanged = false;
        }

        public void Tick(float i_fDeltaTime)
        {
            // HasChanged stays true only from a SetState or ChangeState until the next Tick.
            m_bHasChanged = false;

            if (m_iCurrentState != 255 && m_iCurrentState < m_states.Count)
            {
                m_states[m_iCurrentState](StateStep.Tick, i_fDeltaTime);
            }
        }

        public void Render()
        {
            if (m_iCurrentState != 255 && m_iCurrentState < m_states.Count)
            {
                m_states[m_iCurrentState](StateStep.Render, 0);
            }
        }

        public void AddState(State i_state)
        {
            m_states.Add(i_state);
        }

        public bool IsInState(byte i_state)
        {
            return m_iCurrentState == i_state;
        }

        public void Uninit()
        {
            m_iCurrentState = 255;

            m_states.Clear();
        }

        public void SetState(byte i_newState)
        {
            // Unlike ChangeState, this neither runs the old state's Destructor step nor records
            // the old state as previous.
            m_iPreviousState = 255;
            m_iCurrentState = i_newState;
            // An out-of-range index is still stored as current, but no delegate runs, and Tick and
            // Render then do nothing.
            if (i_newState < m_states.Count)
            {
                m_states[m_iCurrentState](StateStep.Constructor, 0);
            }

            m_bHasChanged = true;
        }

        public void ChangeState(byte i_newState)
        {
            // Indices outside the list are ignored entirely: the state does not change and
            // HasChanged keeps its value.
            if (i_newState >= 0 &&
                i_newState < m_states.Count
                )
            {
                m_iNextState = i_newState;

                // With no current state (255), this test fails while the list holds fewer than 256
                // states, so no Destructor is called.
                if (m_iCurrentState >= 0 && m_iCurrentState < m_states.Count)
                {
                    m_states[m_iCurrentState](StateStep.Destructor, 0);
                }

                m_iPreviousState = m_iCurrentState;
                m_iCurrentState = i_newState;

                // The old state tears down before the new one constructs, and CurrentState already
                // points at the new state during its Constructor step.
                m_states[m_iCurrentState](StateStep.Constructor, 0);

                m_bHasChanged = true;
            }
        }
    }
}
