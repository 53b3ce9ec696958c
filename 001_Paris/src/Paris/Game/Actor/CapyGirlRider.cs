/*
 * Drives a patrolling enemy through a small state machine. Idle chooses on each entry between Run,
 * when UpdateTarget finds a target, and Walk otherwise. Walk and Run both end in Turn when the
 * rider hits a playfield wall or leaves the patrol zone, and Turn flips the sprite and goes back
 * to Idle. Walk hands off to Run or WaitAndTurn depending on whether the facing side and the
 * target's side differ. PatrolZone is stored relative to the spawn point and becomes a world
 * rectangle only outside editor mode. While running, the rider bounces deflectable projectiles
 * instead of taking their damage, and on death it releases a capybara from a pool created in Init.
 */
using System;
using Microsoft.Xna.Framework;
using Paris.AnimationData;
using Paris.Damage;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.Scene;
using Paris.System.FSM;

namespace Paris.Game.Actor
{
    class CapyGirlRider : Enemy
    {
        /// <summary>
        /// Values continue from EnemyStates.Custom so they never collide with the base enemy states;
        /// Custom lets subclasses append further states.
        /// </summary>
        protected enum CapyGirlRiderStates
        {
            Run = (byte)EnemyStates.Custom,
            Walk,
            Turn,
            WaitAndTurn,

            Count,
            Custom = Count
        }
        /// <summary>
        /// Seconds spent in WaitAndTurn; cleared on entering that state and in Reset.
        /// </summary>
        protected float mTimer;
        /// <summary>
        /// Relative to InitialPosition. A Width of 0 turns off the patrol limits, as
        /// IsOutsideBoundaries and both render methods check.
        /// </summary>
        private Rectangle mPatrolZone;
        protected bool mHasWalkIntoWall;
        /// <summary>
        /// Seconds after which WaitAndTurn returns to Walk even if the target condition never
        /// holds.
        /// </summary>
        static readonly float WALK_DELAY = 1.5f;
        /// <summary>
        /// Top horizontal speeds handed to SetWalkSpeed by Walk and Run; both of Run's ramp
        /// formulas are built from RUN_SPEED.
        /// </summary>
        static readonly float WALK_SPEED = 80f;
        static readonly float RUN_SPEED = 180f;
        /// <summary>
        /// Pool key for the capybara released in StateDead; Init registers the pool with room for
        /// one object.
        /// </summary>
        static readonly string CAPY_PROJECT = @"Animals\Capybara";        

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [global::System.ComponentModel.Category("Instance")]
        [global::System.ComponentModel.Description("Distance which the Capy Girl walk around.")]
        public Rectangle PatrolZone
        {
            set { mPatrolZone = value; }
            // The editor edits the relative rectangle, so it is returned as stored there. In play
            // it is shifted by InitialPosition, not by the current Position, so the zone stays
            // fixed while the rider moves.
            get { return ContextManager.Singleton.EditorMode ? mPatrolZone : mPatrolZone.OffsetExt(InitialPosition); }
        }

        public override bool FlashOnDeath
        {
            get { return true; }
        }


        public override bool HasDynamicBoxes
        {
            get { return true; }
        }

        private bool IsOutsideBoundaries
        {
            // Only the X axis counts, and Position.X is truncated to int. Example: zone (-100,
            // -48, 200, 48) with InitialPosition.X 500 becomes Left 400, Right 600, so X 600.9
            // truncates to 600 and is inside, while 601 is outside. A zero width, the constructor
            // default, keeps this false, so only walls cause a turn.
            get { return PatrolZone.Width != 0 && ((int)Position.X < PatrolZone.Left || (int)Position.X > PatrolZone.Right); }
        }

        public CapyGirlRider()
        {
            // The view rectangle spans X from -120 to +240 and Y from -48 to 0.
            m_viewDistance.Width = 360;
            m_viewDistance.Height = 48;
            m_viewDistance.X = -120;
            m_viewDistance.Y = -48;

            // Zero width leaves patrolling unbounded until an instance value is set.
            PatrolZone = new Rectangle(0, -48, 0, 48);
        }

        public override void Init()
        {
            base.Init();

            // StateDead spawns from this pool, so the pool has to exist before the rider can die.
            GameObjectPoolManager.Singleton.AddPool(CAPY_PROJECT, 1);

            UpdateViewZone(ViewDistance);
        }


        protected override void AddStates()
        {
            base.AddStates();

            m_fsm.AddState(new FSM.State(StateRun));
            m_fsm.AddState(new FSM.State(StateWalk));
            m_fsm.AddState(new FSM.State(StateTurn));
            m_fsm.AddState(new FSM.State(StateWaitAndTurn));
        }

        public override void Reset()
        {
            base.Reset();

            m_attackBoxDmgInfo = new MKDamageInfo(this, RawDamage, ElementalDamage, ElementalDamageType, DamageType.Normal) { DamageID = int.MinValue };

            mHasWalkIntoWall = false;
            mTimer = 0f;

            // Idle lasts a single tick, because its Tick moves on to Run or Walk at once.
            m_fsm.SetState((byte)States.Idle);
        }

        public override bool DoDamage(GameObject2d hurtFrom, DamageInfo i_dmg)
        {
            // Hits that are already recorded, and any hit while dying, are ignored and report no
            // damage.
            if (HitAlreadyProcessed(i_dmg.DamageID) || IsDying)
                return false;

            // Deflection is possible only mid-run; in every other state, hits go straight to the
            // base handling.
            if (m_fsm.IsInState((byte)CapyGirlRiderStates.Run))
            {
                Rectangle attackBox = GetAttackBox();
                if (!attackBox.IsEmpty)
                {
                    bool hit = false;
                    // Intersects reports through the out flag. An empty own attack box skips the
                    // test entirely.
                    hurtFrom.GetAttackBox().Intersects(ref attackBox, out hit);
                    if (hit && hurtFrom is Projectiles.IDeflectable)
                    {
                        // Recording the ID first keeps later calls that carry the same DamageID
                        // from reaching the base handler after the projectile is bounced.
                        AddHitToProcessed(i_dmg.DamageID);
                        (hurtFrom as Projectiles.IDeflectable).Deflect();
                        return false;
                    }
                }
            }

            return base.DoDamage(hurtFrom, i_dmg);
        }


        #region rendering

        public override void RenderEditor()
        {
            base.RenderEditor();

            if (Selected && PatrolZone.Width != 0)
            {
                // In editor mode PatrolZone is still relative, so it is offset by the current
                // Position to follow the object while it is placed.
                Renderer.Singleton.DrawRectangle(PatrolZone.OffsetExt(Position), Color.Aquamarine);
            }
        }

        public override void RenderDebug()
        {
            base.RenderDebug();

            // At runtime PatrolZone is already in world space, so it is drawn without an offset.
            if (PatrolZone.Width != 0)
                Renderer.Singleton.DrawRectangle(PatrolZone, Color.Aquamarine);
        }

        #endregion


        #region states

        public override void StateIdle(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        Animator.CurrentAnimation = (int)Capygirl_riderAnimList.Idle;
                        SetWalkSpeed(0f, 0f, 0f);
                    }
                    break;
                case FSM.StateStep.Tick:
                    {
                        // With no target, the rider keeps patrolling at walk speed.
                        if (UpdateTarget())
                            m_fsm.ChangeState((byte)CapyGirlRiderStates.Run);
                        else
                            m_fsm.ChangeState((byte)CapyGirlRiderStates.Walk);
                    }
                    break;
                case FSM.StateStep.Destructor:
                default:
                    break;
            }
        }

        public void StateRun(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        Animator.CurrentAnimation = (int)Capygirl_riderAnimList.RunBegin;

                        // calculate speed between current speed and final one
                        float speed = (RUN_SPEED - Math.Abs(BodyComponent.Displacement.Speed.X)) / Animator.CurrentAnimationDuration * 2f;
                        // Example: from rest, with a RunBegin lasting 0.5, the first argument is
                        // (180 - 0) / 0.5 * 2 = 720. A rider already moving at 80 gets (180 - 80)
                        // / 0.5 * 2 = 400.
                        SetWalkSpeed(speed, RUN_SPEED, BodyComponent.Displacement.Speed.X);
                    }
                    break;
                case FSM.StateStep.Tick:
                    {
                        // ++CurrentAnimation moves RunBegin to RunCycle and RunCycle to RunEnd, so
                        // these three entries have to stay next to each other in the list.
                        switch ((Capygirl_riderAnimList)Animator.CurrentAnimation)
                        {
                            case Capygirl_riderAnimList.RunBegin:
                                if (Animator.Finished)
                                    ++Animator.CurrentAnimation;
                                break;

                            case Capygirl_riderAnimList.RunCycle:
                                // Losing the target does not stop the run; only a wall hit or
                                // leaving the patrol zone ends it.
                                if (BodyComponent.HasCollidedWithPlayfieldOnX || IsOutsideBoundaries)
                                {
                                    ++Animator.CurrentAnimation;

                                    // The animation was advanced first, so
                                    // CurrentAnimationDuration here is RunEnd's, not RunCycle's.
                                    float decel = Animator.CurrentAnimationDuration / RUN_SPEED * 2f;
                                    SetWalkSpeed(decel, 0f, BodyComponent.Displacement.Speed.X);
                                }
                                break;

                            case Capygirl_riderAnimList.RunEnd:
                                // The turn waits for RunEnd to finish, so the slowdown plays out
                                // before the rider stops and flips.
                                if (Animator.Finished)
                                    m_fsm.ChangeState((byte)(CapyGirlRiderStates.Turn));
                                break;
                        }
                    }
                    break;
                case FSM.StateStep.Destructor:
                    {
                        // disable speed
                        SetWalkSpeed(0f, 0f, 0f);
                    }
                    break;
                default:
                    break;
            }
        }

        public void StateWalk(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)Capygirl_riderAnimList.Walk;
                    SetWalkSpeed(0f, WALK_SPEED);
                    break;
                
                case FSM.StateStep.Tick:
                    // Wall and boundary checks come before the target check, so a rider at a wall
                    // turns even if a target is visible.
                    if (BodyComponent.HasCollidedWithPlayfieldOnX || IsOutsideBoundaries)
                    {
                        m_fsm.ChangeState((byte)CapyGirlRiderStates.Turn);
                    }
                    else if (UpdateTarget())
                    {
                        // The XOR is true when the facing side and the target's side differ, and
                        // then the rider runs; when they match, it waits in WaitAndTurn.
                        if (IsFacingRight ^ IsTargetOnRight())
                            m_fsm.ChangeState((byte)CapyGirlRiderStates.Run);
                        else
                            m_fsm.ChangeState((byte)CapyGirlRiderStates.WaitAndTurn);
                    }
                    break;
                
                case FSM.StateStep.Destructor:
                    SetWalkSpeed(0f, 0f, 0f);
                    break;
                
                default:
                    break;
            }
        }

        public void StateTurn(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    SetWalkSpeed(0f, 0f, 0f);
                    Animator.CurrentAnimation = (int)Capygirl_riderAnimList.Turn;
                    break;
                case FSM.StateStep.Tick:
                    {
                        if (Animator.Finished)
                        {
                            // The flip happens only after the Turn animation completes, and Idle
                            // then chooses Run or Walk again for the new facing.
                            Animator.HorizontalFlipped = !Animator.HorizontalFlipped;
                            m_fsm.ChangeState((byte)States.Idle);
                        }
                    }
                    break;
                
                case FSM.StateStep.Destructor:
                    // Cleared whenever a turn ends, whichever state follows.
                    mHasWalkIntoWall = false;
                    break;
                
                default:
                    break;
            }
        }

        public void StateWaitAndTurn(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        // Cleared on each entry so the WALK_DELAY wait starts over every time.
                        mTimer = 0f;
                        Animator.CurrentAnimation = (int)Capygirl_riderAnimList.Idle;
                    }
                    break;
                case FSM.StateStep.Tick:
                    {
                        mTimer += deltaTime;

                        // Short-circuit: once the delay has passed, UpdateTarget is not called on
                        // that tick. Before that, the wait ends early when a target is found on
                        // the side the rider faces.
                        if (mTimer > WALK_DELAY 
                            || (UpdateTarget() && IsFacingRight == IsTargetOnRight()))
                        {
                            m_fsm.ChangeState((byte)CapyGirlRiderStates.Walk);
                        }
                    }
                    break;
                case FSM.StateStep.Destructor:
                default:
                    break;
            }
        }


        public override void StateDead(FSM.StateStep stateStep, float deltaTime)
        {
            // Base handling runs first; the code below applies only on the constructor step.
            base.StateDead(stateStep, deltaTime);

            if (stateStep == FSM.StateStep.Constructor)
            {
                Animator.CurrentAnimation = (int)Capygirl_riderAnimList.Die;

                // spawn capybara
                CapyBara capybara = GameObjectPoolManager.Singleton.SpawnObject(CAPY_PROJECT, Position, false, false) as CapyBara;
                // The capybara's facing comes from the sign of the last hit: it is flipped when
                // mLastHitPos.X is positive.
                capybara.Animator.HorizontalFlipped = mLastHitPos.X > 0f;
                capybara.MakeScared();
                capybara.HasRespawn = false;
            }
        }

        #endregion
    }

    // reconsoldier is just a model copy of runner, capygirl has it's own ai, so no parent relation is required
    public class ReconSoldier : Runner
    {
    }
}
