/*
 * Runs the player's ground and air movement states: idle, crouch, hurt, roll, run, grenade throw,
 * jump and fall. Each state is a handler that gets a Constructor step on entry, a Tick step every
 * frame and a Destructor step on exit. The Can* predicates at the top gate the transitions by
 * combining melee, menu, ladder, door, elevator and HUD conditions. Handlers ask for the next
 * state through DesiredState, and Hurt can also call ChangeState for Dead. They share
 * m_currentAnim, m_airPhase, m_fPowerJump and the body's displacement values, so entry steps set
 * these and exit steps restore speed, gravity or collision size for the next state.
 */
#region

using System;
using System.Xml.Serialization;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Scene;
using Paris.Engine.Types;
using Paris.Game.Controller;
using Paris.Game.Data;
using Paris.Game.Effects;
using Paris.System.FSM;
using Microsoft.Xna.Framework;
using Paris.Game.Actor.Objects;
using System.Collections.ObjectModel;
#endregion

namespace Paris.Game.Actor
{
    public partial class Player : Character
    {
        /// <summary>
        /// Climbing down is refused during melee or without a ladder. Otherwise it is allowed only
        /// while the ladder reports this actor above 0.1 on its position scale, so a position of
        /// 0.05 refuses and 0.5 allows.
        /// </summary>
        private bool CanClimbDown()
        {
            if( IsMeleeAttacking )
                return false;

            if( m_nearLadder == null )
                return false;

            var position = m_nearLadder.GetActorPosition( this );
            return m_nearLadder != null && position > 0.1f;
        }

        /// <summary>
        /// Works like CanClimbDown at the other end: climbing up is allowed only while
        /// GetActorPosition is below 0.9, so an actor already at 0.95 stays put when pressing up.
        /// Jump and Fall repeat the same 0.9 test inline.
        /// </summary>
        private bool CanClimbUp()
        {
            if( IsMeleeAttacking )
                return false;

            if( m_nearLadder == null )
                return false;

            var position = m_nearLadder.GetActorPosition( this );
            return position < 0.9f;
        }

        private bool CanUseDoor()
        {
            return m_door != null;
        }

        /// <summary>
        /// Only the local player may drive an elevator; a null PlayerInfo counts as not local.
        /// </summary>
        private bool CanUseElevator()
        {
            return m_elevator != null && PlayerInfo != null && PlayerInfo.IsLocalPlayer;
        }

        private bool CanRoll()
        {
            return !IsMeleeAttacking && !InMenu;
        }

        protected virtual bool CanFlip()
        {
            return !IsMeleeAttacking;
        }

        private bool CanJump()
        {
            return !InMenu;
        }

        /// <summary>
        /// Item1 and Item2 are the selections backed by equipped slots. Every other selection, such
        /// as Transceiver, fails the equipped-item checks below.
        /// </summary>
        public bool HasEquippedItemSelected()
        {
            return CurrentSelection == PlayerItemSelection.Item1 || CurrentSelection == PlayerItemSelection.Item2;
        }

        /// <summary>
        /// Subtracts one from the selection's enum value to index the equipped item array. In this
        /// file it is called only after HasEquippedItemSelected has returned true, either directly
        /// or through CanDropItem.
        /// </summary>
        public int GetEquippedItemSlot()
        {
            return (int)( CurrentSelection ) - 1;
        }

        private bool CanTalk()
        {
            // Talking and recon share the Talk control. CanTalk needs an NPC in range while
            // CanRecon needs none, so at most one of them can pass at a time.
            return !IsMeleeAttacking && m_npcInRange != null && PersonalHUD != null && PersonalHUD.CanTalk && !InMenu && !m_bMissionComplete;
        }

        /// <summary>
        /// Unlike CanTalk, recon ignores InMenu and mission completion, but it is blocked in
        /// m_bMinecraftMode.
        /// </summary>
        private bool CanRecon()
        {
            return !IsMeleeAttacking && m_npcInRange == null && PersonalHUD != null && PersonalHUD.CanRecon && !m_bMinecraftMode;
        }

        /// <summary>
        /// Items are used only with the gun holstered and an equipped slot selected, outside menus
        /// and outside m_bMinecraftMode.
        /// </summary>
        private bool CanUseItem()
        {
            return !IsMeleeAttacking && GunHolstered && HasEquippedItemSelected() && !m_bMinecraftMode && !InMenu;
        }

        /// <summary>
        /// Opening the inventory needs the switch-item control held, and no exosuit, grenade throw
        /// or Hurt state. A missing PersonalHUD does not block it; only an open HUD menu does.
        /// </summary>
        public bool CanSelectInventory()
        {
            return !IsDead && Controller.SwitchItem() && !(this is ExosuitPlayer) && !ThrowingGrenade() && !m_fsm.IsInState( (byte)PlayerStates.Hurt ) && ( PersonalHUD == null || !PersonalHUD.InMenu );
        }

        /// <summary>
        /// The item type is read first so a C4 charge cannot be dropped while m_droppedC4 still
        /// holds an earlier one. The remaining checks then require a holstered gun, no melee or
        /// menu, and a local player.
        /// </summary>
        private bool CanDropItem()
        {
            if( HasEquippedItemSelected() )
            {

                Inventory.EquippedItemInfo[] ItemsEquiped = Invntry.EquippedItems;
                ItemType E_ItemType = ItemType.None;

                E_ItemType = ItemsEquiped[GetEquippedItemSlot()].ItmType;

                if( E_ItemType == ItemType.C4Item && m_droppedC4 != null )
                    return false;

                return !IsMeleeAttacking &&
                        GunHolstered &&
                        !m_bMinecraftMode &&
                        !InMenu && PlayerInfo != null && PlayerInfo.IsLocalPlayer;
            }
            return false;
        }

        protected bool CanPowerJump()
        {
            return !IsMeleeAttacking;
        }

        /// <summary>
        /// Chooses IdleAimUp when up is held with the gun drawn, otherwise Idle. Without i_force
        /// the animation changes only when it differs and the Intro is not playing, so calling this
        /// every tick neither restarts the current animation nor cuts the intro short. With i_force
        /// it replays regardless, as on entering Idle.
        /// </summary>
        private void PlayStateIdleStance( bool i_pressingUp, bool i_force )
        {
            Anims next = Anims.Idle;
            if( i_pressingUp && !GunHolstered )
            {
                next = Anims.IdleAimUp;
            }

            if( i_force || ( m_currentAnim != next && !( m_currentAnim == Anims.Intro ) ) )
            {
                PlayAnimation( next );
            }
        }

        /// <summary>
        /// Up takes precedence over down, and the aim variants are chosen only with the gun drawn;
        /// a holstered gun always falls back to i_otherwise. The early return when the chosen
        /// animation is already current lets air states call this every tick without restarting it.
        /// For example, holding up with the gun drawn while JumpAimUp_C plays does nothing. i_hold
        /// is forwarded as PlayAnimation's second argument.
        /// </summary>
        private void PlayUpDownHolsteredAnimation( bool i_pressingUp, bool i_pressingDown, Anims i_up, Anims i_down, Anims i_otherwise, bool i_hold )
        {
            Anims next = i_otherwise;
            if( i_pressingUp && !GunHolstered )
            {
                if( m_currentAnim == i_up )
                {
                    return;
                }
                next = i_up;
            }
            else if( i_pressingDown && !GunHolstered )
            {
                if( m_currentAnim == i_down )
                {
                    return;
                }
                next = i_down;
            }
            else
            {
                if( m_currentAnim == i_otherwise )
                {
                    return;
                }
            }
            PlayAnimation( next, i_hold );
        }

        /// <summary>
        /// Idle runs the base character idle first, then reads input and works through a fixed
        /// priority chain each tick. Earlier checks such as victory, falling and recon pre-empt the
        /// movement requests further down the chain.
        /// </summary>
        public override void StateIdle( FSM.StateStep i_stateStep, float i_fDeltaTime )
        {
            base.StateIdle( i_stateStep, i_fDeltaTime );
            Vector2 direction = Vector2.Zero;

            bool pressedUp = false;
            bool pressedDown = false;

            // Direction and up/down presses stay at zero while in a menu, without a controller, or
            // while the switch-item control is held. Those inputs therefore cannot trigger
            // climbing, crouching or elevators during inventory selection.
            if( !InMenu && Controller != null && !Controller.SwitchItem() )
            {
                direction = Controller.GetDirection(false);

                // pressedUp and pressedDown are one-shot presses used only for the elevator. The
                // up and down flags below come from the held direction and drive climbing,
                // crouching and doors.
                pressedUp = Controller.JustPressedUp();
                pressedDown = Controller.JustPressedDown();
            }

            bool up = direction.Y > 0.0f;
            bool down = direction.Y < 0.0f;
            switch( i_stateStep )
            {
                case FSM.StateStep.Constructor:
                    // The intro plays only on the first entry into Idle. Later entries continue a
                    // melee swing, run the teleport animation backwards after a Teleport state, or
                    // force the plain idle stance.
                    if( !m_bPlayedIntroAnim )
                    {
                        m_bPlayedIntroAnim = true;
                        PlayAnimation( Anims.Intro );
                    }
                    else if( IsMeleeAttacking )
                    {
                        PlayAnimation( Anims.Melee, true );
                    }
                    else if( m_fsm.PreviousState == (byte)PlayerStates.Teleport )
                    {
                        // The teleport sound plays when the player is on screen or is the local
                        // player; the reversed animation runs either way.
                        if( IsVisibleOnScreen || PlayerInfo.IsLocalPlayer )
                            AudioManager.Singleton.PlaySound( (int)SndID.Teleport_UP );
                        PlayAnimation( Anims.Teleport );
                        Animator.PlayReversed();
                    }
                    else
                    {
                        PlayStateIdleStance( up, true );
                    }
                    break;
                case FSM.StateStep.Tick:
                    // A camera left faded out while idle fades in again here (StopFade starts the
                    // fade-in), so the player is not left faded out.
                    if ( PlayerInfo != null && Camera != null && Camera.Fader.Fadestate == FadeState.FadedOut )
                    {
                        Console.WriteLine( "Forcing fade state off." );
                        Camera.Fader.StopFade();
                    }

                    // Intro and Teleport are one-shot animations; once one finishes, the stance is
                    // forced so the normal per-tick stance update can take over.
                    if( ( m_currentAnim == Anims.Intro || m_currentAnim == Anims.Teleport ) && Animator.Finished )
                        PlayStateIdleStance( up, true );

                    // Ground detection and movement run before the transition checks below, which
                    // read ShouldFall and the body's horizontal MaxSpeed.
                    UpdateGroundDetection(i_fDeltaTime, false);
                    UpdateMovement( i_fDeltaTime );

                    // Victory is requested once per mission completion, guarded by m_bDidVictory,
                    // and it outranks every other transition.
                    if( m_bMissionComplete && !m_bDidVictory )
                    {
                        DesiredState = PlayerStates.Victory;
                    }
                    else if( ShouldFall() )
                    {
                        DesiredState = PlayerStates.Fall;
                    }
                    else if( CanRecon() && Controller.Talk() )
                    {
                        // Recon is triggered by the Talk control; CanRecon has already ensured
                        // that no NPC is in range.
                        ReadyUp( SpeechType.Recon );
                    }
                    else
                    {
                        HandleShooting();
                        HandleMelee();
                        // While a melee swing is active, the Melee animation is kept playing; when
                        // it finishes, the flag clears and Idle resumes. Otherwise the stance is
                        // refreshed, except while the teleport animation is still showing and up
                        // is not held, which lets the reversed teleport finish.
                        if( IsMeleeAttacking )
                        {

                            if( m_currentAnim != Anims.Melee )
                            {
                                PlayAnimation( Anims.Melee );
                            }
                            if( Animator.Finished )
                            {
                                IsMeleeAttacking = false;
                                PlayAnimation( Anims.Idle );
                            }
                        }
                        else
                        {
                            //Teleporting
                            if( !( m_currentAnim == Anims.Teleport ) | up )
                                PlayStateIdleStance( up, false );
                        }

                        //Elevator stuff
                        if( CanUseElevator() && ( pressedUp | pressedDown ) && PlayerInfo.IsLocalPlayer )
                        {
                            // pressedUp tells the elevator which way to go; a down press passes
                            // false.
                            m_elevator.UseElevator(pressedUp);
                        }
                        
                        // The remaining requests are checked in order, and only the first match
                        // applies: pickup, climbing up, the transceiver, and then, only when
                        // UseItem returns false, dropping, down, doors, rolling, jumping and
                        // running.
                        if( !InMenu && CanPickUp() && Controller.Pickup() )
                        {
                            DesiredState = PlayerStates.Pickup;
                        }
                        else if( up && CanClimbUp() )
                        {
                            DesiredState = PlayerStates.Climb;
                        }
                        else if( !InMenu && CurrentSelection == PlayerItemSelection.Transceiver && Controller.UseItem( false ) )
                        {
                            // With the Transceiver selected, the use-item control opens the HUD
                            // transceiver instead of using an equipped item.
                            PersonalHUD.ShowTransceiver();
                        }
                        else if( !InMenu && !UseItem() )
                        {
                            // InitEquipement runs only when DropEquippedItem reports that the drop
                            // succeeded.
                            if( CanDropItem() && Controller.DropItem() && Invntry.DropEquippedItem( this, GetEquippedItemSlot() ) )
                            {
                                InitEquipement();
                            }
                            else if( down )
                            {
                                // Holding down starts a ladder descent when one is reachable,
                                // otherwise a crouch.
                                if( CanClimbDown() )
                                {
                                    DesiredState = PlayerStates.Climb;
                                }
                                else
                                {
                                    DesiredState = PlayerStates.Crouch;
                                }
                            }
                            else if( CanUseDoor() && up )
                            {
                                DesiredState = PlayerStates.WalkInDoor;
                            }
                            else if( CanRoll() && Controller.Roll( PlayerInfo.PlayerID ) )
                            {
                                DesiredState = PlayerStates.Roll;
                            }
                            else if( HandleJump() )
                            {
                                DoJump();
                            }
                            else if( BodyComponent.Displacement.MaxSpeed.X != 0.0f )
                            {
                                if( CanRun() )
                                {
                                    DesiredState = PlayerStates.Run;
                                }
                                else
                                {
                                    BodyComponent.Displacement.MaxSpeed = new Vector3( 0.0f, BodyComponent.Displacement.MaxSpeed.Y, BodyComponent.Displacement.MaxSpeed.Z );
                                }
                            }
                        }
                    }

                    

                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// Crouch shrinks the collision box on entry, restores it on exit and stops horizontal
        /// motion. It plays Crouch_B, switches to Crouch_C once B finishes, plays Crouch_E when
        /// down is released, and requests Idle after E finishes.
        /// </summary>
        public void StateCrouch( FSM.StateStep i_stateStep, float i_fDeltaTime )
        {
            switch( i_stateStep )
            {
                case FSM.StateStep.Constructor:
                    ResizeCollisionToCrouch();
                    if( IsVisibleOnScreen ) AudioManager.Singleton.PlaySound( (int)SndID.Land );
                    if( IsMeleeAttacking )
                    {
                        PlayAnimation( Anims.MeleeCrouch, true );
                    }
                    else
                    {
                        PlayAnimation( Anims.Crouch_B );
                    }
                    // Zeroing both horizontal acceleration and max speed keeps any run speed from
                    // carrying into the crouch.
                    BodyComponent.Displacement.Acceleration = new Vector3( 0.0f, BodyComponent.Displacement.Acceleration.Y, BodyComponent.Displacement.Acceleration.Z );
                    BodyComponent.Displacement.MaxSpeed = new Vector3( 0.0f, BodyComponent.Displacement.MaxSpeed.Y, BodyComponent.Displacement.MaxSpeed.Z );
                    break;
                case FSM.StateStep.Tick:
                    HandleShooting();
                    HandleMelee();

                    UpdateGroundDetection(i_fDeltaTime, false);
                    // A melee swing started while crouched uses MeleeCrouch. When the swing
                    // finishes, the player drops back into the Crouch_C animation.
                    if( IsMeleeAttacking )
                    {
                        if( m_currentAnim != Anims.MeleeCrouch )
                        {
                            PlayAnimation( Anims.MeleeCrouch );
                        }
                        if( Animator.Finished )
                        {
                            IsMeleeAttacking = false;
                            PlayAnimation( Anims.Crouch_C );
                        }
                    }
                    if( ShouldFall() )
                    {
                        DesiredState = PlayerStates.Fall;
                    }
                    else
                    {
                        // In a menu the direction is treated as neutral, so menu navigation cannot
                        // start a run from here.
                        var direction = InMenu ? Vector2.Zero : Controller.GetDirection();
                        if( CanRoll() && Controller.Roll( PlayerInfo.PlayerID ) )
                        {
                            DesiredState = PlayerStates.Roll;
                        }
                        else if( CanRun() && direction.X != 0 )
                        {
                            DesiredState = PlayerStates.Run;
                        }
                        else
                        {
                            if( HandleJump() )
                            {
                                DoJump();
                            }
                            else
                            {
                                // Each crouch animation advances only when its own condition
                                // holds. Here direction.Y >= 0 means down is no longer held.
                                switch( m_currentAnim )
                                {
                                    // While a crouching swing is still playing, releasing down
                                    // goes straight to Idle, whose entry step continues the swing
                                    // with the standing Melee animation.
                                    case Anims.MeleeCrouch:
                                        if( direction.Y >= 0.0f )
                                        {
                                            DesiredState = (PlayerStates)States.Idle;
                                        }
                                        break;
                                    case Anims.Crouch_B:
                                        if( Animator.Finished )
                                        {
                                            PlayAnimation( Anims.Crouch_C );
                                        }
                                        break;
                                    case Anims.Crouch_C:
                                        // Standing up from Crouch_C needs down released and a
                                        // local player. Inside a menu it is still allowed once the
                                        // mission is complete and victory has not yet played, so
                                        // Idle can then start Victory.
                                        if( direction.Y >= 0.0f && ( !InMenu || ( m_bMissionComplete && !m_bDidVictory ) ) && PlayerInfo != null && PlayerInfo.IsLocalPlayer )
                                        {
                                            PlayAnimation( Anims.Crouch_E );
                                        }
                                        break;
                                    case Anims.Crouch_E:
                                        if( Animator.Finished)
                                        {
                                            DesiredState = (PlayerStates)States.Idle;
                                        }
                                        break;
                                }

                            }
                        }
                    }
                    break;
                case FSM.StateStep.Destructor:
                    // Restores the full collision box that ResizeCollisionToCrouch replaced on
                    // entry.
                    BodyComponent.CollisionRect = CollisionBox;
                    break;
            }
        }

        /// <summary>
        /// Hurt knocks the player back with PlayerSettings.HURT_IMPULSE, mirrored in X when the
        /// sprite is flipped. The state is left only once the animation has finished and the body
        /// has collided with the playfield on Y.
        /// </summary>
        public virtual void StateHurt( FSM.StateStep i_stateStep, float i_fDeltaTime )
        {
            switch( i_stateStep )
            {
                case FSM.StateStep.Constructor:
                    var hurtimpulse = PlayerSettings.HURT_IMPULSE;
                    if( Animator.HorizontalFlipped ) hurtimpulse.X = -hurtimpulse.X;
                    BodyComponent.Displacement.Acceleration = new Vector3( 0.0f, BodyComponent.Displacement.Acceleration.Y, BodyComponent.Displacement.Acceleration.Z );
                    // The X limit matches the impulse's X and the Y limit takes
                    // GetGravityMax(false); the destructor swaps MaxSpeed back to
                    // GetGravityMax(true).
                    BodyComponent.Displacement.MaxSpeed = new Vector3(hurtimpulse.X, GetGravityMax( false ).Y, BodyComponent.Displacement.MaxSpeed.Z );
                    BodyComponent.Displacement.Speed = hurtimpulse;
                    PlayAnimation( Anims.Hurt );
                    if( IsVisibleOnScreen )
                    {
                        PlayerSettings.PlayVO( PlayerSettings.VOIds.Hurt, Type );
                        AudioManager.Singleton.PlaySound( (int)SndID.HurtImpact );
                    }
                    m_bHurt = false;
                    break;
                case FSM.StateStep.Tick:
                    if( Animator.Finished && BodyComponent.HasCollidedWithPlayfieldOnY )
                    {
                        // An HP of exactly zero still returns to Idle; only a negative HP leads to
                        // Dead, and that change is made at once through ChangeState rather than
                        // through DesiredState.
                        if( HP >= 0 )
                            DesiredState = (PlayerStates)States.Idle;
                        else
                            m_fsm.ChangeState( (byte)States.Dead );
                    }
                    break;
                case FSM.StateStep.Destructor:
                    BodyComponent.Displacement.MaxSpeed = GetGravityMax( true );
                    break;
            }
        }

        /// <summary>
        /// Roll grants a short invulnerability window, moves at the weight class's roll speed in
        /// the facing direction and lowers the collision box. The roll may reverse or be held in
        /// its low pose while CanGetUp fails.
        /// </summary>
        public void StateRoll( FSM.StateStep i_stateStep, float i_fDeltaTime )
        {
            switch( i_stateStep )
            {
                case FSM.StateStep.Constructor:
                    // The timer is raised to at least 0.1667 and then extended by 0.1667 per unit
                    // of the Evasion mod total. For example, a leftover of 0.05 with an Evasion
                    // total of 2 becomes 0.1667 + 0.3334 = 0.5001. A leftover above 0.1667 is kept
                    // and extended instead.
                    m_fRollInvulnerabilityTimer = ( m_fRollInvulnerabilityTimer < 0.1667f ) ? 0.1667f : m_fRollInvulnerabilityTimer;
                    m_fRollInvulnerabilityTimer += 0.1667f*Invntry.GetModFXCumulativeValue( ModFX.Evasion );

                    BodyComponent.Displacement.Acceleration = new Vector3( 0.0f, BodyComponent.Displacement.Acceleration.Y, BodyComponent.Displacement.Acceleration.Z );
                    // Roll speed is looked up by CurrentWeight and negated when the sprite is
                    // flipped, so the roll always goes the way the sprite faces.
                    BodyComponent.Displacement.MaxSpeed = new Vector3( PlayerSettings.WEIGHTINFO[(int)CurrentWeight].m_fRollSpeed * ( Animator.HorizontalFlipped ? -1 : 1 ), BodyComponent.Displacement.MaxSpeed.Y, BodyComponent.Displacement.MaxSpeed.Z );
                    Rectangle box = BodyComponent.CollisionRect;
                    // Lowering the box to height 28 keeps its bottom edge fixed. With a
                    // CollisionBox at Y 10 and height 48, the roll box gets Y 30 and height 28, so
                    // both end at 58.
                    box.Height = 28;
                    box.Y = CollisionBox.Y + ( CollisionBox.Height - 28 );
                    BodyComponent.CollisionRect = box;
                    PlayAnimation( Anims.Roll_C );
                    if( IsVisibleOnScreen )
                    {
                        PlayerSettings.PlayVO( PlayerSettings.VOIds.Roll, Type );
                        AudioManager.Singleton.PlaySound( (int)SndID.KingRoll );
                    }
                    m_bDoneRoll = false;
                    break;
                case FSM.StateStep.Tick:
                    // The invulnerability timer counts down each tick, and the destructor zeroes
                    // whatever remains.
                    if ( m_fRollInvulnerabilityTimer > 0.0f )
                        m_fRollInvulnerabilityTimer -= i_fDeltaTime;
                    UpdateGroundDetection(i_fDeltaTime, false);
                    // A fall is requested only where CanGetUp passes; otherwise the roll keeps
                    // ticking in its low box.
                    if( ShouldFall() )
                    {
                        if( CanGetUp() )
                            DesiredState = PlayerStates.Fall;
                    }
                    else if( Animator.Finished || m_bDoneRoll )
                    {
                        // m_bDoneRoll latches the end of the roll. Once Roll_C has finished, each
                        // later tick retries CanGetUp until the full box can be restored and
                        // Roll_E started. The tick after Roll_E starts requests Idle.
                        m_bDoneRoll = true;
                        if( m_currentAnim == Anims.Roll_C )
                        {
                            if( CanGetUp() )
                            {
                                BodyComponent.CollisionRect = CollisionBox;
                                PlayAnimation( Anims.Roll_E );
                            }
                        }
                        else
                        {
                            DesiredState = (PlayerStates)States.Idle;
                        }
                    }
                    // A horizontal playfield collision during Roll_C while unable to stand
                    // reverses the roll. The sprite flips, the X max speed is negated, and the
                    // roll is marked done so it ends once CanGetUp passes.
                    if( m_currentAnim == Anims.Roll_C &&
                        BodyComponent.PlayfieldCollision.X != 0.0f && !CanGetUp() )
                    {
                        m_bDoneRoll = true;
                        Animator.HorizontalFlipped = !Animator.HorizontalFlipped;
                        BodyComponent.Displacement.MaxSpeed = new Vector3(
                            -BodyComponent.Displacement.MaxSpeed.X,
                            BodyComponent.Displacement.MaxSpeed.Y,
                            BodyComponent.Displacement.MaxSpeed.Z );
                    }
                    break;
                case FSM.StateStep.Destructor:
                    // Exit clears invulnerability and horizontal speed. The full box is restored
                    // only when CanGetUp passes; otherwise the low box stays for the next state.
                    m_fRollInvulnerabilityTimer = 0.0f;
                    BodyComponent.Displacement.MaxSpeed = new Vector3( 0.0f, BodyComponent.Displacement.MaxSpeed.Y, BodyComponent.Displacement.MaxSpeed.Z );
                    if( CanGetUp() )
                        BodyComponent.CollisionRect = CollisionBox;
                    break;
            }
        }

        /// <summary>
        /// Run keeps moving through UpdateMovement and returns to Idle once the horizontal MaxSpeed
        /// is zero.
        /// </summary>
        public void StateRun( FSM.StateStep i_stateStep, float i_fDeltaTime )
        {
            switch( i_stateStep )
            {
                case FSM.StateStep.Constructor:
                    PlayAnimation( Anims.Run );
                    break;
                case FSM.StateStep.Tick:
                    UpdateGroundDetection(i_fDeltaTime, false);
                    UpdateMovement( i_fDeltaTime );
                    HandleShooting();
                    HandleMelee();
                    if( Animator.HasJustChangedFrame )
                    {
                        if( IsVisibleOnScreen )
                        {
                            // Footstep sounds are tied to frames 3 and 7 of the run animation and
                            // fire only on the tick a frame changes, so a frame held over several
                            // ticks plays its sound once.
                            if( Animator.CurrentFrameID == 3 )
                                AudioManager.Singleton.PlaySound( (int)SndID.KingFootstep1 );
                            else if( Animator.CurrentFrameID == 7 )
                                AudioManager.Singleton.PlaySound( (int)SndID.KingFootstep2 );
                        }
                    }
                    // When no grenade is being thrown and UseItem returns true, the rest of this
                    // tick is skipped, so no other transition is requested on that frame.
                    if( !ThrowingGrenade() )
                        if( UseItem() )
                            break;
                    if( CanPickUp() && Controller.Pickup() )
                    {
                        DesiredState = PlayerStates.Pickup;
                    }
                    else if( IsMeleeAttacking )
                    {
                        // A melee swing started while running is handed to Idle, whose entry step
                        // continues the Melee animation.
                        PlayAnimation( Anims.Melee );
                        DesiredState = (PlayerStates)States.Idle;
                    }
                    else if( CanRoll() && Controller.Roll( PlayerInfo.PlayerID ) )
                    {
                        DesiredState = PlayerStates.Roll;
                    }
                    else if( HandleJump() )
                    {
                        DoJump();
                    }
                    else if( ShouldFall() )
                    {
                        DesiredState = PlayerStates.Fall;
                    }
                    else if( BodyComponent.Displacement.MaxSpeed.X == 0.0f )
                    {
                        DesiredState = (PlayerStates)States.Idle;
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// The throw stops horizontal movement and can be cancelled by a jump. The grenade is
        /// released on frame 8, for the local player only, with mGrenadeThrown limiting it to once
        /// per entry into this state.
        /// </summary>
        public void StateThrowGrenade( FSM.StateStep i_stateStep, float i_fDeltaTime )
        {
            switch( i_stateStep )
            {
                case FSM.StateStep.Constructor:
                    StopXSpeed();
                    // ThrowingGrenade() is passed as PlayAnimation's second argument. Fall
                    // switches into this state on landing while a throw is in progress.
                    PlayAnimation( Anims.ThrowGrenade, ThrowingGrenade() );
                    mGrenadeThrown = false;
                    break;
                case FSM.StateStep.Tick:
                    if (HandleJump()) //Allow jump cancel
                    {
                        DoJump();
                    }
                    else if( Animator.Finished )
                        DesiredState = (PlayerStates)States.Idle;
                    // Frame 8 is tested only on the tick the frame changes. Remote players never
                    // call ThrowGrenade here.
                    if( Animator.HasJustChangedFrame && Animator.CurrentFrameID == 8 && PlayerInfo.IsLocalPlayer )
                    {
                        if( !mGrenadeThrown )
                        {
                            ThrowGrenade();
                            mGrenadeThrown = true;

                        }

                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// Jump sets an upward speed of -195 with in-air horizontal control; negative Y rises, as
        /// the switch to Fall once Speed.Y &gt;= 0 shows. It may hold displacement off for a short
        /// wind-up (phase B), then rises in phase C until falling or landing. Holding power jump
        /// adds extra upward speed while rising.
        /// </summary>
        public void StateJump( FSM.StateStep i_stateStep, float i_fDeltaTime )
        {
            var direction = Vector2.Zero;
            if( !InMenu && Controller != null ) direction = Controller.GetDirection();

            bool up = direction.Y > 0.0f;
            bool down = direction.Y < 0.0f;
            switch( i_stateStep )
            {
                case FSM.StateStep.Constructor:
                    // Records the take-off height in m_fFallPeakHeight, which Fall also sets on
                    // entry.
                    m_fFallPeakHeight = Position.Y;
                    var speed = BodyComponent.Displacement.Speed;
                    // Horizontal speed is the stick's X times the weight class's in-air speed, so
                    // a neutral stick jumps straight up.
                    speed.X = direction.X * PlayerSettings.WEIGHTINFO[(int)CurrentWeight].m_fInAirSpeed;
                    speed.Y = -195.0f;
                    BodyComponent.Displacement.Speed = speed;
                    // m_fPowerJump is reset at every jump start, giving each jump a fresh
                    // power-jump force that the tick then decays, or zeroes once the button is
                    // released.
                    m_fPowerJump = -3192.0f;
                    // A jump out of ThrowGrenade keeps the throw's current frame in
                    // ThrowGrenadeAir and skips the wind-up.
                    if( m_fsm.PreviousState == (byte)PlayerStates.ThrowGrenade )
                    {
                        PlayAnimation( Anims.ThrowGrenadeAir, i_bKeepFrame: true );
                        m_airPhase = InAirPhase.C;
                    }
                    else if( m_fsm.PreviousState != (byte)PlayerStates.Fall && m_fsm.PreviousState != (byte)PlayerStates.Climb)
                    {
                        // From the ground, displacement is disabled for a wind-up of 0.1, or none
                        // for Playertwo, which also starts directly in phase C with its C
                        // animations. Coming from Fall or Climb, no wind-up is used.
                        BodyComponent.Displacement.Enabled = false;
                        m_fJumpBeginDuration = ( Type == PlayerType.Playertwo ) ? 0.0f : 0.1f;
                        if( IsMeleeAttacking )
                        {
                            PlayAnimation( Anims.MeleeAir, i_bKeepFrame: true );
                        }
                        else
                        {
                            if( Type == PlayerType.Playertwo )
                                PlayUpDownHolsteredAnimation( up, down, Anims.JumpAimUp_C, Anims.JumpAimDown_C, Anims.Jump_C, true );
                            else
                                PlayUpDownHolsteredAnimation( up, down, Anims.JumpAimUp_B, Anims.JumpAimDown_B, Anims.Jump_B, true );
                        }
                        m_airPhase = ( Type == PlayerType.Playertwo ) ? InAirPhase.C : InAirPhase.B;
                    }
                    else
                    {
                        if( IsMeleeAttacking )
                        {
                            PlayAnimation( Anims.MeleeAir, i_bKeepFrame: true );
                        }
                        else
                        {
                            PlayUpDownHolsteredAnimation( up, down, Anims.JumpAimUp_C, Anims.JumpAimDown_C, Anims.Jump_C, true );
                        }
                        m_airPhase = InAirPhase.C;
                    }
                    break;
                case FSM.StateStep.Tick:
                    UpdateGroundDetection(i_fDeltaTime, true);
                    // Both calls take true here, as in Fall, unlike the ground states.
                    UpdateMovement( i_fDeltaTime, true );
                    HandleShooting();
                    HandleMelee();

                    // A finished air swing restores the B jump animations. In phase C the phase
                    // handling below may replace them with C animations on the same tick.
                    if( IsMeleeAttacking )
                    {
                        if( m_currentAnim != Anims.MeleeAir )
                        {
                            PlayAnimation( Anims.MeleeAir );
                        }
                        if( Animator.Finished )
                        {
                            IsMeleeAttacking = false;
                            PlayUpDownHolsteredAnimation( up, down, Anims.JumpAimUp_B, Anims.JumpAimDown_B, Anims.Jump_B, true );
                        }
                    }
                    else if( !ThrowingGrenade() ) UseItem();

                    // Power jump applies only once displacement is on, that is after the wind-up,
                    // and only while still rising. Releasing the button or reaching the apex
                    // zeroes m_fPowerJump for the rest of the jump.
                    if( BodyComponent.Displacement.Enabled )
                    {
                        if( Controller.PowerJump() && BodyComponent.Displacement.Speed.Y < 0.0f )
                        {
                            var tempSpeed = BodyComponent.Displacement.Speed;
                            tempSpeed.Y += m_fPowerJump * (float)i_fDeltaTime;
                            BodyComponent.Displacement.Speed = tempSpeed;

                            // Slow down the power jump force.
                            float fPowerJumpDec = m_fPowerJump * 0.2f * (float)i_fDeltaTime * 60.0f;
                            // Each boosted tick scales the force by 1 - 0.2*dt*60. At dt = 1/60,
                            // the first tick adds -3192/60 = -53.2 to Speed.Y and leaves -2553.6
                            // for the next tick. With dt above 1/12 the product would turn
                            // positive, and Math.Min clamps it to 0.
                            m_fPowerJump = Math.Min( 0.0f, m_fPowerJump - fPowerJumpDec );
                        }
                        else
                            m_fPowerJump = 0;
                    }

                    switch( m_airPhase )
                    {
                        case InAirPhase.B:
                            // Phase B counts down the wind-up. When it ends, displacement turns on
                            // and, unless a swing is active, the C animation starts. During a
                            // swing the phase stays B and the enable repeats on later ticks.
                            m_fJumpBeginDuration -= (float)i_fDeltaTime;
                            if( m_fJumpBeginDuration <= 0.0f )
                            {
                                BodyComponent.Displacement.Enabled = true;
                                if( !IsMeleeAttacking )
                                {
                                    PlayUpDownHolsteredAnimation( up, down, Anims.JumpAimUp_C, Anims.JumpAimDown_C, Anims.Jump_C, false );
                                    m_airPhase = InAirPhase.C;
                                }
                            }
                            else
                            {
                                if( !IsMeleeAttacking )
                                {
                                    PlayUpDownHolsteredAnimation( up, down, Anims.JumpAimUp_B, Anims.JumpAimDown_B, Anims.Jump_B, true );
                                }
                            }
                            break;
                        case InAirPhase.C:
                            // Displacement is forced on every phase C tick, which also covers
                            // Playertwo's jump that enters C with displacement off.
                            BodyComponent.Displacement.Enabled = true;
                            // A throw carried over from ThrowGrenade releases its grenade here on
                            // frame 8.
                            if( ThrowingGrenade() && Animator.HasJustChangedFrame && Animator.CurrentFrameID == 8 )
                            {
                                ThrowGrenade();
                            }
                            // Once vertical speed reaches zero or turns downward, Fall takes over
                            // the air animations.
                            if (BodyComponent.Displacement.Speed.Y >= 0.0f)
                            {
                                DesiredState = PlayerStates.Fall;
                            }
                            else
                            {
                                if( !IsMeleeAttacking && ( !ThrowingGrenade() || Animator.Finished ) )
                                {
                                    PlayUpDownHolsteredAnimation( up, down, Anims.JumpAimUp_C, Anims.JumpAimDown_C, Anims.Jump_C, true );
                                }

                            }
                            break;
                    }

                    // Landing needs non-negative vertical speed and a negative playfield collision
                    // on Y. A jump pressed at that moment chains straight into another jump, an
                    // active swing lands in Idle to continue it, and otherwise Land is requested.
                    if( BodyComponent.Displacement.Speed.Y >= 0.0f &&
                        BodyComponent.PlayfieldCollision.Y < 0.0f )
                    {
                        if( HandleJump() )
                        {
                            DoJump();
                        }
                        else
                        {
                            if( IsMeleeAttacking )
                            {
                                DesiredState = (PlayerStates)States.Idle;
                            }
                            else
                            {
                                DesiredState = PlayerStates.Land;
                            }
                        }
                    }
                    else if( direction.Y > 0.0f && m_nearLadder != null && m_nearLadder.GetActorPosition( this ) < 0.9f )
                    {
                        // Holding up near a ladder below its 0.9 position grabs the ladder
                        // mid-air.
                        DesiredState = PlayerStates.Climb;
                    }
                    break;
                case FSM.StateStep.Destructor:
                    // Exit re-enables displacement in case the wind-up was cut short, and restores
                    // gravity acceleration on Y for the next state.
                    BodyComponent.Displacement.Enabled = true;
                    BodyComponent.Displacement.Acceleration = new Vector3( BodyComponent.Displacement.Acceleration.X, PlayerSettings.GRAVITY_ACCEL.Y, BodyComponent.Displacement.Acceleration.Z );
                    break;
            }
        }

        /// <summary>
        /// Fall follows Jump's phase handling with Fall_B and Fall_C animations and adds the
        /// parachute mod. On landing it can chain a jump or hand an ongoing grenade throw to
        /// ThrowGrenade.
        /// </summary>
        public void StateFall( FSM.StateStep i_stateStep, float i_fDeltaTime )
        {
            var direction = Vector2.Zero;
            if( !InMenu && Controller != null ) direction = Controller.GetDirection();

            bool up = direction.Y > 0.0f;
            bool down = direction.Y < 0.0f;
            switch( i_stateStep )
            {
                case FSM.StateStep.Constructor:
                    // The parachute timer and m_fFallPeakHeight restart on every entry, so each
                    // fall is measured from where it began.
                    m_parachuteTimer = 0;
                    m_fFallPeakHeight = Position.Y;
                    m_airPhase = InAirPhase.B;
                    // With a throw in progress, Fall_B is skipped and the throw animation keeps
                    // playing in phase C.
                    if( !ThrowingGrenade() )
                    {
                        if( IsMeleeAttacking )
                        {
                            PlayAnimation( Anims.MeleeAir, i_bKeepFrame: true );
                        }
                        else
                        {
                            PlayUpDownHolsteredAnimation( up, down, Anims.FallAimUp_B, Anims.FallAimDown_B, Anims.Fall_B, true );
                        }
                    }
                    else
                        m_airPhase = InAirPhase.C;
                    break;
                case FSM.StateStep.Tick:
                    UpdateGroundDetection(i_fDeltaTime, true);
                    UpdateMovement( i_fDeltaTime, true );
                    HandleShooting();
                    HandleMelee();

                    m_parachuteTimer += i_fDeltaTime;
                    // The parachute opens only after m_parachuteTimer passes 0.45, with at least
                    // one Parachute mod, while it is hidden, and once downward speed has reached
                    // GetGravityMax(true).Y. It is placed 32 units above the player's position.
                    if( m_parachuteTimer > 0.45f && Invntry.GetModFXCount( ModFX.Parachute ) > 0 && !m_parachute.Visible && BodyComponent.Displacement.Speed.Y >= GetGravityMax( true ).Y )
                    {
                        m_parachute.Visible = true;
                        m_parachute.CurrentAnimation = 0;
                        m_parachute.SetPosition( Position - new Vector3( 0, 32, 0 ) );
                    }

                    if( IsMeleeAttacking )
                    {
                        if( m_currentAnim != Anims.MeleeAir )
                        {
                            PlayAnimation( Anims.MeleeAir );
                        }
                        if( Animator.Finished )
                        {
                            IsMeleeAttacking = false;
                            // When a swing ends, the fall animation for the current phase is
                            // restored.
                            switch( m_airPhase )
                            {
                                case InAirPhase.B:
                                    PlayUpDownHolsteredAnimation( up, down, Anims.FallAimUp_B, Anims.FallAimDown_B, Anims.Fall_B, true );
                                    break;
                                case InAirPhase.C:
                                    PlayUpDownHolsteredAnimation( up, down, Anims.FallAimUp_C, Anims.FallAimDown_C, Anims.Fall_C, true );
                                    break;
                            }
                        }
                    }
                    else
                    {
                        if( !ThrowingGrenade() ) UseItem();
                        switch( m_airPhase )
                        {
                            case InAirPhase.B:
                                // Phase B keeps Fall_B playing until it finishes, then switches to
                                // Fall_C and phase C.
                                if( Animator.Finished )
                                {
                                    PlayUpDownHolsteredAnimation( up, down, Anims.FallAimUp_C, Anims.FallAimDown_C, Anims.Fall_C, true );
                                    m_airPhase = InAirPhase.C;
                                }
                                else
                                {
                                    PlayUpDownHolsteredAnimation( up, down, Anims.FallAimUp_B, Anims.FallAimDown_B, Anims.Fall_B, true );
                                }
                                break;
                            case InAirPhase.C:

                                // During a throw, the grenade is released on frame 8, and the fall
                                // animation waits until the throw animation finishes.
                                if( ThrowingGrenade() && !Animator.Finished )
                                {
                                    if( Animator.HasJustChangedFrame && Animator.CurrentFrameID == 8 )
                                        ThrowGrenade();
                                }
                                else
                                    PlayUpDownHolsteredAnimation( up, down, Anims.FallAimUp_C, Anims.FallAimDown_C, Anims.Fall_C, true );
                                break;
                        }
                    }
                    if( BodyComponent.Displacement.Speed.Y >= 0.0f &&
                        BodyComponent.PlayfieldCollision.Y < 0.0f )
                    {
                        // A jump pressed on landing also plays ExosuitJumpShort. Without one, a
                        // throw in progress continues in ThrowGrenade, a swing continues in Idle,
                        // and otherwise Land is requested.
                        if( HandleJump() )
                        {
                            DoJump();
                            AudioManager.Singleton.PlaySound( (int)SndID.ExosuitJumpShort );
                        }
                        else
                        {
                            if( ThrowingGrenade() )
                            {
                                DesiredState = PlayerStates.ThrowGrenade;
                            }
                            else if( IsMeleeAttacking )
                            {
                                DesiredState = (PlayerStates)States.Idle;
                            }
                            else
                            {
                                DesiredState = PlayerStates.Land;
                            }
                        }
                    }
                    else if( direction.Y > 0.0f && m_nearLadder != null && m_nearLadder.GetActorPosition( this ) < 0.9f )
                    {
                        DesiredState = PlayerStates.Climb;
                    }

                    break;
                case FSM.StateStep.Destructor:
                    // If the parachute was opened during this fall, exit switches it to animation
                    // 1 rather than hiding it.
                    if (m_parachute.Visible)
                    {
                        m_parachute.CurrentAnimation = 1;
                    }
                    break;
            }
        }
    }
}
