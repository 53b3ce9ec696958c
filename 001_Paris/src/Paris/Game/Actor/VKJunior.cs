/*
 * Drives the younger Violence King boss through two forms, using one finite-state machine whose
 * handlers are registered in AddStates and picked by the VKJuniorStates bytes. In the first form
 * HP never drops below 1; when it reaches 1, Idle or Walk switches to JumpOnArc, and the Transform
 * state refills HP and makes the boss sit on the arc for the second form. The second form runs a
 * scripted queue of arc moves and joint attacks that drive the brother (Senior) and the arc (mArc)
 * through ChangeState, PlayAnimation and MoveTo calls, and often wait on their animations. Several
 * fields such as mTimer, mAttackCount and mSubState are reused by different states, so each
 * state's Constructor resets the ones it needs. Network sync writes and reads fields in a fixed
 * order that both packet methods must keep.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Paris.AnimationData;
using Paris.Damage;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Physic;
using Paris.Engine.Scene;
using Paris.Game.Actor.Objects;
using Paris.Game.Actor.Projectiles;
using Paris.Game.Data;
using Paris.System.FSM;

#endregion

namespace Paris.Game.Actor {
    public class VKJunior : ViolenceKing {
        /// <summary>
        /// Numbering starts at 8, and from Jump to ArcRam the members follow the same order as the
        /// AddState calls in AddStates. Custom equals Count, so both are 26.
        /// </summary>
        public enum VKJuniorStates {
            Jump = 8,
            Fall, // 9
            Land, // 10
            Dash, // 11
            Throw, // 12
            TurtlePowa, // 13
            JumpOnArc, // 14
            JumpSide, // 15
            JumpCenter, // 16
            Transform, // 17
            SpreadAttack, // 18
            MoveArcToMiddle, // 19
            ShootOrbs, // 20
            ArcJumpSide, // 21
            ArcJumpCenter, // 22
            SkyHighAttack, // 23
            Summon, // 24
            ArcRam, // 25
            Count, // 26
            Custom = Count // 26
        }


        /// <summary>
        /// Used as the dash length and in the ReactToPlayer thresholds: a throw once the player is
        /// more than 240 away, and a dash only when more than 208 from the fight zone edge being
        /// faced.
        /// </summary>
        public static readonly int DASH_DISTANCE = 160;
        public static readonly int DASH_DAMAGE = 24;
        public static readonly int DASH_ELM_DMG = 0;
        public static readonly int AXE_DAMAGE = 24;
        public static readonly int AXE_ELM_DMG = 0;

        /// <summary>
        /// Spin walk speed; the spin start uses five times this value and the spin end uses twice
        /// it.
        /// </summary>
        private static readonly int TURTLE_SPEED = 480;
        private static readonly int HOMING_BALL_DMG = 8;
        private static readonly int HOMING_BALL_DMG_ELM = 16;
        private static readonly float HOMING_BALL_SPEED = 480;
        /// <summary>
        /// Seconds spent in IdleArmoured after the orb attack ends, before the next queued state.
        /// </summary>
        private static readonly float HOMING_END_DELAY = .25f;
        /// <summary>
        /// Frame of the spread animation on which the three pairs of spread projectiles are fired.
        /// </summary>
        private static readonly int SPREAD_FRAME_ID = 8;
        private static readonly Vector3 SPREAD_OFFSET = new Vector3(33, -23, 0);
        private static readonly float SPREAD_SPEED = 180;
        private static readonly float SPREAD_DMG_RAW = 16;
        private static readonly float SPREAD_DMG_ELM = 8;
        /// <summary>
        /// 0.15625 pi, which is 5 pi / 32, is the step between the three spread shots. Added to the
        /// pi / 16 base in StateSpreadAttack, it gives angles of pi/16, 7pi/32 and 3pi/8.
        /// </summary>
        private static readonly float SPREAD_ANGLE = MathHelper.Pi * .15625f;
        private static readonly float SKY_HIGH_DMG_RAW = 16;
        private static readonly float SKY_HIGH_DMG_ELM = 16;
        private static readonly float SKY_HIGH_SPEED = 420f;
        private static readonly float SUMMON_DMG_RAW = 8;
        private static readonly float SUMMON_DMG_ELM = 16;
        /// <summary>
        /// Seconds StateSummon counts in SummonCycle before the summon may appear; other conditions
        /// must also hold.
        /// </summary>
        private static readonly float SUMMON_DELAY = 1.5f;

        /// <summary>
        /// Frame IDs of the death animation, in rising order; StateDead plays a sound when one of
        /// these frames is reached. The FlashSequence getter relies on the last entry having the
        /// highest frame ID.
        /// </summary>
        private static readonly List<Boss.DieSequenceFlashFrame> FLASH_SEQUENCE = new List<Boss.DieSequenceFlashFrame> {
            new Boss.DieSequenceFlashFrame(12, Color.White, false),
            new Boss.DieSequenceFlashFrame(14, Color.Black, false),
            new Boss.DieSequenceFlashFrame(15, Color.White, false),
            new Boss.DieSequenceFlashFrame(16, Color.White, false),
            new Boss.DieSequenceFlashFrame(18, Color.White, false),
            new Boss.DieSequenceFlashFrame(19, Color.Black, false),
            new Boss.DieSequenceFlashFrame(21, Color.White, false),
            new Boss.DieSequenceFlashFrame(23, Color.White, false),
            new Boss.DieSequenceFlashFrame(54, Color.White, false),
            new Boss.DieSequenceFlashFrame(57, Color.White, false),
            new Boss.DieSequenceFlashFrame(60, Color.White, false),
            new Boss.DieSequenceFlashFrame(61, Color.Black, false),
            new Boss.DieSequenceFlashFrame(65, Color.Black, false),
            new Boss.DieSequenceFlashFrame(71, Color.White, false),
            new Boss.DieSequenceFlashFrame(73, Color.White, false),
            new Boss.DieSequenceFlashFrame(75, Color.White, false),
            new Boss.DieSequenceFlashFrame(79, Color.Black, false),
            new Boss.DieSequenceFlashFrame(82, Color.White, false),
            new Boss.DieSequenceFlashFrame(85, Color.White, false),
            new Boss.DieSequenceFlashFrame(86, Color.Black, false),
            new Boss.DieSequenceFlashFrame(88, Color.Black, false),
            new Boss.DieSequenceFlashFrame(91, Color.White, false),
            new Boss.DieSequenceFlashFrame(92, Color.Black, false),
            new Boss.DieSequenceFlashFrame(94, Color.White, false)
        };

        #region Serialized Fields

        /// <summary>
        /// Shared timer whose meaning depends on the state: the delay in first-form idle, the
        /// refilled HP value in Transform, and elapsed time in ShootOrbs, second-form idle and
        /// Summon.
        /// </summary>
        protected float mTimer;
        /// <summary>
        /// Sum of the absolute X displacement during Dash and TurtlePowa. It is compared to a
        /// distance limit, so direction changes still add to it.
        /// </summary>
        private float mTravelledDistance;

        /// <summary>
        /// Counts dashes and throws in the first form (three lead to TurtlePowa). It also marks
        /// that orbs were fired (set to 4) and indexes the dive in SkyHighAttack.
        /// </summary>
        private int mAttackCount;

        /// <summary>
        /// Step counter for StateSkyHighAttack and StateArcRam; each sets it to 0 in its
        /// Constructor.
        /// </summary>
        private int mSubState;
        /// <summary>
        /// Side X chosen for the arc in ArcRam. It is sent first in network packets so a remote
        /// copy knows it too.
        /// </summary>
        private float mArcTarget;

        /// <summary>
        /// Tile collision mask saved before the sky-high dives, which turn tile collision off; it
        /// is restored after the fourth dive.
        /// </summary>
        private PlayfieldMask mPreviousMask;
        /// <summary>
        /// How far the summon sprite has slid across the summon zone; Summon advances it and Render
        /// uses it.
        /// </summary>
        private Vector2 mSummonOffset;
        /// <summary>
        /// Summon attack box worked out during the Render step and returned by GetAttackBox while
        /// the summon is visible. Hits therefore use the box from the last render.
        /// </summary>
        private Rectangle mSummonAtkBox;
        /// <summary>
        /// Visibility zone captured when death starts, so death sounds use a fixed area while the
        /// animation plays.
        /// </summary>
        private Rectangle mTempVisibilityRect;

        /// <summary>
        /// MaxHP saved by Init; Reset puts it back because the second form replaces MaxHP.
        /// </summary>
        private int mFirstFormHP;

        #endregion

        /// <summary>
        /// HP value, before the multiplayer adjustment, that Transform refills to and that the
        /// second form starts with.
        /// </summary>
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class")]
        [DisplayName("SecondFormMaxHP")]
        [Description("Second form max hp.")]
        public int SecondFormMaxHP { get; set; }

        /// <summary>
        /// Returns null once the death animation has passed the last listed frame. StateDead then
        /// skips the flash sound loop for the rest of the animation.
        /// </summary>
        protected override List<Boss.DieSequenceFlashFrame> FlashSequence {
            get { return Animator.CurrentFrameID > FLASH_SEQUENCE.Last().FrameID ? null : FLASH_SEQUENCE; }
        }

        protected override byte TransformState { get { return (byte)VKJuniorStates.Transform; } }
        protected override byte JumpArcState { get { return (byte)VKJuniorStates.JumpOnArc; } }

        /// <summary>
        /// True during the spin, the summon and the sky-high attack, so bullets that hit the boss
        /// then are deflected.
        /// </summary>
        public override bool DeflectsBulletWhenHit {
            get {
                return m_fsm.IsInState((byte)VKJuniorStates.TurtlePowa)
                       || m_fsm.IsInState((byte)VKJuniorStates.Summon) || m_fsm.IsInState((byte)VKJuniorStates.SkyHighAttack);
            }
        }

        /// <summary>
        /// True while dashing, throwing, during the sky-high attack, or while animation 39 plays.
        /// </summary>
        public override bool DeflectsAttackedBullet {
            get {
                return (m_fsm.IsInState((byte)VKJuniorStates.Dash) || m_fsm.IsInState((byte)VKJuniorStates.Throw))
                       || Animator.CurrentAnimation == 39 || m_fsm.IsInState((byte)VKJuniorStates.SkyHighAttack);
            }
        }

        /// <summary>
        /// In the first form, both get and set clamp HP to at least 1, so damage cannot kill this
        /// form. Idle and Walk check HP == 1 to start the move to the arc. After Transform clears
        /// mFirstForm, HP can reach 0 and second-form states call GoToDeadState.
        /// </summary>
        public override int HP {
            get { return mFirstForm ? ParisMath.Clamp(base.HP, 1, int.MaxValue) : base.HP; }

            set { base.HP = mFirstForm ? ParisMath.Clamp(value, 1, int.MaxValue) : value; }
        }

        public bool IsFlashing { get { return m_overlay.IsBlinking; } }

        /// <summary>
        /// Casts mBrother to VKSenior for the Senior-only calls; Reset sets mBrother to the first
        /// VKSenior in the active scene.
        /// </summary>
        private VKSenior Senior { get { return (VKSenior)mBrother; } }
        /// <summary>
        /// One summon sprite and two portal sprites, drawn by hand in StateSummon instead of as
        /// scene objects. Init loads their animation sets.
        /// </summary>
        private AnimatedObject2d mSummon = new AnimatedObject2d();
        private List<AnimatedObject2d> mPortals = new List<AnimatedObject2d>();
        /// <summary>
        /// Set when the summon cycle begins, so the explosion sound and camera shake happen once
        /// per summon.
        /// </summary>
        private bool mSummonJustStarted = false;

        protected override byte WalkArmoredAnim { get { return (byte)JuniorAnimList.WalkArmoured; } }

        public override bool ShouldUpdateNetwork { get { return base.ShouldUpdateNetwork; } }

        /// <summary>
        /// Area the summon sweeps through: from 20 pixels past the arc's collision box to the fight
        /// zone edge on the facing side. It is 48 pixels shorter than the fight zone and clipped to
        /// it. Example: facing right with the arc's left at 300 and a zone of 0..800 gives X = 280
        /// and Width = 520.
        /// </summary>
        public Rectangle SummonRenderingZone {
            get {
                Rectangle fightZone = GetFightZone();
                Rectangle arcCollisionBox = ParisMath.OffsetExt(mArc.CollisionBox, mArc);
                int arcSpace = IsFacingRight ? arcCollisionBox.Left - 20 : arcCollisionBox.Right + 20;
                var rect = Rectangle.Empty;
                rect.X = IsFacingRight ? arcSpace : fightZone.Left;
                rect.Y = fightZone.Top;
                rect.Width = IsFacingRight ? fightZone.Right - arcSpace : arcSpace - fightZone.Left;
                rect.Height = fightZone.Height - 48;
                rect = Rectangle.Intersect(rect, fightZone);
                return rect;
            }
        }

        /// <summary>
        /// Zero impulse and distance, so the base jump logic does not push this boss sideways.
        /// </summary>
        public override Vector3 JumpImpulse { get { return Vector3.Zero; } }

        public override float JumpDistance { get { return 0; } }

        public override int JumpAnimation { get { return (int)JuniorAnimList.JumpBegin; } }

        public override byte JumpState { get { return (byte)VKJuniorStates.Jump; } }

        /// <summary>
        /// Clears the view distance rectangle; Init then calls UpdateViewZone with ViewDistance.
        /// </summary>
        public VKJunior() {
            m_viewDistance = Rectangle.Empty;
        }

        /// <summary>
        /// Calls base.Init first, then sets the child sprites up. Portals are built only when the
        /// list is empty, so Init can run again without adding more. The pool of 6 VKSpread bullets
        /// matches the six projectiles one spread volley fires, three from each brother.
        /// </summary>
        public override void Init() {
            base.Init();

            UpdateViewZone(ViewDistance);
            // Saved after base.Init so Reset can restore first-form MaxHP after Transform replaced
            // it.
            mFirstFormHP = MaxHP;
            mSummon.AnimationSetPath = @"2d\Animations\GameObjects\Boss\ViolenceKings\VKSummons\Vksummons";
            mSummon.Init();
            if (mPortals.Count == 0) {
                for (int i = 0; i < 2; i++) {
                    var portalAnimatedObject = new AnimatedObject2d();
                    portalAnimatedObject.AnimationSetPath =
                        @"2d\Animations\GameObjects\Boss\ViolenceKings\VKProjectile\Vkprojectile";
                    portalAnimatedObject.Init();
                    mPortals.Add(portalAnimatedObject);
                }
            }
            GameObjectPoolManager.Singleton.AddPool(@"Bullets\VKSpread", 6);
        }

        /// <summary>
        /// Releases the summon and portal sprites after the base; the objects stay in mPortals.
        /// </summary>
        public override void Uninit() {
            base.Uninit();
            mSummon.Uninit();
            foreach (var portal in mPortals)
                portal.Uninit();
        }

        /// <summary>
        /// Reads in the same order WritePacket writes: arc target, base data, attack count byte,
        /// form flag, arc data only in the second form, then the brother. It stops early and
        /// returns false if the base read fails, leaving the rest unread.
        /// </summary>
        public override bool ReadPacket(BinaryReader reader) {
            var arcTarget = reader.ReadSingle();
            mArcTarget = arcTarget;
            bool result = base.ReadPacket(reader);
            if (!result) {
                return false;
            }

            // Set again after the base read, so the packet value is what remains even if the base
            // read changes mArcTarget.
            mArcTarget = arcTarget;
            mAttackCount = reader.ReadByte();

            mFirstForm = reader.ReadBoolean();
            if (!mFirstForm) {
                // The arc block is read only when the flag just read says second form, matching
                // the condition in WritePacket.
                mArc.ReadPacket(reader);
            }

            mBrother.ReadPacket(reader);

            return result;
        }

        /// <summary>
        /// Any new field must be added here and in ReadPacket at the same place. mAttackCount is
        /// sent as one byte, so only 0..255 survive the trip; the code sets it to at most 4.
        /// </summary>
        public override void WritePacket(BinaryWriter writer) {
            writer.Write(mArcTarget);
            base.WritePacket(writer);
            writer.Write((byte)mAttackCount);
            writer.Write(mFirstForm);
            if (!mFirstForm) {
                mArc.WritePacket(writer);
            }

            mBrother.WritePacket(writer);
        }

        /// <summary>
        /// Adds the handlers after the base states in VKJuniorStates order from Jump to ArcRam.
        /// Inserting or reordering one here or in the enum would pair the state bytes with the
        /// wrong handlers.
        /// </summary>
        protected override void AddStates() {
            base.AddStates();
            m_fsm.AddState(new FSM.State(StateJump));
            m_fsm.AddState(new FSM.State(StateFall));
            m_fsm.AddState(new FSM.State(StateLand));
            m_fsm.AddState(new FSM.State(StateDash));
            m_fsm.AddState(new FSM.State(StateThrow));
            m_fsm.AddState(new FSM.State(StateTurtlePowa));
            m_fsm.AddState(new FSM.State(StateJumpOnArc));
            m_fsm.AddState(new FSM.State(StateJumpSide));
            m_fsm.AddState(new FSM.State(StateJumpCenter));
            m_fsm.AddState(new FSM.State(StateTransform));
            m_fsm.AddState(new FSM.State(StateSpreadAttack));
            m_fsm.AddState(new FSM.State(StateMoveArcToMiddle));
            m_fsm.AddState(new FSM.State(StateShootOrbs));
            m_fsm.AddState(new FSM.State(StateArcJumpSide));
            m_fsm.AddState(new FSM.State(StateArcJumpCenter));
            m_fsm.AddState(new FSM.State(StateSkyHighAttack));
            m_fsm.AddState(new FSM.State(StateSummon));
            m_fsm.AddState(new FSM.State(StateArcRam));
        }

        /// <summary>
        /// MaxHP is restored before base.Reset, so the base reset sees the first-form value. The
        /// brother is looked up again in the active scene; if none exists mBrother is null, and
        /// Senior calls would then fail.
        /// </summary>
        public override void Reset() {
            MaxHP = mFirstFormHP;
            base.Reset();
            mBrother = Scene2d.Active.GetGameObjectsOfType<VKSenior>().FirstOrDefault();
            mSummon.Reset();
            mSummon.Visible = false;
            foreach (var portal in mPortals) {
                portal.Reset();
                portal.Visible = false;
            }
            mTimer = 0;
            mAttackCount = 0;
        }

        /// <summary>
        /// Searches from a point one collision box height above the feet, inside the fight zone,
        /// and stores the result in TargetPlayerID.
        /// </summary>
        private bool FindPlayerInZone() {
            Vector3 searchPos = Position - Vector3.UnitY * CollisionBox.Height;
            TargetPlayerID = EnemyManager.Singleton.FindTarget(searchPos, GetFightZone(), false);
            return TargetPlayerID != Paris.Engine.System.PlayerManager.INVALID_ID;
        }

        /// <summary>
        /// Returns horizontal distance only. With no target it returns float.MaxValue, which passes
        /// any "greater than" check.
        /// </summary>
        private float GetDistanceToPlayer() {
            if (TargetPlayerID != Paris.Engine.System.PlayerManager.INVALID_ID)
                return Math.Abs(GetTargetPlayer().Position.X - Position.X);
            return float.MaxValue;
        }

        /// <summary>
        /// During Transform the zone keeps its center and shrinks to 128 wide. Example: width 800
        /// gives Inflate(-336, 0), and 800 - 672 = 128. FindPlayerInZone, FindSideTarget and the
        /// attack limits all use this method, so they all see the smaller zone during Transform.
        /// </summary>
        internal override Rectangle GetFightZone() {
            var rect = base.GetFightZone();
            if (m_fsm.IsInState((byte)VKJuniorStates.Transform)) {
                rect.Inflate(-rect.Width / 2 + 64, 0);
                return rect;
            }

            return rect;
        }

        /// <summary>
        /// Chooses a first-form attack and returns true when it switched state; false lets the
        /// caller walk. A found target more than 240 away gets a throw. Otherwise a dash is chosen
        /// if it has room, then a jump or spin when closer than 160. Between 160 and 240 with no
        /// room to dash, nothing is chosen.
        /// </summary>
        private bool ReactToPlayer() {
            if (FindPlayerInZone()) {
                AimClosestPlayer();
                float distance = GetDistanceToPlayer();
                Rectangle fightZone = GetFightZone();
                // Example: distance 250 is above 160 + 80 = 240, so the throw is chosen before any
                // dash check.
                if (distance > DASH_DISTANCE + 80) {
                    ShouldChangeDirectionToGoToState((byte)VKJuniorStates.Throw);
                    return true;
                }

                // Invert cannot work here.
                if ((Position.X > fightZone.Left + (DASH_DISTANCE + 48) || IsFacingRight) &&
                    (Position.X < fightZone.Right - (DASH_DISTANCE + 48) || !IsFacingRight) &&
                    (cz < Position.X) ^ IsFacingRight) {
                    // Reached only when the boss is more than 208 from the edge it faces and the
                    // cz comparison agrees with IsFacingRight.
                    m_fsm.ChangeState((byte)VKJuniorStates.Dash);
                    return true;
                }

                // Under 160 there is a random choice only when the facing and target side differ.
                // Each of the two jump states is picked depending on whether the point from
                // FindSideTarget or the zone center is farther from the boss.
                if (distance < 160) {
                    // Invert cannot work here.
                    if (IsFacingRight ^ IsTargetOnRight() && GetRandom() % 2 == 0) {
                        float sidePosition = Math.Abs(Position.X - FindSideTarget());
                        float centerPosition = Math.Abs(Position.X - GetFightZone().Center.X);
                        if (sidePosition > centerPosition)
                            m_fsm.ChangeState((byte)VKJuniorStates.JumpCenter);
                        else
                            m_fsm.ChangeState((byte)VKJuniorStates.JumpSide);
                    }
                    else {
                        ShouldChangeDirectionToGoToState((byte)VKJuniorStates.TurtlePowa);
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// While summoning, the hit box is the clipped summon box from the last Render, or empty
        /// while the summon is hidden. Other states use the base box.
        /// </summary>
        public override Rectangle GetAttackBox() {
            if (m_fsm.IsInState((byte)VKJuniorStates.Summon))
                return mSummon.Visible ? mSummonAtkBox : Rectangle.Empty;
            return base.GetAttackBox();
        }

        /// <summary>
        /// True when the current frame is fully below the fight zone bottom, or fully above a point
        /// one screen height over that bottom. Sky-high dives use this to detect that the boss has
        /// left the view.
        /// </summary>
        public bool IsOutOfScreen() {
            Rectangle fightZone = GetFightZone();
            int top = fightZone.Bottom;
            Rectangle currentFrameRect = Animator.GetCurrentFrameRect(true);
            if (currentFrameRect.Top > top)
                return true;
            if (currentFrameRect.Bottom < top - Constants.GAME_SCREENSIZE.Y)
                return true;
            return false;
        }

        /// <summary>
        /// Returns a point near the fight zone edge on the side away from the arc. The zone shrinks
        /// by 40 on each side, or by 128 when Summon is the next queued state. Example: zone 0..800
        /// with the arc at 300 returns 760, or 672 before a summon. If the arc is within 20 of the
        /// center, a random side is used.
        /// </summary>
        private float FindSideTarget() {
            int range = GetNextState() == (Character.States)VKJuniorStates.Summon ? -128 : -40;
            Rectangle fightZone = GetFightZone();
            fightZone.Inflate(range, 0);
            bool goRight;
            if (mArc.Position.X < fightZone.Center.X - 20)
                goRight = true;
            else if (mArc.Position.X > fightZone.Center.X + 20)
                goRight = false;
            else
                goRight = GetRandom() % 2 == 0;
            return goRight ? fightZone.Right : fightZone.Left;
        }

        #region States

        /// <summary>
        /// Entry drop: the boss starts one screen height above its spot with gravity on. On landing
        /// it plays JumpEnd, and when that ends it does zone damage and goes Idle. The Destructor
        /// turns bullet hits back on for both brothers.
        /// </summary>
        public override void StateEnter(FSM.StateStep stateStep, float deltaTime) {
            if (stateStep == FSM.StateStep.Constructor) {
                Position = GetSpotPosition() - Vector3.UnitY * Constants.GAME_SCREENSIZE.Y;
                Animator.CurrentAnimation = (int)JuniorAnimList.JumpCycle;
                base.StateEnter(stateStep, deltaTime);
                // Gravity values are set after base.StateEnter, so they take effect over whatever
                // the base constructor set.
                BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX;
                BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;
                BodyComponent.Enabled = true;
            }
            else if (stateStep == FSM.StateStep.Tick) {
                if (Animator.CurrentAnimation == (int)JuniorAnimList.JumpEnd) {
                    if (Animator.Finished) {
                        StartZoneDamage();
                        m_fsm.ChangeState((byte)Character.States.Idle);
                    }
                }
                else if (BodyComponent.HasCollidedWithPlayfieldOnY) {
                    Animator.CurrentAnimation = (int)JuniorAnimList.JumpEnd;
                    if (IsVisibleOnScreen) {
                        AudioManager.Singleton.PlaySound(280); // shake_ground
                        AudioManager.Singleton.PlaySound(281); // Fast ground shake!
                    }
                }
            }
            else if (stateStep == FSM.StateStep.Destructor) {
                IgnoreBullets = false;
                mBrother.IgnoreBullets = false;
                base.StateEnter(stateStep, deltaTime);
            }
        }

        /// <summary>
        /// Base idle runs first, then the first-form or second-form logic depending on mFirstForm.
        /// </summary>
        public override void StateIdle(FSM.StateStep stateStep, float deltaTime) {
            base.StateIdle(stateStep, deltaTime);

            if (mFirstForm)
                StateIdleFirstForm(stateStep, deltaTime);
            else
                StateIdleSecondForm(stateStep, deltaTime);
        }

        /// <summary>
        /// Waits 0.25 s, then in order: go to the arc if HP is 1, spin after three dashes or
        /// throws, try ReactToPlayer, otherwise walk toward the target player or back to the spot.
        /// </summary>
        public void StateIdleFirstForm(FSM.StateStep stateStep, float deltaTime) {
            switch (stateStep) {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)JuniorAnimList.Idle;
                    SetWalkSpeed(0, 0, 0);
                    if (m_fsm.PreviousState != (byte)BossStates.Enter || m_fsm.PreviousState != (byte)BossStates.WaitToEnter)
                        mTimer = 0;
                    break;
                case FSM.StateStep.Tick:
                    mTimer += deltaTime;

                    // HP is clamped to 1 in the first form, so this is the point where the fight
                    // moves on to the arc.
                    if (HP == 1) {
                        m_fsm.ChangeState((byte)VKJuniorStates.JumpOnArc);
                        break;
                    }

                    if (mTimer > 0.25f) {
                        if (mAttackCount >= 3) {
                            m_fsm.ChangeState((byte)VKJuniorStates.TurtlePowa);
                            break;
                        }

                        if (ReactToPlayer()) {
                            break;
                        }

                        bool isTargetAlive = GetTargetPlayer() != null;
                        if (isTargetAlive) {
                            // Move somehow to the target.
                            cz = GetTargetPlayer().Position.X;
                            ShouldChangeDirectionToGoToState((byte)BossStates.Walk);
                        }
                        else if (Math.Abs(Position.X - GetSpotPosition().X) > float.Epsilon) {
                            cz = GetSpotPosition().X;
                            ShouldChangeDirectionToGoToState((byte)BossStates.Walk);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Walks at horizontal speed 120 and faces cz. It can stop early for the arc move or for an
        /// attack from ReactToPlayer. On arrival it snaps X to cz so rounding does not leave it
        /// short, then runs the next queued state. A playfield collision on X also ends the walk.
        /// </summary>
        public override void StateWalk(FSM.StateStep stateStep, float deltaTime) {
            switch (stateStep) {
                case FSM.StateStep.Constructor:
                    ClampTargetPos();
                    SetWalkSpeed(0, 120, 0);
                    Animator.CurrentAnimation = (int)JuniorAnimList.Walk;
                    // When cz equals X the facing is left unchanged, so a zero-length walk does
                    // not turn the sprite.
                    if (cz != Position.X)
                        Animator.HorizontalFlipped = cz < Position.X;
                    break;
                case FSM.StateStep.Tick:
                    if (HP == 1) {
                        m_fsm.ChangeState((byte)VKJuniorStates.JumpOnArc);
                        break;
                    }

                    if (ReactToPlayer())
                        return;
                    if (HasWalkedToTarget) {
                        Position2D = new Vector2(cz, Position.Y);
                        GotoNextState();
                    }
                    else if (BodyComponent.HasCollidedWithPlayfieldOnX) {
                        GotoNextState();
                    }
                    break;
                case FSM.StateStep.Destructor:
                    SetWalkSpeed(0, 0, 0);
                    break;
            }
        }

        /// <summary>
        /// Dash in three animations: windup, a fast move until 160 has been covered or the boss
        /// hits a wall or leaves the zone, then a slowdown. Counts toward the three attacks that
        /// lead to TurtlePowa. The Destructor removes the attack damage so contact no longer hurts
        /// after the dash.
        /// </summary>
        public void StateDash(FSM.StateStep stateStep, float deltaTime) {
            switch (stateStep) {
                case FSM.StateStep.Constructor:
                    mAttackCount++;
                    Animator.CurrentAnimation = (int)JuniorAnimList.ThrustBegin;
                    mTravelledDistance = 0;
                    m_attackBoxDmgInfo = new MKDamageInfo(this, DASH_DAMAGE, DASH_ELM_DMG, ElementalDamageType, DamageType.Normal, false) {
                        DamageID = int.MinValue
                    };
                    break;
                case FSM.StateStep.Tick:
                    Rectangle fightZone = GetFightZone();
                    mTravelledDistance += Math.Abs(BodyComponent.PreviousDisplacement.X);

                    switch ((JuniorAnimList)Animator.CurrentAnimation) {
                        case JuniorAnimList.ThrustBegin:
                            if (Animator.Finished) {
                                SetWalkSpeed(3000, 800, 0);
                                // Moves from ThrustBegin to ThrustCycle; the switch below relies
                                // on these animations being consecutive.
                                Animator.CurrentAnimation++;
                                if (IsVisibleOnScreen)
                                    AudioManager.Singleton.PlaySound(289); // slash_a
                            }
                            break;
                        case JuniorAnimList.ThrustCycle:
                            if (BodyComponent.HasCollidedWithPlayfieldOnX
                                || mTravelledDistance > DASH_DISTANCE || Position.X < fightZone.Left ||
                                Position.X > fightZone.Right) {
                                float speed = BodyComponent.Displacement.MaxSpeed.X;
                                // Keeps the current maximum X speed as a third argument while
                                // changing the others, so the slowdown starts from the dash speed.
                                SetWalkSpeed(1600, 0, speed);
                                Animator.CurrentAnimation++;
                            }
                            break;
                        case JuniorAnimList.ThrustEnd:
                            if (Animator.Finished) {
                                GotoNextState();
                            }
                            break;
                    }

                    // Clamped every tick, so a fast dash cannot leave the fight zone even on the
                    // frame the stop check fires.
                    Position = ParisMath.Clamp(Position, fightZone);
                    break;
                case FSM.StateStep.Render:
                    break;
                case FSM.StateStep.Destructor:
                    m_attackBoxDmgInfo = null;
                    SetWalkSpeed(0, 0, 0);
                    break;
            }
        }

        /// <summary>
        /// Axe throw using the SpreadAttack animation, with sounds keyed to frames 2, 8, 17 and 23.
        /// The Finished check sits before the frame-23 check in the chain, so on a tick where both
        /// hold, the switch to Idle wins.
        /// </summary>
        public void StateThrow(FSM.StateStep stateStep, float deltaTime) {
            switch (stateStep) {
                case FSM.StateStep.Constructor:
                    mAttackCount++;
                    Animator.CurrentAnimation = (int)JuniorAnimList.SpreadAttack;
                    m_attackBoxDmgInfo = new MKDamageInfo(this, AXE_DAMAGE, AXE_ELM_DMG, ElementalDamageType, DamageType.Normal, false);
                    break;
                case FSM.StateStep.Tick:
                    if (IsVisibleOnScreen && Animator.CurrentFrameID == 2 && Animator.HasJustChangedFrame) {
                        AudioManager.Singleton.PlaySound(278); // axe_throw
                        AudioManager.Singleton.PlaySound(279); // Axe throw
                    }
                    else if (IsVisibleOnScreen && Animator.CurrentFrameID == 8 && Animator.HasJustChangedFrame)
                        AudioManager.Singleton.PlaySound(96); // hit_10
                    else if (IsVisibleOnScreen && Animator.CurrentFrameID == 17 && Animator.HasJustChangedFrame)
                        AudioManager.Singleton.PlaySound(290); // throw_small
                    else if (Animator.Finished) {
                        m_fsm.ChangeState((byte)Character.States.Idle);
                    }
                    else if (IsVisibleOnScreen && Animator.CurrentFrameID == 23 && Animator.HasJustChangedFrame) {
                        AudioManager.Singleton.PlaySound(280); // shake_ground
                        AudioManager.Singleton.PlaySound(281); // Fast ground shake!
                    }
                    break;
                case FSM.StateStep.Destructor:
                    m_attackBoxDmgInfo = null;
                    // Moves the boss 6 pixels backward from its facing on exit, then clamps it to
                    // the fight zone.
                    Position = Position + (IsFacingRight ? -6 : 6) * Vector3.UnitX;
                    Position = ParisMath.Clamp(Position, GetFightZone());
                    break;
            }
        }

        /// <summary>
        /// Spin that bounces between the fight zone edges. It ends after covering 2.5 zone widths
        /// and only while moving toward an edge and between 160 and 240 from it. Leaving this state
        /// resets mAttackCount, so three more dashes or throws are needed before the next spin.
        /// </summary>
        public void StateTurtlePowa(FSM.StateStep stateStep, float deltaTime) {
            switch (stateStep) {
                case FSM.StateStep.Constructor:
                    mTravelledDistance = 0f;
                    Animator.CurrentAnimation = (int)JuniorAnimList.KoopaSpinBegin;
                    break;
                case FSM.StateStep.Tick:
                    mTravelledDistance += Math.Abs(BodyComponent.PreviousDisplacement.X);

                    switch ((JuniorAnimList)Animator.CurrentAnimation) {
                        case JuniorAnimList.KoopaSpinBegin:
                            if (Animator.Finished) {
                                Animator.CurrentAnimation++;
                                SetWalkSpeed(TURTLE_SPEED * 5, TURTLE_SPEED, 0);
                            }
                            break;
                        case JuniorAnimList.KoopaSpinCycle:
                            Rectangle fightZone = GetFightZone();
                            // Copies the visibility zone and widens it by 96 on each side, so the
                            // loop sound starts a little before the boss comes into view.
                            Rectangle zone = new Rectangle(GetVisibilityZone().X, GetVisibilityZone().Y, GetVisibilityZone().Width, GetVisibilityZone().Height);

                            zone.Inflate(96, 0);
                            if (Scene2d.Active.IsVisibleOnScreen(zone))
                                AudioManager.Singleton.PlaySound(171); // junior_tad

                            // On passing an edge, the spin reverses direction and is put back 2 +
                            // half the collision width inside the zone, so it is not caught
                            // outside next tick.
                            if (Position.X < fightZone.Left || Position.X > fightZone.Right) {
                                Animator.HorizontalFlipped = !Animator.HorizontalFlipped;
                                SetWalkSpeed(0, TURTLE_SPEED, TURTLE_SPEED);
                                int offset = 2 + CollisionBox.Width / 2;
                                Position = new Vector3(
                                    ParisMath.Clamp(Position.X, fightZone.Left + offset, fightZone.Right - offset),
                                    Position.Y, 0);
                            }
                            else if (mTravelledDistance > fightZone.Width * 2.5f &&
                                     (Position.X < fightZone.Left + 240 && Position.X > fightZone.Left + 160 &&
                                      BodyComponent.Displacement.Speed.X < 0
                                      || Position.X > fightZone.Right - 240 && Position.X < fightZone.Right - 160 &&
                                      BodyComponent.Displacement.Speed.X > 0)) {
                                float speed = BodyComponent.Displacement.MaxSpeed.X;
                                SetWalkSpeed(TURTLE_SPEED * 2, 0, speed);
                                Animator.CurrentAnimation++;
                            }
                            break;
                        case JuniorAnimList.KoopaSpinEnd:
                            if (Animator.Finished) {
                                m_fsm.ChangeState((byte)Character.States.Idle);
                            }
                            break;
                    }
                    break;
                case FSM.StateStep.Destructor:
                    mAttackCount = 0;
                    break;
            }
        }

        /// <summary>
        /// Sets the jump target to the fight zone center at the spot height, then runs the shared
        /// jump handler.
        /// </summary>
        public void StateJumpSide(FSM.StateStep stateStep, float deltaTime) {
            if (stateStep == FSM.StateStep.Constructor) {
                mJumpTarget = new Vector3(GetFightZone().Center.X, GetSpotPosition().Y, 0);
            }
            StateJump(stateStep, deltaTime);
        }

        /// <summary>
        /// Sets the jump target to the FindSideTarget point at the spot height, then runs the
        /// shared jump handler.
        /// </summary>
        public void StateJumpCenter(FSM.StateStep stateStep, float deltaTime) {
            if (stateStep == FSM.StateStep.Constructor) {
                mJumpTarget = new Vector3(FindSideTarget(), GetSpotPosition().Y, 0);
            }
            StateJump(stateStep, deltaTime);
        }

        /// <summary>
        /// Refills HP while the boss is put on the arc. HP follows the animation time ratio times
        /// the adjusted second-form max. Example: max 600 at ratio 0.5 gives HP 300, and MaxHP
        /// grows with it. When both brothers are on the arc, Powerup plays, and when it ends the
        /// state goes Idle. The Destructor switches to the second form with full HP.
        /// </summary>
        public void StateTransform(FSM.StateStep stateStep, float deltaTime) {
            switch (stateStep) {
                case FSM.StateStep.Constructor:
                    Animator.HorizontalFlipped = true;
                    Animator.CurrentAnimation = (int)JuniorAnimList.Idle;
                    mTimer = HP;
                    break;
                case FSM.StateStep.Tick:
                    // If the arc does not yet hold the boss, it is stopped, placed at mJumpTarget
                    // and registered with the arc through a collision call.
                    if (!mArc.IsOnArc(this)) {
                        BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
                        Position = mJumpTarget;
                        mArc.HasCollidedWith(BodyComponent);
                    }

                    int maxHP = AdjustMaxHPForMultiplayer(SecondFormMaxHP);
                    if (HP < maxHP) {
                        mTimer = Animator.GetCurrentAnimTimeRatio() * maxHP;
                        HP = (int)mTimer;
                        // MaxHP only goes up, so the health bar never shows HP above its maximum
                        // during the refill.
                        if ((int)mTimer > MaxHP)
                            MaxHP = (int)mTimer;
                    }

                    if (Animator.CurrentAnimation == (int)JuniorAnimList.Powerup) {
                        if (IsVisibleOnScreen && Animator.CurrentFrameID == 5 && Animator.HasJustChangedFrame)
                            AudioManager.Singleton.PlaySound(12); // ground_small

                        if (Animator.Finished)
                            m_fsm.ChangeState((byte)Character.States.Idle);
                    }
                    else if (AreBothOnArc) {
                        Animator.CurrentAnimation = (int)JuniorAnimList.Powerup;
                    }
                    break;
                case FSM.StateStep.Destructor:
                    IgnoreBullets = false;
                    // mFirstForm is cleared before HP is set, so HP is set without the minimum of
                    // 1 and the second form can die.
                    mFirstForm = false;
                    MaxHP = AdjustMaxHPForMultiplayer(SecondFormMaxHP);
                    HP = MaxHP;
                    break;
            }
        }

        /// <summary>
        /// Second-form idle: after 1 s it replaces the queue with a full cycle and starts it. The
        /// cycle is a shot attack, one to two rams, a center jump, sky-high dives, a side jump, an
        /// optional ram (one in four), a center jump, another shot attack, a side jump, a summon
        /// and a final center jump. States that end call GotoNextState, so each cycle returns here
        /// once the queue runs out.
        /// </summary>
        public void StateIdleSecondForm(FSM.StateStep stateStep, float deltaTime) {
            switch (stateStep) {
                case FSM.StateStep.Constructor:
                    if (Animator.CurrentAnimation != (int)JuniorAnimList.IdleArmoured)
                        Animator.CurrentAnimation = (int)JuniorAnimList.IdleArmoured;
                    Senior.PlayAnimation(SeniorAnimList.IdleArmoured, true);
                    mTimer = 0f;
                    // Sets Y to the arc's jump target for the boss, so it stands on the arc's
                    // surface.
                    Position = new Vector3(Position.X, mArc.GetJumpTarget(this).Y, 0f);
                    break;
                case FSM.StateStep.Tick:
                    // Second-form states check HP <= 0 on every tick, because HP is no longer
                    // clamped and death must interrupt the queued attacks.
                    if (HP <= 0) {
                        GoToDeadState(false);
                        break;
                    }
                    mTimer += deltaTime;
                    if (mTimer > 1f) {
                        ClearNextStates();
                        if (GetRandom() % 2 == 0)
                            AppendNextState((int)VKJuniorStates.ShootOrbs);
                        else
                            AppendNextState((int)VKJuniorStates.SpreadAttack);
                        AppendNextState((int)VKJuniorStates.ArcRam);
                        if (GetRandom() % 2 == 0)
                            AppendNextState((int)VKJuniorStates.ArcRam);
                        AppendNextState((int)VKJuniorStates.ArcJumpCenter);
                        AppendNextState((int)VKJuniorStates.SkyHighAttack);
                        AppendNextState((int)VKJuniorStates.ArcJumpSide);
                        if (GetRandom() % 4 == 0)
                            AppendNextState((int)VKJuniorStates.ArcRam);
                        AppendNextState((int)VKJuniorStates.ArcJumpCenter);

                        if (GetRandom() % 2 == 0)
                            AppendNextState((int)VKJuniorStates.ShootOrbs);
                        else
                            AppendNextState((int)VKJuniorStates.SpreadAttack);

                        AppendNextState((int)VKJuniorStates.ArcJumpSide);
                        AppendNextState((int)VKJuniorStates.Summon);
                        AppendNextState((int)VKJuniorStates.ArcJumpCenter);
                        GotoNextState();
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// Shared wait used by arc-moving states: keep the armoured idle pose and move on when the
        /// arc stops.
        /// </summary>
        public void StateMoveArc(FSM.StateStep stateStep, float deltaTime) {
            switch (stateStep) {
                case FSM.StateStep.Constructor:
                    if (Animator.CurrentAnimation != (int)JuniorAnimList.IdleArmoured)
                        Animator.CurrentAnimation = (int)JuniorAnimList.IdleArmoured;
                    Senior.PlayAnimation(SeniorAnimList.IdleArmoured, true);
                    break;
                case FSM.StateStep.Tick:
                    if (HP <= 0) {
                        GoToDeadState(false);
                        break;
                    }
                    if (!mArc.IsMoving) {
                        GotoNextState();
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public void StateMoveArcToMiddle(FSM.StateStep stateStep, float deltaTime) {
            if (stateStep == FSM.StateStep.Constructor) {
                Rectangle fightZone = GetFightZone();
                // Starts the arc moving toward the fight zone center; StateMoveArc then waits for
                // it to stop.
                mArc.MoveTo(fightZone.Center.X, 34);
            }
            StateMoveArc(stateStep, deltaTime);
        }

        /// <summary>
        /// Both brothers fire at once: Junior faces right and Senior is flipped the other way. On
        /// frame SPREAD_FRAME_ID each brother fires three projectiles using the same offset and
        /// velocity. The animation ends in IdleArmoured before the next queued state.
        /// </summary>
        public void StateSpreadAttack(FSM.StateStep stateStep, float deltaTime) {
            switch (stateStep) {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)JuniorAnimList.SpreadAttack;
                    Animator.HorizontalFlipped = false;
                    mBrother.Animator.HorizontalFlipped = !Animator.HorizontalFlipped;
                    Senior.PlayAnimation(SeniorAnimList.SpreadAttack, true);
                    break;
                case FSM.StateStep.Tick:
                    if (HP <= 0) {
                        GoToDeadState(false);
                        break;
                    }
                    if (Animator.Finished) {
                        Animator.CurrentAnimation = (int)JuniorAnimList.IdleArmoured;
                        GotoNextState();
                    }
                    else if (Animator.HasJustChangedFrame && Animator.CurrentFrameID == SPREAD_FRAME_ID) {
                        for (int i = 0; i < 3; i++) {
                            // Base angle pi/16 plus i steps of 5pi/32. Each shot starts 50 pixels
                            // along its direction from SPREAD_OFFSET and moves at 180 pixels per
                            // second.
                            float angle = (MathHelper.PiOver4 * .25f) + i * SPREAD_ANGLE;
                            Vector3 perpenDir = ParisMath.Vector3FromAngle(angle);
                            Vector3 shootSpeed = perpenDir * SPREAD_SPEED;
                            Vector3 gemOffset = SPREAD_OFFSET + perpenDir * 50f;
                            var damageInfo = new MKDamageInfo(this, SPREAD_DMG_RAW, SPREAD_DMG_ELM, ElementalDamageType);
                            var proj = Shoot(gemOffset, shootSpeed, ProjectileSettingType.VKSpreadJunior, damageInfo);
                            var damageInfoSenior =
                                new MKDamageInfo(mBrother, SPREAD_DMG_RAW, SPREAD_DMG_ELM, ElementalDamageType);
                            // Senior gets the same offset and velocity; any mirroring comes from
                            // mBrother.Shoot.
                            var projSenior = mBrother.Shoot(gemOffset, shootSpeed, ProjectileSettingType.VKSpreadSenior,
                                                            damageInfoSenior);
                            proj.HitSound = 282; // 2d_enemyRip2
                            projSenior.HitSound = 282; // 2d_enemyRip2
                        }
                        if (IsVisibleOnScreen)
                            AudioManager.Singleton.PlaySound(283); // attack_spread_victims
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// Orb attack: a windup, then in the cycle four orbs are fired once after 1 s; the cycle
        /// ends after 3 s. The end animation is followed by IdleArmoured for HOMING_END_DELAY
        /// before the next queued state. mAttackCount marks that the volley was fired so it does
        /// not repeat.
        /// </summary>
        public void StateShootOrbs(FSM.StateStep stateStep, float deltaTime) {
            switch (stateStep) {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)JuniorAnimList.HomingBegin;
                    Senior.PlayAnimation(SeniorAnimList.HomingBegin, false);
                    mTimer = 0f;
                    mAttackCount = 0;
                    break;
                case FSM.StateStep.Tick:
                    if (HP <= 0) {
                        GoToDeadState(false);
                        break;
                    }
                    switch ((JuniorAnimList)Animator.CurrentAnimation) {
                        case JuniorAnimList.HomingBegin:
                            if (Animator.Finished) {
                                Animator.CurrentAnimation++;
                                mBrother.Animator.CurrentAnimation++;
                                if (IsVisibleOnScreen)
                                    AudioManager.Singleton.PlaySound(270); // charge_orb
                            }
                            break;
                        case JuniorAnimList.HomingCycle:
                            mTimer += deltaTime;
                            Rectangle fightZone = GetFightZone();
                            if (mTimer > 1 && mAttackCount == 0) {
                                // The first two offsets are used from Junior and the last two from
                                // Senior; each is mirrored to the shooter's facing.
                                var shootOffsets = new[] {
                                    new Vector3(-29, -80, 0),
                                    new Vector3(21, -80, 0),
                                    new Vector3(-25, -80, 0),
                                    new Vector3(30, -80, 0)
                                };

                                // Only living players inside the fight zone are targets; with
                                // none, orbs aim at the spot position.
                                var targetPlayers = new List<Player>();
                                for (int i = 0; i < PlayerSpawner.Singleton.Players.Count; i++) {
                                    Player player = PlayerSpawner.Singleton.Players[i];
                                    if (player.IsAlive && ParisMath.Contains(fightZone, player.Position2D)) {
                                        targetPlayers.Add(player);
                                    }
                                }
                                // cycles through the list of alive players of there is more than 1. If there's
                                // only one, then the same player will be targeted by everyone.
                                int targetIndex = 0;
                                for (int i = 0; i < shootOffsets.Length; i++) {
                                    Vector3 target;
                                    if (targetPlayers.Count != 0) {
                                        target = ParisMath.ToVector3(targetPlayers[targetIndex].GetVulnerabilityBox().Center);
                                        // Round-robin over targets. Example: with three players
                                        // the four orbs aim at players 0, 1, 2, 0; with one player
                                        // all four aim at that player.
                                        targetIndex = (targetIndex + 1) % targetPlayers.Count;
                                    }
                                    else {
                                        target = GetSpotPosition();
                                    }
                                    var damageInfo = new MKDamageInfo(this, HOMING_BALL_DMG, HOMING_BALL_DMG_ELM,
                                                                      ElementalDamageType);
                                    var source = i < 2 ? this : mBrother;
                                    var shootPosition = source.Position +
                                                        ParisMath.InvertFacing(shootOffsets[i], source.IsFacingRight);
                                    // Direction from the muzzle to the target's vulnerability box
                                    // center, normalized, then scaled to 480 pixels per second.
                                    // The shots fly straight and are not steered later.
                                    var shootDir = target - shootPosition;
                                    shootDir.Normalize();
                                    var proj = Projectile.Spawn(source, shootPosition,
                                                                shootDir * HOMING_BALL_SPEED, damageInfo,
                                                                ProjectileSettingType.VKOrb, false);
                                    proj.SetFriendly(false);
                                }
                                // Set to 4 so the mAttackCount == 0 check fails for the rest of
                                // the cycle; the Constructor resets it to 0.
                                mAttackCount = 4;
                                if (IsVisibleOnScreen)
                                    AudioManager.Singleton.PlaySound(271); // VK_gem_shoot
                            }
                            else if (mTimer > 3) {
                                Animator.CurrentAnimation++;
                                Senior.PlayAnimation(SeniorAnimList.HomingEnd, true);
                            }
                            break;
                        case JuniorAnimList.HomingEnd:
                            if (Animator.Finished) {
                                mTimer = 0;
                                Animator.CurrentAnimation = (int)JuniorAnimList.IdleArmoured;
                            }
                            break;
                        case JuniorAnimList.IdleArmoured:
                            mTimer += deltaTime;
                            if (mTimer > HOMING_END_DELAY) {
                                GotoNextState();
                            }
                            break;
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// Sends the arc to X = cz at the fight zone bottom, then waits for it to stop before the
        /// next queued state.
        /// </summary>
        public void StateJumpArc(FSM.StateStep stateStep, float deltaTime) {
            switch (stateStep) {
                case FSM.StateStep.Constructor:
                    Vector3 target = new Vector3(cz, GetFightZone().Bottom, 0);
                    mArc.JumpTo(target);
                    break;
                case FSM.StateStep.Tick:
                    if (HP <= 0) {
                        GoToDeadState(false);
                        break;
                    }
                    if (!mArc.IsMoving)
                        GotoNextState();
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// Picks a side point with FindSideTarget for the arc jump.
        /// </summary>
        public void StateArcJumpSide(FSM.StateStep stateStep, float deltaTime) {
            if (stateStep == FSM.StateStep.Constructor) {
                cz = FindSideTarget();
            }
            StateJumpArc(stateStep, deltaTime);
        }

        /// <summary>
        /// Jumps the arc to the fight zone center.
        /// </summary>
        public void StateArcJumpCenter(FSM.StateStep stateStep, float deltaTime) {
            if (stateStep == FSM.StateStep.Constructor) {
                cz = GetFightZone().Center.X;
            }
            StateJumpArc(stateStep, deltaTime);
        }

        /// <summary>
        /// Four dives from off screen. Step 0 leaves the arc upward and waits off screen for
        /// Senior's shield cycle. Step 1 places the boss at dive start number mAttackCount and
        /// launches it. Step 2 waits until it is off screen below the arc. After the fourth dive,
        /// step 3 drops the boss back onto the arc and step 4 finishes the landing. Tile collision
        /// is off throughout so dives pass through the playfield.
        /// </summary>
        public void StateSkyHighAttack(FSM.StateStep stateStep, float deltaTime) {
            switch (stateStep) {
                case FSM.StateStep.Constructor:
                    Senior.ChangeState(VKSenior.SeniorStates.SkyHighAttack);

                    mArc.ChangeToSkyHighAtk();

                    mSubState = 0;
                    mAttackCount = 0;

                    Animator.CurrentAnimation = (int)JuniorAnimList.JumpArmouredBegin;
                    mPreviousMask = BodyComponent.CollideWithTiles;
                    BodyComponent.CollideWithTiles = PlayfieldMask.NONE;
                    break;
                case FSM.StateStep.Tick:
                    switch (mSubState) {
                        case 0:
                            if (Animator.CurrentAnimation == (int)JuniorAnimList.JumpArmouredBegin &&
                                Animator.Finished) {
                                mArc.RemoveFromArc(this);

                                BodyComponent.Displacement.Enabled = true;
                                BodyComponent.Displacement.Speed = new Vector3(0, -500, 0);
                                BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;
                                BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX;

                                Animator.CurrentAnimation++;
                            }
                            else if (IsOutOfScreen()) {
                                BodyComponent.Displacement.Enabled = false;

                                if (Senior.Animator.CurrentAnimation == (int)SeniorAnimList.SkyhighSheildCycle)
                                    mSubState++;
                            }
                            break;
                        case 1:
                            Rectangle fightZone = GetFightZone();
                            // Start height one screen above the point where the collision box
                            // would rest on the fight zone bottom.
                            float topPosition = fightZone.Bottom - CollisionBox.Height - Constants.GAME_SCREENSIZE.Y;
                            // Indexed by mAttackCount 0..3: from 100 left of the zone, the center
                            // twice, then from 100 right of the zone. The angle list alternates
                            // pi/4 and 3pi/4 in step.
                            var positionList = new [] {
                                new Vector3(fightZone.Left - 100, topPosition, 0),
                                new Vector3(fightZone.Center.X, topPosition, 0),
                                new Vector3(fightZone.Center.X, topPosition, 0),
                                new Vector3(fightZone.Right + 100, topPosition, 0)
                            };
                            var angleList = new [] { MathHelper.Pi / 4, 3 * (MathHelper.Pi / 4), MathHelper.Pi / 4, 3 * (MathHelper.Pi / 4) };

                            m_attackBoxDmgInfo = new MKDamageInfo(this, SKY_HIGH_DMG_RAW, SKY_HIGH_DMG_ELM, ElementalDamageType);

                            // The dive uses MaxSpeed with zero speed and acceleration; the sprite
                            // is flipped when the X part of that velocity is negative.
                            BodyComponent.Displacement.MaxSpeed = ParisMath.Vector3FromAngle(angleList[mAttackCount]) * SKY_HIGH_SPEED;
                            BodyComponent.Displacement.Speed = Vector3.Zero;
                            BodyComponent.Displacement.Acceleration = Vector3.Zero;
                            Position = positionList[mAttackCount];

                            Animator.CurrentAnimation = (int)JuniorAnimList.SkyhighDiveDown;
                            Animator.HorizontalFlipped = BodyComponent.Displacement.MaxSpeed.X < 0;
                            BodyComponent.Displacement.Enabled = true;

                            Rectangle zone = new Rectangle(GetVisibilityZone().X, GetVisibilityZone().Y + 32, GetVisibilityZone().Width, GetVisibilityZone().Height);
                            zone.Inflate(240, 0);
                            if (Scene2d.Active.IsVisibleOnScreen(zone))
                                AudioManager.Singleton.PlaySound(274); // charge_attack_1
                            mSubState++;
                            break;
                        case 2:
                            // A dive counts as done only when off screen and below the arc, so
                            // leaving through the top does not count.
                            if (IsOutOfScreen() && Position.Y > mArc.Position.Y) {
                                BodyComponent.Displacement.Enabled = false;
                                mAttackCount++;
                                if (mAttackCount >= 4) {
                                    BodyComponent.Displacement.Enabled = true;
                                    BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX;
                                    BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;
                                    BodyComponent.CollideWithTiles = mPreviousMask;
                                    // After the last dive the boss is placed half a screen above
                                    // its arc landing point with gravity back on, and step 3 waits
                                    // for the arc to catch it.
                                    Position = mArc.GetJumpTarget(this) - Constants.GAME_SCREENSIZE.Y / 2 * Vector3.UnitY;
                                    Animator.CurrentAnimation = (int)JuniorAnimList.JumpArmouredCycle;
                                    Senior.Animator.CurrentAnimation = (int)SeniorAnimList.SkyhighSheildEnd;
                                    mSubState++;
                                }
                                else {
                                    // Goes back to step 1 to set up the next dive at index
                                    // mAttackCount.
                                    mSubState--;
                                }
                            }
                            break;
                        case 3:
                            if (mArc.IsOnArc(this)) {
                                BodyComponent.Displacement.Enabled = false;
                                Animator.CurrentAnimation = (int)JuniorAnimList.JumpArmouredEnd;
                                mSubState++;
                            }
                            break;
                        case 4:
                            if (Animator.Finished) {
                                Animator.CurrentAnimation = (int)JuniorAnimList.IdleArmoured;
                                GotoNextState();
                            }
                            break;
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// Summon attack: portals open at the bottom corners of SummonRenderingZone and the arc
        /// moves. After SummonBegin, the summon sweeps across the zone twice, once per animation.
        /// The attack ends when both SummonEnd and Senior's return to IdleArmoured are done.
        /// </summary>
        public void StateSummon(FSM.StateStep stateStep, float deltaTime) {
            switch (stateStep) {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)JuniorAnimList.SummonBegin;
                    bool isArcOnLeftSide = Position.X < GetFightZone().Center.X;
                    // Faces away from the side the arc is on: on the left half it faces right,
                    // otherwise left.
                    Animator.HorizontalFlipped = !isArcOnLeftSide;

                    mSummon.CurrentAnimation = 0;
                    mSummon.HorizontalFlipped = Animator.HorizontalFlipped;
                    mSummon.Visible = false;

                    // When portal are summoned, make sure to add offset for the vertical line rendering.
                    mSummonOffset = Vector2.Zero;

                    foreach (var portal in mPortals) {
                        portal.Visible = true;
                        portal.CurrentAnimation = (int)VkprojectileAnimList.PortalBegin;
                    }

                    if (IsVisibleOnScreen)
                        AudioManager.Singleton.PlaySound(273); // summon_start

                    Rectangle arc = SummonRenderingZone;
                    // Portals sit at the bottom-left and bottom-right corners of the zone worked
                    // out on entry; they do not follow later changes to it.
                    mPortals[0].SetPosition(new Vector2(arc.Left, arc.Bottom));
                    mPortals[1].SetPosition(new Vector2(arc.Right, arc.Bottom));

                    mTimer = 0;

                    #region truc
                    Senior.ChangeState(VKSenior.SeniorStates.Summon);
                    #endregion
                    mArc.MoveTo(mArc.Position.X, 48);
                    break;
                case FSM.StateStep.Tick:
                    // Portals are ticked here and not by the scene: begin goes to cycle, and end
                    // hides the portal when it finishes.
                    foreach (var portal in mPortals) {
                        portal.Tick(deltaTime);

                        if (portal.CurrentAnimation == (int)VkprojectileAnimList.PortalBegin && portal.Finished) {
                            portal.CurrentAnimation++;
                        }
                        else if (portal.CurrentAnimation == (int)VkprojectileAnimList.PortalEnd && portal.Finished) {
                            portal.Visible = false;
                        }
                    }

                    switch ((JuniorAnimList)Animator.CurrentAnimation) {
                        case JuniorAnimList.SummonBegin:
                            if (Animator.Finished) {
                                // Contact damage starts once the summon is about to appear, and
                                // the Destructor removes it. Until the summon is visible,
                                // GetAttackBox returns an empty box.
                                m_attackBoxDmgInfo = new MKDamageInfo(this, SUMMON_DMG_RAW, SUMMON_DMG_ELM,
                                                                      ElementalDamageType) {
                                                                          DamageID = int.MinValue
                                                                      };
                                mArc.SetArcFlashing(true);
                                Animator.CurrentAnimation++;
                                mSummonJustStarted = true;
                            }
                            break;
                        case JuniorAnimList.SummonCycle:
                            // The sweep starts only after SUMMON_DELAY seconds, with Senior in its
                            // summon cycle and the first portal fully open. Until then only the
                            // timer advances.
                            if (mTimer > SUMMON_DELAY
                                && mBrother.Animator.CurrentAnimation == (int)SeniorAnimList.SummonCycle
                                && mPortals[0].CurrentAnimation == (int)VkprojectileAnimList.PortalCycle
                                ) {
                                mSummon.Visible = true;
                                mSummon.Tick(deltaTime);
                                // Sweeps at 325 pixels per second.
                                mSummonOffset += Vector2.UnitX * 325 * deltaTime;

                                if (Scene2d.Active.IsVisibleOnScreen(SummonRenderingZone)) {
                                    if (mSummonJustStarted) {
                                        AudioManager.Singleton.PlaySound(286); // explode_heavy_01
                                        Scene2d.Active.ApplyGeneralCameraShakeInRange(Position2D, 800, new Vector2(0, 5), 8f);
                                        mSummonJustStarted = false;
                                    }
                                    AudioManager.Singleton.PlaySound(285); // summon_loop
                                }

                                // A pass ends when the offset exceeds the frame width plus the
                                // zone width, which is when the sprite has fully left the zone.
                                // The first pass switches to animation 1 and restarts; the second
                                // pass closes the portals and ends the summon.
                                if (Math.Abs(mSummonOffset.X) >
                                    mSummon.GetCurrentFrameRect(true).Width + SummonRenderingZone.Width) {
                                    if (mSummon.CurrentAnimation == 0) {
                                        mSummonOffset = Vector2.Zero;
                                        mSummon.CurrentAnimation++;
                                        if (Scene2d.Active.IsVisibleOnScreen(SummonRenderingZone))
                                            AudioManager.Singleton.PlaySound(284); // summon_end 
                                    }
                                    else {
                                        mSummon.Visible = false;
                                        Animator.CurrentAnimation++;
                                        foreach (var portal in mPortals)
                                            portal.CurrentAnimation++;
                                        if (IsVisibleOnScreen)
                                            AudioManager.Singleton.PlaySound(255); // summon_portal_end 

                                        #region truc
                                        Senior.ChangeState((VKSenior.SeniorStates)States.Idle);
                                        #endregion
                                    }
                                }
                            }
                            else {
                                mTimer += deltaTime;
                            }
                            break;
                        case JuniorAnimList.SummonEnd:
                            if (Animator.Finished) {
                                mArc.SetArcFlashing(false);
                                Animator.CurrentAnimation = (int)JuniorAnimList.IdleArmoured;
                            }
                            break;
                        case JuniorAnimList.IdleArmoured:
                            // Leaves only when Senior is back in IdleArmoured, so both brothers
                            // start the next queued attack together.
                            if (mBrother.Animator.CurrentAnimation == (int)SeniorAnimList.IdleArmoured) {
                                GotoNextState();
                            }
                            break;
                    }
                    break;
                case FSM.StateStep.Render:
                    // Draws only the part of the summon frame inside SummonRenderingZone and
                    // stores that part in world space as the attack box. Facing right, the sprite
                    // enters from the left edge; facing left, the offset is mirrored and it enters
                    // from the right. The source rectangle and origin are then shifted so the
                    // clipped slice lines up with where it would sit unclipped.
                    if (mSummon.Visible) {
                        AnimatedObject2dData.Frame frame = mSummon.CurrentFrame;
                        var zone = SummonRenderingZone;
                        var offsetPos = new Vector2(IsFacingRight ? zone.Left : zone.Right, zone.Bottom)
                                        + ParisMath.InvertFacing(mSummonOffset, IsFacingRight);
                        // Rounded to whole pixels so the clipped slice does not shimmer between
                        // frames.
                        offsetPos = ParisMath.Round(offsetPos);
                        var worldCenter = offsetPos - ParisMath.Origin2D(frame.rect) + frame.pos;
                        // When facing left, the anchor moves by one frame width, so the frame
                        // grows leftward from the right edge.
                        if (!IsFacingRight) worldCenter += new Vector2(frame.rect.Width, 0);
                        Rectangle rect = ParisMath.OffsetExt(frame.rect, worldCenter);
                        Rectangle atkBox = Rectangle.Intersect(rect, zone);
                        mSummonAtkBox = atkBox;
                        Rectangle localAtkBox = ParisMath.OffsetExt(atkBox, -worldCenter);

                        var flipOffset = 0f;
                        // Moves the source slice when mirrored. Entering, the visible part is the
                        // right end of the frame; leaving, it is the left end; otherwise the slice
                        // is mirrored around the frame center.
                        if (!IsFacingRight) {
                            if (mSummonOffset.X > frame.rect.Width)
                                flipOffset -= frame.rect.Width - localAtkBox.Width;
                            else if (mSummonOffset.X < localAtkBox.Width)
                                flipOffset += (frame.rect.Width - localAtkBox.Width);
                            else
                                flipOffset = frame.rect.Width - localAtkBox.Width - localAtkBox.X * 2;

                            localAtkBox.X += (int)flipOffset;
                        }
                        var originOffset = Vector2.Zero;
                        var xOffset = Math.Abs(localAtkBox.X - frame.rect.X) * Vector2.UnitX;
                        if (IsFacingRight) {
                            originOffset = -frame.pos - xOffset;
                        }
                        else {
                            originOffset.Y = -frame.pos.Y;
                            originOffset.X = -frame.rect.Width + flipOffset - frame.pos.X - xOffset.X;
                        }

                        // Nothing is drawn when the clipped slice has zero width, which happens
                        // before the sprite enters or after it leaves the zone.
                        if (localAtkBox.Width > 0) {
                            var effect = Animator.HorizontalFlipped
                                             ? SpriteEffects.FlipHorizontally
                                             : SpriteEffects.None;
                            var priority = PrioritySettings.GetRenderPriority(ObjectPriority) + GameRenderPriority.GetRenderPriority(GameRenderPriority.GamePriority.FX);
                            Renderer.Singleton.DrawTexture(mSummon.AnimationData.Texture.First(),
                                                           ParisMath.Origin2D(localAtkBox),
                                                           ParisMath.Size(localAtkBox), offsetPos,
                                                           ParisMath.Size(localAtkBox), 0f,
                                                           originOffset, effect, Color.White, priority);
                        }
                    }

                    foreach (var portal in mPortals)
                        if (portal.Visible)
                            portal.Render(GetRenderPriority() + .0001f);
                    break;
                case FSM.StateStep.Destructor:
                    m_attackBoxDmgInfo = null;
                    break;
            }
        }

        /// <summary>
        /// Arc ram: walk to a spot 46 from the arc on the side of the chosen target. Play the dash
        /// windup, push the arc toward mArcTarget, and play ground-shake sounds every tick while it
        /// moves. Then move the arc again, walk back to the arc's jump target, and wait for
        /// Senior's IdleArmoured.
        /// </summary>
        public void StateArcRam(FSM.StateStep stateStep, float deltaTime) {
            switch (stateStep) {
                case FSM.StateStep.Constructor:
                    mSubState = 0;
                    mArcTarget = FindSideTarget();
                    // True when the side target is right of center; the walk spot is then 46 right
                    // of the arc, otherwise 46 left.
                    bool isArcOnMiddle = mArcTarget > GetFightZone().Center.X;
                    BodyComponent.Displacement.Enabled = true;
                    BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
                    Animator.CurrentAnimation = (int)JuniorAnimList.WalkArmoured;
                    cz = mArc.Position.X + (isArcOnMiddle ? 46 : -46);
                    Animator.HorizontalFlipped = cz < Position.X;
                    SetWalkSpeed(0, 150, 0);

                    m_attackBoxDmgInfo = new MKDamageInfo(this, 1, 1, ElementalType.Count);
                    Senior.ChangeState(VKSenior.SeniorStates.ArcRam);
                    break;
                case FSM.StateStep.Tick:
                    if (HP <= 0) {
                        GoToDeadState(false);
                        break;
                    }
                    switch (mSubState) {
                        case 0:
                            if (HasWalkedToTarget) {
                                Position2D = new Vector2(cz, Position.Y);
                                SetWalkSpeed(0, 0, 0);
                                Animator.CurrentAnimation = (int)JuniorAnimList.DashBegin;
                                mSubState++;
                            }
                            break;
                        case 1:
                            if (Animator.Finished) {
                                Animator.CurrentAnimation++;
                                mArc.MoveTo(mArcTarget, 28);
                                mSubState++;
                            }
                            break;
                        case 2:
                            // Plays every tick while the arc is moving.
                            if (IsVisibleOnScreen) {
                                AudioManager.Singleton.PlaySound(287); // shake_ground
                                AudioManager.Singleton.PlaySound(288); // ground shake!!
                            }

                            if (!mArc.IsMoving) {
                                Animator.CurrentAnimation++;
                                mArc.MoveTo(mArc.Position.X, 36);
                                mSubState++;
                            }
                            break;
                        case 3:
                            if (Animator.Finished) {
                                cz = mArc.GetJumpTarget(this).X;
                                Animator.HorizontalFlipped = cz < Position.X;
                                Animator.CurrentAnimation = (int)JuniorAnimList.WalkArmoured;
                                SetWalkSpeed(0, 150, 0);
                                mSubState++;
                            }
                            break;
                        case 4:
                            if (HasWalkedToTarget) {
                                SetWalkSpeed(0, 0, 0);
                                Position2D = new Vector2(cz, Position.Y);
                                Animator.CurrentAnimation = (int)JuniorAnimList.IdleArmoured;
                                mSubState++;
                            }
                            break;
                        case 5:
                            if (Senior.Animator.CurrentAnimation == (int)SeniorAnimList.IdleArmoured)
                                GotoNextState();
                            break;
                    }
                    break;
                case FSM.StateStep.Destructor:
                    SetWalkSpeed(0, 0, 0);
                    m_attackBoxDmgInfo = null;
                    break;
            }
        }

        /// <summary>
        /// Starts Senior's and the arc's death with Junior's. Sounds and the screen fade are keyed
        /// to frames of the death animation, with visibility tested against the rectangle saved
        /// here. At frame 103 the scene flash stops and a white fade-out lasts one frame. At frame
        /// 122 a fade-in lasts seven times that frame's duration. base.StateDead runs on every step
        /// after this logic.
        /// </summary>
        public override void StateDead(FSM.StateStep stateStep, float deltaTime) {
            if (stateStep == FSM.StateStep.Constructor) {
                Animator.CurrentAnimation = (int)JuniorAnimList.Death;
                Senior.ChangeState((VKSenior.SeniorStates)States.Dead);
                mArc.GotoDeadState();
                if (IsVisibleOnScreen)
                    AudioManager.Singleton.PlaySound(275); // Invulnerable monster die!
                m_sendDieMessageOnDeath = false;
                mTempVisibilityRect = new Rectangle(GetVisibilityZone().X, GetVisibilityZone().Y,
                                                    GetVisibilityZone().Width, GetVisibilityZone().Height);
            }
            else if (stateStep == FSM.StateStep.Tick) {
                // Every check sits inside this test, so each sound or fade fires once, on the tick
                // its frame starts.
                if (Animator.HasJustChangedFrame) {
                    // Death sounds start here
                    if (Scene2d.Active.IsVisibleOnScreen(mTempVisibilityRect) &&
                        Animator.CurrentFrameID == 91 && Animator.HasJustChangedFrame) {
                        AudioManager.Singleton.PlaySound(276); // 2d_fly_airship
                    }

                    // Plays at most one ko_fire per tick, even when several entries share a frame
                    // ID.
                    if (FlashSequence != null) {
                        for (int i = 0; i < FlashSequence.Count; i++) {
                            if (Scene2d.Active.IsVisibleOnScreen(mTempVisibilityRect) &&
                                Animator.CurrentFrameID == FlashSequence[i].FrameID &&
                                Animator.HasJustChangedFrame) {
                                AudioManager.Singleton.PlaySound(277); // ko_fire
                                break;
                            }
                        }
                    }

                    if (Scene2d.Active.IsVisibleOnScreen(mTempVisibilityRect) &&
                        (Animator.CurrentFrameID == 103 || Animator.CurrentFrameID == 122)
                        && Animator.HasJustChangedFrame)
                        AudioManager.Singleton.PlaySound(277); // ko_fire

                    if (Animator.CurrentFrameID == 103) {
                        Scene2d.Active.FlashColor = Scene2d.SCENE2D_FLASH_OFF;
                        ContextManager.Singleton.RequestFadeOut(Animator.CurrentFrame.frameDuration, Color.White);
                    }
                    else if (Animator.CurrentFrameID == 122) {
                        ContextManager.Singleton.RequestFadeIn(Animator.CurrentFrame.frameDuration * 7);
                    }
                }
            }
            base.StateDead(stateStep, deltaTime);
        }

        #endregion
    }
}
