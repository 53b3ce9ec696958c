/*
 * Runs a two-form boss fight as a finite state machine. The first form works through a fixed queue
 * of dashes, teleport slams, a jump with meteor shots and a boulder throw. Its HP cannot drop
 * below 1, and reaching 1 starts a transform that ramps HP up to the second-form maximum and swaps
 * in the second animator and hitbox. The second form picks flying, figure-eight, gas, blood and
 * seed patterns by weighted random draw. States chain through a queue, and detours such as
 * SwitchStance and TurnToFaceRight re-queue the calling state so its constructor runs again
 * afterwards. Tick keeps the second form bobbing near a hover height and sets vulnerability from
 * the animation frame, which DoDamage reads to deflect hits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Paris.Damage;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Physic;
using Paris.Engine.Scene;
using Paris.Engine.System.Achievements;
using Paris.Game.Actor.Objects;
using Paris.Game.Actor.Projectiles;
using Paris.Game.Data;
using Paris.Game.HUD.SubMenu;
using Paris.System.FSM;
using Paris.System.Utilities;
using GameObject2d = Paris.Engine.GameObject2d;

namespace Paris.Game.Actor
{
    /// <summary>
    /// A boss that is also a talkable NPC: before the fight, living players close to it get the NPC
    /// prompt, and leaving its menu starts the fight.
    /// </summary>
    public class Neil : Boss, ITalkableCharacter
    {
        /// <summary>
        /// The first value equals BossStates.Custom, and the rest follow in declaration order.
        /// Every value is cast to byte when handed to the FSM, so the whole range must stay below
        /// 256. Custom equals Count, so a subclass can carry on the numbering after SwitchStance.
        /// </summary>
        protected enum NeilStates : int
        {
            Transform = (int)BossStates.Custom,
            DashSide,
            DashPlayer,
            TeleportPlayer,
            TeleportSide,
            TeleportMiddle,
            ThrowRock,
            Jump,
            Fall,
            Land,
            FlyMiddle,
            FlySide,
            Crazy8,
            GazAttack,
            BloodCarpet,
            VineAttack,
            SwitchStance,

            Count,
            Custom = Count
        }

        /// <summary>
        /// StateTeleport subtracts this from the middle line's Y. Negative Y points up here (see
        /// JumpImpulse), so the boss reappears 64 units above the middle line and then falls.
        /// </summary>
        private static readonly float TELEPORT_CRUSH_HEIGHT = 64f;
        /// <summary>
        /// Raw and elemental parts go into MKDamageInfo together with the actor's own
        /// ElementalDamageType. BOULDER_SPEED is the horizontal speed the boulder gets when it is
        /// relaunched from BOULDER_OFFSET, and that offset is mirrored by facing.
        /// </summary>
        private static readonly float BOULDER_DMG_RAW = 48f;
        private static readonly float BOULDER_DMG_ELM = 0f;
        private static readonly float BOULDER_SPEED = 300f;
        private static readonly Vector3 BOULDER_OFFSET = new Vector3(46f, -57f, 0f);
        /// <summary>
        /// Meteors carry incendiary elemental type in StateFall. Each shot leaves at METEOR_SPEED
        /// along its angle from METEOR_OFFSET, and Shoot receives the offset as it stands.
        /// </summary>
        private static readonly float METEOR_DMG_RAW = 24f;
        private static readonly float METEOR_DMG_ELM = 0f;
        private static readonly float METEOR_SPEED = 300f;
        private static readonly Vector3 METEOR_OFFSET = new Vector3(65f, -28f, 0f);
        /// <summary>
        /// Frame IDs of MeteoriteShootC on which a meteor is fired. Three entries give three shots
        /// per fall, at angles of one, two and three eighths of pi as the shot count rises from 0
        /// to 2.
        /// </summary>
        private static readonly int[] METEOR_FRAMES = { 1, 3, 5 };
        /// <summary>
        /// Second-form hitbox relative to the actor position: 64 wide and centred on X, spanning
        /// from 144 to 56 units above the position.
        /// </summary>
        private static readonly Rectangle SECOND_FORM_COLLISION_BOX = new Rectangle(-32, -144, 64, 88);
        /// <summary>
        /// The rest height is 16 above the middle line. Tick corrects the height only when the gap
        /// exceeds HOVER_DISTANCE. HOVER_DEFAULT_SPEED is the base bob speed, and SetHoverSpeed
        /// uses three times it as acceleration when none is given.
        /// </summary>
        private static readonly float HOVER_DEFAULT_HEIGHT = -16f;
        private static readonly float HOVER_DISTANCE = 4f;
        private static readonly float HOVER_DEFAULT_SPEED = 15f;
        /// <summary>
        /// StateFly walks at FLY_SPEED. Crazy8 keeps the boss at exactly CRAZY8_FLY_SPEED and only
        /// turns its direction.
        /// </summary>
        private static readonly float FLY_SPEED = 180f;
        private static readonly float CRAZY8_FLY_SPEED = 240f;
        /// <summary>
        /// Gas balls are caustic and travel in a straight line at GAZ_SPEED toward the position
        /// picked at spawn.
        /// </summary>
        private static readonly float GAZ_DMG_RAW = 16f;
        private static readonly float GAZ_DMG_ELM = 24f;
        private static readonly float GAZ_SPEED = 210f;
        /// <summary>
        /// With a zero offset, the blood carpet moves the hover target onto the middle line itself,
        /// 16 units below the usual rest height.
        /// </summary>
        private static readonly float BLOOD_DMG_RAW = 16f;
        private static readonly float BLOOD_DMG_ELM = 24f;
        private static readonly float BLOOD_CARPET_SPEED = 120f;
        private static readonly float BLOOD_CARPET_HEIGHT_OFFSET = 0f;
        /// <summary>
        /// Seeds pass ElementalType.Count as their elemental type, together with a fixed DamageID
        /// set in StateVineAttack.
        /// </summary>
        private static readonly float SEED_DMG_RAW = 16f;
        private static readonly float SEED_DMG_ELM = 24f;
        /// <summary>
        /// An instance list returned through FlashSequence to the inherited death sequence. Each
        /// entry pairs a number with a tint, listed in rising order.
        /// </summary>
        private List<DieSequenceFlashFrame> FLASH_SEQUENCE = new List<DieSequenceFlashFrame> {
        new DieSequenceFlashFrame(73, Color.White),
        new DieSequenceFlashFrame(78, Color.White),
        new DieSequenceFlashFrame(81, Color.White),
        new DieSequenceFlashFrame(85, Color.Black),
        new DieSequenceFlashFrame(89, Color.White),
        new DieSequenceFlashFrame(92, Color.Black),
        new DieSequenceFlashFrame(95, Color.Black),
        new DieSequenceFlashFrame(96, Color.Red),
        new DieSequenceFlashFrame(98, Color.Red),
        new DieSequenceFlashFrame(99, Color.White),
        new DieSequenceFlashFrame(100, Color.Red),
        new DieSequenceFlashFrame(101, Color.White),
        new DieSequenceFlashFrame(102, Color.Black),
        new DieSequenceFlashFrame(103, Color.Red),
        new DieSequenceFlashFrame(104, Color.White),
        new DieSequenceFlashFrame(106, Color.White),
        new DieSequenceFlashFrame(107, Color.Black),
        new DieSequenceFlashFrame(109, Color.Black)
    };
        /// <summary>
        /// A shared scratch value. First-form idle uses it as elapsed seconds, Transform uses it
        /// for the ramping HP, and second-form idle uses it as a wait timer.
        /// </summary>
        protected float mTimer;
        /// <summary>
        /// The designer MaxHP, captured in Init before Reset lowers MaxHP to 1. StateEnter ramps
        /// back up to it and then restores it.
        /// </summary>
        private int mFirstFormMaxHP;
        /// <summary>
        /// Gates the HP floor, the idle dispatch, hovering, the frame-based vulnerability and which
        /// deflect rule DoDamage applies.
        /// </summary>
        private bool mIsInSecondForm = false;
        /// <summary>
        /// Captured in Init and restored by Reset, because the transform replaces CollisionBox with
        /// SECOND_FORM_COLLISION_BOX.
        /// </summary>
        private Rectangle mFirstFormCollisionBox;
        /// <summary>
        /// Animator points at one of these two. Reset and Uninit point it back at the first-form
        /// set before calling the base class. The second set gets its own Init and Uninit.
        /// </summary>
        private AnimatedObject2d mFirstFormAnim;
        private AnimatedObject2d mSecondFormAnim = new AnimatedObject2d();
        /// <summary>
        /// While true, DoDamage refuses every hit. WaitToEnter, Reset and the teleport vanish set
        /// it. Leaving Enter, finishing a teleport reappearance and entering first-form idle clear
        /// it.
        /// </summary>
        private bool mIgnoreBullet;
        /// <summary>
        /// Held across the ThrowRock frames so the smash can hide this same projectile and later
        /// relaunch it.
        /// </summary>
        private Projectile mBoulder;
        /// <summary>
        /// Number of meteors fired in the current fall. It is reset by StateFall's constructor and
        /// sets each shot's angle.
        /// </summary>
        private int mBulletCount;
        /// <summary>
        /// Recomputed in Tick from the current second-form animation and frame. DoDamage deflects
        /// second-form hits while it is false.
        /// </summary>
        private bool mIsVulnerable;
        /// <summary>
        /// Seeds from the latest vine throw. Second-form idle refuses the vine pattern while any of
        /// them does not report IsDead. An empty list passes that check.
        /// </summary>
        private List<NeilSeed> mVines = new List<NeilSeed>();
        /// <summary>
        /// Index 0–3 of the previous second-form pattern, or -1 right after the transform so that
        /// any pattern may come first.
        /// </summary>
        private int mLastPattern;
        /// <summary>
        /// While on, Tick steers vertical speed toward mHoverTarget at mHoverSpeed. Crazy8 turns it
        /// off for its own steering and turns it back on when the chain of Crazy8 legs ends.
        /// </summary>
        private bool mHoverActivated;
        private float mHoverTarget;
        private float mHoverSpeed;
        /// <summary>
        /// Flight direction of the current Crazy8 leg, fixed in its constructor. Crazy8's Tick
        /// plays the turn animation until the facing matches it.
        /// </summary>
        public bool mFlyToTheRight;
        /// <summary>
        /// Absolute horizontal distance of the current Crazy8 leg, used as the denominator of its
        /// progress ratio and to scale its waypoints.
        /// </summary>
        private float mTargetDistance;
        /// <summary>
        /// Index of the current Crazy8 waypoint. It is reset to 0 per leg and only increases within
        /// a leg.
        /// </summary>
        private int mTargetPts;
        /// <summary>
        /// Stance the SwitchStance state moves to; CloseArms and OpenArms set it.
        /// </summary>
        private AnimationData.Neil2ndformAnimList mTargetAnim;

        public override string BossMusicTrackName { get { return "08_Greater_Boss"; } }
        /// <summary>
        /// Dying counts as done only when the boss is captured, dead or inactive, and the current
        /// animation has also finished, so the death animation plays out first.
        /// </summary>
        public override bool IsDoneDying
        {
            get
            {
                return (IsCaptured || m_bDead || !Active) && Animator.Finished;
            }
        }

        protected override bool IsBig
        {
            get { return true; }
        }

        protected override bool GoDirectlyToDeath
        {
            get { return false; }
        }

        /// <summary>
        /// In the first form any value of 1 or less is stored as 1. Lethal damage therefore leaves
        /// HP at exactly 1, which the first-form states read as the cue to transform. Example: 3 HP
        /// minus 10 damage gives 1.
        /// </summary>
        public override int HP
        {
            set
            {
                if (!mIsInSecondForm && value <= 1)
                    value = 1;
                base.HP = value;
            }
        }

        /// <summary>
        /// Reports IsFound, which StateEnter sets, so from the entry onward the player counts as in
        /// the zone wherever the players stand.
        /// </summary>
        public override bool HasPlayerInZone
        {
            get
            {
                return IsFound;
            }
        }

        public NPC.Types NpcType { get { return NPC.Types.TalkingNPC; } }

        [Engine.GameObjectAttributes(Engine.GameObjectAttributes.PropertyScope.Class)]
        [global::System.ComponentModel.Category("Class")]
        [global::System.ComponentModel.Description("NPC Name.")]
        public LocID NpcName { get; set; }

        [Engine.GameObjectAttributes(Engine.GameObjectAttributes.PropertyScope.Class)]
        [global::System.ComponentModel.Category("Class")]
        [global::System.ComponentModel.Description("Talk line.")]
        public LocID TalkText { get; set; }

        /// <summary>
        /// Designer value for the second form. Transform passes it through
        /// AdjustMaxHPForMultiplayer before ramping HP to it.
        /// </summary>
        [Engine.GameObjectAttributes(Engine.GameObjectAttributes.PropertyScope.Class)]
        [global::System.ComponentModel.Category("Class")]
        [global::System.ComponentModel.Description("Max HP for second form.")]
        public int MaxHP2ndForm { get; set; }

        public LocID Tutorial { get { return LocID.Count; } }

        #region boss implementation

        protected override List<DieSequenceFlashFrame> FlashSequence { get { return FLASH_SEQUENCE; } }

        public override bool HasDynamicBoxes { get { return true; } }

        /// <summary>
        /// A purely vertical jump of 450 upward with zero horizontal distance. StateJump aims and
        /// turns the boss, and StateFall adds the meteors on the way down.
        /// </summary>
        public override Vector3 JumpImpulse { get { return new Vector3(0f, -450f, 0f); } }

        public override float JumpDistance { get { return 0f; } }

        public override int JumpAnimation { get { return (int)AnimationData.Neil1stformAnimList.MeteoriteShootA; } }

        public override byte JumpState { get { return (byte)NeilStates.Jump; } }

        #endregion

        public Neil()
        {
        }

        /// <summary>
        /// The first-form animator is kept before anything can replace it. The collision box and
        /// MaxHP are recorded here because Reset later overwrites both.
        /// </summary>
        public override void Init()
        {
            base.Init();

            mFirstFormAnim = Animator;

            mSecondFormAnim.AnimationSetPath = @"2d\Animations\GameObjects\Boss\Neil\Neil2ndForm\Neil2ndform";
            mSecondFormAnim.Init();
            mFirstFormCollisionBox = CollisionBox;
            mFirstFormMaxHP = MaxHP;

            // Pools sized for one attack each: four seeds per vine throw and room for the boulder
            // and gas balls.
            GameObjectPoolManager.Singleton.AddPool("Bullets\\WarDroidBullet", 3);
            GameObjectPoolManager.Singleton.AddPool(NeilSeed.PROJECT_PATH, 4);
            GameObjectPoolManager.Singleton.AddPool("Bullets\\NeilBoulder", 8);

            // One instance is reserved for the explosion that StateDead spawns.
            MegaBigExplosionFX.AllocateInstances(1);
        }

        /// <summary>
        /// Restoring the first-form animator before base.Uninit lets the base class release that
        /// set. The second-form set is released explicitly afterwards.
        /// </summary>
        public override void Uninit()
        {
            Animator = mFirstFormAnim;

            base.Uninit();

            mSecondFormAnim.Uninit();
        }

        protected override void AddStates()
        {
            base.AddStates();

            m_fsm.AddState(new FSM.State(StateTransform));
            m_fsm.AddState(new FSM.State(StateDashSide));
            m_fsm.AddState(new FSM.State(StateDashPlayer));
            m_fsm.AddState(new FSM.State(StateTeleportPlayer));
            m_fsm.AddState(new FSM.State(StateTeleportSide));
            m_fsm.AddState(new FSM.State(StateTeleportMiddle));
            m_fsm.AddState(new FSM.State(StateThrowRock));
            m_fsm.AddState(new FSM.State(StateJump));
            m_fsm.AddState(new FSM.State(StateFall));
            m_fsm.AddState(new FSM.State(StateLand));
            m_fsm.AddState(new FSM.State(StateFlyMiddle));
            m_fsm.AddState(new FSM.State(StateFlySide));
            m_fsm.AddState(new FSM.State(StateCrazy8));
            m_fsm.AddState(new FSM.State(StateGazAttack));
            m_fsm.AddState(new FSM.State(StateBloodCarpet));
            m_fsm.AddState(new FSM.State(StateVineAttack));
            m_fsm.AddState(new FSM.State(StateSwitchStance));
        }

        /// <summary>
        /// The animator and form flag are restored before base.Reset, so the base works on the
        /// first form. The collision box is restored after it.
        /// </summary>
        public override void Reset()
        {
            Animator = mFirstFormAnim;
            mIsInSecondForm = false;

            base.Reset();
            CollisionBox = mFirstFormCollisionBox;
            mSecondFormAnim.Reset();

            mIsVulnerable = true;
            mIgnoreBullet = true;
            mTimer = 0f;
            // MaxHP starts at 1 so the health display is empty until StateEnter ramps it with the
            // transform-in animation.
            MaxHP = 1;

            // In editor mode the FSM goes straight back to WaitToEnter, so the pre-fight talk can
            // be tested again.
            if (ContextManager.Singleton.EditorMode)
                m_fsm.ChangeState((byte)BossStates.WaitToEnter);
        }

        /// <summary>
        /// Touches only the Y parts of MaxSpeed and Acceleration and keeps X. A null accel means
        /// three times HOVER_DEFAULT_SPEED, and a null current leaves the present vertical speed
        /// alone.
        /// </summary>
        private void SetHoverSpeed(float max, float? current, float? accel)
        {
            BodyComponent.Displacement.MaxSpeed = new Vector3(BodyComponent.Displacement.MaxSpeed.X, max, 0);
            BodyComponent.Displacement.Acceleration = new Vector3(BodyComponent.Displacement.Acceleration.X, accel.HasValue ? accel.Value : HOVER_DEFAULT_SPEED * 3, 0);
            if (current.HasValue)
                BodyComponent.Displacement.Speed = new Vector3(BodyComponent.Displacement.Speed.X, current.Value, 0);
        }

        public override void Tick(float deltaTime)
        {
            base.Tick(deltaTime);
            // Outside the band, the vertical max speed points toward the target. Example: Y 100
            // with target 90 gives yDiff 10, so the max speed is -15 (upward) with acceleration
            // 45.
            if (mIsInSecondForm && mHoverActivated)
            {
                float yDiff = Position.Y - mHoverTarget;
                if (Math.Abs(yDiff) > HOVER_DISTANCE)
                {
                    float maxSpeed = mHoverSpeed * Math.Sign(-yDiff);
                    float accel = mHoverSpeed * 3;
                    SetHoverSpeed(maxSpeed, null, accel);
                }
                else if (yDiff < float.Epsilon
                    && BodyComponent.Displacement.MaxSpeed.Y < float.Epsilon)
                {
                    // Inside the band and at or above the target, with no downward max speed yet,
                    // a gentle downward drift starts from rest. The boss then sinks past the band
                    // and is pulled back up, which gives the bob. Inside the band below the
                    // target, nothing changes.
                    SetHoverSpeed(mHoverSpeed, 0, mHoverSpeed * 3);
                }
            }

            // Vulnerability is set per frame of the second-form animation. CloseArms stays open on
            // frames 0–2, and OpenArms becomes open from frame 3.
            if (mIsInSecondForm && Animator.HasJustChangedFrame)
            {
                switch ((AnimationData.Neil2ndformAnimList)Animator.CurrentAnimation)
                {
                    case AnimationData.Neil2ndformAnimList.BleedingHeart:
                        mIsVulnerable = true;
                        break;
                    case AnimationData.Neil2ndformAnimList.CloseArms:
                        mIsVulnerable = Animator.CurrentFrameID < 3;
                        break;
                    case AnimationData.Neil2ndformAnimList.IdleHeartCovered:
                        mIsVulnerable = false;
                        break;
                    case AnimationData.Neil2ndformAnimList.IdleHeartExposed:
                        mIsVulnerable = true;
                        break;
                    case AnimationData.Neil2ndformAnimList.OpenArms:
                        mIsVulnerable = Animator.CurrentFrameID >= 3;
                        break;
                    case AnimationData.Neil2ndformAnimList.HomingGas:
                        mIsVulnerable = true;
                        break;
                    case AnimationData.Neil2ndformAnimList.SeedThrow:
                        mIsVulnerable = true;
                        break;
                    case AnimationData.Neil2ndformAnimList.Die:
                        mIsVulnerable = true;
                        break;
                    case AnimationData.Neil2ndformAnimList.Turn:
                        mIsVulnerable = false;
                        break;
                    default:
                        // Any second-form animation without a case here throws on its first frame
                        // change, so a new animation in that list needs a case.
                        throw new ArgumentOutOfRangeException();
                }
            }
            // The overlay is hidden every tick. The hurt blink is drawn by the extra pass in
            // Render instead.
            m_overlay.Visible = false;
        }

        public override void Render()
        {
            base.Render();
            // While weak and blinking, the current frame is drawn a second time, tinted
            // HURT_FLASH_COLOR, at a priority just under the normal one.
            if (IsWeak && m_overlay.IsBlinking)
            {
                Animator.Render(GetRenderPriority() - 0.0009999999f, Animator.CurrentAnimation, Animator.CurrentFrameID, 1, HURT_FLASH_COLOR);
            }
        }

        public override GunRange GetGunRange()
        {
            return GunRange.Extreme;
        }

        public override void PostTick(float i_fDeltaTime)
        {
            // Only before the fight, and not while the talk animation runs, does each living
            // player within 64 units (64 squared is 4096) get the NPC prompt.
            if (m_fsm.IsInState((byte)BossStates.WaitToEnter) && PlayerSpawner.Singleton != null && Animator.CurrentAnimation != (int)AnimationData.Neil1stformAnimList.Talk)
            {
                foreach (var p in PlayerSpawner.Singleton.Players)
                {
                    if (p.IsAlive && (p.Position - Position).LengthSquared() < 4096)
                        p.InNPCRange(this);
                }

            }

            // The boss is clamped into its fight zone every frame, after all states have moved it
            // and before the base post-tick. The body holds this frame's move until then.
            Position = ParisMath.Clamp(BodyComponent.Position, GetFightZone());

            base.PostTick(i_fDeltaTime);
        }

        public override bool DoDamage(Engine.GameObject2d hurtFrom, DamageInfo dmg)
        {
            // Repeated damage IDs, hits while dying and hits while mIgnoreBullet is set are
            // refused outright.
            if (HitAlreadyProcessed(dmg.DamageID) || IsDying || mIgnoreBullet)
                return false;

            bool deflect;
            // The second form deflects whenever its frame-based vulnerability is off. The first
            // form deflects only frontal hits during the burning-knuckle dash cycle.
            if (mIsInSecondForm)
            {
                deflect = !mIsVulnerable;
            }
            else
            {
                deflect = IsAttackingFront(hurtFrom) && Animator.CurrentAnimation == (int)AnimationData.Neil1stformAnimList.BurningKnuckleCycle;
            }


            if (deflect)
            {
                DeflectDamage(hurtFrom, dmg);
                return false;
            }

            return base.DoDamage(hurtFrom, dmg);
        }

        /// <summary>
        /// Entering the menu plays the talk animation, which also stops PostTick from re-prompting
        /// players. Quitting starts the Enter state and so the fight. Unknown events throw.
        /// </summary>
        public void MenuEvent(NPCMenu.Event evt)
        {
            switch (evt)
            {
                case NPCMenu.Event.Enter:
                    Animator.CurrentAnimation = (int)AnimationData.Neil1stformAnimList.Talk;
                    break;
                case NPCMenu.Event.Talk:
                    break;
                case NPCMenu.Event.Quit:
                    m_fsm.ChangeState((byte)BossStates.Enter);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("evt");
            }
        }

        /// <summary>
        /// The middle of the fight zone horizontally, at the Y of the spawn position. Many states
        /// use its Y as the floor line.
        /// </summary>
        public Vector3 GetMiddlePos()
        {
            return new Vector3(GetFightZone().Center.X, InitialPosition.Y, 0);
        }

        /// <summary>
        /// Returns the fight-zone edge to head for, inset by the actor size (4 in the second form,
        /// otherwise the hitbox width). Near the middle the boss keeps its facing; otherwise it
        /// crosses to the far side. Example: zone 0–800, width 64, X 100 gives 736; X 420 facing
        /// left is within 84 of 400 and gives 64.
        /// </summary>
        private float FindZoneTarget()
        {
            bool turnAround;
            Rectangle zone = GetFightZone();
            int actorSize = mIsInSecondForm ? 4 : CollisionBox.Width;
            if (Math.Abs(Position.X - GetMiddlePos().X) < 20 + actorSize)
                turnAround = IsFacingRight;
            else
                turnAround = Position.X < GetMiddlePos().X;

            return turnAround ? zone.Right - actorSize : zone.Left + actorSize;
        }


        /// <returns>
        /// True if state transition was inserted.
        /// </returns>
        private bool CloseArms()
        {
            // The covered idle is the stance that Tick marks as not vulnerable.
            return SwitchStance(AnimationData.Neil2ndformAnimList.IdleHeartCovered);
        }
        /// <returns>
        /// True if state transition was inserted.
        /// </returns>
        private bool OpenArms()
        {
            return SwitchStance(AnimationData.Neil2ndformAnimList.IdleHeartExposed);
        }
        /// <returns>
        /// True if state transition was inserted.
        /// </returns>
        private bool TurnToFaceRight(bool faceright)
        {
            // The current state is queued again before the turn, so it restarts once the turn
            // state hands over.
            if (IsFacingRight != faceright)
            {
                InsertNextState(m_fsm.CurrentState);
                m_fsm.ChangeState((byte)BossStates.Turn);
                return true;
            }
            return false;
        }

        /// <returns>
        /// True if state transition was inserted.
        /// </returns>
        private bool SwitchStance(AnimationData.Neil2ndformAnimList newStance)
        {
            // The first test is true when the boss is more than HOVER_DISTANCE from the hover
            // target. Together with the stance and speed checks, the detour is skipped only when
            // the boss already holds the stance, sits inside the band and moves slower than
            // HOVER_DEFAULT_SPEED.
            bool isCentered = Math.Abs(Position.Y - mHoverTarget) > HOVER_DISTANCE;
            bool isNotNew = Animator.CurrentAnimation != (int)newStance;
            bool isMoving = Math.Abs(BodyComponent.Displacement.Speed.Y) > HOVER_DEFAULT_SPEED;

            if (isCentered || isNotNew || isMoving)
            {
                // Calling this from inside the SwitchStance state would queue that state behind
                // itself, so the assert stops it.
                Assert.Throw(m_fsm.CurrentState != (int)NeilStates.SwitchStance, "BAD");
                mTargetAnim = newStance;
                InsertNextState(m_fsm.CurrentState);
                m_fsm.ChangeState((byte)NeilStates.SwitchStance);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Fields are written after the base packet, in the same order ReadPacket reads them. The
        /// two must change together.
        /// </summary>
        public override void WritePacket(BinaryWriter writer)
        {
            base.WritePacket(writer);
            writer.Write((byte)mTargetAnim);
            writer.Write(mHoverTarget);
            writer.Write(mHoverSpeed);
            writer.Write(mHoverActivated);
            writer.Write(mFlyToTheRight);
            // A single byte carries the pattern, so the -1 set at transform arrives as 255. Both
            // differ from every pattern index 0–3 in the no-repeat check.
            writer.Write((byte)mLastPattern);
        }

        public override bool ReadPacket(BinaryReader reader)
        {
            var retValue = base.ReadPacket(reader);
            mTargetAnim = (AnimationData.Neil2ndformAnimList)reader.ReadByte();
            mHoverTarget = reader.ReadSingle();
            mHoverSpeed = reader.ReadSingle();
            mHoverActivated = reader.ReadBoolean();
            mFlyToTheRight = reader.ReadBoolean();
            mLastPattern = reader.ReadByte();
            return retValue;
        }

        #region 1st Form State

        public override void StateWaitToEnter(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                // The pre-fight pose: no damage taken or dealt, HP display hidden, facing from
                // FaceRightOnStart, and 1/1 HP until StateEnter ramps it.
                case FSM.StateStep.Constructor:
                    mIgnoreBullet = true;
                    mDisplayHPWithAnalyser = false;
                    BodyComponent.Enabled = true;
                    Animator.CurrentAnimation = (int)AnimationData.Neil1stformAnimList.IdleA;
                    Animator.HorizontalFlipped = !FaceRightOnStart;
                    HP = 1;
                    MaxHP = 1;
                    StopZoneDamage();
                    break;
                case FSM.StateStep.Tick:
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public override void StateEnter(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    mDisplayHPWithAnalyser = true;
                    Animator.CurrentAnimation = (int)AnimationData.Neil1stformAnimList.TransformA;
                    IsFound = true;
                    if (IsVisibleOnScreen)
                        AudioManager.Singleton.PlaySound(208); //alarm sound
                    break;
                case FSM.StateStep.Tick:
                    // HP rises with the entry animation. Example: a ratio of 0.42 with a stored
                    // maximum of 1000 gives ceil(420) = 420 for both MaxHP and HP.
                    MaxHP = (int)Math.Ceiling(Animator.GetCurrentAnimTimeRatio() * mFirstFormMaxHP);
                    HP = MaxHP;
                    if (Animator.Finished)
                    {
                        // The exact stored maximum is set once the animation finishes, so rounding
                        // in the ramp cannot leave MaxHP off.
                        MaxHP = mFirstFormMaxHP;
                        HP = MaxHP;
                        // continue with idle
                        m_fsm.ChangeState((byte)States.Idle);
                    }
                    break;
                case FSM.StateStep.Destructor:
                    //re-enable ball damage
                    BodyComponent.Displacement.Enabled = true;
                    // Hits count from here on, after the entry animation is over.
                    mIgnoreBullet = false;
                    StartZoneDamage();
                    break;
            }
        }

        /// <summary>
        /// One Idle state serves both forms; the form flag picks the body.
        /// </summary>
        public override void StateIdle(FSM.StateStep stateStep, float deltaTime)
        {
            if (!mIsInSecondForm)
                StateIdle1F(stateStep, deltaTime);
            else
                StateIdle2F(stateStep, deltaTime);
        }
        public void StateIdle1F(FSM.StateStep stateStep, float deltaTime)
        {

            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)AnimationData.Neil1stformAnimList.IdleB;
                    SetWalkSpeed(0, 0, 0);
                    // Dropping any leftover queue means the fixed seven-step cycle below starts
                    // fresh each time idle is entered.
                    ClearNextStates();

                    //face the middle
                    if (Math.Abs(Position.X - GetMiddlePos().X) > 20)
                        Animator.HorizontalFlipped = Position.X > GetMiddlePos().X;

                    //wait
                    mTimer = 0;
                    mIgnoreBullet = false;
                    break;
                case FSM.StateStep.Tick:
                    // HP 1 can only come from the first-form floor in the HP setter, so this means
                    // lethal damage was dealt.
                    if (HP == 1)
                    {
                        // start transform
                        m_fsm.ChangeState((byte)NeilStates.Transform);
                        break;
                    }
                    //what do to next?
                    mTimer += deltaTime;
                    // After about 0.45 seconds the same seven-state cycle is queued. Its last
                    // state ends by returning here through GotoNextState with an empty queue, as
                    // the constructor clears it.
                    if (mTimer > 0.45f)
                    {
                        AppendNextState((int)NeilStates.DashPlayer);
                        AppendNextState((int)NeilStates.TeleportSide);
                        AppendNextState((int)NeilStates.Jump);
                        AppendNextState((int)NeilStates.TeleportSide);
                        AppendNextState((int)NeilStates.DashSide);
                        AppendNextState((int)NeilStates.ThrowRock);
                        AppendNextState((int)NeilStates.TeleportPlayer);

                        GotoNextState();
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public void StateDash(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)AnimationData.Neil1stformAnimList.BurningKnuckleBegin;

                    // Faces toward cz, as set by the wrapper state before this constructor runs.
                    Animator.HorizontalFlipped = cz < Position.X;

                    if (IsVisibleOnScreen)
                    {
                        int sound = ParisMath.GetRandom(0, 1);
                        if (sound == 0)
                            AudioManager.Singleton.PlaySound(345); // HYA!
                        else
                            AudioManager.Singleton.PlaySound(346); // EAEAAAYY!
                    }
                    break;
                case FSM.StateStep.Tick:
                    if (HP == 1)
                    {
                        // start transform
                        m_fsm.ChangeState((byte)NeilStates.Transform);
                        break;
                    }

                    switch ((AnimationData.Neil1stformAnimList)Animator.CurrentAnimation)
                    {
                        case AnimationData.Neil1stformAnimList.BurningKnuckleBegin:
                            if (Animator.Finished)
                            {
                                // The increment steps to the next entry of the first-form
                                // animation list, so BurningKnuckleCycle and BurningKnuckleEnd
                                // must directly follow BurningKnuckleBegin there.
                                SetWalkSpeed(2000f, 800f, 0);
                                Animator.CurrentAnimation++;
                                if (IsVisibleOnScreen)
                                    AudioManager.Singleton.PlaySound(232); // FF8 Dash
                            }
                            break;
                        case AnimationData.Neil1stformAnimList.BurningKnuckleCycle:
                            // On reaching the target, X snaps to cz so any overshoot from the high
                            // speed is removed before the end animation.
                            if (GetDistanceToTarget() <= 0)
                            {
                                Position2D = new Vector2(cz, Position.Y);
                                SetWalkSpeed(0, 0, 0);
                                Animator.CurrentAnimation++;
                            }
                            break;
                        case AnimationData.Neil1stformAnimList.BurningKnuckleEnd:
                            if (Animator.Finished)
                            {
                                // Turns to face the middle after the dash, ready for the next
                                // queued state.
                                Animator.HorizontalFlipped = Position.X < GetMiddlePos().X;
                                GotoNextState();
                            }
                            break;
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public void StateDashPlayer(FSM.StateStep stateStep, float deltaTime)
        {
            if (stateStep == FSM.StateStep.Constructor)
            {
                // Runs before the shared dash constructor, so whatever it sets up is in place when
                // StateDash compares cz with the position.
                AimClosestPlayer();
            }
            StateDash(stateStep, deltaTime);
        }

        public void StateDashSide(FSM.StateStep stateStep, float deltaTime)
        {
            if (stateStep == FSM.StateStep.Constructor)
            {
                // Dashes to the zone edge picked by FindZoneTarget, then clamped by
                // ClampTargetPos.
                cz = FindZoneTarget();
                ClampTargetPos();
            }
            StateDash(stateStep, deltaTime);
        }
        public void StateTeleport(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    // While vanishing the boss neither deals zone damage nor takes hits, and its
                    // HP display is hidden.
                    StopZoneDamage();
                    mIgnoreBullet = true;

                    Animator.CurrentAnimation = (int)AnimationData.Neil1stformAnimList.FlashGroundPoundTeleportOut;
                    mDisplayHPWithAnalyser = false;
                    break;
                case FSM.StateStep.Tick:
                    switch ((AnimationData.Neil1stformAnimList)Animator.CurrentAnimation)
                    {
                        case AnimationData.Neil1stformAnimList.FlashGroundPoundTeleportOut:
                            if (IsVisibleOnScreen && Animator.HasJustChangedFrame && (Animator.CurrentFrameID == 2))
                                AudioManager.Singleton.PlaySound(191); // Metal Gear Solid: Peace Walker 43 - Short Gunfire + Reload
                            if (Animator.Finished)
                            {
                                // Reappears at cz, 64 units above the middle line. Displacement is
                                // switched off so the reappear animation hangs in the air.
                                Position2D = new Vector2(cz, GetMiddlePos().Y - TELEPORT_CRUSH_HEIGHT);
                                Animator.CurrentAnimation = (int)AnimationData.Neil1stformAnimList.FlashGroundPoundTeleportIn;

                                //disable ball damage
                                BodyComponent.Displacement.Enabled = false;

                                if (IsVisibleOnScreen)
                                    AudioManager.Singleton.PlaySound(190); // Metal Gear Solid: Peace Walker 40 - Jump Landing
                            }
                            break;
                        case AnimationData.Neil1stformAnimList.FlashGroundPoundTeleportIn:
                            if (Animator.Finished)
                            {
                                mDisplayHPWithAnalyser = true;

                                //wait before you can damage player
                                mIgnoreBullet = false;

                                // Drops with three times the usual gravity cap and four times its
                                // acceleration from rest, for a fast slam.
                                BodyComponent.Displacement.Enabled = true;
                                BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX * 3;
                                BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL * 4;
                                BodyComponent.Displacement.Speed = Vector3.Zero;
                                StartZoneDamage();

                                Animator.HorizontalFlipped = Position.X > GetMiddlePos().X;
                                Animator.CurrentAnimation = (int)AnimationData.Neil1stformAnimList.FlashGroundPoundFall;
                            }
                            break;
                        case AnimationData.Neil1stformAnimList.FlashGroundPoundFall:
                            // The landing is detected by the playfield collision on Y, not by a
                            // fixed height.
                            if (BodyComponent.HasCollidedWithPlayfieldOnY)
                            {
                                Animator.CurrentAnimation = (int)AnimationData.Neil1stformAnimList.FlashGroundPoundLand;
                                if (IsVisibleOnScreen)
                                {
                                    AudioManager.Singleton.PlaySound(173); // Metal Gear Solid: Peace Walker 41 - Landing x3
                                    Scene2d.Active.ApplyGeneralCameraShakeInRange(Position2D, 800, new Vector2(0f, 5f), 0.3f);
                                }
                            }
                            break;
                        case AnimationData.Neil1stformAnimList.FlashGroundPoundLand:
                            // The transform check runs before the landing animation ends, and
                            // return skips the remaining tick.
                            if (HP == 1)
                            {
                                // start transform
                                m_fsm.ChangeState((byte)NeilStates.Transform);
                                return;
                            }
                            if (Animator.Finished)
                            {
                                GotoNextState();
                            }
                            break;
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public void StateTeleportPlayer(FSM.StateStep stateStep, float deltaTime)
        {
            if (stateStep == FSM.StateStep.Tick)
            {
                // Aims on the very tick the vanish finishes, before StateTeleport reads cz in the
                // same tick to place the reappearance.
                if (Animator.CurrentAnimation == (int)AnimationData.Neil1stformAnimList.FlashGroundPoundTeleportOut
                    && Animator.Finished)
                {
                    AimClosestPlayer();
                }
            }
            StateTeleport(stateStep, deltaTime);
        }

        public void StateTeleportSide(FSM.StateStep stateStep, float deltaTime)
        {
            if (stateStep == FSM.StateStep.Constructor)
            {
                Rectangle zone = GetFightZone();
                // Near the middle the facing is random; otherwise the boss is flipped when it is
                // right of the middle. cz then takes the zone edge that matches IsFacingRight.
                if (Math.Abs(Position.X - GetMiddlePos().X) < 20)
                    Animator.HorizontalFlipped = GetRandom() % 2 == 0;
                else
                    Animator.HorizontalFlipped = Position.X > GetMiddlePos().X;

                cz = IsFacingRight ? zone.Right - CollisionBox.Width : zone.Left + CollisionBox.Width;
            }
            StateTeleport(stateStep, deltaTime);
        }
        public void StateTeleportMiddle(FSM.StateStep stateStep, float deltaTime)
        {
            if (stateStep == FSM.StateStep.Constructor)
            {
                Rectangle zone = GetFightZone();
                // Inflating by minus a third on each side leaves the middle third. Example: X 0
                // and width 900 become X 300 and width 300, so cz is drawn from 300–600.
                zone.Inflate(-zone.Width / 3, 0);
                cz = ParisMath.GetRandom(zone).X;
            }
            StateTeleport(stateStep, deltaTime);
        }

        public void StateThrowRock(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)AnimationData.Neil1stformAnimList.IdleB;

                    // The boulder starts one screen height above the boss and falls at the gravity
                    // cap.
                    Vector3 spawnPos = Position + Vector3.UnitY * -Constants.GAME_SCREENSIZE.Y;
                    var dmg = new MKDamageInfo(this, BOULDER_DMG_RAW, BOULDER_DMG_ELM, ElementalDamageType, DamageType.Normal);
                    mBoulder = Projectile.Spawn(this, spawnPos, (PlayerSettings.GRAVITY_MAX), dmg, ProjectileSettingType.NeilBoulder, false);

                    // The attack box is re-based to the projectile position to serve as its
                    // collision box.
                    mBoulder.CollisionBox = ParisMath.OffsetExt(mBoulder.GetAttackBox(), -mBoulder.Position);

                    mBoulder.HitSound = 206;

                    // Players are taken out of its collision while it falls, so the drop itself
                    // cannot hit them. Frame 8 of the smash adds them back.
                    mBoulder.BodyComponent.CollideWith = mBoulder.BodyComponent.CollideWith.Remove(CollisionMask.PLAYER);

                    Animator.HorizontalFlipped = Position.X > GetMiddlePos().X;
                    break;
                case FSM.StateStep.Tick:
                    switch ((AnimationData.Neil1stformAnimList)Animator.CurrentAnimation)
                    {
                        case AnimationData.Neil1stformAnimList.IdleB:
                            // The smash starts once the boulder is within 500 units vertically.
                            if (Math.Abs(Position.Y - mBoulder.Position.Y) < 500)
                            {
                                Animator.CurrentAnimation = (int)AnimationData.Neil1stformAnimList.BoulderSmash;
                            }
                            break;
                        case AnimationData.Neil1stformAnimList.BoulderSmash:
                            if (Animator.HasJustChangedFrame)
                            {
                                // Frame 2 hides and disables the boulder as it is caught. Frame 8
                                // puts it back at the mirrored offset and sends it sideways at
                                // BOULDER_SPEED.
                                if (Animator.CurrentFrameID == 2)
                                {
                                    mBoulder.Animator.Visible = false;
                                    mBoulder.BodyComponent.Enabled = false;
                                }
                                else if (Animator.CurrentFrameID == 8)
                                {
                                    mBoulder.Animator.Visible = true;
                                    mBoulder.BodyComponent.Enabled = true;
                                    mBoulder.Position = Position + ParisMath.InvertFacing(BOULDER_OFFSET, IsFacingRight);
                                    mBoulder.BodyComponent.Displacement.MaxSpeed = ParisMath.InvertFacing(Vector3.UnitX, IsFacingRight) * BOULDER_SPEED;
                                    mBoulder.BodyComponent.CollideWith = mBoulder.BodyComponent.CollideWith.Add(CollisionMask.PLAYER);

                                    if (IsVisibleOnScreen)
                                        AudioManager.Singleton.PlaySound(242);
                                }
                            }
                            // The transform is held back until frame 8, so a caught boulder is
                            // launched before the boss leaves this state.
                            if (HP == 1 && Animator.CurrentFrameID >= 8)
                            {
                                // start transform
                                m_fsm.ChangeState((byte)NeilStates.Transform);
                                return;
                            }
                            if (Animator.Finished)
                            {
                                GotoNextState();
                            }
                            break;
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public override void StateJump(FSM.StateStep stateStep, float deltaTime)
        {
            // The base jump runs first. Aiming and facing toward cz are then applied on top of it.
            base.StateJump(stateStep, deltaTime);
            if (stateStep == FSM.StateStep.Constructor)
            {
                AimClosestPlayer();
                Animator.HorizontalFlipped = Position.X > cz;
            }
        }

        public override void StateFall(FSM.StateStep stateStep, float deltaTime)
        {
            base.StateFall(stateStep, deltaTime);
            if (stateStep == FSM.StateStep.Constructor)
            {
                // Reset per fall so the three meteor angles restart from the first.
                mBulletCount = 0;
            }

            // During the meteor animation all motion is frozen in mid-air. Otherwise normal
            // gravity is restored once whenever the cap differs.
            if (Animator.CurrentAnimation == (int)AnimationData.Neil1stformAnimList.MeteoriteShootC)
            {
                BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;
                BodyComponent.Displacement.Speed = Vector3.Zero;
                BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
            }
            else if (BodyComponent.Displacement.MaxSpeed != PlayerSettings.GRAVITY_MAX)
            {
                BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;
                BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX;
            }

            //meteors
            if (stateStep == FSM.StateStep.Tick
                && Animator.CurrentAnimation == (int)AnimationData.Neil1stformAnimList.MeteoriteShootC
                && Animator.HasJustChangedFrame
                && METEOR_FRAMES.Contains(Animator.CurrentFrameID))
            {
                var dmg = new MKDamageInfo(this, METEOR_DMG_RAW, METEOR_DMG_ELM, ElementalType.Incendiary, DamageType.Normal);

                // The angle grows by an eighth of pi per shot. Example: counts 0, 1, 2 give 22.5°,
                // 45° and 67.5°.
                float randRad = (float)Math.PI * 0.125f + (float)Math.PI * 0.125f * mBulletCount;
                Vector3 direction = ParisMath.Vector3FromAngle(randRad);

                var meteorProjectile = Shoot(METEOR_OFFSET, direction * METEOR_SPEED, ProjectileSettingType.NeilMeteor, dmg);
                meteorProjectile.HitSound = 282;
                mBulletCount++;

                if (IsVisibleOnScreen)
                    AudioManager.Singleton.PlaySound(207);
            }
        }

        public void StateTransform(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        Animator.CurrentAnimation = (int)AnimationData.Neil1stformAnimList.Transform;

                        // The body is off during the transform. Snapping to the middle line and
                        // presetting an upward hover drift (max -15, acceleration 30) readies the
                        // second form.
                        BodyComponent.Enabled = false;
                        Position2D = new Vector2(Position.X, GetMiddlePos().Y);
                        mHoverTarget = GetMiddlePos().Y + HOVER_DEFAULT_HEIGHT;
                        SetHoverSpeed(-HOVER_DEFAULT_SPEED, 0, HOVER_DEFAULT_SPEED * 2);
                        StopZoneDamage();
                        // mTimer starts at the current HP, which is 1 here.
                        mTimer = HP;
                        break;
                    }
                case FSM.StateStep.Tick:
                    {
                        // HP and MaxHP ramp with the animation. Example: a ratio of 0.5 with max2F
                        // 2000 sets HP to 1000 and raises MaxHP to 1000 if it is lower.
                        int max2F = AdjustMaxHPForMultiplayer(MaxHP2ndForm);

                        if (IsVisibleOnScreen && Animator.CurrentFrameID == 30 && Animator.HasJustChangedFrame)
                            AudioManager.Singleton.PlaySound(218);
                        if (HP < max2F)
                        {
                            mTimer = Animator.GetCurrentAnimTimeRatio() * max2F;
                            HP = (int)mTimer;
                            if ((int)mTimer > MaxHP)
                                MaxHP = (int)mTimer;
                        }

                        if (Animator.Finished)
                        {
                            // The opening second-form sequence: fly to an edge, turn, then two
                            // figure-eight legs.
                            ClearNextStates();
                            AppendNextState((int)NeilStates.FlySide);
                            AppendNextState((int)BossStates.Turn);
                            AppendNextState((int)NeilStates.Crazy8);
                            AppendNextState((int)NeilStates.Crazy8);
                            GotoNextState();
                        }
                        break;
                    }
                case FSM.StateStep.Destructor:
                    // The full second-form maximum is set exactly, whatever the ramp reached.
                    MaxHP = AdjustMaxHPForMultiplayer(MaxHP2ndForm);
                    HP = MaxHP;

                    mIsInSecondForm = true;
                    mHoverActivated = true;
                    //set position of second form at exact same one as first form
                    Animator.Visible = false;
                    mSecondFormAnim.Visible = true;
                    mSecondFormAnim.SetPosition(Animator.Position2D);
                    mSecondFormAnim.HorizontalFlipped = Animator.HorizontalFlipped;

                    Animator = mSecondFormAnim;

                    BodyComponent.Enabled = true;
                    CollisionBox = SECOND_FORM_COLLISION_BOX;

                    // A 10-unit horizontal shift whose sign InvertFacing sets from the facing.
                    Position2D -= ParisMath.InvertFacing(Vector2.UnitX * -10, IsFacingRight);

                    mHoverSpeed = HOVER_DEFAULT_SPEED;
                    // -1 matches no pattern, so the first second-form pick is unrestricted.
                    mLastPattern = -1;

                    Animator.CurrentAnimation = (int)AnimationData.Neil2ndformAnimList.IdleHeartExposed;

                    StartZoneDamage();
                    break;
            }
        }

        #endregion

        #region 2nd Form State

        public void StateIdle2F(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    // Movement stops and the hover target returns to rest height before the stance
                    // check.
                    BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
                    BodyComponent.Displacement.Acceleration = Vector3.Zero;
                    mHoverTarget = GetMiddlePos().Y + HOVER_DEFAULT_HEIGHT;
                    // If arms must close first, the SwitchStance detour runs and this constructor
                    // runs again later. The rest is skipped for now.
                    if (CloseArms())
                        break;

                    mTimer = 0f;
                    ClearNextStates();
                    break;
                case FSM.StateStep.Tick:
                    // Unlike the first form, HP can reach 0 here, which leads to the death state.
                    if (HP <= 0)
                    {
                        GoToDeadState(false);
                        break;
                    }
                    mTimer += deltaTime;
                    if (mTimer > 0f)
                    {
                        //what do to next?
                        int[] chances = { 30, 55, 90, 100 };
                        int pattern = -1;
                        do
                        {
                            int rand = GetRandom() % 100;
                            for (int i = 0; i < chances.Length; i++)
                            {
                                if (rand < chances[i])
                                {
                                    pattern = i;
                                    break;
                                }
                            }

                            // The draw repeats until the pattern differs from the last one.
                            // Pattern 0 is also refused while any seed from the previous throw is
                            // still alive.
                            if (pattern != mLastPattern)
                            {
                                if (pattern == 0)
                                {
                                    if (mVines.All(x => x.IsDead))
                                        break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        } while (true);

                        // Vines and gas fly to the middle first and back to an edge after. The
                        // blood carpet moves by itself. Pattern 3 adds two figure-eight legs.
                        switch (pattern)
                        {
                            case 0:
                                AppendNextState((int)NeilStates.FlyMiddle);
                                AppendNextState((int)NeilStates.VineAttack);
                                AppendNextState((int)NeilStates.FlySide);
                                break;
                            case 1:
                                AppendNextState((int)NeilStates.FlyMiddle);
                                AppendNextState((int)NeilStates.GazAttack);
                                AppendNextState((int)NeilStates.FlySide);
                                break;
                            case 2:
                                AppendNextState((int)NeilStates.BloodCarpet);
                                break;
                            default:
                                AppendNextState((int)NeilStates.Crazy8);
                                AppendNextState((int)NeilStates.Crazy8);
                                break;
                        }
                        mLastPattern = pattern;
                        // Each pattern is followed by two more figure-eight legs, so pattern 3
                        // yields four in a row before idle returns.
                        AppendNextState((int)NeilStates.Crazy8);
                        AppendNextState((int)NeilStates.Crazy8);
                        GotoNextState();
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public void StateFly(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    // Arms close first, then the boss turns toward cz. Either detour restarts this
                    // constructor afterwards.
                    if (CloseArms())
                        break;

                    if (TurnToFaceRight(Position.X < cz))
                        break;

                    break;
                case FSM.StateStep.Tick:
                    if (HP <= 0)
                    {
                        GoToDeadState(false);
                        break;
                    }
                    // The walk speed is reapplied every tick until arrival, when the boss settles
                    // into the covered idle.
                    SetWalkSpeed(0, FLY_SPEED, 0);
                    if (GetDistanceToTarget() <= 0)
                    {
                        Animator.CurrentAnimation = (int)AnimationData.Neil2ndformAnimList.IdleHeartCovered;
                        SetWalkSpeed(0, 0, 0);
                        GotoNextState();
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public void StateFlyMiddle(FSM.StateStep stateStep, float deltaTime)
        {
            if (stateStep == FSM.StateStep.Constructor)
            {
                // The wrapper sets cz before the shared fly constructor compares it with the
                // position.
                cz = GetMiddlePos().X;
            }
            StateFly(stateStep, deltaTime);
        }

        //Fly along either left or right edge of fight zone
        public void StateFlySide(FSM.StateStep stateStep, float deltaTime)
        {
            if (stateStep == FSM.StateStep.Constructor)
            {
                cz = FindZoneTarget();
                ClampTargetPos();
            }
            StateFly(stateStep, deltaTime);
        }

        public void StateCrazy8(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        // The first leg of a chain closes the arms and may turn. A leg that
                        // follows another leg, or follows a turn, skips both checks.
                        mHoverTarget = GetMiddlePos().Y + HOVER_DEFAULT_HEIGHT;

                        if (m_fsm.PreviousState != (int)NeilStates.Crazy8
                            && CloseArms())
                            break;

                        if (m_fsm.PreviousState != (int)NeilStates.Crazy8
                            && m_fsm.PreviousState != (int)BossStates.Turn)
                        {
                            if (IsFacingRight != mFlyToTheRight
                                && TurnToFaceRight(Position.X < cz))
                                break;
                        }

                        // A new edge is picked for this leg, and its direction and total distance
                        // are recorded for the progress math.
                        cz = FindZoneTarget();
                        mFlyToTheRight = Position.X < cz;

                        mTargetDistance = Math.Abs(Position.X - cz);

                        // The hover correction is switched off so it does not fight the steering.
                        // The leg starts straight up at full figure-eight speed.
                        mHoverActivated = false;
                        mTargetPts = 0;

                        Vector3 newSpeed = -Vector3.UnitY * CRAZY8_FLY_SPEED;
                        BodyComponent.Displacement.Speed = newSpeed;
                        BodyComponent.Displacement.MaxSpeed = newSpeed;
                        break;
                    }
                case FSM.StateStep.Tick:
                    {
                        if (HP <= 0)
                        {
                            GoToDeadState(false);
                            break;
                        }

                        // If the leg heads opposite to the facing, the turn animation plays
                        // mid-flight and the flip happens when it finishes.
                        if (mFlyToTheRight != IsFacingRight)
                        {
                            Animator.CurrentAnimation = (int)AnimationData.Neil2ndformAnimList.Turn;
                            if (Animator.Finished)
                            {
                                HorizontalFlipped = !HorizontalFlipped;
                                Animator.CurrentAnimation = (int)AnimationData.Neil2ndformAnimList.IdleHeartCovered;
                            }
                        }

                        // Despite the variable's name, this is the distance still to go toward cz.
                        // It turns negative once the boss passes cz.
                        float traveled = mFlyToTheRight ? cz - Position.X : Position.X - cz;
                        if (traveled < 0)
                        {
                            Animator.CurrentAnimation = (int)AnimationData.Neil2ndformAnimList.IdleHeartCovered;
                            mHoverTarget = GetMiddlePos().Y + HOVER_DEFAULT_HEIGHT;
                            // Hover returns, with vertical speed clamped to ±45, only when no
                            // further leg follows. Chained legs keep their momentum.
                            if (GetNextState() != (Character.States)NeilStates.Crazy8)
                            {
                                mHoverActivated = true;
                                float min = HOVER_DEFAULT_SPEED * 3;
                                float speed = BodyComponent.Displacement.Speed.Y;
                                BodyComponent.Displacement.Speed = Vector3.UnitY * ParisMath.Clamp(speed, -min, min);
                                SetWalkSpeed(0, 0, 0);
                            }
                            GotoNextState();
                            break;
                        }

                        const float FLY_DISTANCE_RATIO_POINT_1 = 0.0f;
                        const float FLY_DISTANCE_RATIO_POINT_2 = 0.25f;
                        const float FLY_DISTANCE_RATIO_POINT_3 = 0.49f;
                        const float FLY_DISTANCE_RATIO_POINT_4 = 0.85f;

                        // Progress from 0 to 1. Example: a total of 600 with 420 still to go gives
                        // 0.3, which passes the 0.25 breakpoint but not 0.49, so waypoint 1 is the
                        // target.
                        float ratio = 1f - traveled / mTargetDistance;
                        float[] distanceRatioPoints = { FLY_DISTANCE_RATIO_POINT_1, FLY_DISTANCE_RATIO_POINT_2, FLY_DISTANCE_RATIO_POINT_3, FLY_DISTANCE_RATIO_POINT_4 };
                        float middleY = GetMiddlePos().Y;
                        // Waypoints as distance along the leg and height: a quarter along and 48
                        // above the middle, halfway and 42 below, the end and 42 below, then the
                        // end at rest height.
                        Vector3[] CRAZY8_POSITIONS = {
                            new Vector3(mTargetDistance * FLY_DISTANCE_RATIO_POINT_2, middleY - 48, 0),
                            new Vector3(mTargetDistance * 0.5f, middleY + 42, 0),
                            new Vector3(mTargetDistance,middleY + 42, 0),
                            new Vector3(mTargetDistance, middleY + HOVER_DEFAULT_HEIGHT, 0),
                        };
                        // The index only moves forward past each breakpoint the ratio exceeds. The
                        // 0 entry is never compared.
                        while (mTargetPts < distanceRatioPoints.Length - 1
                            && ratio > distanceRatioPoints[mTargetPts + 1])
                        {
                            mTargetPts++;
                        }

                        // extrem is the start edge of the leg. The waypoint offset is mirrored by
                        // flight direction and added to it.
                        float extrem = cz + (mFlyToTheRight ? -mTargetDistance : mTargetDistance);
                        Vector3 targetPos = Vector3.UnitX * extrem + ParisMath.InvertFacing(CRAZY8_POSITIONS[mTargetPts], mFlyToTheRight);
                        Vector3 vDir = targetPos - Position;

                        Vector3 speed2 = BodyComponent.Displacement.Speed;

                        // A zero vector has no positive length once normalized, so in that case
                        // the steering is skipped and the last velocity is kept.
                        vDir.Normalize();
                        speed2.Normalize();
                        if (vDir.LengthSquared() > 0 && speed2.LengthSquared() > 0)
                        {
                            // The heading blends toward the waypoint at a rate of five times
                            // deltaTime (about 0.083 at 60 fps). It is then renormalized so the
                            // speed stays exactly 240.
                            Vector3 horndir = Vector3.Lerp(speed2, vDir, 5 * deltaTime);
                            horndir.Normalize();
                            horndir *= CRAZY8_FLY_SPEED;
                            BodyComponent.Displacement.Speed = horndir;
                            BodyComponent.Displacement.MaxSpeed = horndir;
                        }
                        break;
                    }
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public void StateGazAttack(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    // The arms must be open before the gas. The break only ends this constructor,
                    // whichever way OpenArms goes.
                    if (OpenArms())
                        break;
                    break;
                case FSM.StateStep.Tick:
                    if (HP <= 0)
                    {
                        GoToDeadState(false);
                        break;
                    }

                    // The first tick starts the gas animation. Later ticks fire on frame changes,
                    // and the else chain handles one event per tick.
                    if (Animator.CurrentAnimation != (int)AnimationData.Neil2ndformAnimList.HomingGas)
                    {
                        Animator.CurrentAnimation = (int)AnimationData.Neil2ndformAnimList.HomingGas;
                    }
                    else if (IsVisibleOnScreen && Animator.CurrentFrameID == 3 && Animator.HasJustChangedFrame)
                    {
                        AudioManager.Singleton.PlaySound(214);
                    }
                    else if (Animator.CurrentFrameID == 5 && Animator.HasJustChangedFrame)
                    {
                        Vector3[] GAZ_LOCS = {
                            new Vector3(-74, -52, 0),
                            new Vector3(-100, -102, 0),
                            new Vector3(-92, -143, 0),
                            new Vector3(-92, -143, 0),
                            new Vector3(-74, -181, 0),
                            new Vector3(58, -182, 0),
                            new Vector3(89, -148, 0),
                            new Vector3(76, -52, 0),
                        };
                        // Only living players inside the fight zone are targeted. If there are
                        // none, every ball aims at GetSpotPosition.
                        Rectangle fightZone = GetFightZone();
                        List<Player> playersAlive = new List<Player>();
                        for (int i = 0; i < PlayerSpawner.Singleton.Players.Count; i++)
                        {
                            Player p = PlayerSpawner.Singleton.Players[i];
                            if (p.IsAlive && ParisMath.Contains(fightZone, p.Position2D))
                                playersAlive.Add(p);
                        }
                        int playerIndex = 0;
                        for (int i = 0; i < GAZ_LOCS.Length; i++)
                        {
                            Vector3 target;
                            if (playersAlive.Count == 0)
                            {
                                target = GetSpotPosition();
                            }
                            else
                            {
                                // Targets rotate round-robin. Example: two players split the eight
                                // balls A, B, A, B…, four each.
                                target = ParisMath.ToVector3(playersAlive[playerIndex].GetVulnerabilityBox().Center);
                                playerIndex = (playerIndex + 1) % playersAlive.Count;
                            }

                            var dmg = new MKDamageInfo(this, GAZ_DMG_RAW, GAZ_DMG_ELM, ElementalType.Caustic, DamageType.Normal);
                            // Spawn offsets are mirrored by facing. Each ball's direction is fixed
                            // at spawn toward its chosen target.
                            Vector3 pos = Position + ParisMath.InvertFacing(GAZ_LOCS[i], IsFacingRight);
                            Vector3 dir = target - pos;
                            dir.Normalize();

                            var projectile = Projectile.Spawn(this, pos, dir * GAZ_SPEED, dmg, ProjectileSettingType.NeilGazBall, false);
                            projectile.CollisionBox = ParisMath.OffsetExt(projectile.GetAttackBox(), -projectile.Position);
                            projectile.HitSound = 213;
                        }
                    }
                    else if (Animator.Finished)
                    {
                        Animator.CurrentAnimation = (int)AnimationData.Neil2ndformAnimList.IdleHeartExposed;
                        GotoNextState();
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public void StateBloodCarpet(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        // The hover target moves to the middle line so the carpet is laid lower
                        // than rest height.
                        mHoverTarget = GetMiddlePos().Y - BLOOD_CARPET_HEIGHT_OFFSET;

                        cz = FindZoneTarget();
                        ClampTargetPos();

                        // The boss turns first and opens its arms second. Either detour restarts
                        // this constructor, which recomputes cz.
                        if (TurnToFaceRight(Position.X < cz))
                            break;

                        if (OpenArms())
                            break;

                        SetWalkSpeed(0, BLOOD_CARPET_SPEED, 0);
                        Animator.CurrentAnimation =
                            (int)AnimationData.Neil2ndformAnimList.BleedingHeart;
                        break;
                    }
                case FSM.StateStep.Tick:
                    if (HP <= 0)
                    {
                        GoToDeadState(false);
                    }
                    else
                    {
                        // Every time frame 3 begins, a blood drop spawns 16 units below the
                        // vulnerability box centre and falls at half the gravity cap.
                        if (Animator.HasJustChangedFrame && Animator.CurrentFrameID == 3)
                        {
                            Vector3 pos = ParisMath.ToVector3(GetVulnerabilityBox().Center) + Vector3.UnitY * 16;
                            var dmg = new MKDamageInfo(this, BLOOD_DMG_RAW, BLOOD_DMG_ELM, ElementalDamageType, DamageType.Normal);
                            var projectile = Projectile.Spawn(this, pos, (PlayerSettings.GRAVITY_MAX) * 0.5f, dmg, ProjectileSettingType.NeilBlood, false);
                            projectile.CollisionBox = ParisMath.OffsetExt(projectile.GetAttackBox(), -projectile.Position);

                            if (IsVisibleOnScreen)
                                AudioManager.Singleton.PlaySound(209); // Large Caliber Blast II
                        }

                        // On arrival, the hover target goes back to rest height and the next
                        // queued state starts.
                        if (GetDistanceToTarget() <= 0)
                        {
                            mHoverTarget = GetMiddlePos().Y + HOVER_DEFAULT_HEIGHT;
                            Animator.CurrentAnimation =
                                (int)AnimationData.Neil2ndformAnimList.IdleHeartExposed;
                            GotoNextState();
                        }
                    }
                    break;
                case FSM.StateStep.Destructor:
                    // Walking stops on every exit, including exits into a turn or stance detour.
                    SetWalkSpeed(0, 0, 0);
                    break;
            }
        }
        public void StateVineAttack(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    // The list is cleared only once the arms are open, so an earlier throw's seeds
                    // still count until this throw happens.
                    if (OpenArms())
                        break;

                    Animator.CurrentAnimation =
                        (int)AnimationData.Neil2ndformAnimList.SeedThrow;
                    mVines.Clear();
                    break;
                case FSM.StateStep.Tick:
                    if (HP <= 0)
                    {
                        GoToDeadState(false);
                        break;
                    }

                    if (IsVisibleOnScreen && Animator.CurrentFrameID == 3 && Animator.HasJustChangedFrame)
                        AudioManager.Singleton.PlaySound(216); // flying whoosh


                    // On frame 9 four seeds are thrown. Throws 0–1 leave from the left offset and
                    // 2–3 from the right, each pair using both throw vectors, mirrored for the
                    // right-hand pair.
                    if (Animator.HasJustChangedFrame && Animator.CurrentFrameID == 9)
                    {
                        Vector3[] PROJECT_OFFSETS = {
                            new Vector3(-40, -95, 0),
                            new Vector3(40, -95, 0),
                        };
                        Vector3[] THROW_VECTORS = {
                            new Vector3(210, -200, 0),
                            new Vector3(60, -150, 0),
                        };

                        for (int i = 0; i < 4; i++)
                        {
                            bool right = i >= 2;
                            Vector3 pos = Position + PROJECT_OFFSETS[right ? 1 : 0];
                            // Every seed gets the same fixed DamageID.
                            var dmg = new MKDamageInfo(this, SEED_DMG_RAW, SEED_DMG_ELM, ElementalType.Count, DamageType.Normal)
                            {
                                DamageID = int.MinValue,
                            };
                            var vine = NeilSeed.Throw(pos, ParisMath.InvertFacing(THROW_VECTORS[i % 2], right), dmg);
                            mVines.Add(vine);
                        }

                        if (IsVisibleOnScreen) AudioManager.Singleton.PlaySound(217); // flying whoosh x 2
                    }

                    if (Animator.Finished)
                    {
                        Animator.CurrentAnimation =
                            (int)AnimationData.Neil2ndformAnimList.IdleHeartExposed;
                        GotoNextState();
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public void StateSwitchStance(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    // Walking stops, and the transition animation toward the target stance plays
                    // unless the boss is already in it.
                    SetWalkSpeed(0, 0, 0);

                    if (Animator.CurrentAnimation != (int)mTargetAnim)
                    {

                        if (mTargetAnim == AnimationData.Neil2ndformAnimList.IdleHeartCovered)
                            Animator.CurrentAnimation = (int)AnimationData.Neil2ndformAnimList.CloseArms;
                        else if (mTargetAnim == AnimationData.Neil2ndformAnimList.IdleHeartExposed)
                            Animator.CurrentAnimation = (int)AnimationData.Neil2ndformAnimList.OpenArms;
                    }

                    // A tripled hover speed (45) moves the boss toward the hover target faster
                    // during the stance change.
                    mHoverSpeed = HOVER_DEFAULT_SPEED * 3;
                    break;
                case FSM.StateStep.Tick:
                    // Once the transition finishes, the stance's idle animation replaces it.
                    if (Animator.Finished && Animator.CurrentAnimation != (int)mTargetAnim)
                    {
                        Animator.CurrentAnimation = (int)mTargetAnim;
                    }
                    // Hover speed drops back to 15 as soon as the boss moves faster than that or
                    // is inside the band.
                    float deltaY = Math.Abs(Position.Y - mHoverTarget);
                    bool isMoving = Math.Abs(BodyComponent.Displacement.Speed.Y) > HOVER_DEFAULT_SPEED;
                    if (isMoving || deltaY < HOVER_DISTANCE)
                        mHoverSpeed = HOVER_DEFAULT_SPEED;


                    // The detour ends only with the stance shown, inside the band and nearly
                    // still. GotoNextState then resumes the re-queued state.
                    if (Animator.CurrentAnimation == (int)mTargetAnim
                        && deltaY < HOVER_DISTANCE && !isMoving)
                    {
                        GotoNextState();
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public override void StateTurn(FSM.StateStep stateStep, float deltaTime)
        {
            // After the base turn, the second-form turn animation plays, and the covered idle is
            // set on exit.
            base.StateTurn(stateStep, deltaTime);
            if (stateStep == FSM.StateStep.Constructor)
                Animator.CurrentAnimation = (int)AnimationData.Neil2ndformAnimList.Turn;
            else if (stateStep == FSM.StateStep.Destructor)
                Animator.CurrentAnimation = (int)AnimationData.Neil2ndformAnimList.IdleHeartCovered;
        }
        #endregion
        public override void StateDead(FSM.StateStep stateStep, float deltaTime)
        {
            base.StateDead(stateStep, deltaTime);

            if (stateStep == FSM.StateStep.Constructor)
            {
                // The death animation plays, together with a blood explosion attached to the
                // actor.
                Animator.CurrentAnimation = (int)AnimationData.Neil2ndformAnimList.Die;

                MegaBigExplosionFX explosion = MegaBigExplosionFX.SpawnWithActor(this, 100, null, BigExplosionFX.Patterns.NeilDeath);
                explosion.BloodExplosion = true;
                // Unlocks the achievement for all players.
                AchievementManager.Singleton.UnlockAchievementAll(24);
            }

            else if (stateStep == FSM.StateStep.Tick)
            {
                // Sounds are tied to single frames of the death animation and play only while the
                // boss is on screen.
                if (IsVisibleOnScreen && Animator.CurrentFrameID == 11 && Animator.HasJustChangedFrame)
                    AudioManager.Singleton.PlaySound(210); //pain and death
                else if (IsVisibleOnScreen && Animator.CurrentFrameID == 29 && Animator.HasJustChangedFrame)
                    AudioManager.Singleton.PlaySound(211); //explosion
                else if (IsVisibleOnScreen && Animator.CurrentFrameID == 42 && Animator.HasJustChangedFrame)
                    AudioManager.Singleton.PlaySound(212); //larger explosion
                else if (IsVisibleOnScreen && Animator.CurrentFrameID == 97 && Animator.HasJustChangedFrame)
                    AudioManager.Singleton.PlaySound(42); //final explosion
            }
        }
    }
}
