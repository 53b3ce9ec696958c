/*
 * Defines an exosuit-controlled player that replaces the base player's movement and combat with
 * its own seven FSM states (idle, walk, punch, slash, jump, fall, land) and overrides hurt and
 * death. Idle and walk read the controller each tick and branch to slash, a chain punch, jump or
 * fall; jumps run JumpA→JumpB→JumpC, then ExoFall, ExoLand and back to ExoIdle. The punch shares
 * chainLengthRatio: UpdateChainPos sets it each tick, and RenderChain and GetAttackBox both turn
 * it into a distance through GetChainLength. Attack-state constructors swap m_attackBoxDmgInfo to
 * punch or slash damage and their destructors restore body-contact damage, whose id Tick refreshes
 * periodically. Init must run before punching because it computes the chain timing from animation
 * data.
 */
namespace Paris.Game.Actor
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Text;

    using Paris;
    using Paris.AnimationData;
    using Paris.Damage;
    using Paris.Engine;
    using Paris.Engine.Audio;
    using Paris.Engine.Context;
    using Paris.Engine.Graphics;
    using Paris.Engine.Graphics.Animations;
    using Paris.Engine.Physic;
    using Paris.Engine.Scene;
    using Paris.Engine.System;
    using Paris.Game.Data;
    using Paris.System.FSM;

    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;

    public class ExosuitPlayer : Player
    {
        /// <summary>
        /// Offset from the actor position to the point where the chain starts, given for facing
        /// right; RenderChain and GetAttackBox negate X when facing left.
        /// </summary>
        private static readonly Vector2 CHAIN_OFFSET = new Vector2(38, -52);
        /// <summary>
        /// Four per-element multipliers returned by ElementalResistance, all equal to the
        /// RawResistance value.
        /// </summary>
        private static readonly float[] ELEM_RESIST = new float[] { 0.85f, 0.85f, 0.85f, 0.85f };

        protected enum ExosuitPlayerStates
        {
            /// <summary>
            /// Numbering starts at 24 and continues consecutively to 30. The values are cast to
            /// byte for m_fsm.SetState/ChangeState, and AddStates registers the seven handlers
            /// after the base states in this same order.
            /// </summary>
            ExoIdle = 24,
            ExoWalk,
            ExoPunch,
            ExoSlash,
            ExoJump,
            ExoFall,
            ExoLand,
        }

        /// <summary>
        /// First PunchA frame of the chain extension: Init sums frame durations from here to the
        /// end, and StateExoPunch plays sound 72 on entering it.
        /// </summary>
        const int CHAIN_OUT_START_FRAME = 13;
        const int CHAIN_IN_END_FRAME = 5;
        /// <summary>
        /// Horizontal reach of the claw when the ratio is 1, since GetChainLength multiplies it by
        /// sin(90°) = 1.
        /// </summary>
        const float CHAIN_MAX_LENGTH = 300;

        /// <summary>
        /// SwordAttackA frame on which the impact sound and camera shake fire.
        /// </summary>
        const int SWORDATTACK_HIT_GROUND_FRAME = 9;

        /// <summary>
        /// Played in order by PlayFootstep, wrapping back to the first entry after the fourth.
        /// </summary>
        static readonly int[] FOOTSTEP_SND = new int[] { 64, 65, 66, 67 };

        /// <summary>
        /// Walk animation frames on which a footstep plays, checked only on the tick the frame is
        /// entered.
        /// </summary>
        const int FOOTSTEP_FRM_1 = 2;
        const int FOOTSTEP_FRM_2 = 6;

        /// <summary>
        /// Seconds the chain takes to retract during PunchB; the ratio falls linearly from 1 to 0
        /// over this time, then PunchC starts.
        /// </summary>
        const float CHAIN_IN_DURATION = 0.8f;

        /// <summary>
        /// Default contact damage. Tick compares the current damage to this value exactly to tell
        /// whether contact damage, rather than an attack, is active.
        /// </summary>
        const float BODY_DMG = 5500;
        const float PUNCH_DMG = 6000;
        const float SLASH_DMG = 8000;

        /// <summary>
        /// Extension of the chain, 0 when retracted and 1 at full reach; only positive values cause
        /// drawing or a claw hitbox.
        /// </summary>
        float chainLengthRatio = 0;
        /// <summary>
        /// Total duration of PunchA frames from CHAIN_OUT_START_FRAME to the last, computed in
        /// Init.
        /// </summary>
        float chainOutDuration = 0;
        /// <summary>
        /// Full PunchA duration; the chain starts extending at startPunchDuration -
        /// chainOutDuration.
        /// </summary>
        float startPunchDuration = 0;

        /// <summary>
        /// Seconds of contact-damage time accumulated since the last damage id refresh. It is not
        /// cleared when an attack replaces the damage info, so partial time carries over.
        /// </summary>
        float dmgTimerIDReset = 0;


        /// <summary>
        /// Second sprite sharing the player's animation set, drawn over the body with the same
        /// animation and frame while the hurt timer runs.
        /// </summary>
        protected AnimatedObject2d m_overlay = new AnimatedObject2d();

        /// <summary>
        /// Index of the next entry in FOOTSTEP_SND.
        /// </summary>
        int currentFootStepID = 0;

        public override bool GunHolstered { get { return true; } }

        public override Vector2 CameraOffset { get { return PlayerSettings.EXOSUIT_CAMERAFOLLOW_OFFSET; } }

        public override float RawResistance { get { return 0.85f; } }

        public override float[] ElementalResistance { get { return ELEM_RESIST; } }

        public override Vector2 SpeechBubbleOffset { get { return new Vector2(0, -60); } }

        protected override bool FlipToDamageOnHurt { get { return false; } }

        public override void Init()
        {
            base.Init();

            ContextManager context = ContextManager.Singleton;
            // Example: if PunchA lasts 1.0 s and its frames from 13 onward total 0.25 s, the chain
            // is released 0.75 s into the animation.
            startPunchDuration = Animator.GetAnimationDuration((int)Exosuit_emptyAnimList.PunchA);
            chainOutDuration = 0;
            for (int i = CHAIN_OUT_START_FRAME; i < Animator.AnimationData.AnimationList[(int)Exosuit_emptyAnimList.PunchA].frame.Count; ++i)
                chainOutDuration += Animator.AnimationData.AnimationList[(int)Exosuit_emptyAnimList.PunchA].frame[i].frameDuration;

            // Uses the same animation set path so Render can draw the overlay with the body's
            // animation and frame ids.
            m_overlay.AnimationSetPath = Animator.AnimationSetPath;
            m_overlay.Init();
        }

        public override void SetPlayerInfo(PlayerInfo i_playerInfo)
        {
            base.SetPlayerInfo(i_playerInfo);

            // If the camera is mid fade-out when player info is assigned, the fade is halted
            // rather than left to finish.
            if (Camera != null && Camera.Fader.Fadestate == Paris.Engine.Graphics.FadeState.FadingOut)
                Camera.Fader.StopFade();
        }

        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);
            m_overlay.Tick(i_fDeltaTime);

            // Body contact damage: re-enable the damage id periodically
            if (m_attackBoxDmgInfo.Damage == BODY_DMG)
            {
                // Only counts while contact damage is active. At 60 ticks per second the id
                // refreshes roughly every 120 ticks.
                dmgTimerIDReset += i_fDeltaTime;
                if (dmgTimerIDReset >= 2)
                {
                    m_attackBoxDmgInfo.RefreshID();
                    dmgTimerIDReset = 0;
                }
            }
        }

        public override void Uninit()
        {
            base.Uninit();
            m_overlay.Uninit();
        }

        protected override void AddStates()
        {
            base.AddStates();
            // Registered after the base states in the same order as ExosuitPlayerStates, starting
            // at ExoIdle.
            m_fsm.AddState(new FSM.State(StateExoIdle));
            m_fsm.AddState(new FSM.State(StateExoWalk));
            m_fsm.AddState(new FSM.State(StateExoPunch));
            m_fsm.AddState(new FSM.State(StateExoSlash));
            m_fsm.AddState(new FSM.State(StateExoJump));
            m_fsm.AddState(new FSM.State(StateExoFall));
            m_fsm.AddState(new FSM.State(StateExoLand));
        }

        public override void ApplyPlayerPalette()
        {
            // Maps network ids 0-3 to a texture index; any other id leaves m_playerTexture
            // unchanged before it is applied.
            switch (PlayerNetID) {
                case 0: m_playerTexture = 1; break;
                case 1: m_playerTexture = 3; break;
                case 2: m_playerTexture = 0; break;
                case 3: m_playerTexture = 2; break;
            }
            Animator.CurrentAnimationTexture = m_playerTexture;
        }

        public override void Reset()
        {
            base.Reset();
            chainLengthRatio = 0;
            m_fHurtTimer = 0;
            m_overlay.Reset();
            // The overlay starts fully transparent and blinks by toggling visibility; DoHurt later
            // changes its blink color and time.
            m_overlay.CurrentAnimationTexture = 4;
            m_overlay.AnimColor = Color.Transparent;
            m_overlay.BlinkColor = Boss.HURT_FLASH_COLOR;
            m_overlay.BlinkType = AnimatedObject2d.BlinkTypes.Visibility;
            // Reset always returns to contact damage and ExoIdle, whatever state or attack was
            // active.
            m_attackBoxDmgInfo = new MKDamageInfo(this, BODY_DMG, 0f, ElementalType.Count, DamageType.Normal, false);
            m_fsm.SetState((byte)ExosuitPlayerStates.ExoIdle);
        }

        public override void DoJump()
        {
            // A negative Y direction while not already in ExoJump sets FallThru instead of
            // jumping. In every other case, including while already jumping, ExoJump is requested.
            if (Controller.GetDirection().Y < 0 && !m_fsm.IsInState((byte)ExosuitPlayerStates.ExoJump))
            {
                BodyComponent.FallThru = true;
            }
            else
            {
                m_fsm.ChangeState((byte)ExosuitPlayerStates.ExoJump);
            }
        }

        void UpdateMovement(float i_fDeltaTime, bool i_bInAir)
        {
            // Stays zero while InMenu, so menu input neither moves nor turns the suit.
            Vector2 v = Vector2.Zero;
            if (!InMenu)
                v = Controller.GetDirection();

            if (i_bInAir)
            {
                // Air control uses acceleration 60 against 1080 on the ground. Max X speed is v.X
                // * 120, so its sign carries direction: v.X = -1 gives -120, and no input gives 0,
                // which the idle and walk states read to choose between them.
                BodyComponent.Displacement.Acceleration = new Vector3(60, BodyComponent.Displacement.Acceleration.Y, BodyComponent.Displacement.Acceleration.Z);
                BodyComponent.Displacement.MaxSpeed = new Vector3(v.X * 120, BodyComponent.Displacement.MaxSpeed.Y, BodyComponent.Displacement.MaxSpeed.Z);
                // In the air, touching the playfield horizontally with no horizontal input zeroes
                // X speed, so the body does not keep pushing into the wall.
                if (BodyComponent.PlayfieldCollision.X != 0 && v.X == 0)
                {
                    Vector3 speed = BodyComponent.Displacement.Speed;
                    speed.X = 0;
                    BodyComponent.Displacement.Speed = speed;
                }
            }
            else
            {
                BodyComponent.Displacement.Acceleration = new Vector3(1080, BodyComponent.Displacement.Acceleration.Y, BodyComponent.Displacement.Acceleration.Z);
                BodyComponent.Displacement.MaxSpeed = new Vector3(v.X * 120, BodyComponent.Displacement.MaxSpeed.Y, BodyComponent.Displacement.MaxSpeed.Z);
            }

            if (v.X != 0)
            {
                bool movingRight = v.X > 0;

                // Facing right means not flipped; the sprite turns only when input and facing
                // disagree and CanFlip allows it.
                if (movingRight != !Animator.HorizontalFlipped)
                {
                    if (CanFlip())
                    {
                        Animator.HorizontalFlipped = !Animator.HorizontalFlipped;
                    }
                }
            }
        }

        void UpdateChainPos()
        {
            // Derives chainLengthRatio from the punch phase; any other animation, including
            // PunchC, gives 0.
            switch ((Exosuit_emptyAnimList)Animator.CurrentAnimation)
            {
                case Exosuit_emptyAnimList.PunchA:
                    float thisepTime = Animator.CurrentTimeInAnimation;
                    // Example: startPunchDuration 1.0 and chainOutDuration 0.25 give a release at
                    // 0.75 s; at 0.85 s the ratio is (0.85 - 0.75) / 0.25 = 0.4, reaching 1 at the
                    // end of PunchA.
                    float chainRelease = startPunchDuration - chainOutDuration;
                    if (thisepTime > chainRelease)
                        chainLengthRatio = (thisepTime - chainRelease) / (chainOutDuration);
                    else
                        chainLengthRatio = 0;
                    break;
                case Exosuit_emptyAnimList.PunchB:
                    // m_fLocalTimer is zeroed when PunchB starts. At 0.4 s the ratio is 1 - 0.4 /
                    // 0.8 = 0.5, and Math.Max keeps it from dropping below 0.
                    chainLengthRatio = Math.Max(0, 1 - (m_fLocalTimer / CHAIN_IN_DURATION));
                    break;
                default:
                    chainLengthRatio = 0;
                    break;
            }
        }

        protected override void DoHurt(DamageInfo i_dmg)
        {
            base.DoHurt(i_dmg);

            // Each hit sets the overlay to blink red at alpha 160 with a 0.05 s blink time.
            m_overlay.BlinkColor = new Color(Color.Red, 160);
            m_overlay.BlinkTime = 0.05f;
        }

        void RenderChain()
        {
            // Called from the punch state's Render step; draws nothing while the chain is
            // retracted.
            if (chainLengthRatio > 0)
            {
                Vector2 origin = Position2D;
                bool faceRight = IsFacingRight;

                float length = GetChainLength(chainLengthRatio);
                float depth = GetRenderPriority();

                // Frame 0 of Claw gives the head size; the head is centered vertically on the
                // chain line but not shifted horizontally.
                Rectangle chainPiece = Animator.AnimationData.AnimationList[(int)Exosuit_emptyAnimList.Claw].frame[0].rect;
                Vector2 chainPieceSize = new Vector2(chainPiece.Width, chainPiece.Height);
                Vector2 chainPieceOriginTopLeft = new Vector2(chainPiece.Width / 2, chainPiece.Height / 2);
                Vector2 chainPieceSpeed = new Vector2(length, 0);

                Vector2 topLeftOffsetRelativToSpawn = CHAIN_OFFSET;
                Vector2 topLeftOffsetRelativeToChainPiece = -chainPieceOriginTopLeft; topLeftOffsetRelativeToChainPiece.X = 0;

                // Facing left mirrors both the spawn offset and the extension, so the chain grows
                // to the left.
                if (!faceRight)
                {
                    topLeftOffsetRelativToSpawn.X = -topLeftOffsetRelativToSpawn.X;
                    chainPieceSpeed.X = -chainPieceSpeed.X;
                }

                //render head
                Animator.AnimationData.Render(Position2D + topLeftOffsetRelativToSpawn + chainPieceSpeed + topLeftOffsetRelativeToChainPiece, (int)Exosuit_emptyAnimList.Claw, 0, Animator.CurrentAnimationTexture,
                !faceRight, false, 0f, depth);

                Rectangle link = Animator.AnimationData.AnimationList[(int)Exosuit_emptyAnimList.Chain].frame[0].rect;
                // Pixels left to cover with links, from the spawn point to the head center minus
                // half the head width plus one extra link. Example: length 150, claw width 40 and
                // link width 10 give 150 - 20 + 10 = 140, so 14 links.
                float todo = Math.Abs(chainPieceSpeed.X) - chainPieceOriginTopLeft.X + link.Width;
                Vector2 linkSize = new Vector2(link.Width, link.Height);
                Vector2 linkOriginTopLeft = new Vector2((int)(linkSize.X / 2), (int)(linkSize.Y / 2));
                // Starts one link width back from the head position (half for the link origin,
                // half via the next line), then steps toward the spawn point.
                Vector2 accumulated = chainPieceSpeed - new Vector2(linkOriginTopLeft.X * (faceRight ? 1 : -1), linkOriginTopLeft.Y);
                accumulated.X -= linkSize.X * (faceRight ? 0.5f : -0.5f);

                while (todo > 0)
                {
                    todo -= linkSize.X;
                    //render link
                    Animator.AnimationData.Render(Position2D + topLeftOffsetRelativToSpawn + accumulated, (int)Exosuit_emptyAnimList.Chain, 0, Animator.CurrentAnimationTexture,
                    !faceRight, false, 0f, depth - 0.001f);
                    // Each step moves one link width back toward the suit, leftward when facing
                    // right and rightward when facing left.
                    accumulated.X -= faceRight ? linkSize.X : -linkSize.X;
                }

            }
        }

        float GetChainLength(float i_ratio)
        {

            // Maps the ratio through a quarter sine, so the claw moves fast at first and slows
            // near full reach. Example: ratio 0.5 gives 45° and 300 * 0.707 ≈ 212 pixels; ratio 1
            // gives 300.
            float angle = i_ratio * 90; // Put on a 0-90 degree scale
            float length = CHAIN_MAX_LENGTH;

            float rads = ParisMath.DegreeToRadian(angle);
            float translationX = length * (float)Math.Sin(rads);

            return translationX;
        }

        public override CollisionMask GetAttackBoxType()
        {
            return (CollisionMask)140;
        }

        public override Rectangle GetAttackBox()
        {
            // The attack box follows the claw only in ExoPunch while the chain is out; otherwise,
            // including the wind-up, the base box is used.
            if (m_fsm.IsInState((byte)ExosuitPlayerStates.ExoPunch))
            {
                if (chainLengthRatio > 0)
                {
                    Rectangle chainPiece = Animator.AnimationData.AnimationList[(int)Exosuit_emptyAnimList.Claw].frame[0].rect;
                    Vector2 chainPieceSize = new Vector2(chainPiece.Width, chainPiece.Height);

                    float length = GetChainLength(chainLengthRatio);

                    Vector2 topLeftOffsetRelativToSpawn = CHAIN_OFFSET;
                    Vector2 chainPieceSpeed = new Vector2(length, 0);
                    if (!IsFacingRight)
                    {
                        topLeftOffsetRelativToSpawn.X = -topLeftOffsetRelativToSpawn.X;
                        chainPieceSpeed.X = -chainPieceSpeed.X;
                    }

                    // Shifts by half the claw size so the box is centered on the head position,
                    // matching what RenderChain draws.
                    topLeftOffsetRelativToSpawn -= chainPieceSize / 2;

                    Rectangle attackBox = new Rectangle((int)(Position.X + topLeftOffsetRelativToSpawn.X + chainPieceSpeed.X), (int)(Position.Y + topLeftOffsetRelativToSpawn.Y + chainPieceSpeed.Y), (int)chainPieceSize.X, (int)chainPieceSize.Y);
                    return attackBox;
                }
                else
                    return base.GetAttackBox();
            }
            else
                return base.GetAttackBox();
        }

        public override void Render()
        {
            base.Render();

            // The overlay is drawn only while the hurt timer is positive, 0.001 below the body's
            // render priority, with the body's current animation and frame.
            if (m_fHurtTimer > 0)
            {
                m_overlay.SetPosition(Animator.Position2D);
                m_overlay.HorizontalFlipped = Animator.HorizontalFlipped;
                m_overlay.Render(GetRenderPriority() - 0.001f, Animator.CurrentAnimation, Animator.CurrentFrameID);
            }
        }

        void PlayFootstep()
        {
            // Off-screen steps neither play a sound nor advance the index.
            if (IsVisibleOnScreen)
            {

                AudioManager.Singleton.PlaySound(FOOTSTEP_SND[currentFootStepID]);
                ++currentFootStepID;
                if (currentFootStepID >= FOOTSTEP_SND.Length)
                    currentFootStepID = 0;
            }
        }

        public void StateExoIdle(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)Exosuit_emptyAnimList.Idle;
                    break;

                case FSM.StateStep.Tick:
                    UpdateGroundDetection(i_fDeltaTime, false);
                    UpdateMovement(i_fDeltaTime, false);

                    // Checks run in priority order: falling, melee to slash, a semi-automatic shot
                    // to punch, jump, then movement.
                    if (ShouldFall())
                    {
                        m_fsm.ChangeState((byte)ExosuitPlayerStates.ExoFall);
                    }
                    else if (Controller.Melee())
                    {
                        m_fsm.ChangeState((byte)ExosuitPlayerStates.ExoSlash);
                    }
                    else if (Controller.Shoot(ShotType.SemiAutomatic))
                    {
                        m_fsm.ChangeState((byte)ExosuitPlayerStates.ExoPunch);
                    }
                    else if (HandleJump())
                    {
                        DoJump();
                    }
                    else if (BodyComponent.Displacement.MaxSpeed.X != 0)
                    {
                        // UpdateMovement set a non-zero max speed from input; if running is not
                        // allowed, it is zeroed here so the suit stays idle.
                        if (CanRun())
                        {
                            m_fsm.ChangeState((byte)ExosuitPlayerStates.ExoWalk);
                        }
                        else
                        {
                            BodyComponent.Displacement.MaxSpeed = new Vector3(0, BodyComponent.Displacement.MaxSpeed.Y, BodyComponent.Displacement.MaxSpeed.Z);
                        }
                    }
                    break;

                case FSM.StateStep.Destructor:
                    break;

                default:
                    break;
            }
        }
       
        public void StateExoWalk(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)Exosuit_emptyAnimList.Walk;
                    break;

                case FSM.StateStep.Tick:
                    UpdateGroundDetection(i_fDeltaTime, false);
                    UpdateMovement(i_fDeltaTime, false);

                    if (ShouldFall())
                    {
                        m_fsm.ChangeState((byte)ExosuitPlayerStates.ExoFall);
                    }
                    else if (Controller.Melee())
                    {
                        m_fsm.ChangeState((byte)ExosuitPlayerStates.ExoSlash);
                    }
                    else if (Controller.Shoot(ShotType.SemiAutomatic))
                    {
                        m_fsm.ChangeState((byte)ExosuitPlayerStates.ExoPunch);
                    }
                    else if (HandleJump())
                    {
                        DoJump();
                    }
                    else if (BodyComponent.Displacement.MaxSpeed.X == 0)
                    {
                        m_fsm.ChangeState((byte)ExosuitPlayerStates.ExoIdle);
                    }
                    else if (Animator.HasJustChangedFrame)
                    {
                        // Footsteps sync with the animation: they play only on the tick that
                        // enters frame 2 or 6.
                        if (Animator.CurrentFrameID == FOOTSTEP_FRM_1 || Animator.CurrentFrameID == FOOTSTEP_FRM_2)
                        {
                            PlayFootstep();
                        }
                    }
                    break;

                case FSM.StateStep.Destructor:
                    break;

                default:
                    break;
            }
        }

        public void StateExoJump(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            // Input is read before the switch so the constructor can launch with the current
            // direction.
            Vector2 v = Vector2.Zero;
            if (!InMenu)
                v = Controller.GetDirection();
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)Exosuit_emptyAnimList.JumpA;
                    // The launch sets X speed to 120 * v.X and Y speed to -300, but displacement
                    // stays disabled through the JumpA wind-up.
                    Vector3 speed = BodyComponent.Displacement.Speed;
                    speed.X = v.X * 120;
                    speed.Y = -300;
                    BodyComponent.Displacement.Speed = speed;
                    BodyComponent.Displacement.Enabled = false;
                    m_fPowerJump = -4192;
                    break;

                case FSM.StateStep.Tick:
                    UpdateGroundDetection(i_fDeltaTime, true);
                    UpdateMovement(i_fDeltaTime, true);
                    if (BodyComponent.Displacement.Enabled)
                    {
                        // Once displacement is enabled, holding power jump keeps adding
                        // m_fPowerJump to Y speed. Each tick it shrinks by 20% scaled by delta *
                        // 60: at 60 fps, -4192 becomes -4192 + 838.4 = -3353.6, and so on. Min
                        // with 0 keeps it non-positive.
                        if (Controller.PowerJump())
                        {
                            speed = BodyComponent.Displacement.Speed;
                            speed.Y += m_fPowerJump * (float)i_fDeltaTime;
                            BodyComponent.Displacement.Speed = speed;

                            float decrease = m_fPowerJump * 0.2f * (float)i_fDeltaTime * 60;
                            m_fPowerJump = Math.Min(0, m_fPowerJump - decrease);
                        }
                        else m_fPowerJump = 0;
                    }

                    // JumpA finishing enables displacement and starts JumpB; JumpB switches to
                    // JumpC once Y speed turns positive; JumpC finishing hands over to ExoFall.
                    switch ((Exosuit_emptyAnimList)Animator.CurrentAnimation)
                    {
                        case Exosuit_emptyAnimList.JumpA:
                            if (Animator.Finished)
                            {
                                BodyComponent.Displacement.Enabled = true;
                                Animator.CurrentAnimation = (int)Exosuit_emptyAnimList.JumpB;
                            }
                            break;
                        case Exosuit_emptyAnimList.JumpB:

                            if (BodyComponent.Displacement.Speed.Y > 0)
                                Animator.CurrentAnimation = (int)Exosuit_emptyAnimList.JumpC;
                            break;
                        case Exosuit_emptyAnimList.JumpC:
                            if (Animator.Finished)
                            {
                                m_fsm.ChangeState((byte)ExosuitPlayerStates.ExoFall);
                            }
                            break;
                    }
                    break;

                case FSM.StateStep.Destructor:
                    // Re-enables displacement in case the state is left during JumpA, before the
                    // Tick enables it.
                    BodyComponent.Displacement.Enabled = true;
                    break;

                default:
                    break;
            }
        }

        public void StateExoFall(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)Exosuit_emptyAnimList.JumpD;
                    break;

                case FSM.StateStep.Tick:
                    UpdateGroundDetection(i_fDeltaTime, true);
                    UpdateMovement(i_fDeltaTime, true);

                    // Acts only when Y speed is non-negative and the playfield collision Y is
                    // negative; a buffered jump then jumps again instead of landing.
                    if (BodyComponent.Displacement.Speed.Y >= 0 && BodyComponent.PlayfieldCollision.Y < 0)
                    {
                        if (HandleJump())
                        {
                            DoJump();
                        }
                        else
                        {
                            m_fsm.ChangeState((byte)ExosuitPlayerStates.ExoLand);
                        }
                    }

                    break;

                case FSM.StateStep.Destructor:
                    break;

                default:
                    break;
            }
        }

        public void StateExoLand(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)Exosuit_emptyAnimList.JumpE;
                    // X speed is stopped on touchdown, and UpdateMovement is not called here, so
                    // input is ignored until ExoIdle takes over.
                    StopXSpeed();
                    break;

                case FSM.StateStep.Tick:

                    UpdateGroundDetection(i_fDeltaTime, false);

                    if (Animator.Finished)
                        m_fsm.ChangeState((byte)ExosuitPlayerStates.ExoIdle);

                    break;

                case FSM.StateStep.Destructor:
                    break;

                default:
                    break;
            }
        }

        public void StateExoPunch(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    // The punch roots the suit in place, clears any leftover chain extension and
                    // switches to punch damage.
                    StopXSpeed();
                    Animator.CurrentAnimation = (int)Exosuit_emptyAnimList.PunchA;
                    chainLengthRatio = 0;
                    m_attackBoxDmgInfo = new MKDamageInfo(this, PUNCH_DMG, 0f, ElementalType.Count, DamageType.Normal, false);
                    break;

                case FSM.StateStep.Tick:
                    UpdateChainPos();
                    UpdateGroundDetection(i_fDeltaTime, false);

                    // Sound 72 plays once, on the tick PunchA enters the first chain-out frame.
                    if (Animator.CurrentAnimation == (int)Exosuit_emptyAnimList.PunchA && Animator.CurrentFrameID == CHAIN_OUT_START_FRAME && Animator.HasJustChangedFrame)
                    {
                        AudioManager.Singleton.PlaySound(72);
                    }

                    if (Animator.Finished)
                    {
                        // PunchA finishing starts the retraction with a new damage id and a zeroed
                        // timer; PunchC finishing returns to ExoIdle.
                        switch ((Exosuit_emptyAnimList)Animator.CurrentAnimation)
                        {
                            case Exosuit_emptyAnimList.PunchA:
                                Animator.CurrentAnimation = (int)Exosuit_emptyAnimList.PunchB;
                                m_attackBoxDmgInfo.RefreshID();
                                m_fLocalTimer = 0;
                                break;
                            case Exosuit_emptyAnimList.PunchC:
                                m_fsm.ChangeState((byte)ExosuitPlayerStates.ExoIdle);
                                break;
                        }
                    }

                    // PunchB has no finish check of its own; it lasts exactly CHAIN_IN_DURATION,
                    // measured by m_fLocalTimer.
                    if (Animator.CurrentAnimation == (int)Exosuit_emptyAnimList.PunchB)
                    {
                        m_fLocalTimer += i_fDeltaTime;
                        if (m_fLocalTimer >= CHAIN_IN_DURATION)
                        {
                            Animator.CurrentAnimation = (int)Exosuit_emptyAnimList.PunchC;
                        }
                    }

                    break;

                case FSM.StateStep.Render:
                    // The chain is drawn only from this state's Render step, so it appears only
                    // while punching.
                    RenderChain();
                    break;

                case FSM.StateStep.Destructor:
                    // Restores contact damage and clears the ratio so no chain is drawn and no
                    // claw hitbox remains after leaving the state.
                    m_attackBoxDmgInfo = new MKDamageInfo(this, BODY_DMG, 0f, ElementalType.Count, DamageType.Normal, false);
                    chainLengthRatio = 0;
                    break;

                default:
                    break;
            }
        }

        public void StateExoSlash(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    StopXSpeed();
                    Animator.CurrentAnimation = (int)Exosuit_emptyAnimList.SwordAttackA;
                    // Slash damage stays in effect through all three sword animations until the
                    // destructor.
                    m_attackBoxDmgInfo = new MKDamageInfo(this, SLASH_DMG, 0f, ElementalType.Count, DamageType.Normal, false);
                    break;

                case FSM.StateStep.Tick:
                    UpdateGroundDetection(i_fDeltaTime, false);

                    if (Animator.CurrentAnimation == (int)Exosuit_emptyAnimList.SwordAttackA)
                    {
                        if (Animator.HasJustChangedFrame && Animator.CurrentFrameID == SWORDATTACK_HIT_GROUND_FRAME)
                        {
                            // The impact sound and a camera shake within range 800 fire only when
                            // the suit is on screen.
                            if (IsVisibleOnScreen)
                            {
                                AudioManager.Singleton.PlaySound(73);
                                Scene2d.Active.ApplyGeneralCameraShakeInRange(Position2D, 800, new Vector2(0, 5), 0.3f);
                            }
                        }
                    }

                    if (Animator.Finished)
                    {
                        // The sword attack runs A, B, C in sequence and returns to ExoIdle when C
                        // finishes.
                        switch ((Exosuit_emptyAnimList)Animator.CurrentAnimation)
                        {
                            case Exosuit_emptyAnimList.SwordAttackA:
                                Animator.CurrentAnimation = (int)Exosuit_emptyAnimList.SwordAttackB;
                                break;

                            case Exosuit_emptyAnimList.SwordAttackB:
                                Animator.CurrentAnimation = (int)Exosuit_emptyAnimList.SwordAttackC;
                                break;

                            case Exosuit_emptyAnimList.SwordAttackC:
                                m_fsm.ChangeState((byte)ExosuitPlayerStates.ExoIdle);
                                break;

                        }
                    }

                    break;

                case FSM.StateStep.Destructor:
                    // Same restoration as the punch destructor, back to contact damage.
                    m_attackBoxDmgInfo = new MKDamageInfo(this, BODY_DMG, 0f, ElementalType.Count, DamageType.Normal, false);
                    break;
                default:
                    break;
            }
        }


        public override void StateHurt(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        // The knockback impulse is mirrored when the sprite is flipped.
                        // Acceleration is zeroed and max X speed set to the impulse X so the
                        // knockback speed is held rather than braked.
                        Vector3 impulse = PlayerSettings.HURT_IMPULSE;
                        if (Animator.HorizontalFlipped) impulse.X = -impulse.X;
                        BodyComponent.Displacement.Acceleration = new Vector3(0, BodyComponent.Displacement.Acceleration.Y, BodyComponent.Displacement.Acceleration.Z);
                        BodyComponent.Displacement.MaxSpeed = new Vector3(impulse.X, BodyComponent.Displacement.MaxSpeed.Y, BodyComponent.Displacement.MaxSpeed.Z);
                        BodyComponent.Displacement.Speed = impulse;
                        Animator.CurrentAnimation = (int)Exosuit_emptyAnimList.Hurt;

                        if (IsVisibleOnScreen)
                        {
                            PlayerSettings.PlayVO(PlayerSettings.VOIds.Hurt, Type);
                            AudioManager.Singleton.PlaySound(150);
                        }
                        // Clears m_bHurt once the hurt state has taken over.
                        m_bHurt = false;
                    }
                    break;

                case FSM.StateStep.Tick:
                    // Leaves only when the hurt animation has finished and the body has touched
                    // the playfield on Y; HP of exactly 0 still returns to ExoIdle, and only
                    // negative HP goes to Dead.
                    if (Animator.Finished && BodyComponent.HasCollidedWithPlayfieldOnY)
                    {
                        StopXSpeed();
                        if (HP >= 0) m_fsm.ChangeState((byte)ExosuitPlayerStates.ExoIdle);
                        else m_fsm.ChangeState((byte)States.Dead);
                    }

                    break;

                case FSM.StateStep.Destructor:
                    break;

                default:
                    break;
            }
        }

        public override void StateDead(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            // The base handler runs first, so the animation and explosion set here override
            // whatever it sets up.
            base.StateDead(i_stateStep, i_fDeltaTime);
            switch (i_stateStep)
            {
                case Paris.System.FSM.FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)Exosuit_emptyAnimList.Death;
                    MegaBigExplosionFX.SpawnWithActor(this, 12, null, BigExplosionFX.Patterns.ExosuitDeath);
                    // Holds the last death frame; once Animator reports Finished, the sprite is
                    // hidden.
                    Animator.CycleOnLastFrame = true;
                    break;
                case Paris.System.FSM.FSM.StateStep.Tick:
                    if (Animator.Finished)
                        Animator.Visible = false;
                    break;
                case Paris.System.FSM.FSM.StateStep.Destructor:
                    break;
            }
        }
    }
}
