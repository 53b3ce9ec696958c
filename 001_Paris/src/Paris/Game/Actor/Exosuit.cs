/*
 * Drives a boss enemy through a finite state machine whose Idle state picks the next move: a walk,
 * a jump, a turn, a chained claw punch, a sword sweep or an elemental sword plant. The choice
 * depends on the previous state, a random byte and where the boss stands inside its fight zone.
 * The claw's extension ratio is computed each punch tick by UpdateChainPos, and GetAttackBox,
 * RenderChain and the network packets all read it. DoDamage deflects hits that land neither in the
 * animated vulnerability box from the front nor in the weak spot from behind. When Init finds a
 * TheSnitch cutscene in the scene, Reset puts the boss in the Cinematic state until that cutscene
 * is done.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Paris.System.FSM;
using Paris.Engine;
using Paris.Engine.Effects;
using Paris.Engine.Audio;
using Paris.Engine.Physic;
using Paris.Engine.Scene;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.GameObject;
using Paris.Engine.System.Achievements;

using Paris.AnimationData;
using Paris.Game.Data;
using Paris.Game.Actor;
using Paris.Game.Actor.Objects;
using Paris.Game.Actor.GameCutscene;

using Paris.Damage;

namespace Paris.Game.Actor
{
    public class Exosuit : Boss
    {
        #region Constants

        /// <summary>
        /// Walk animation frames on which StateWalk calls PlayFootstep, so each walk cycle plays
        /// two steps.
        /// </summary>
        const int FOOTSTEP_FRM_1 = 2;
        const int FOOTSTEP_FRM_2 = 6;

        /// <summary>
        /// Seconds written into m_turnAroundTimer when a hit comes from the side the boss is not
        /// facing; Tick counts it down and StateIdle turns once it drops below zero.
        /// </summary>
        const float HURT_TURN_AROUND_DELAY = 3.0f;

        /// <summary>
        /// Pool key of the FX spawned on frame 99 of the death animation; Init reserves one
        /// instance for it.
        /// </summary>
        const string KNIFE_FX = "FX\\ExoSword";
        /// <summary>
        /// PunchA frame on which the chain starts to extend and the punch damage is armed;
        /// StateSwordElemental reuses it as the frame of the plant impact.
        /// </summary>
        const int CHAIN_OUT_START_FRAME = 13;
        /// <summary>
        /// Last PunchC frame counted into the retract time, so frames 0 through 5 inclusive are
        /// summed.
        /// </summary>
        const int CHAIN_IN_END_FRAME = 5;

        /// <summary>
        /// Horizontal reach of the claw from the chain anchor when the extension ratio is 1.
        /// </summary>
        const float CHAIN_MAX_LENGTH = 300.0f;
        /// <summary>
        /// SwordattackA frame on which the ground hit shakes the camera and plays its sound.
        /// </summary>
        const int SWORDATTACK_HIT_GROUND_FRAME = 8;
        /// <summary>
        /// Forward jump distance before StateIdle scales it (times 1.25 backward) and clamps it to
        /// the fight zone.
        /// </summary>
        const float JUMP_DISTANCE = 160.0f;
        const float WALK_SPEED = 120.0f;

        /// <summary>
        /// Weak spot relative to the actor, placed in the world by OffsetExt; it is the homing
        /// target and the only place hits from behind are accepted.
        /// </summary>
        readonly Rectangle WEAK_SPOT = new Rectangle(-70, -122, 40, 52); 
        /// <summary>
        /// Offset of the sword tip when planted, mirrored by facing; the puffs and debris spawn
        /// there.
        /// </summary>
        readonly Vector3 SWORD_PLANT_OFFSET = new Vector3(123, 0, 0);

        /// <summary>
        /// Width of the band at each fight-zone edge: walk targets are clamped to stay this far
        /// inside, and standing within it near the faced edge triggers a turn.
        /// </summary>
        const float WALK_TARGET_POS_OFFSET = 112;
        /// <summary>
        /// Distance from the faced zone edge that marks the inner limit for sword attacks and the
        /// outer edge of the jump band.
        /// </summary>
        const float KNIFE_ATTACK_OFFSET = 224;

        /// <summary>
        /// Sound IDs cycled in order by PlayFootstep.
        /// </summary>
        private static readonly int[] FOOTSTEP_SND = new int[] 
        { 
            64, 
            65, 
            66, 
            67 
        };

        /// <summary>
        /// Anchor of the chain relative to Position; its X is negated when facing left.
        /// </summary>
        private static readonly Vector2 CHAIN_OFFSET = new Vector2(38, -52);
        /// <summary>
        /// Negative Y makes the jump impulse point upward.
        /// </summary>
        private static readonly Vector3 JUMP_IMPULSE = new Vector3(0, -432, 0);

        /// <summary>
        /// Handed to the base death sequence through the FlashSequence override.
        /// </summary>
        private List<DieSequenceFlashFrame> FLASH_SEQUENCE = new List<DieSequenceFlashFrame>
		{
			new DieSequenceFlashFrame( 74, Color.White, false ), 
			new DieSequenceFlashFrame( 77, Color.White, false ), 
			new DieSequenceFlashFrame( 78, Color.Black, false ),
            new DieSequenceFlashFrame( 83, Color.Black, false ),    // drip barrel
			new DieSequenceFlashFrame( 85, Color.White, false ),    
			new DieSequenceFlashFrame( 87, Color.White, true ), 

            new DieSequenceFlashFrame( 88, Color.Black, false ),   
            new DieSequenceFlashFrame( 89, new Color(230, 69, 49), false ), 
            new DieSequenceFlashFrame( 90, Color.Black, false ),   
            new DieSequenceFlashFrame( 91, Color.Black, false ),   
            new DieSequenceFlashFrame( 92, Color.White, false ),  
            new DieSequenceFlashFrame( 93, new Color(230, 69, 49), false ),  
            new DieSequenceFlashFrame( 94, new Color(230, 69, 49), false ), 
            new DieSequenceFlashFrame( 95, Color.White, false ),   
            new DieSequenceFlashFrame( 96, Color.White, false ),   
            new DieSequenceFlashFrame( 97, Color.Black, false ),   
            new DieSequenceFlashFrame( 98, Color.White, true ), 
            new DieSequenceFlashFrame( 98, Color.Black, true ), 
            new DieSequenceFlashFrame( 101, Color.White, true ), 
            new DieSequenceFlashFrame( 104, Color.White, true ), 
            new DieSequenceFlashFrame( 105, Color.White, true ), 
            new DieSequenceFlashFrame( 108, Color.White, true ), 
            new DieSequenceFlashFrame( 109, Color.White, true ), 
		};

        /// <summary>
        /// Values start at 8, and AddStates registers the handlers in this same order; Custom
        /// equals Count, the first value after the listed states.
        /// </summary>
        protected enum ExosuitStates : int
        {
            Punch = 8,
            Jump,
            Fall,
            Land,
            SwordAttack,
            Cinematic,
            SwordElemental,
            Count,
            Custom = Count
        }

        #endregion

        #region Fields

        /// <summary>
        /// Claw extension from 0 (retracted) to 1 (full reach); set by UpdateChainPos and read by
        /// GetAttackBox, RenderChain and the packet code.
        /// </summary>
        float m_fChainLengthRatio = 0.0f;
        /// <summary>
        /// Seconds from CHAIN_OUT_START_FRAME to the end of PunchA, over which the ratio rises from
        /// 0 to 1.
        /// </summary>
        float m_fChainOutDuration = 0.0f;
        /// <summary>
        /// Seconds of PunchC frames 0 through CHAIN_IN_END_FRAME, over which the ratio falls back
        /// to 0.
        /// </summary>
        float m_fChainInDuration = 0.0f;
        /// <summary>
        /// Full length of PunchA in seconds; subtracting the chain-out time gives how long the
        /// chain waits before extending.
        /// </summary>
        float m_fPunchStartDuration = 0.0f;

        /// <summary>
        /// Zero means no turn is pending, a positive value is the delay still running, and a
        /// negative value means the delay ran out and StateIdle may turn.
        /// </summary>
        float m_turnAroundTimer = 0.0f;

        /// <summary>
        /// Index into FOOTSTEP_SND; it wraps to 0 after the last entry.
        /// </summary>
        int m_iCurrentFootStepID = 0;

        /// <summary>
        /// Attacks chosen since the last Turn or the end of Enter; StateIdle turns on an expired
        /// timer only when this is above zero.
        /// </summary>
        int m_actionDone = 0;

        /// <summary>
        /// Set by any damage from a non-Player or from an ExosuitPlayer; when it stays false until
        /// death the achievement is unlocked. Reset clears it.
        /// </summary>
        private bool m_bReceivedNonMeleeDamage = false;
        /// <summary>
        /// True for a jump toward the facing direction; JumpDistance turns false into a negative
        /// distance.
        /// </summary>
        private bool mJumpForward;
        /// <summary>
        /// Always stored as a magnitude after StateIdle has clamped the landing point into the
        /// fight zone.
        /// </summary>
        private float mJumpDistance;
        /// <summary>
        /// First TheSnitch found in the scene by Init, or null when there is none.
        /// </summary>
        private GameCutscene.Cutscene mGameCutscene;

        #endregion

        #region Properties

        /// <summary>
        /// True only when Init found a cutscene object to play the intro with.
        /// </summary>
        public bool HasIntroAnimation
        {
            get { return mGameCutscene != null; }
        }

        /// <summary>
        /// Raw damage shared by the sword sweep and the attack box of the sword plant state.
        /// </summary>
        [GameObjectAttributes( GameObjectAttributes.PropertyScope.Class )]
        [Category( "Class" )]
        [DisplayName( "SwordDamageRaw" )]
        [Description( "Damage for sword sweep attack." )]
        public int SwordDmgRaw { get; set; }

        /// <summary>
        /// Elemental damage shared by the sword sweep and the attack box of the sword plant state.
        /// </summary>
        [GameObjectAttributes( GameObjectAttributes.PropertyScope.Class )]
        [Category( "Class" )]
        [DisplayName( "SwordDamageElemental" )]
        [Description( "Elemental damage for sword attack." )]
        public int SwordDmgElm { get; set; }

        /// <summary>
        /// Raw damage armed on the claw when PunchA reaches CHAIN_OUT_START_FRAME; the constructor
        /// defaults it to 8.
        /// </summary>
        [GameObjectAttributes( GameObjectAttributes.PropertyScope.Class )]
        [Category( "Class" )]
        [DisplayName( "FulguropointDamageRaw" )]
        [Description( "Dems detaching punch damage." )]
        public int FulguropointDmg { get; set; }

        [GameObjectAttributes( GameObjectAttributes.PropertyScope.Class )]
        [Category( "Class" )]
        [DisplayName( "FulguropointDamageElemantal" )]
        [Description( "Dems detaching punch damage." )]
        public int FulguropointDmgElm { get; set; }

        /// <summary>
        /// Raw damage carried by each of the two elemental puffs fired on the plant impact.
        /// </summary>
        [GameObjectAttributes( GameObjectAttributes.PropertyScope.Class )]
        [Category( "Class" )]
        [DisplayName( "SwordPlantDamageRaw" )]
        [Description( "Damage done by elemental FX when planting the sword." )]
        public int SwordPlantDmgRaw { get; set; }

        [GameObjectAttributes( GameObjectAttributes.PropertyScope.Class )]
        [Category( "Class" )]
        [DisplayName( "SwordPlantDamageElm" )]
        [Description( "Elemental damage done by elemental FX when planting the sword." )]
        public int SwordPlantDmgElm { get; set; }

        /// <summary>
        /// Material passed to DebrisFX.Spawn on the plant impact; the constructor defaults it to
        /// rock.
        /// </summary>
        [GameObjectAttributes( GameObjectAttributes.PropertyScope.Instance )]
        [Category( "Instance" )]
        [Description( "Debris material type to spawn when planting the sword." )]
        public DebrisFX.Materials Material { get; set; }

        /// <summary>
        /// Center of the weak spot in world space, so homing shots aim at the spot that accepts
        /// hits from behind.
        /// </summary>
        public override Vector3 HomingTargetPosition
        {
            get
            {
                return ParisMath.ToVector3( ParisMath.OffsetExt( WEAK_SPOT, this ).Center );
            }
        }

        /// <summary>
        /// The boss does not count as fighting while the intro cinematic runs.
        /// </summary>
        public override bool IsFighting
        {
            get { return base.IsFighting && !m_fsm.IsInState( (int)ExosuitStates.Cinematic ); }
        }

        protected override List<DieSequenceFlashFrame> FlashSequence
        {
            get { return FLASH_SEQUENCE; }
        }

        protected override bool GoDirectlyToDeath
        {
            get { return false; }
        }

        public override Vector3 JumpImpulse
        {
            get { return JUMP_IMPULSE; }
        }

        /// <summary>
        /// Negative for a backward jump, since mJumpDistance itself is always a magnitude.
        /// </summary>
        public override float JumpDistance
        {
            get { return mJumpForward ? mJumpDistance : -mJumpDistance; }
        }

        public override int JumpAnimation
        {
            get { return (int)ExosuitAnimList.JumpA; }
        }

        public override byte JumpState
        {
            get { return (byte)ExosuitStates.Jump; }
        }

        public override bool HasDynamicBoxes
        {
            get { return true; }
        }

        protected override bool UseAlphaBlendingOnExit
        {
            get { return true; }
        }

        /// <summary>
        /// Only the punch damage, the sword raw damage and the material get defaults; the other
        /// damage properties start at 0 unless set.
        /// </summary>
        public Exosuit()
        {
            FulguropointDmg = 8;
            SwordDmgRaw = 10;
            Material = DebrisFX.Materials.Rock;
        }

        #endregion

        #region Init methods

        /// <summary>
        /// Sums per-frame durations from the animation data after base.Init to get the chain
        /// timings, links the intro cutscene, and reserves the pooled FX this boss spawns.
        /// </summary>
        public override void Init()
        {
            base.Init();

            ContextManager contextManager = ContextManager.Singleton;

            // Cleared first because the loop only adds, so a second Init would otherwise double
            // the value.
            m_fChainInDuration = 0.0f;
            // The loop is inclusive, so six frames are summed; with 0.05 s frames this gives 0.3 s
            // of retraction.
            for ( int i = 0; i <= CHAIN_IN_END_FRAME; i++ )
                m_fChainInDuration += Animator.AnimationData.AnimationList[(int)ExosuitAnimList.PunchC].frame[i].frameDuration;

            m_fPunchStartDuration = Animator.GetAnimationDuration( (int)ExosuitAnimList.PunchA );

            m_fChainOutDuration = 0.0f;
            // Sums from frame 13 to the last frame; a 20-frame PunchA of 0.05 s frames gives 7
            // frames, or 0.35 s of extension.
            for ( int i = CHAIN_OUT_START_FRAME; i < Animator.AnimationData.AnimationList[(int)ExosuitAnimList.PunchA].frame.Count; i++ )
                m_fChainOutDuration += Animator.AnimationData.AnimationList[(int)ExosuitAnimList.PunchA].frame[i].frameDuration;

            // The boss is registered in the cutscene's cast under "exosuit", and its own entering
            // animation is skipped because the cutscene shows it.
            mGameCutscene = Scene2d.Active.GetGameObjectsOfType<TheSnitch>().FirstOrDefault();
            if ( HasIntroAnimation )
            {
                mGameCutscene.AddOrUpdateCast( "exosuit", this );               
                SkipEnteringAnim = true;
            }

            // Single instance of the FX spawned during the death animation.
            GameObjectPoolManager.Singleton.AddPool( KNIFE_FX, 1 );

            // ElementalType.Count acts as "no element"; only an elemental boss spawns puffs and
            // debris in StateSwordElemental, so only then are those pools filled.
            if ( ElementalDamageType != ElementalType.Count)
            {
                // Used for elemental explosion
                GameObjectPoolManager.Singleton.AddPool( "Bullets\\ElementalPuff", 2 );
                // Initialise debris if needed
                GameObjectPoolManager.Singleton.AddPool( DebrisFX.DEBRIS_PROJECT_PATH, 8 );
            }

            // One instance for the explosion started in StateDead.
            MegaBigExplosionFX.AllocateInstances( 1 );
        }

        /// <summary>
        /// With an intro, the boss goes back to its start position and first spot, refreshes its
        /// shield and waits in Cinematic again.
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            if ( HasIntroAnimation )
            {
                Position = InitialPosition;
                m_iCurrentSpot = 0;
                UpdateShield();

                m_fsm.SetState( (int)ExosuitStates.Cinematic );
            }

            m_bReceivedNonMeleeDamage = false;
        }

        /// <summary>
        /// The cutscene object's render priority is pinned just below the boss's, with the same
        /// small step RenderChain uses for the chain links.
        /// </summary>
        protected override void UpdatePriority()
        {
            base.UpdatePriority();

            if ( mGameCutscene != null )
                mGameCutscene.RenderPriority = GetRenderPriority() - 0.0009999999f;
        }

        #endregion

        /// <summary>
        /// Sounds only while on screen, and the index advances only when a sound plays, so the
        /// cycle goes 0,1,2,3,0 across audible steps.
        /// </summary>
        private void PlayFootstep()
        {
            if ( IsVisibleOnScreen )
            {
                AudioManager.Singleton.PlaySound( FOOTSTEP_SND[m_iCurrentFootStepID] );
                ++m_iCurrentFootStepID;
                if ( m_iCurrentFootStepID >= FOOTSTEP_SND.Length )
                    m_iCurrentFootStepID = 0;
            }
        }

        #region CreateBody methods

        /// <summary>
        /// ENEMY is added to the body's collision mask after the base body is built.
        /// </summary>
        public override void CreateBody()
        {
            base.CreateBody();

            if ( BodyComponent != null )
            {
                BodyComponent.CollideWith |= CollisionMask.ENEMY;
            }
        }

        #endregion

        #region Update methods
        /// <summary>
        /// Registration order matches ExosuitStates, Punch through SwordElemental, after the base
        /// states.
        /// </summary>
        protected override void AddStates()
        {
            base.AddStates();

            m_fsm.AddState( new FSM.State( StatePunch ) );
            m_fsm.AddState( new FSM.State( StateJump ) );
            m_fsm.AddState( new FSM.State( StateFall ) );
            m_fsm.AddState( new FSM.State( StateLand ) );
            m_fsm.AddState( new FSM.State( StateSwordAttack ) );
            m_fsm.AddState( new FSM.State( StateCinematic ) );
            m_fsm.AddState( new FSM.State( StateSwordElemental ) );
        }

        /// <summary>
        /// Counts down only while positive, so the timer stops at a small negative value; StateIdle
        /// or DoHurt later sets it back to zero.
        /// </summary>
        public override void Tick( float i_fDeltaTime )
        {
            base.Tick( i_fDeltaTime );
            if ( m_turnAroundTimer > 0.0f )
                m_turnAroundTimer -= i_fDeltaTime;
        }

        /// <summary>
        /// Maps the current punch animation to a claw extension ratio, and any other animation to
        /// 0.
        /// </summary>
        private void UpdateChainPos()
        {
            switch ( (ExosuitAnimList)Animator.CurrentAnimation )
            {
                case ExosuitAnimList.PunchA:
                    {
                        float currentTimer = Animator.CurrentTimeInAnimation;
                        // Example: PunchA lasts 1.0 s and the chain-out part 0.35 s, so wait is
                        // 0.65 s; at 0.825 s the ratio is 0.175 / 0.35 = 0.5.
                        float wait = m_fPunchStartDuration - m_fChainOutDuration;
                        if ( currentTimer > wait )
                            m_fChainLengthRatio = ( currentTimer - wait ) / m_fChainOutDuration;
                        else
                            m_fChainLengthRatio = 0.0f;
                    }
                    break;

                case ExosuitAnimList.PunchB:
                case ExosuitAnimList.PunchHurt:
                    // Both held poses keep the claw fully out; DoHurt swaps PunchB for PunchHurt.
                    m_fChainLengthRatio = 1.0f;
                    break;

                case ExosuitAnimList.PunchC:
                {
                    float currentTimer = Animator.CurrentTimeInAnimation;
                    // Falls linearly from 1; with 0.3 s of retraction, at 0.15 s the ratio is 0.5,
                    // and Max keeps it at 0 for the rest of PunchC.
                    m_fChainLengthRatio = Math.Max( 0.0f, ( m_fChainInDuration - currentTimer ) / m_fChainInDuration );
                }
                break;

                default:
                    {
                        m_fChainLengthRatio = 0.0f;
                    }
                    break;
            }
        }

        // Interpolate length from ratio using a sinusoid
        private float GetChainLength( float i_ratio )
        {
            // The ratio becomes a quarter sine: 0.5 gives 45 degrees, sin 0.707, about 212 units;
            // 1 gives the full 300.
            float degree = i_ratio * 90.0f;
            float length = CHAIN_MAX_LENGTH;
            float radian = ParisMath.DegreeToRadian( degree );
            float curveLength = length * (float)Math.Sin( radian );

            return curveLength;
        }

        /// <summary>
        /// While the punch state has a claw out, the hit box is the size of the first Claw frame,
        /// placed at the chain tip; in every other case the base box is used.
        /// </summary>
        public override Rectangle GetAttackBox()
        {
            if ( m_fsm.IsInState( (int)ExosuitStates.Punch ) )
            {
                if ( m_fChainLengthRatio > 0.0f )
                {
                    Rectangle rect = Animator.AnimationData.AnimationList[(int)ExosuitAnimList.Claw].frame[0].rect;
                    Vector2 rectSize = new Vector2( rect.Width, rect.Height );
                    float curveLength = GetChainLength( m_fChainLengthRatio );
                    Vector2 extentToAdd = new Vector2( curveLength, 0.0f );

                    Vector2 offset = CHAIN_OFFSET;
                    // Flip location to match flipped
                    if ( !IsFacingRight )
                    {
                        offset.X = -offset.X;
                        extentToAdd.X = -extentToAdd.X;
                    }

                    // Subtracting half the size centers the box on the tip. Example: a 40 by 30
                    // claw facing right at ratio 1 gives X = Position.X + 38 - 20 + 300 and Y =
                    // Position.Y - 52 - 15.
                    offset = offset - ( rectSize / 2.0f );

                    Rectangle attackBox = new Rectangle( (int)( Position.X + offset.X + extentToAdd.X ),
                                                         (int)( Position.Y + offset.Y + extentToAdd.Y ),
                                                         (int)rectSize.X,
                                                         (int)rectSize.Y );

                    return attackBox;
                }
                else
                {
                    return base.GetAttackBox();
                }
            }
            else
            {
                return base.GetAttackBox();
            }
        }

        /// <summary>
        /// Draws the claw at the chain tip, then repeats chain links back toward the anchor, then
        /// the hand overlay; each piece is drawn again in the flash color while a blink or color
        /// effect is active.
        /// </summary>
        private void RenderChain()
        {
            if ( m_fChainLengthRatio > 0.0f )
            {
                Vector2 chainPos = Position2D;
                bool bFacingRight = IsFacingRight;

                float curveLength = GetChainLength( m_fChainLengthRatio );

                float renderPriority = GetRenderPriority();

                Rectangle rect = Animator.AnimationData.AnimationList[(int)ExosuitAnimList.Claw].frame[0].rect;
                Vector2 rectSize = new Vector2( rect.Width, rect.Height );
                Vector2 rectCenter = new Vector2( rect.Width / 2, rect.Height / 2 );

                Vector2 extentToAdd = new Vector2( curveLength, 0.0f );

                Vector2 offset = CHAIN_OFFSET;
                Vector2 centerOffset = -rectCenter;
                // Only the vertical half is subtracted, so the claw is placed with its X origin at
                // the tip.
                centerOffset.X = 0.0f; // Center the rotation point

                #region Add to flipped fields

                if ( !bFacingRight )
                {
                    offset.X = -offset.X;
                    extentToAdd.X = -extentToAdd.X;
                }

                #endregion

                Animator.AnimationData.Render( Position2D + offset + extentToAdd + centerOffset, (int)ExosuitAnimList.Claw, 0, Animator.CurrentAnimationTexture, !bFacingRight, false, 0.0f, renderPriority );

                // && binds before ||, so the overlay is drawn during a blink under the flash ratio
                // or whenever the color effect is unfinished; the color effect then wins over the
                // blink color.
                if ( IsUnderFlashRatio && m_overlay.IsBlinking || m_colorFXStep < 1.0f )
                {
                    Color fxColor = m_colorFXStep < 1.0f ? m_colorFX : m_overlay.BlinkColor;

                    Animator.AnimationData.Render( Position2D + offset + extentToAdd + centerOffset, (int)ExosuitAnimList.Claw, 0, Animator.CurrentAnimationTexture, !bFacingRight, false, 0.0f, renderPriority, fxColor );
                }

                //continue to draw the chain until we reach the start again
                Rectangle parentRect = Animator.AnimationData.AnimationList[(int)ExosuitAnimList.Chain].frame[0].rect;
                // Length the links must cover. Example: extent 300, claw width 40, link width 16
                // gives 300 - 20 + 16 = 296, so the loop below runs 19 times.
                float distForChainLinksToRender = Math.Abs( extentToAdd.X ) - rectCenter.X + parentRect.Width;

                Vector2 midSectionRectSize = new Vector2( parentRect.Width, parentRect.Height );
                Vector2 midSectionRectCenter = new Vector2( (int)( midSectionRectSize.X / 2.0f ), (int)( midSectionRectSize.Y / 2.0f ) );

                // Starts the first link at the tip, moved back by half a link twice along the
                // facing direction and up by half a link height.
                Vector2 midSectionDist = extentToAdd - new Vector2( midSectionRectCenter.X * ( bFacingRight ? 1 : -1 ), midSectionRectCenter.Y );
                midSectionDist.X -= midSectionRectSize.X * ( bFacingRight ? 1.0f / 2.0f : -1.0f / 2.0f );

                while ( distForChainLinksToRender > 0.0f  )
                {
                    distForChainLinksToRender -= midSectionRectSize.X;
                    // Links use a slightly lower render priority than the claw.
                    Animator.AnimationData.Render( Position2D + offset + midSectionDist, (int)ExosuitAnimList.Chain, 0, Animator.CurrentAnimationTexture, !bFacingRight, false, 0.0f, renderPriority - 0.0009999999f );
                    if ( IsUnderFlashRatio && m_overlay.IsBlinking || m_colorFXStep < 1.0f )
                    {
                        Color fxColor = m_colorFXStep < 1.0f ? m_colorFX : m_overlay.BlinkColor;

                        Animator.AnimationData.Render( Position2D + offset + midSectionDist, (int)ExosuitAnimList.Chain, 0, Animator.CurrentAnimationTexture, !bFacingRight, false, 0.0f, renderPriority - 0.0009999999f, fxColor );
                    }

                    // Each link steps one link width back toward the anchor, mirrored when facing
                    // left.
                    midSectionDist.X -= ( bFacingRight ? midSectionRectSize.X : -midSectionRectSize.X );
                }

                // During PunchA the hand overlay follows ArmOverlayA at the current frame; in the
                // later punch animations it uses animation 0, frame 0.
                int punchAnimID = (Animator.CurrentAnimation == (int)ExosuitAnimList.PunchA) ? (int)ExosuitAnimList.ArmOverlayA : 0;
                int punchFrameID = (Animator.CurrentAnimation == (int)ExosuitAnimList.PunchA) ? Animator.CurrentFrameID : 0;

                // Add hand
                Animator.Render( renderPriority - 0.0150f, punchAnimID, punchFrameID );
                if ( IsUnderFlashRatio && m_overlay.IsBlinking || m_colorFXStep < 1.0f )
                {
                    Color fxColor = m_colorFXStep < 1.0f ? m_colorFX : m_overlay.BlinkColor;
                    Animator.Render( renderPriority - 0.0019999999f, punchAnimID, punchFrameID, 1, fxColor );
                }
            }
        }


        public override bool DoDamage( GameObject2d hurtFrom, DamageInfo i_dmg )
        {
            // A hit ID already handled or a dying boss returns false before any flag or deflection
            // is applied.
            if ( HitAlreadyProcessed( i_dmg.DamageID ) || IsDying )
                return false;

            // Any damage from a non-Player, or from an ExosuitPlayer, marks the fight as not
            // melee-only for the achievement check in StateDead.
            if ( !( hurtFrom is Player ) || hurtFrom is ExosuitPlayer )
                m_bReceivedNonMeleeDamage = true;

            bool bIsInFrontOfExosuit = IsAttackingFront( hurtFrom );

            Rectangle h_attackBox = hurtFrom.GetAttackBox();
            Rectangle h_damagedBox = Animator.GetVulnerabilityBox();
            // The hit point is the center of the overlap between the attacker's box and the body
            // collision box.
            Rectangle l_intersection = Rectangle.Intersect( h_attackBox, GetVulnerabilityBox() );
            Vector3 l_attackPos = ParisMath.ToVector3( l_intersection.Center );

            // Distand must contains attack pos or not be in front of the exo suit as he cannot take damage from behind
            if ( !( hurtFrom is ExosuitPlayer ) )
            {
                // A hit from behind is deflected unless its point is inside the weak spot; a hit
                // from the front is deflected when the animated vulnerability box is empty or does
                // not contain the point. ExosuitPlayer skips both checks.
                if ( !( bIsInFrontOfExosuit || ParisMath.Contains( ParisMath.OffsetExt( WEAK_SPOT, this ), l_attackPos ) )
                     || ( bIsInFrontOfExosuit && ( h_damagedBox.IsEmpty || !ParisMath.Contains( h_damagedBox, l_attackPos ) ) ) )
                {
                    DeflectDamage( hurtFrom, i_dmg );
                    return false;
                }
            }

            return base.DoDamage( hurtFrom, i_dmg );
        }

        /// <summary>
        /// The body collision rectangle in world space; the front check in DoDamage uses the
        /// animator's box instead.
        /// </summary>
        public override Rectangle GetVulnerabilityBox()
        {
            return ParisMath.OffsetExt( BodyComponent.CollisionRect, this );
        }

        /// <summary>
        /// ENEMY is added to the base attack box type, matching the collision mask set in
        /// CreateBody.
        /// </summary>
        public override CollisionMask GetAttackBoxType()
        {
            return base.GetAttackBoxType() | CollisionMask.ENEMY;
        }
        #endregion

        #region Hurt methods

        protected override void DoHurt( DamageInfo i_dmg )
        {
            // A hit during the held punch or held sword pose switches to its hurt variant, which
            // StatePunch and StateSwordAttack then treat like the held pose.
            base.DoHurt( i_dmg );
            
            // Specific cases for the punch that only end when the player stop shooting
            if ( Animator.CurrentAnimation == (int)ExosuitAnimList.PunchB )
            {
                Animator.CurrentAnimation = (int)ExosuitAnimList.PunchHurt;
            }
            else if ( Animator.CurrentAnimation == (int)ExosuitAnimList.SwordattackB )
            {
                Animator.CurrentAnimation = (int)ExosuitAnimList.SwordattackHurt;
            } 

            // The delay starts only when the sign of mLastHitPos.X disagrees with the facing and
            // no delay is running, so repeated hits do not restart it; a hit on the faced side
            // cancels a pending turn.
            if ( ( ( mLastHitPos.X > 0 ) ^ IsFacingRight ) )
            {
                // Turn around to face the player but wait some before doing it.
                if ( m_turnAroundTimer == 0.0f )
                    m_turnAroundTimer = HURT_TURN_AROUND_DELAY;
            }
            else
            {
                m_turnAroundTimer = 0.0f;
            }
        }

        #endregion

        /// <summary>
        /// True only with more than KNIFE_ATTACK_OFFSET of room ahead; with the zone's right edge
        /// at 1000 and the boss facing right, Position.X must be below 776.
        /// </summary>
        private bool CanMeleeAttack()
        {
            Rectangle zone = GetFightZone();
            if ( IsFacingRight )
                return Position.X < zone.Right - KNIFE_ATTACK_OFFSET;
            else
                return Position.X > zone.Left + KNIFE_ATTACK_OFFSET;
        }

        #region Render methods

        /// <summary>
        /// In debug the boxes are always drawn; in the editor only for the selected object.
        /// </summary>
        public override void RenderDebug()
        {
            base.RenderDebug();
            RenderBoxes();
        }

        public override void RenderEditor()
        {
            base.RenderEditor();
            if ( Selected )
                RenderBoxes();
        }

        /// <summary>
        /// Draws the weak spot and the body box, then two markers on the faced zone edge: beige at
        /// the melee limit and aquamarine at the walk border.
        /// </summary>
        private void RenderBoxes()
        {
            Renderer renderer = Renderer.Singleton;
            renderer.DrawRectangle( ParisMath.OffsetExt( WEAK_SPOT, this ), Color.MediumVioletRed );
            if ( !GetVulnerabilityBox().IsEmpty )
                renderer.DrawRectangle( GetVulnerabilityBox(), Color.MediumVioletRed );

            Rectangle zone = GetFightZone();
            if ( IsFacingRight )
                renderer.DrawCircle( new Vector2( zone.Right - KNIFE_ATTACK_OFFSET, zone.Bottom ), 4.0f, Color.Beige );
            else
                renderer.DrawCircle( new Vector2( zone.Left + KNIFE_ATTACK_OFFSET, zone.Bottom ), 4.0f, Color.Beige );

            if ( IsFacingRight )
                renderer.DrawCircle( new Vector2( zone.Right - WALK_TARGET_POS_OFFSET, zone.Bottom ), 4.0f, Color.Aquamarine );
            else
                renderer.DrawCircle( new Vector2( zone.Left + WALK_TARGET_POS_OFFSET, zone.Bottom ), 4.0f, Color.Aquamarine );
        }

        #endregion

        #region Network methods

        /// <summary>
        /// Field order must match ReadPacket exactly: jump fields, base data, chain fields, frame
        /// ID as one byte, then the animator delay.
        /// </summary>
        public override void WritePacket( BinaryWriter writer )
        {
            writer.Write( mJumpForward );
            writer.Write( mJumpDistance );

            base.WritePacket( writer );

            writer.Write( m_fChainInDuration );
            writer.Write( m_fChainLengthRatio );
            writer.Write( (byte)Animator.CurrentFrameID );
            writer.Write( Animator.Delay );
        }
        /// <summary>
        /// Returns false when the base data fails, and the chain and animator fields are then left
        /// unread.
        /// </summary>
        public override bool ReadPacket( BinaryReader reader )
        {
            mJumpForward = reader.ReadBoolean();
            mJumpDistance = reader.ReadSingle();

            if ( !base.ReadPacket( reader ) )
                return false;

            m_fChainInDuration = reader.ReadSingle();
            m_fChainLengthRatio = reader.ReadSingle();
            Animator.CurrentFrameID = (int)reader.ReadByte();
            Animator.Delay = reader.ReadSingle();

            return true;
        }

        #endregion

        /// <summary>
        /// Keeps the body disabled while the cutscene plays and hands control to Idle once the
        /// cutscene reports it is done.
        /// </summary>
        public void StateCinematic( FSM.StateStep stateStep, float deltaTime )
        {
            switch ( stateStep )
            {
                case FSM.StateStep.Constructor:
                    BodyComponent.Enabled = false;
                    Animator.CurrentAnimation = (int)ExosuitAnimList.Still;
                    break;

                case FSM.StateStep.Tick:
                    if ( mGameCutscene.IsWaitingForPlayer )
                    {
                        Player closestPlayer = null;
                        // Picks the first living player in list order within 800 units
                        // horizontally, not the nearest one.
                        for ( int i = 0; i < PlayerSpawner.Singleton.Players.Count && closestPlayer == null; i++ )
                        {
                            Player player = PlayerSpawner.Singleton.Players[i];
                            if ( player.IsAlive && Math.Abs( player.Position.X - Position.X ) < 800.0f )
                                closestPlayer = player;
                        }

                        // A player on the left while facing right, or on the right while facing
                        // left, is behind; the boss flips and the cutscene mirrors its positions
                        // to match.
                        if ( closestPlayer != null && ( closestPlayer.Position.X < Position.X ) == IsFacingRight )
                        {
                            Animator.HorizontalFlipped = !Animator.HorizontalFlipped;
                            mGameCutscene.FlipPositions();
                        }
                    }

                    if ( mGameCutscene.IsDone )
                    {
                        IsFound = true;
                        m_fsm.ChangeState( (int)States.Idle );
                    }
                    break;

                case FSM.StateStep.Destructor:
                    BodyComponent.Enabled = true;
                    // Collision comes back and the HP display is shown once the intro ends.
                    mDisplayHPWithAnalyser = true;
                    break;
            }
        }

        /// <summary>
        /// True inside the band between WALK_TARGET_POS_OFFSET and KNIFE_ATTACK_OFFSET from the
        /// faced edge; with a right edge at 1000 and the boss facing right, that is 776 to 888.
        /// </summary>
        private bool IsInJumpZone
        {
            get
            {
                Rectangle zone = GetFightZone();
                float minBorder, maxBorder;
                if ( IsFacingRight )
                {
                    minBorder = zone.Right - KNIFE_ATTACK_OFFSET;
                    maxBorder = zone.Right - WALK_TARGET_POS_OFFSET;
                }
                else
                {
                    minBorder = zone.Left + WALK_TARGET_POS_OFFSET;
                    maxBorder = zone.Left + KNIFE_ATTACK_OFFSET;
                }

                return Position.X >= minBorder && Position.X <= maxBorder;
            }
        }

        /// <summary>
        /// True within the last WALK_TARGET_POS_OFFSET before the faced edge, for example 888 to
        /// 1000 when facing right with the right edge at 1000.
        /// </summary>
        private bool IsInZoneBorder
        {
            get
            {
                Rectangle zone = GetFightZone();
                float minBorder, maxBorder;
                if ( IsFacingRight )
                {
                    minBorder = zone.Right - WALK_TARGET_POS_OFFSET;
                    maxBorder = zone.Right;
                }
                else
                {
                    minBorder = zone.Left;
                    maxBorder = zone.Left + WALK_TARGET_POS_OFFSET;
                }

                return Position.X >= minBorder && Position.X <= maxBorder;
            }
        }

        /// <summary>
        /// Checks in priority order: death, escape to the next spot, a turn, and, after the 0.5 s
        /// wait, a move or an attack.
        /// </summary>
        public override void StateIdle( FSM.StateStep i_stateStep, float i_fDeltaTime )
        {
            base.StateIdle( i_stateStep, i_fDeltaTime );
            switch ( i_stateStep )
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)ExosuitAnimList.Idle;
                    m_fLocalTimer = 0.5f;

                    if ( IsVisibleOnScreen && Scene2d.Active.Started )
                        AudioManager.Singleton.PlaySound( 68 );
                    break;

                case FSM.StateStep.Tick:
                    m_fLocalTimer -= i_fDeltaTime;

                    if ( HP <= 0 )
                    {
                        GoToDeadState();
                    }
                    else if ( m_fEscapeTimer <= 0.0f && HasAlternateSpots )
                    {
                        // The next spot's X becomes the walk target.
                        cz = GetSpotPosition().X;
                        ShouldChangeDirectionToGoToState( (int)BossStates.Walk );
                    }
                    else if ( IsInZoneBorder || ( m_turnAroundTimer < 0 && m_actionDone > 0 ) )
                    {
                        // The boss turns when pressed against the faced edge, or when a delay
                        // started by a hit from behind has run out after at least one attack.
                        m_fsm.ChangeState( (int)BossStates.Turn );
                        m_turnAroundTimer = 0.0f;
                    }
                    else if ( m_fLocalTimer < 0 )
                    {
                        Rectangle zone = GetFightZone();
                        byte randomAction = GetRandom();
                        // Land counts as a walk, so after a walk or jump the boss attacks; after
                        // an attack, or any other state, it moves.
                        bool wasInWalk = ( m_fsm.PreviousState == (int)BossStates.Walk || m_fsm.PreviousState == (int)ExosuitStates.Land );
                        bool wasInAttack = ( m_fsm.PreviousState == (int)ExosuitStates.Punch || m_fsm.PreviousState == (int)ExosuitStates.SwordAttack || m_fsm.PreviousState == (int)ExosuitStates.SwordElemental );

                        if ( !wasInWalk )
                        {
                            bool jump = false;
                            if ( !IsInJumpZone )
                            {
                                // Outside the jump band the boss jumps forward on one random value
                                // in eight and walks otherwise; inside the band it always jumps,
                                // forward or backward by parity.
                                jump = ( randomAction % 8 == 0 );
                                mJumpForward = true;
                            }
                            else
                            {
                                jump = true;
                                mJumpForward = ( randomAction % 2 == 0 );
                            }

                            if ( jump )
                            {
                                // The sign gives the world direction: facing right, a forward jump
                                // is +160 and a backward one is -200. Example: X 900, right edge
                                // 1000, body width 100 gives a margin of 54, so 1060 is clamped to
                                // 946 and the distance becomes 46.
                                mJumpDistance = JUMP_DISTANCE * ( mJumpForward ? 1.0f : 1.25f ) * ( IsFacingRight == mJumpForward ? 1 : -1 );
                                int margin = BodyComponent.CollisionRect.Width/2 + 4;
                                float overGroundEndPos = ParisMath.Clamp( Position.X + mJumpDistance, zone.Left + margin, zone.Right - margin );
                                mJumpDistance = Math.Abs( overGroundEndPos - Position.X );
                                m_fsm.ChangeState( (int)ExosuitStates.Jump );
                            }
                            else
                            {
                                // The walk target is 112 units ahead, clamped so it stays 112
                                // units inside both zone edges.
                                cz = Position.X + ( IsFacingRight ? WALK_TARGET_POS_OFFSET : -WALK_TARGET_POS_OFFSET );
                                cz = ParisMath.Clamp( cz, zone.Left + WALK_TARGET_POS_OFFSET, zone.Right - WALK_TARGET_POS_OFFSET );

                                m_fsm.ChangeState( (int)BossStates.Walk );
                            }
                        }
                        else if ( !wasInAttack )
                        {
                            // Counts the attack for the turn rule. With room ahead, two random
                            // values in three give a sword move, and an elemental boss splits that
                            // evenly between the sweep and the plant; otherwise it punches.
                            m_actionDone++;
                            if ( randomAction % 3 != 0 && CanMeleeAttack() )
                            {
                                if ( ElementalDamageType == ElementalType.Count || GetRandom() % 2 == 0 )
                                    m_fsm.ChangeState( (int)ExosuitStates.SwordAttack );
                                else
                                    m_fsm.ChangeState( (int)ExosuitStates.SwordElemental );
                            }
                            else
                            {
                                m_fsm.ChangeState( (int)ExosuitStates.Punch );
                            }
                        }
                    }
                    break;

                case FSM.StateStep.Destructor:
                    break;


            }
        }

        /// <summary>
        /// Runs PunchA, then PunchB or PunchHurt, then PunchC, and returns to Idle; the Render step
        /// draws the chain and the destructor drops the damage info.
        /// </summary>
        public void StatePunch( FSM.StateStep i_stateStep, float i_fDeltaTime )
        {
            switch ( i_stateStep )
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)ExosuitAnimList.PunchA;
                    m_fChainLengthRatio = 0.0f;
                    break;

                case FSM.StateStep.Tick:
                    if ( HP <= 0 )
                    {
                        GoToDeadState();
                    }
                    else
                    {

                        // The ratio is computed from the animation before this tick's switch, so a
                        // new punch animation only affects the ratio on the next tick.
                        UpdateChainPos();

                        switch ( (ExosuitAnimList)Animator.CurrentAnimation )
                        {
                            case ExosuitAnimList.PunchA:
                                // Checking HasJustChangedFrame arms the damage once on entering
                                // frame 13 instead of on every tick spent on that frame.
                                if ( Animator.HasJustChangedFrame && Animator.CurrentFrameID == CHAIN_OUT_START_FRAME )
                                {
                                    m_attackBoxDmgInfo = new MKDamageInfo( this, (float)FulguropointDmg, (float)FulguropointDmgElm, ElementalDamageType, DamageType.Normal, false );
                                    m_attackBoxDmgInfo.DamageID = Int32.MinValue;
                                    if ( IsVisibleOnScreen )
                                        AudioManager.Singleton.PlaySound( 74 );
                                }
                                else if ( Animator.Finished )
                                {
                                    Animator.CurrentAnimation = (int)ExosuitAnimList.PunchB;
                                }
                                break;

                            case ExosuitAnimList.PunchB:
                                if ( Animator.Finished )
                                {
                                    Animator.CurrentAnimation = (int)ExosuitAnimList.PunchC;
                                }
                                break;

                            case ExosuitAnimList.PunchHurt:
                                if ( Animator.Finished )
                                {
                                    Animator.CurrentAnimation = (int)ExosuitAnimList.PunchC;
                                }
                                break;

                            case ExosuitAnimList.PunchC:
                                if ( IsVisibleOnScreen && Animator.CurrentFrameID == CHAIN_IN_END_FRAME && Animator.HasJustChangedFrame )
                                    AudioManager.Singleton.PlaySound( 75 );

                                if ( Animator.Finished )
                                    m_fsm.ChangeState( (int)States.Idle );
                                break;
                        }
                    }
                    break;

                case FSM.StateStep.Render:
                    RenderChain();
                    break;

                case FSM.StateStep.Destructor:
                    m_attackBoxDmgInfo = null;
                    break;
            }
        }

        public void StateSwordAttack( FSM.StateStep i_stateStep, float i_fDeltaTime )
        {
            switch ( i_stateStep )
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)ExosuitAnimList.SwordattackA;
                    // The sword damage is armed from the first frame of the state rather than on a
                    // hit frame.
                    m_attackBoxDmgInfo = new MKDamageInfo( this, (float)SwordDmgRaw, (float)SwordDmgElm, ElementalDamageType, DamageType.Normal, false );
                    m_attackBoxDmgInfo.DamageID = Int32.MinValue;
                    break;

                case FSM.StateStep.Tick:
                    if ( HP <= 0 )
                    {
                        GoToDeadState();
                    }
                    else
                    {
                        switch ( (ExosuitAnimList)Animator.CurrentAnimation )
                        {
                            case ExosuitAnimList.SwordattackA:
                                if ( Animator.Finished )
                                {
                                    Animator.CurrentAnimation = (int)ExosuitAnimList.SwordattackB;
                                }
                                else if ( Animator.HasJustChangedFrame && Animator.CurrentFrameID == SWORDATTACK_HIT_GROUND_FRAME )
                                {
                                    if ( IsVisibleOnScreen )
                                    {
                                        AudioManager.Singleton.PlaySound( 76 );
                                        // The shake and sound happen only on entering the
                                        // ground-hit frame while on screen.
                                        Scene2d.Active.ApplyGeneralCameraShakeInRange( Position2D, 800.0f, new Vector2( 0, 5.0f ), 0.3f );
                                    }

                                }
                                break;

                            case ExosuitAnimList.SwordattackB:
                            case ExosuitAnimList.SwordattackHurt:
                                if ( Animator.Finished )
                                {
                                    Animator.CurrentAnimation = (int)ExosuitAnimList.SwordattackC;
                                }
                                break;

                            case ExosuitAnimList.SwordattackC:
                                if ( Animator.Finished )
                                {
                                    m_fsm.ChangeState( (int)States.Idle );
                                }
                                break;

                        }
                    }
                    break;

                case FSM.StateStep.Destructor:
                    m_attackBoxDmgInfo = null;
                    break;
            }
        }

        /// <summary>
        /// Plays SwordplantA, B and C; the += 1 steps rely on these animations being consecutive in
        /// ExosuitAnimList. On the impact frame it fires the puffs and spawns the debris.
        /// </summary>
        public void StateSwordElemental( FSM.StateStep stateStep, float deltaTime )
        {
            switch ( stateStep )
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)ExosuitAnimList.SwordplantA;
                    m_attackBoxDmgInfo = new MKDamageInfo( this, (float)SwordDmgRaw, (float)SwordDmgElm, ElementalDamageType, DamageType.Normal, false );
                    m_attackBoxDmgInfo.DamageID = Int32.MinValue;
                    break;

                case FSM.StateStep.Tick:
                    if ( HP <= 0 )
                    {
                        GoToDeadState();
                    }
                    else
                        switch ( (ExosuitAnimList)Animator.CurrentAnimation )
                        {
                            case ExosuitAnimList.SwordplantA:
                                if ( Animator.Finished )
                                {
                                    Animator.CurrentAnimation += 1;
                                }
                                if ( IsVisibleOnScreen && Animator.CurrentFrameID == 10 && Animator.HasJustChangedFrame )
                                    AudioManager.Singleton.PlaySound( 77 );

                                if ( Animator.HasJustChangedFrame && Animator.CurrentFrameID == CHAIN_OUT_START_FRAME )
                                {
                                    if ( IsVisibleOnScreen )
                                    {
                                        Scene2d.Active.ApplyGeneralCameraShakeInRange( Position2D, 800.0f, new Vector2( 0, 5.0f ), 0.3f );
                                    }

                                    // Elemental FX
                                    MKDamageInfo dmgInfo = new MKDamageInfo( this, (float)SwordPlantDmgRaw, (float)SwordPlantDmgElm, ElementalDamageType, DamageType.Normal );
                                    // Passing i == 0 sends the two puffs in opposite directions;
                                    // the second puff gets a new damage info built from the first
                                    // instead of sharing one object.
                                    for ( int i = 0; i < 2; i++ )
                                    {
                                        ShootElementalPuff( SWORD_PLANT_OFFSET, ParisMath.InvertFacing( BulletData.EXOSUIT_PUFF_SPEED, i == 0 ), dmgInfo );
                                        dmgInfo = new MKDamageInfo( dmgInfo );
                                    }

                                    // Element types not listed here, including Count, play no
                                    // impact sound.
                                    switch ( (int)ElementalDamageType )
                                    {
                                        case (int)ElementalType.Incendiary:
                                            if ( IsVisibleOnScreen )
                                                AudioManager.Singleton.PlaySound( 86 );
                                            break;

                                        case (int)ElementalType.Cryogenic:
                                            if ( IsVisibleOnScreen )
                                                AudioManager.Singleton.PlaySound( 151 );
                                            break;

                                        case (int)ElementalType.Caustic:
                                            if ( IsVisibleOnScreen )
                                                AudioManager.Singleton.PlaySound( 33 );
                                            break;

                                        case (int)ElementalType.Electrical:
                                            if ( IsVisibleOnScreen )
                                                AudioManager.Singleton.PlaySound( 56 );
                                            break;
                                    }

                                    // Debris spawns at the same mirrored sword-tip offset used for
                                    // the puffs.
                                    Vector3 dbrSpawnPos = Position + ParisMath.InvertFacing( SWORD_PLANT_OFFSET, IsFacingRight );

                                    DebrisFX.Spawn( Material, 4, 400.0f, dbrSpawnPos, -Vector3.UnitY, MathHelper.PiOver4 );
                                }

                                break;

                            case ExosuitAnimList.SwordplantB:
                                if ( Animator.Finished )
                                {
                                    Animator.CurrentAnimation += 1;
                                }
                                break;

                            case ExosuitAnimList.SwordplantC:
                                if ( Animator.Finished )
                                    m_fsm.ChangeState( (int)States.Idle );
                                break;
                        }
                    break;
                case FSM.StateStep.Destructor:
                    m_attackBoxDmgInfo = null;
                    break;
            }
        }

        /// <summary>
        /// On entry the boss faces its target when UpdateTarget finds one; leaving the state clears
        /// the attack count used by the turn rule.
        /// </summary>
        public override void StateEnter( FSM.StateStep i_stateStep, float i_fDeltaTime )
        {
            base.StateEnter( i_stateStep, i_fDeltaTime );
            switch ( i_stateStep )
            {
                case FSM.StateStep.Constructor:
                    if ( UpdateTarget( false ) )
                        HorizontalFlipped = !IsTargetOnRight();
                    Animator.CurrentAnimation = (int)ExosuitAnimList.Appear;
                    break;

                case FSM.StateStep.Tick:


                    break;

                case FSM.StateStep.Destructor:
                    m_actionDone = 0;
                    break;
            }
        }

        /// <summary>
        /// Plays the retreat animation, with a sound on frame 8 while on screen.
        /// </summary>
        public override void StateExit( FSM.StateStep i_stateStep, float i_fDeltaTime )
        {
            base.StateExit( i_stateStep, i_fDeltaTime );
            switch ( i_stateStep )
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)ExosuitAnimList.Retreat;
                    break;

                case FSM.StateStep.Tick:
                    if ( Animator.HasJustChangedFrame && Animator.CurrentFrameID == 8 )
                    {
                        if ( IsVisibleOnScreen )
                            AudioManager.Singleton.PlaySound( 71 );
                    }
                    break;

                case FSM.StateStep.Destructor:
                    break;


            }
        }

        /// <summary>
        /// The Idle animation is set before the base handler runs its own constructor step.
        /// </summary>
        public override void StateWaitToEnter( FSM.StateStep stateStep, float deltaTime )
        {
            if ( stateStep == FSM.StateStep.Constructor )
            {
                Animator.CurrentAnimation = (int)ExosuitAnimList.Idle;
            }

            base.StateWaitToEnter( stateStep, deltaTime );
        }

        /// <summary>
        /// Walks at WALK_SPEED; every tick checks for death, and footsteps play only on entering
        /// frames 2 and 6.
        /// </summary>
        public override void StateWalk( FSM.StateStep i_stateStep, float i_fDeltaTime )
        {
            base.StateWalk( i_stateStep, i_fDeltaTime );
            switch ( i_stateStep )
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)ExosuitAnimList.Walk;

                    SetWalkSpeed( 0.0f, WALK_SPEED, 0.0f );
                    break;

                case FSM.StateStep.Tick:
                    if ( HP <= 0 )
                    {
                        GoToDeadState();
                    }
                    else if ( Animator.HasJustChangedFrame )
                    {
                        if ( Animator.CurrentFrameID == FOOTSTEP_FRM_1 || Animator.CurrentFrameID == FOOTSTEP_FRM_2 )
                        {
                            PlayFootstep();
                        }
                    }
                    break;

                case FSM.StateStep.Destructor:
                    break;

            }
        }

        /// <summary>
        /// The landing sound plays before the base landing logic.
        /// </summary>
        public override void StateLand( FSM.StateStep stateStep, float deltaTime )
        {
            if ( stateStep == FSM.StateStep.Constructor )
            {
                if ( IsVisibleOnScreen )
                    AudioManager.Singleton.PlaySound( 70 );
            }

            base.StateLand( stateStep, deltaTime );
        }

        /// <summary>
        /// Clears the attack count so an expired timer cannot trigger another turn until a new
        /// attack, and plays a sound on frame 12.
        /// </summary>
        public override void StateTurn( FSM.StateStep i_stateStep, float i_fDeltaTime )
        {
            base.StateTurn( i_stateStep, i_fDeltaTime );

            if ( i_stateStep == FSM.StateStep.Constructor )
            {
                m_actionDone = 0;
                Animator.CurrentAnimation = (int)ExosuitAnimList.Turn;
            }
            else if ( i_stateStep == FSM.StateStep.Tick )
            {
                if ( HP <= 0 )
                {
                    GoToDeadState();
                }
                else if ( Animator.HasJustChangedFrame && Animator.CurrentFrameID == 12 )
                {
                    if ( IsVisibleOnScreen )
                        AudioManager.Singleton.PlaySound( 71 );
                }
            }
        }

        /// <summary>
        /// Starts the death animation and the big explosion; the stat and achievement count only
        /// when death does not follow the Exit state, and the achievement also needs an all-melee
        /// fight.
        /// </summary>
        public override void StateDead( FSM.StateStep i_stateStep, float i_fDeltaTime )
        {            
            base.StateDead( i_stateStep, i_fDeltaTime );
            if ( i_stateStep == FSM.StateStep.Constructor )
            {
                Animator.CurrentAnimation = (int)ExosuitAnimList.Die;

                if ( IsVisibleOnScreen )
                    AudioManager.Singleton.PlaySound( 63 );

                MegaBigExplosionFX.SpawnWithActor( this, 84, null, BigExplosionFX.Patterns.ExosuitDeath );

                if ( m_fsm.PreviousState != (int)BossStates.Exit )
                {
                    StatsManagerBase.Singleton.IncrementStatAll( 18, 1 );
                    if ( !m_bReceivedNonMeleeDamage )
                        AchievementManager.Singleton.UnlockAchievementAll( 8 );
                }
            }
            else if ( i_stateStep == FSM.StateStep.Tick )
            {
                if ( Animator.HasJustChangedFrame && Animator.CurrentFrameID == 99 )
                {
                    // The pooled FX is spawned once, on entering frame 99, and mirrored to the
                    // boss's facing.
                    FX fx = GameObjectPoolManager.Singleton.SpawnObject( KNIFE_FX, Position, false, false ) as FX;
                    fx.Animator.HorizontalFlipped = Animator.HorizontalFlipped;
                }
            }
        }
    }
}
