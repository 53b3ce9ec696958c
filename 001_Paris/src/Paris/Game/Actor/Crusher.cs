/*
 * Runs a crushing block that never takes damage and ignores death. On reset it builds four view
 * zones around its collision box at the spawn point. While idle, it checks those zones for living
 * players and targets the one nearest its position. It then accelerates along the snapped
 * direction toward the chosen zone until it damages a player, overlaps another crusher, or has
 * stayed against the playfield for RESTORE_DELAY seconds. After that it slides back to its spawn
 * point axis by axis and returns to Idle. It learns of player hits from DidDamage messages that
 * carry its zone damage ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Paris.AnimationData;
using Paris.Damage;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.Messaging;
using Paris.Engine.Scene;
using Paris.System.FSM;
using Paris.Game.Actor.Objects;
using Paris.Game.Data;

namespace Paris.Game.Actor
{
    class Crusher : Enemy
    {
        protected enum CrusherStates
        {
            Crushing = (byte)EnemyStates.Custom,
            RestorePosition,
            
            Count,
            Custom = Count
        }

        /// <summary>
        /// Entries 0 and 1 join the collision rect with ViewZone's right and left edges at the
        /// actor's Y; entries 2 and 3 join it with the top and bottom edges at the actor's X.
        /// </summary>
        private Rectangle[] mViewZones = new Rectangle[4];
        /// <summary>
        /// World vector from Position to the center of the view zone where the target was found;
        /// StateCrushing uses only its angle.
        /// </summary>
        private Vector3 mCrushDirection;
        /// <summary>
        /// Set from DidDamage messages in ProcessMessage and cleared on entering Crushing; when
        /// true, the next Crushing tick starts the restore.
        /// </summary>
        private bool mHasHitAPlayer;
        /// <summary>
        /// Per-axis retract speed, given a sign toward InitialPosition.
        /// </summary>
        private static readonly float RESTORE_SPEED = 90f;
        private static readonly Vector3 RESTORE_ACCEL = Vector3.One * 250f;
        /// <summary>
        /// Crush acceleration is four times the restore acceleration. CRUSH_SPEED is the speed
        /// along the snapped direction.
        /// </summary>
        private static readonly Vector3 CRUSH_ACCEL = Vector3.One * 1000f;
        private static readonly float CRUSH_SPEED = 360f;
        /// <summary>
        /// Seconds the crusher stays still after hitting the playfield before it retracts.
        /// </summary>
        private static readonly float RESTORE_DELAY = 1f;
        /// <summary>
        /// Holds 0 while the crusher moves. It is set to RESTORE_DELAY at the playfield impact and
        /// counted down, and a negative value triggers the restore.
        /// </summary>
        private float mTimer;
        /// <summary>
        /// Every crusher in the active scene at Reset, this one included; crushers added later are
        /// not seen.
        /// </summary>
        private List<Crusher> mCrushers;


        protected override bool FlashOnHurt
        {
            get { return false; }
        }


        public override bool IsValidHomingTarget
        {
            get { return false; }
        }

        public override bool ShouldUpdateNetwork
        {
            get { return false; }
        }


        public Crusher()
        {
            // A 200 by 200 square centered on the actor.
            ViewDistance = new Rectangle(-100, -100, 200, 200);
        }


        public override void Init()
        {
            base.Init();

            UpdateViewZone(ViewDistance);
        }


        protected override void AddStates()
        {
            base.AddStates();

            m_fsm.AddState(new FSM.State(StateCrushing));
            m_fsm.AddState(new FSM.State(StateRestorePosition));
        }


        public override void Reset()
        {
            base.Reset();

            // Zero max speed and zero acceleration keep the crusher in place until a player
            // triggers a crush.
            BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
            BodyComponent.Displacement.Acceleration = Vector3.Zero;
            // Collected once here rather than on every tick; StateCrushing skips this crusher by
            // reference.
            mCrushers = Scene2d.Active.GetGameObjectsOfType<Crusher>().ToList();
            mDisplayHPWithAnalyser = false;

            // process view zones on reset only, because crushers can't move during the game
            UpdateViewZones(InitialPosition);
            
            m_fsm.SetState((byte)States.Idle);
        }


        void UpdateViewZones(Vector3 offset)
        {
            // The collision rect is moved to the offset before each union (InitialPosition in
            // play, Position in the editor), so all four zones share that anchor.
            Rectangle zone = BodyComponent.CollisionRect.OffsetExt(offset);
            mViewZones[0] = zone.Union(ViewZone.Right, offset.Y);
            mViewZones[1] = zone.Union(ViewZone.Left, offset.Y);
            mViewZones[2] = zone.Union(offset.X, ViewZone.Top);
            mViewZones[3] = zone.Union(offset.X, ViewZone.Bottom);
        }


        public override bool DoDamage(GameObject2d hurtFrom, DamageInfo dmg)
        {
            // Skipping IDs that were already processed means each hit is deflected at most once.
            if (HitAlreadyProcessed(dmg.DamageID))
                return false;

            DeflectDamage(hurtFrom, dmg);

            // No hit ever reaches base.DoDamage; every hit reports no damage.
            return false;
        }


        public override void ProcessMessage(ParisObject i_sender, int i_messageType, MessageExtraInfo i_param)
        {
            if (i_messageType == (int)MessageType.DidDamage)
            {
                // Only damage that carries this crusher's zone damage ID counts as a player hit.
                // Any other DidDamage message with a damage payload clears the flag.
                MKDamageExtraInfo dmgInfo = i_param as MKDamageExtraInfo;
                if (dmgInfo != null)
                    mHasHitAPlayer = dmgInfo.DmgInfo.DamageID == GetZoneDamageID();
            }

            // The message still reaches the base handler after the check.
            base.ProcessMessage(i_sender, i_messageType, i_param);
        }


        #region rendering

        public void RenderBoxes(Vector3 offset)
        {
            Renderer renderer = Renderer.Singleton;

            // Draws the zones as last computed, either by Reset or by RenderEditor.
            foreach (Rectangle r in mViewZones)
                renderer.DrawRectangle(r, Color.AntiqueWhite);
        }


        public override void RenderDebug()
        {
            // ViewDistance is emptied only for the base call and restored right after, so
            // detection is not affected.
            Rectangle viewZone = ViewDistance;
            // discount effect of view distance
            ViewDistance = Rectangle.Empty;
            base.RenderDebug();
            ViewDistance = viewZone;

            // In play the zones stay anchored at InitialPosition, matching what StateIdle tests.
            RenderBoxes(InitialPosition);
        }

        public override void RenderEditor()
        {
            Rectangle viewZone = ViewDistance;
            // discount effect of view distance
            ViewDistance = Rectangle.Empty;
            base.RenderEditor();
            ViewDistance = viewZone;

            if (Selected)
            {
                // While the crusher is selected, the zones are recomputed at the current Position
                // so the drawn zones follow it as it is moved; Reset rebuilds them at
                // InitialPosition.
                UpdateViewZones(Position); 
                RenderBoxes(Position);
            }
        }

        #endregion


        public override void StateIdle(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)CrusherAnimList.Idle;
                    // Entering Idle stops zone damage and all motion, and rebuilds the attack
                    // damage info from the Body damage properties.
                    StopZoneDamage();
                    BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
                    BodyComponent.Displacement.Acceleration = Vector3.Zero;
                    m_attackBoxDmgInfo = new MKDamageInfo(this, BodyRawDamage, BodyElementalDamage, BodyElementalDamageType, DamageType.Normal) { DamageID = int.MinValue };
                    break;
                case FSM.StateStep.Tick:
                    // check if player intersect any of the view zones
                    Rectangle colRect = BodyComponent.CollisionRect.OffsetExt(InitialPosition);
                    float minDist = float.MaxValue;
                    Player finalPlayer = null;
                    Rectangle zone = Rectangle.Empty;
                    for (int i = 0; i < 4; ++i)
                    {
                        Rectangle viewZone = mViewZones[i];
                        if (viewZone.Width == colRect.Width && viewZone.Height == colRect.Height)
                            continue;

                        for (int p = 0; p < PlayerSpawner.Singleton.Players.Count; ++p)
                        {
                            Player player = PlayerSpawner.Singleton.Players[p];
                            // Dead players are ignored.
                            if (!player.IsAlive) continue;

                            Rectangle playerColRect = player.CollisionBox.OffsetExt(player.Position);

                            if (viewZone.Intersects(playerColRect))
                            {
                                // if player is on many view zones, only target the closest one
                                float dist = (player.Position - Position).LengthSquared();
                                // Squared distance keeps the same order as real distance, so the
                                // nearest player wins across all four zones; on a tie, the first
                                // one found is kept.
                                if (dist < minDist)
                                {
                                    minDist = dist;
                                    finalPlayer = player;
                                    zone = viewZone;
                                }
                            }
                        }
                    }

                    // if there is a player within range, change state
                    if (finalPlayer != null)
                    {
                        TargetPlayerID = finalPlayer.PlayerNetID;
                        // Measured from the current Position to the zone's center. For example, a
                        // zone centered 150 units to the right at the same height gives X 150 and
                        // Y 0.
                        mCrushDirection = zone.Center.ToVector3() - Position;
                        m_fsm.ChangeState((byte)CrusherStates.Crushing);
                    }
                    break;
                case FSM.StateStep.Destructor:
                default:
                    break;
            }
        }

        public void StateCrushing(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        // Only the snapped angle of mCrushDirection matters; its length is
                        // dropped, and MaxSpeed gets CRUSH_SPEED along that direction.
                        float angle = ParisMath.SnapAngleToHalfPi(ParisMath.Angle(mCrushDirection));
                        Vector3 direction = ParisMath.Vector3FromAngle(angle);

                        BodyComponent.Displacement.Acceleration = CRUSH_ACCEL;
                        BodyComponent.Displacement.MaxSpeed = direction * CRUSH_SPEED;
                        mHasHitAPlayer = false;
                        mTimer = 0f;
                    }
                    break;
                case FSM.StateStep.Tick:
                    {
                        bool hasHitAnotherCrusher = false;
                        // Tests this crusher's vulnerability box against every other collected
                        // crusher's box, stopping at the first overlap.
                        Rectangle me = GetVulnerabilityBox();
                        for (int i = 0; i < mCrushers.Count; ++i)
                        {
                            Crusher other = mCrushers[i];
                            if (other != this && other.GetVulnerabilityBox().Intersects(me))
                            {
                                hasHitAnotherCrusher = true;
                                break;
                            }
                        }

                        // Restoring comes first: a finished hold, a player hit or a crusher
                        // overlap ends the crush before the timer and impact checks run.
                        if ((mTimer < 0f || mHasHitAPlayer) || hasHitAnotherCrusher)
                        {
                            m_fsm.ChangeState((byte)CrusherStates.RestorePosition);

                            // The clash sound plays only for crusher overlaps that happen on
                            // screen.
                            if (hasHitAnotherCrusher && IsVisibleOnScreen)
                                AudioManager.Singleton.PlaySound((int)SndID.BulletDeflect);
                        }
                        else if (mTimer > 0f)
                        {
                            // Still holding after an impact; once this falls below 0, the first
                            // branch restores on the next tick.
                            mTimer -= deltaTime;
                        }
                        else if(BodyComponent.HasCollidedWithPlayfieldOnX || BodyComponent.HasCollidedWithPlayfieldOnY)
                        {
                            // First playfield contact on either axis starts the hold. Example: at
                            // 60 ticks per second, the 1 second delay is used up after about 60
                            // ticks.
                            mTimer = RESTORE_DELAY;

                            if(IsVisibleOnScreen)
                            {
                                // The shake and the impact sound happen only while the crusher is
                                // visible.
                                Scene2d.Active.ApplyGeneralCameraShakeInRange(base.Position2D, 800, new Vector2(0, 5), 0.3f);
                                AudioManager.Singleton.PlaySound((int)SndID.Crusher_ImpactHeavy);
                            }
                        }
                    }
                    break;
                case FSM.StateStep.Destructor:
                default:
                    break;
            }
        }

        public void StateRestorePosition(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        Vector3 restoreSpeedVec = Vector3.Zero;
                        // Each axis moves at RESTORE_SPEED toward InitialPosition, or not at all
                        // if it is already there within float.Epsilon.
                        if (Math.Abs(Position.X - InitialPosition.X) > float.Epsilon)
                            restoreSpeedVec.X = (Position.X < InitialPosition.X) ? RESTORE_SPEED : -RESTORE_SPEED;
                        else
                            restoreSpeedVec.X = 0f;

                        if (Math.Abs(Position.Y - InitialPosition.Y) > float.Epsilon)
                            restoreSpeedVec.Y = (Position.Y < InitialPosition.Y) ? RESTORE_SPEED : -RESTORE_SPEED;
                        else
                            restoreSpeedVec.Y = 0f;

                        BodyComponent.Displacement.Acceleration = RESTORE_ACCEL;
                        BodyComponent.Displacement.MaxSpeed = restoreSpeedVec;
                        // Speed starts from zero, so the retract builds up through RESTORE_ACCEL
                        // instead of keeping the crush speed.
                        BodyComponent.Displacement.Speed = Vector3.Zero;
                    }
                    break;
                case FSM.StateStep.Tick:
                    {
                        Vector3 newPos = Position;
                        Vector3 offsetPos = Position - InitialPosition;
                        // Example: with InitialPosition.X 100, Position.X 101 and a speed of +90,
                        // the offset is +1 and the speed is positive, so that axis has passed its
                        // target and X is snapped to 100.
                        Vector3 actorSpeed = BodyComponent.Displacement.Speed;

                        // otherwise position may "overshot"
                        if ((actorSpeed.X > 0f && offsetPos.X > 0f) || (actorSpeed.X < 0f && offsetPos.X < 0f))
                            newPos.X = InitialPosition.X;
                        if ((actorSpeed.Y > 0f && offsetPos.Y > 0f) || (actorSpeed.Y < 0f && offsetPos.Y < 0f))
                            newPos.Y = InitialPosition.Y;

                        // Idle is entered only once both axes have been snapped or already match
                        // exactly.
                        if (newPos == InitialPosition)
                            m_fsm.ChangeState((byte)States.Idle);

                        Position = newPos;
                    }
                    break;
                case FSM.StateStep.Destructor:
                default:
                    break;
            }
        }

        public override void StateDead(FSM.StateStep stateStep, float deltaTime)
        {
            // make sure it never dies
        }
    }
}
