/*
 * Runs a fixed bomb dropper as a loop of states: Idle, Open, Drop, Close and back to Idle. Each
 * step waits for its animation to finish. Idle first counts down m_fLocalTimer, and only then
 * checks for a target in its view zone, which is set up in the constructor and applied in Init.
 * Close's destructor arms that timer, which spaces out the drops. Movement is turned off on Reset,
 * and FallOnDeath returns false.
 */
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Scene;
using Paris.Game.Data;
using Paris.System.FSM;

using AnimList = Paris.AnimationData.BombdispenserAnimList;

namespace Paris.Game.Actor
{
    /// <summary>
    /// Fixed enemy that watches the space below it. When a player is there it opens its hatch,
    /// drops a bomb, closes, and waits before it can drop again.
    /// </summary>
    public class BombDispenser : Enemy
    {
        /// <summary>
        /// Numbering starts at EnemyStates.Custom so these ids follow the base enemy states.
        /// </summary>
        protected enum BombDispenserStates
        {
            Open = (byte)EnemyStates.Custom,
            Drop,
            Close,
            Count,
            Custom = Count
        }

        /// <summary>
        /// Seconds between closing and the next possible opening.
        /// </summary>
        private const float DROP_DELAY = 2.0f;
        /// <summary>
        /// The bomb appears 8 below the dispenser's position; positive Y is down.
        /// </summary>
        private static readonly Vector3 BOMB_OFFSET = new Vector3(0f, 8f, 0f);

        public BombDispenser()
            : base()
        {
            // A zone 160 wide reaching 16 tiles down under the dispenser.
            m_viewDistance.Width = 10 * 16;
            m_viewDistance.Height = 16 * 16;
            // An X of -80 centres the 160-wide zone on the dispenser, and a Y of 0 starts the zone
            // at its own height.
            m_viewDistance.X = -80;
            m_viewDistance.Y = 0;
        }

        protected override bool FallOnDeath
        {
            get { return false; }
        }

        public override void Init()
        {
            base.Init();
            // Applies the zone set in the constructor once the base Init has run.
            UpdateViewZone(ViewDistance);
            // Two pooled bombs are enough for one drop every couple of seconds.
            GameObjectPoolManager.Singleton.AddPool(BulletData.BOMB_BULLET_PROJECT, 2);
        }

        protected override void AddStates()
        {
            base.AddStates();
            m_fsm.AddState(new FSM.State(StateOpen));
            m_fsm.AddState(new FSM.State(StateDrop));
            m_fsm.AddState(new FSM.State(StateClose));
        }

        public override void Reset()
        {
            base.Reset();

            // Fixed in place.
            BodyComponent.Displacement.Speed = Vector3.Zero;
            BodyComponent.Displacement.Enabled = false;

            // A zero timer lets it drop as soon as a player comes into view after a reset.
            m_fLocalTimer = 0f;
            m_fsm.SetState((byte)States.Idle);
        }

        public override void StateIdle(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            base.StateIdle(i_stateStep, i_fDeltaTime);
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)AnimList.Idle;
                    break;
                case FSM.StateStep.Tick:
                    // The target is only looked for once the delay has run out, and UpdateTarget
                    // must succeed before the zone test runs.
                    if (m_fLocalTimer > 0f)
                        m_fLocalTimer -= i_fDeltaTime;
                    else if (UpdateTarget(true) && IsTargetInViewZone())
                        m_fsm.ChangeState((byte)BombDispenserStates.Open);
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public void StateOpen(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)AnimList.Open;
                    break;
                case FSM.StateStep.Tick:
                    if (Animator.Finished)
                        m_fsm.ChangeState((byte)BombDispenserStates.Drop);
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public void StateDrop(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    // Entering Drop fires exactly one bomb, on the first tick of the animation.
                    Animator.CurrentAnimation = (int)AnimList.Drop;
                    // The bomb is let go with no speed of its own and falls out of the hatch.
                    Shoot(BOMB_OFFSET, Vector3.Zero, ProjectileSettingType.BombDispenser);
                    break;
                case FSM.StateStep.Tick:
                    if (Animator.Finished)
                        m_fsm.ChangeState((byte)BombDispenserStates.Close);
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public void StateClose(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)AnimList.Close;
                    break;
                case FSM.StateStep.Tick:
                    if (Animator.Finished)
                        m_fsm.ChangeState((byte)States.Idle);
                    break;
                case FSM.StateStep.Destructor:
                    // Idle waits this long before it can open again.
                    m_fLocalTimer = DROP_DELAY;
                    break;
            }
        }

        public override void StateDead(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            // The base death runs first, then the die animation is set.
            base.StateDead(i_stateStep, i_fDeltaTime);
            if (i_stateStep == FSM.StateStep.Constructor)
                Animator.CurrentAnimation = (int)AnimList.Die;
        }
    }
}
