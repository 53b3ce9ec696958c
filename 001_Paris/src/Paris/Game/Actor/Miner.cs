/*
 * Runs a miner enemy that stays hidden and inert in Idle until a target is seen, then emerges,
 * walks at a fixed speed and cycles through Stab, Turn and Taunt, each returning to Move. Move
 * reads three pieces of shared state: the stab cooldown that Stab's exit sets and Tick counts
 * down, the kill flag set by DidDamage messages and cleared by Taunt, and the rectangle between
 * miner and target used to decide a turn. DoDamage deflects a hit that lands in the front attack
 * box, and any hit during Turn. A caustic hit is let through with zero damage instead. Only hits
 * whose point lies in the body collision box reach base damage handling.
 */
using System;
using System.Linq;
using Paris;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.Messaging;
using Paris.Engine.Physic;
using Paris.Engine.Scene;
using Paris.Engine.System.Networking;
using Paris.Game.Actor.Objects;
using Paris.Game.Data;
using Paris.System.FSM;
using Paris.System.Utilities;
using Paris.Damage;
using Microsoft.Xna.Framework;

namespace Paris.Game.Actor
{
    public class Miner : Enemy
    {

        #region Attributes
        protected enum MinerStates
        {
            /// <summary>
            /// Numbered from EnemyStates.Custom; the order must match the AddState calls in
            /// AddStates.
            /// </summary>
            Emerge = (int)EnemyStates.Custom,
            Move,
            Stab,
            Turn,
            Taunt,

            Count,
            /// <summary>
            /// Custom aliases Count so further states can follow Taunt.
            /// </summary>
            Custom = Count,
        }

        private const float NORMAL_SPEED = 60f;
        /// <summary>
        /// Seconds of stab cooldown, set when a stab ends.
        /// </summary>
        private const float DELAY_STAB = 2.0f;
        /// <summary>
        /// Inclusive limits on horizontal distance for starting a stab.
        /// </summary>
        private const float STAB_MINRANGE = 32f;
        private const float STAB_MAXRANGE = 128f;

        float m_fStabDelay = 0f;
        /// <summary>
        /// Set when a player this miner damaged is at zero HP or less; Move consumes it by
        /// switching to Taunt.
        /// </summary>
        bool m_bKilledPlayer = false;

        #endregion
        #region Constructor

        public Miner()
            : base()
        {
            // View rectangle offsets span -160 to 240 horizontally and -96 to 16 vertically.
            m_viewDistance.Width = 400;
            m_viewDistance.Height = 112;
            m_viewDistance.X = -160;
            m_viewDistance.Y = -96;
        }

        public override bool HasDynamicBoxes { get { return true; } }

        #endregion

        #region Interface (public) Getters and Setters


        #endregion

        #region Private Operations

        private Rectangle GetRectangleBetween()
        {
            // Empty when there is no target, which also makes RenderDebug skip drawing.
            if (this.GetTargetPlayer() == null)
                return Rectangle.Empty;

            // Spans from the left X of the two to the right X, and from the top of the higher body
            // to the feet of the lower one. Example: miner at (200, 300) with box height 32 and
            // player at (120, 280) with height 40 give X 120, width 80, Y 240 and height 60.
            return new Rectangle()
            {
                X = this.GetTargetPlayer().Position.X <= this.Position.X ? (int)this.GetTargetPlayer().Position.X : (int)this.Position.X,
                Y = this.GetTargetPlayer().Position.Y <= this.Position.Y ? (int)this.GetTargetPlayer().Position.Y - this.GetTargetPlayer().CollisionBox.Height : (int)this.Position.Y - this.CollisionBox.Height,
                Width = Math.Abs((int)this.GetTargetPlayer().Position.X - (int)this.Position.X),
                Height = this.GetTargetPlayer().Position.Y <= this.Position.Y ? (int)Position.Y - (int)(this.GetTargetPlayer().Position.Y - this.GetTargetPlayer().CollisionBox.Height) : (int)this.GetTargetPlayer().Position.Y - (int)(Position.Y - this.CollisionBox.Height)
            };
        }

        #endregion

        #region Received Events
        public override void RenderDebug()
        {
            base.RenderDebug();

            if (!this.GetRectangleBetween().IsEmpty && !IsDead && IsVisibleOnScreen)
            {
                Renderer.Singleton.DrawRectangle(this.GetRectangleBetween(), Color.CornflowerBlue);
            }
        }
        #endregion

        #region Overriden Methods


        public override void Init()
        {
            base.Init();
            // The view zone is built once at init from ViewDistance.
            UpdateViewZone(ViewDistance);
        }

        public override void Reset()
        {
            base.Reset();

            // Clears the cooldown and the kill flag so a reused miner starts fresh.
            m_fStabDelay = 0;
            m_bKilledPlayer = false;
            // The attack-box damage info is rebuilt on each reset from the current damage values.
            this.m_attackBoxDmgInfo = new MKDamageInfo(this, RawDamage, ElementalDamage, ElementalDamageType, DamageType.Normal, false);
            this.m_attackBoxDmgInfo.DamageID = Int32.MinValue;
        }

        public override bool DoDamage(GameObject2d hurtFrom, DamageInfo i_dmg)
        {
            // Repeat hits and hits while dying are ignored outright.
            if (HitAlreadyProcessed(i_dmg.DamageID) || IsDying)
                return false;

            bool attackFront = IsAttackingFront(hurtFrom);
            // The hit point is the centre of the overlap between the attacker's attack box and
            // this vulnerability box. With no overlap, Rectangle.Intersect gives an empty
            // rectangle and the point falls at the origin.
            Rectangle hitBox = Rectangle.Intersect(hurtFrom.GetAttackBox(), GetVulnerabilityBox());
            Vector3 hitPoint = ParisMath.ToVector3(hitBox.Center);
            // is the 'hitsphere' close to its attack box and the attack box from attacker the front?
            if (m_fsm.IsInState((byte)MinerStates.Turn) || attackFront && ParisMath.Contains(GetAttackBox(), hitPoint))
            {
                // A front hit on the attack box, or any hit mid-turn, must carry MKDamageInfo;
                // other info types are refused.
                MKDamageInfo info = i_dmg as MKDamageInfo;
                if (info == null)
                    return false;

                //has been hit by a caustic sphere projectile?, real miners body should have been empty and only the helmet should hurt us
                if (info.ElmType == ElementalType.Caustic)
                {
                    
                    // Caustic damage is zeroed but not returned, so the body-box test below still
                    // decides whether base handling runs.
                    i_dmg.Damage = 0;
                }
                else
                {
                    // Every other element is deflected and causes no damage.
                    DeflectDamage(hurtFrom, i_dmg);
                    return false;
                }
            }
            
            //proceed normally to cause damage and change to dead state
            if (ParisMath.Contains(ParisMath.OffsetExt(BodyComponent.CollisionRect, this), hitPoint))
                return base.DoDamage(hurtFrom, i_dmg);
            else
                return false;
        }

        public override void ProcessMessage( ParisObject i_sender, int i_messageType, MessageExtraInfo i_param )
        {
            // Base handling runs first; only DidDamage sent by a player is inspected here.
            base.ProcessMessage( i_sender, i_messageType, i_param );
            switch( (MessageType) i_messageType )
            {
                case MessageType.DidDamage:
                    if( i_sender is Player )
                    {
                        Player player = (Player) i_sender;
                        // HP is read after the hit, so this flags a kill caused by this miner's
                        // damage.
                        if( player.HP <= 0.0f )
                        {
                            m_bKilledPlayer = true;
                        }
                    }
                    break;
            }
        }

        protected override void AddStates()
        {
            // Base states first, then the custom ones in MinerStates order, as their byte values
            // assume.
            base.AddStates();
            m_fsm.AddState( new FSM.State( StateEmerge ) );
            m_fsm.AddState( new FSM.State( StateMove ) );
            m_fsm.AddState( new FSM.State( StateStab ) );
            m_fsm.AddState( new FSM.State( StateTurn ) );
            m_fsm.AddState( new FSM.State( StateTaunt ) );
        }

        public override void Tick( float i_fDeltaTime )
        {
            base.Tick( i_fDeltaTime );
            // The cooldown drops every tick in every state and may go slightly negative; Move only
            // tests for zero or less.
            if( m_fStabDelay > 0 )
            {
                m_fStabDelay -= i_fDeltaTime;
            }
        }


        #endregion

        #region States

        public override void StateIdle( FSM.StateStep i_stateStep, float i_fDeltaTime )
        {
            base.StateIdle( i_stateStep, i_fDeltaTime );
            switch( i_stateStep )
            {
                case FSM.StateStep.Constructor:
                    // Outside the editor the miner is hidden, frozen, bodiless and deals no
                    // contact damage until it emerges. In the editor it shows the animation Move
                    // uses, so it can be seen and placed.
                    if (!ContextManager.Singleton.EditorMode)
                    {
                        this.mDisplayHPWithAnalyser = false;
                        Animator.CurrentAnimation = 0;
                        Animator.Paused = true;
                        Animator.Visible = false;
                        BodyComponent.Enabled = false;
                        this.StopZoneDamage();
                    }
                    else
                    {
                        Animator.CurrentAnimation = 1;
                    }
                    break;

                case FSM.StateStep.Tick:
                    
                    // Seeing a target turns the HP display back on and starts emerging.
                    if ( UpdateTarget(false) )
                    {
                        this.mDisplayHPWithAnalyser = true;
                        m_fsm.ChangeState( (byte)MinerStates.Emerge );
                    }
                    break;

                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public void StateEmerge( FSM.StateStep i_stateStep, float i_fDeltaTime )
        {
            switch( i_stateStep )
            {
                case FSM.StateStep.Constructor:
                    // Restores what Idle turned off: zone damage, body, animation playback and
                    // visibility.
                    StartZoneDamage();
                    BodyComponent.Enabled = true;
                    Animator.CurrentAnimation = 0;
                    Animator.Paused = false;
                    Animator.Visible = true;
                    if (IsVisibleOnScreen) AudioManager.Singleton.PlaySound(193);
                    break;

                case FSM.StateStep.Tick:
                    // Moves on only once the emerge animation has played out.
                    if( Animator.Finished )
                    {
                        m_fsm.ChangeState( (byte)MinerStates.Move );
                    }
                    break;

                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public void StateMove( FSM.StateStep i_stateStep, float i_fDeltaTime )
        {
            switch( i_stateStep )
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = 1;
                    // The X speed cap takes the facing's sign (60 right, -60 left) while the other
                    // axes keep their values.
                    float dir = IsFacingRight ? 1f : -1f;
                    Vector3 maxspd = BodyComponent.Displacement.MaxSpeed;
                    maxspd.X = dir * NORMAL_SPEED;
                    BodyComponent.Displacement.MaxSpeed = maxspd;
                    break;

                case FSM.StateStep.Tick:
                    Vector2 v = Vector2.Zero;
                    // The kill flag is tested first, so a taunt takes priority over turning or
                    // stabbing.
                    if( m_bKilledPlayer )
                    {
                        m_fsm.ChangeState( (byte)MinerStates.Taunt );
                    }
                    else if( BodyComponent.PlayfieldCollision.X != 0 || ( Animator.HorizontalFlipped == IsTargetOnRight() && !Scene2d.Active.CollisionManager.IsRectCollidingWithPlayfield( GetRectangleBetween(), PlayfieldMask.ALL, false, out v ) ) )
                    {
                        // Turns when blocked on X, or when the target is behind (flip flag equal
                        // to IsTargetOnRight) and no playfield tile lies in the rectangle between
                        // them; v is only the required out argument.
                        m_fsm.ChangeState( (byte)MinerStates.Turn );
                    }
                    else if( m_fStabDelay <= 0 )
                    {
                        // With the cooldown over, the first living player meeting every stab
                        // condition starts a stab, and break leaves only the loop. Example: a
                        // player 100 units away qualifies, while one 20 or 150 away does not.
                        foreach( Player player in PlayerSpawner.Singleton.Players )
                        {
                            if( !player.IsDead )
                            {
                                Vector3 diff = player.Position - Position;
                                if( Math.Abs( diff.X ) >= STAB_MINRANGE && Math.Abs( diff.X ) <= STAB_MAXRANGE && ViewZone.Intersects( player.GetVulnerabilityBox() ) && FacingGameObject( player ) )
                                {
                                    m_fsm.ChangeState( (byte)MinerStates.Stab );
                                    break;
                                }
                            }
                        }
                    }
                    break;

                case FSM.StateStep.Destructor:
                    // Zeroing the X cap on exit leaves Stab, Turn and Taunt standing still, and
                    // the next Move recomputes it.
                    Vector3 maxsped = BodyComponent.Displacement.MaxSpeed;
                    maxsped.X = 0.0f;
                    BodyComponent.Displacement.MaxSpeed = maxsped;
                    break;
            }
        }

        public void StateStab( FSM.StateStep i_stateStep, float i_fDeltaTime )
        {
            switch( i_stateStep )
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = 2;
                    break;

                case FSM.StateStep.Tick:
                    // The sound plays once, on the tick frame 5 is reached, and only when on
                    // screen.
                    if ( IsVisibleOnScreen && Animator.CurrentFrameID == 5 && Animator.HasJustChangedFrame ) AudioManager.Singleton.PlaySound( 195 );
                    if( Animator.Finished )
                    {
                        m_fsm.ChangeState( (byte)MinerStates.Move );
                    }
                    break;

                case FSM.StateStep.Destructor:
                    // The cooldown starts when the stab ends, whatever ends it.
                    m_fStabDelay = DELAY_STAB;
                    break;
            }
        }

        public void StateTurn( FSM.StateStep i_stateStep, float i_fDeltaTime )
        {
            switch( i_stateStep )
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = 3;
                    break;

                case FSM.StateStep.Tick:
                    if( Animator.Finished )
                    {
                        // Flips only after the turn animation ends; Move's constructor then sets
                        // speed from the new facing.
                        Animator.HorizontalFlipped = !Animator.HorizontalFlipped;
                        m_fsm.ChangeState( (byte)MinerStates.Move );
                    }
                    break;

                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public void StateTaunt( FSM.StateStep i_stateStep, float i_fDeltaTime )
        {
            switch( i_stateStep )
            {
                case FSM.StateStep.Constructor:
                    // Clearing the kill flag on entry keeps Move from going straight back into
                    // Taunt.
                    m_bKilledPlayer = false;
                    Animator.CurrentAnimation = 5;
                    break;

                case FSM.StateStep.Tick:
                    if( Animator.Finished )
                    {
                        m_fsm.ChangeState( (byte)MinerStates.Move );
                    }
                    break;

                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public override void StateDead( FSM.StateStep i_stateStep, float i_fDeltaTime )
        {
            // Base death handling runs before the miner's own death animation is set.
            base.StateDead( i_stateStep, i_fDeltaTime );

            switch( i_stateStep )
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = 4;
                    break;

                case FSM.StateStep.Tick:
                    break;

                case FSM.StateStep.Destructor:
                    break;
            }
        }


        #endregion
    }
}
