/*
 * Runs a boss enemy as a state machine built on Boss. AddStates registers one handler per custom
 * state, and each handler receives Constructor, Tick and Destructor steps; Summon also receives
 * Render. StateIdle picks an attack sequence by queueing states with AppendNextState. Each attack
 * then ends with GotoNextState, or switches to Exit once the escape timer has run out and
 * alternate spots exist. mTimer and mSubState are scratch fields shared by the states, and
 * IgnoreBullet, switched on and off across them, makes DoDamage refuse every hit. Two
 * AnimatedObject2d clones made in Init are ticked every frame but only driven and drawn during
 * Summon.
 */
using Microsoft.Xna.Framework;
using Paris.AnimationData;
using Paris.Damage;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Scene;
using Paris.Game.Actor;
using Paris.Game.Data;
using Paris.System.FSM;
using System;
using System.Collections.Generic;
using System.IO;

namespace Paris.Game.Actor
{
    public class MetalWolf : Boss
    {
        // Constants
        private static readonly float RUN_SPEED = 240f;
        /// <summary>
        /// Length of the PuppyBlastCycle phase in seconds; mTimer, which grows by deltaTime only
        /// while that cycle animation plays, is compared against it.
        /// </summary>
        private static readonly float BLAST_DURATION = 4f;
        /// <summary>
        /// Length of Summon's cycle phase in seconds, counted by mTimer from the moment sub-state 3
        /// is reached, since the timer only advances there.
        /// </summary>
        private static readonly float SUMMON_DURATION = 4f;
        // Laser
        private static readonly float LASER_RAW_DMG = 16;
        /// <summary>
        /// Each projectile kind has a raw and an elemental damage value, which are passed with
        /// ElementalDamageType into a fresh MKDamageInfo at spawn time.
        /// </summary>
        private static readonly float LASER_ELM_DMG = 8;
        /// <summary>
        /// Offsets are relative to Position and go through ParisMath.InvertFacing with
        /// IsFacingRight before being added, so the spawn point follows the boss's facing.
        /// </summary>
        private static readonly Vector3 LASER_OFFSET = new Vector3(28, -17, 0);
        // Missile
        private static readonly float MISSILE_RAW_DMG = 16;
        private static readonly float MISSILE_ELM_DMG = 8;
        private static readonly Vector3 MISSILE_OFFSET = new Vector3(-2, -67, 0);
        // Puppy
        private static readonly float PUPPY_RAW_DMG = 16;
        private static readonly float PUPPY_ELM_DMG = 8;
        private static readonly Vector3 PUPPY_FLY_OFFSET = new Vector3(36, -28, 0);
        private static readonly Vector3 PUPPY_FALL_OFFSET = new Vector3(12, -28, 0);
        // Bone
        private static readonly float BONE_RAW_DMG = 24;
        /// <summary>
        /// Bones deal only their raw 24 points, with no elemental part.
        /// </summary>
        private static readonly float BONE_ELM_DMG = 0;
        private static readonly Vector3 BONE_OFFSET = new Vector3(14, -37, 0);
        // Bullets
        private static readonly float BULLET_RAW_DMG = 16;
        private static readonly float BULLET_ELM_DMG = 0;
        /// <summary>
        /// Given to Shoot as BULLET_SPEED * Vector3.UnitX, a velocity of (150, 0, 0).
        /// </summary>
        private static readonly float BULLET_SPEED = 150f;
        private static readonly Vector3 BULLET_OFFSET = new Vector3(-10, -53, 0);

        // States
        protected enum MetalWolfStates
        {
            /// <summary>
            /// Custom states continue numbering after Boss.BossStates.Count, so PuppyBlast equals
            /// BossStates.Count, MultiTeleport is one more, and so on; ChangeState and
            /// AppendNextState take these values cast to int.
            /// </summary>
            PuppyBlast = Boss.BossStates.Count,
            MultiTeleport, Summon, Run, CloneRush, Wait,
            Count,
            /// <summary>
            /// Custom equals Count, a value one past the last state defined here.
            /// </summary>
            Custom = Count
        }
        // Attributes
        protected float mTimer;
        /// <summary>
        /// Step index inside MultiTeleport, Summon and CloneRush, each of which resets it in its
        /// Constructor step; it is sent over the network together with mTimer above.
        /// </summary>
        private int mSubState;
        // Movement
        private bool mFirstTime;
        /// <summary>
        /// Frame and color entries for the death flash, handed to Boss through the FlashSequence
        /// override; as an instance field, each MetalWolf holds its own list.
        /// </summary>
        private List<Boss.DieSequenceFlashFrame> FLASH_SEQUENCE = new List<Boss.DieSequenceFlashFrame>()
        {
            new DieSequenceFlashFrame(28, Color.White),
            new DieSequenceFlashFrame(30, Color.Red),
            new DieSequenceFlashFrame(31, Color.Black),
            new DieSequenceFlashFrame(33, Color.Black),
            new DieSequenceFlashFrame(80, Color.Black),
            new DieSequenceFlashFrame(81, Color.White),
            new DieSequenceFlashFrame(82, Color.Black),
            new DieSequenceFlashFrame(84, Color.Black),
            new DieSequenceFlashFrame(86, Color.Red)
        };
        protected override List<DieSequenceFlashFrame> FlashSequence
        {
            get
            {
                return this.FLASH_SEQUENCE;
            }
        }
        /// <summary>
        /// While true, DoDamage returns false for every hit, not only bullets; Reset sets it, and
        /// states such as Idle, Run and the later steps of MultiTeleport and Summon clear it.
        /// </summary>
        private bool IgnoreBullet { get; set; }
        // Clones
        private AnimatedObject2d[] mSummons = new AnimatedObject2d[2];
        // Props
        public override string BossMusicTrackName
        {
            get
            {
                return "06_Mech_Dogs";
            }
        }
        public override bool HasDynamicBoxes
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MetalWolf()
        {
        }

        // Reset the values
        public override void Init()
        {
            // base.Init runs first; the clones then copy Animator.AnimationSetPath, so they load
            // the same animation set and can be driven with MetalwoofAnimList indices.
            base.Init();
            // A new pair of clones is created on every Init, replacing whatever the array held;
            // Uninit releases them.
            this.mSummons[0] = new AnimatedObject2d();
            this.mSummons[1] = new AnimatedObject2d();

            foreach (AnimatedObject2d summon in mSummons)
            {
                summon.AnimationSetPath = this.Animator.AnimationSetPath;
                summon.Init();
            }

            // Pools sized here: 30 MetalWolfProjectile instances for lasers, missiles, bones and
            // puppies, one MegaBigExplosionFX for StateDead, and 15 EnemyBullet objects for Shoot
            // in PuppyBlast.
            MetalWolfProjectile.Allocate(30);
            MegaBigExplosionFX.AllocateInstances(1);
            GameObjectPoolManager.Singleton.AddPool("Bullets\\EnemyBullet", 15);
            this.UpdateViewZone(this.ViewDistance);
        }
        public override void Uninit()
        {
            base.Uninit();
            // The null check covers Uninit without an earlier Init, when the array slots still
            // hold their default nulls.
            foreach (AnimatedObject2d summon in mSummons)
            {
                if (summon != null)
                    summon.Uninit();
            }
        }
        protected override void AddStates()
        {
            // Base states are added first; the six handlers below follow in the same order as
            // MetalWolfStates, so keep the enum and this list in step when adding a state.
            base.AddStates();

            // Attacks
            this.m_fsm.AddState(new FSM.State(this.StatePuppyBlast));
            this.m_fsm.AddState(new FSM.State(this.StateMultiTeleport));
            this.m_fsm.AddState(new FSM.State(this.StateSummon));
            // Run
            this.m_fsm.AddState(new FSM.State(this.StateRun));
            this.m_fsm.AddState(new FSM.State(this.StateCloneRush));
            this.m_fsm.AddState(new FSM.State(this.StateWait));
        }
        public override void Reset()
        {
            base.Reset();

            // Clones are reset and hidden; only Summon's sub-state 2 makes them visible again.
            foreach (AnimatedObject2d summon in mSummons)
            {
                summon.Reset();
                summon.Visible = false;
            }
            // Every hit is refused from Reset until Idle, the Intro past frame 21 or another state
            // clears this flag.
            IgnoreBullet = true;
            // mFirstTime makes the next Enter play the long Intro; StateEnter's Destructor clears
            // it, so later entries use TeleportIn.
            mFirstTime = true;
            mTimer = 0;
        }
        // Tick
        public override void Tick(float deltaTime)
        {
            // Clones are ticked on every boss tick whatever the current state; Summon controls
            // them through Paused, Visible and their current animation.
            base.Tick(deltaTime);

            foreach (AnimatedObject2d summon in mSummons)
                summon.Tick(deltaTime);
        }

        // Damage
        public override bool DoDamage(GameObject2d hurtFrom, Damage.DamageInfo dmg)
        {
            // No damage if already hit, ignoring bullets or dying
            if (this.HitAlreadyProcessed(dmg.DamageID) || IsDying || IgnoreBullet)
                return false;
            // DEFLECT
            bool bDeflect = false;
            // When attacking forward and hit by something from the front
            bDeflect |= Animator.CurrentAnimation == (int)MetalwoofAnimList.Run && IsAttackingFront(hurtFrom);
            // When summoning clones
            bDeflect |= Animator.CurrentAnimation == (int)MetalwoofAnimList.SummonCycle;
            // During the intro, once he has landed
            bDeflect |= (Animator.CurrentAnimation == (int)MetalwoofAnimList.Intro) && Animator.CurrentFrameID >= 21;

            // A hit is deflected instead of taken in three cases: during Run when
            // IsAttackingFront(hurtFrom) holds, during the whole SummonCycle animation, and during
            // Intro from frame 21 on. Deflected hits go through DeflectDamage and then return
            // false, like ignored ones.
            if (bDeflect)
            {
                DeflectDamage(hurtFrom, dmg);
                return false;
            }
            else
                return base.DoDamage(hurtFrom, dmg);
        }

        public override void WritePacket(BinaryWriter writer)
        {
            base.WritePacket(writer);

            // Field order must match ReadPacket exactly: base data first, then the bool, the float
            // and the int.
            writer.Write(IgnoreBullet);
            writer.Write(mTimer);
            writer.Write(mSubState);
        }
        public override bool ReadPacket(BinaryReader reader)
        {
            // Reads the fields in the order WritePacket writes them; the base result is returned
            // after the three fields are restored.
            bool result = base.ReadPacket(reader);

            IgnoreBullet = reader.ReadBoolean();
            mTimer = reader.ReadSingle();
            mSubState = reader.ReadInt32();

            return result;
        }

        public override void StateIdle(FSM.StateStep stateStep, float deltaTime)
        {
            // base.StateIdle runs on every step before the boss-specific logic below.
            base.StateIdle(stateStep, deltaTime);
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    // Any leftover queue is cleared so Idle builds a fresh sequence.
                    ClearNextStates();

                    // Animation
                    if (Animator.CurrentAnimation != (int)MetalwoofAnimList.Idle)
                        Animator.CurrentAnimation = (int)MetalwoofAnimList.Idle;

                    // Speed
                    SetWalkSpeed(0f, 0f);

                    // Idle is where the boss becomes hittable again after states that set
                    // IgnoreBullet.
                    IgnoreBullet = false;

                    // A quarter-second pause before the next attack is chosen; Tick counts mTimer
                    // down from here.
                    mTimer = 0.25f;
                    break;
                case FSM.StateStep.Tick:
                    mTimer -= deltaTime;

                    // The escape check runs before the attack choice, so once m_fEscapeTimer
                    // reaches zero with alternate spots available, the boss exits without queueing
                    // anything.
                    if (m_fEscapeTimer <= 0 && HasAlternateSpots)
                    {
                        m_fsm.ChangeState((int)Boss.BossStates.Exit);
                        break;
                    }
                    else if (mTimer <= 0)
                    {
                        // The queue always starts with Run. A roll up to 30 adds a second Run, 31
                        // to 60 adds PuppyBlast then Wait, and a higher roll adds nothing more.
                        // For example, a roll of 45 queues Run, PuppyBlast, Wait.
                        int i_chance = GetRandom() % 100;

                        // First sequence
                        AppendNextState((int)MetalWolfStates.Run);
                        if (i_chance <= 30)
                        {
                            AppendNextState((int)MetalWolfStates.Run);
                        }
                        else if (i_chance <= 60)
                        {
                            AppendNextState((int)MetalWolfStates.PuppyBlast);
                            AppendNextState((int)MetalWolfStates.Wait);
                        }

                        // Second sequence
                        i_chance = GetRandom() % 100;
                        // A second roll above 50 adds three MultiTeleport states, plus a fourth
                        // when GetRandom is even; 50 or less adds one CloneRush instead. A last
                        // roll up to 50 appends Summon, giving for example Run, Run, MultiTeleport
                        // three times, Summon.
                        if (i_chance > 50)
                        {
                            AppendNextState((int)MetalWolfStates.MultiTeleport);
                            AppendNextState((int)MetalWolfStates.MultiTeleport);
                            AppendNextState((int)MetalWolfStates.MultiTeleport);
                            if (GetRandom() % 2 == 0)
                                AppendNextState((int)MetalWolfStates.MultiTeleport);
                        }
                        else
                        {
                            AppendNextState((int)MetalWolfStates.CloneRush);
                        }

                        if (GetRandom() % 100 <= 50)
                            AppendNextState((int)MetalWolfStates.Summon);

                        // Starts running the queue built above.
                        GotoNextState();
                    }

                    break;
                case FSM.StateStep.Destructor: break;
            }
        }

        // Attack1 -> PuppyBlast
        public void StatePuppyBlast(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    // Progress through this attack is tracked by the animation that is playing,
                    // Begin, then Cycle, then End, rather than by mSubState.
                    Animator.CurrentAnimation = (int)MetalwoofAnimList.PuppyBlastBegin;
                    break;
                case FSM.StateStep.Tick:
                    // Dispatch on the current animation; any other animation does nothing this
                    // tick.
                    switch ((MetalwoofAnimList)Animator.CurrentAnimation)
                    {
                        case MetalwoofAnimList.PuppyBlastBegin:
                            // When the opening animation finishes, one Missile and one Bone launch
                            // on the same tick from their own offsets, each with its own
                            // MKDamageInfo, and then the cycle animation starts.
                            if (Animator.Finished)
                            {
                                // Missiles
                                MKDamageInfo dmg = new MKDamageInfo(this, MISSILE_RAW_DMG, MISSILE_ELM_DMG, ElementalDamageType);
                                MetalWolfProjectile.Spawn(Position + ParisMath.InvertFacing(MISSILE_OFFSET, IsFacingRight), MetalWolfProjectile.Types.Missile, dmg, IsFacingRight);
                                if (IsVisibleOnScreen)
                                    AudioManager.Singleton.PlaySound((int)SndID.MWoof_ShootDog);

                                // Bones
                                dmg = new MKDamageInfo(this, BONE_RAW_DMG, BONE_ELM_DMG, ElementalDamageType);
                                MetalWolfProjectile.Spawn(Position + ParisMath.InvertFacing(BONE_OFFSET, IsFacingRight), MetalWolfProjectile.Types.Bone, dmg, IsFacingRight);
                                if (IsVisibleOnScreen)
                                    AudioManager.Singleton.PlaySound((int)SndID.MWoof_ShootDog);

                                Animator.CurrentAnimation = (int)MetalwoofAnimList.PuppyBlastCycle;
                            }
                            break;
                        case MetalwoofAnimList.PuppyBlastCycle:
                            // mTimer accumulates only while the cycle animation plays.
                            mTimer += deltaTime;

                            // Summon puppies
                            if (Animator.HasJustChangedFrame)
                            {
                                // HasJustChangedFrame limits spawning to the tick a frame begins,
                                // so each loop of the cycle fires on frames 0 and 2 once, however
                                // many ticks a frame lasts.
                                switch (Animator.CurrentFrameID)
                                {
                                    case 0:
                                        // Frame 0 spawns a FlyingPuppy and a WalkingPuppy, each
                                        // with a fresh MKDamageInfo.
                                        MKDamageInfo dmg = new MKDamageInfo(this, PUPPY_RAW_DMG, PUPPY_ELM_DMG, ElementalDamageType);
                                        MetalWolfProjectile.Spawn(Position + ParisMath.InvertFacing(PUPPY_FALL_OFFSET, IsFacingRight), 
                                            MetalWolfProjectile.Types.FlyingPuppy, dmg, IsFacingRight);
                                        dmg = new MKDamageInfo(this, PUPPY_RAW_DMG, PUPPY_ELM_DMG, ElementalDamageType);
                                        MetalWolfProjectile.Spawn(Position + ParisMath.InvertFacing(PUPPY_FLY_OFFSET, IsFacingRight),
                                            MetalWolfProjectile.Types.WalkingPuppy, dmg, IsFacingRight);
                                        if (IsVisibleOnScreen)
                                            AudioManager.Singleton.PlaySound((int)SndID.MWoofSummon);
                                        break;
                                    case 2:
                                        // Bullets
                                        dmg = new MKDamageInfo(this, BULLET_RAW_DMG, BULLET_ELM_DMG, ElementalDamageType);
                                        // dmg is declared in case 0 but shares the scope of the
                                        // whole switch block, so here it is assigned anew and
                                        // passed to Shoot with a Patrol setting.
                                        this.Shoot(BULLET_OFFSET, BULLET_SPEED * Vector3.UnitX, ProjectileSettingType.Patrol, dmg);
                                        if (IsVisibleOnScreen)
                                            AudioManager.Singleton.PlaySound((int)SndID.MWoof_ShootDog);
                                        break;
                                }
                            }

                            // Checked on every tick of the cycle, so the end animation starts on
                            // the first tick mTimer passes BLAST_DURATION, even in the middle of a
                            // loop.
                            if (mTimer > BLAST_DURATION)
                            {
                                Animator.CurrentAnimation = (int)MetalwoofAnimList.PuppyBlastEnd;
                            }
                            break;
                        case MetalwoofAnimList.PuppyBlastEnd:
                            // Once PuppyBlastEnd is current, the boss exits if the escape timer is
                            // spent and alternate spots exist; otherwise the next queued state
                            // starts.
                            if (m_fEscapeTimer <= 0 && HasAlternateSpots)
                                m_fsm.ChangeState((int)BossStates.Exit);
                            else
                                GotoNextState();
                            break;
                    }
                    break;
                case FSM.StateStep.Destructor: break;
            }
        }

        // Attack2 -> MultiTeleport
        public void StateMultiTeleport(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    // While teleporting, the boss cannot be hurt and its zone damage is stopped;
                    // sub-state 1 restores both once TeleportIn finishes.
                    IgnoreBullet = true;
                    mSubState = 0;
                    Animator.CurrentAnimation = (int)MetalwoofAnimList.TeleportOut;
                    if (IsVisibleOnScreen)
                        AudioManager.Singleton.PlaySound((int)SndID.MetalWoofTeleportOut);
                    this.StopZoneDamage();
                    break;
                case FSM.StateStep.Tick:
                    switch (mSubState)
                    {
                        case 0:
                            if (Animator.Finished)
                            {
                                // Teleport to random spot
                                Rectangle fightZone = GetFightZone();
                                // The fight zone is split into four cells whose five edges are the
                                // candidate spots. With a width of 404, cellWidth is (404 - 4) / 4
                                // = 100, and destX is Left plus 0, 100, 200, 300 or 400.
                                int cellWidth = (fightZone.Width - 4) / 4;
                                float destX = 0;
                                // Retries while destX is within 15 pixels of the current X, so the
                                // new spot is at least that far from the old one.
                                do
                                {
                                    destX = fightZone.Left + (GetRandom() % 5) * cellWidth;
                                } while (Math.Abs(destX - Position.X) < 15);
                                Position2D = new Vector2(destX, Position.Y);

                                // Init new state
                                Animator.HorizontalFlipped = Position.X > fightZone.Center.X;
                                // The flip was set from the landing side just above; TeleportIn
                                // now plays at the new spot, and sub-state 1 waits for it to
                                // finish.
                                Animator.CurrentAnimation = (int)MetalwoofAnimList.TeleportIn;
                                if (IsVisibleOnScreen)
                                    AudioManager.Singleton.PlaySound((int)SndID.MetalWoofTeleportIn);
                                mSubState++;
                            }
                            break;
                        case 1:
                            if (Animator.Finished)
                            {
                                // Only now is the boss hittable and dealing zone damage again, for
                                // the RunEnergyfield animation.
                                IgnoreBullet = false;
                                StartZoneDamage();
                                Animator.CurrentAnimation = (int)MetalwoofAnimList.RunEnergyfield;
                                mSubState++;
                            }
                            break;
                        case 2:
                            // The laser fires once, on the tick frame 2 starts. The Finished check
                            // sits in the else branch, so it is skipped on that tick.
                            if (Animator.HasJustChangedFrame && Animator.CurrentFrameID == 2)
                            {
                                MKDamageInfo dmg = new MKDamageInfo(this, LASER_RAW_DMG, LASER_ELM_DMG, ElementalDamageType);
                                Vector3 offset = Position + ParisMath.InvertFacing(LASER_OFFSET, IsFacingRight);
                                MetalWolfProjectile.Spawn(offset, MetalWolfProjectile.Types.Laser, dmg, IsFacingRight);
                                if (IsVisibleOnScreen)
                                    AudioManager.Singleton.PlaySound((int)SndID.MetalWoofLaser);
                            }
                            else if (Animator.Finished)
                            {
                                // Idle is set before GotoNextState; each queued MultiTeleport
                                // repeats this whole sequence from its Constructor step.
                                Animator.CurrentAnimation = (int)MetalwoofAnimList.Idle;
                                GotoNextState();
                            }
                            break;
                    }
                    break;
                case FSM.StateStep.Destructor: break;
            }
        }

        // Attack3 -> Summon
        public void StateSummon(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    // mTimer restarts at zero; only sub-state 3 advances it.
                    mTimer = 0;
                    IgnoreBullet = true;

                    // Appear on same spot
                    if (Position.X != GetSpotPosition().X)
                    {
                        // Only the X coordinate is compared. Away from the spot, the boss
                        // teleports out in sub-state 0 and back in at GetSpotPosition in sub-state
                        // 1. Already there, it starts at sub-state 2 with SummonBegin.
                        mSubState = 0;
                        Animator.CurrentAnimation = (int)MetalwoofAnimList.TeleportOut;
                        if (IsVisibleOnScreen)
                            AudioManager.Singleton.PlaySound((int)SndID.MetalWoofTeleportOut);
                    }
                    else
                    {
                        mSubState = 2;
                        Animator.CurrentAnimation = (int)MetalwoofAnimList.SummonBegin;
                        if (IsVisibleOnScreen)
                            AudioManager.Singleton.PlaySound((int)SndID.MetalWoofTeleportOut);
                    }

                    // Summons
                    foreach (AnimatedObject2d summon in mSummons)
                    {
                        // Each clone is set to start from TeleportIn but stays hidden and paused
                        // until sub-state 2 shows it.
                        summon.CurrentAnimation = (int)MetalwoofAnimList.TeleportIn;
                        summon.Visible = false;
                        summon.Paused = true;
                    }

                    this.StopZoneDamage();
                    break;
                case FSM.StateStep.Tick:
                    // Each clone steps through its own chain on every tick: TeleportIn,
                    // SummonBeginClone, SummonCycleClone, SummonEndClone, TeleportOut, then
                    // hidden. Each step waits for the clone's own Finished flag, except the cycle,
                    // which follows the boss's animation.
                    foreach (AnimatedObject2d summon in mSummons)
                    {
                        switch ((MetalwoofAnimList)summon.CurrentAnimation)
                        {
                            case MetalwoofAnimList.TeleportIn:
                                if (summon.Finished)
                                    summon.CurrentAnimation = (int)MetalwoofAnimList.SummonBeginClone;
                                break;
                            case MetalwoofAnimList.SummonBeginClone:
                                if (summon.Finished)
                                {
                                    // Entering the cycle adds the clone's attack box as extra zone
                                    // damage, shifted by -Position so that it is relative to the
                                    // boss.
                                    summon.CurrentAnimation = (int)MetalwoofAnimList.SummonCycleClone;
                                    // Hit zone for rushes
                                    AddExtraZoneDamage(ParisMath.OffsetExt(summon.GetAttackBox(), -Position));
                                }
                                break;
                            case MetalwoofAnimList.SummonCycleClone:
                                // Clones hold their cycle as long as the boss plays SummonCycle,
                                // so they wind down as soon as the boss moves on to SummonEnd.
                                if (Animator.CurrentAnimation != (int)MetalwoofAnimList.SummonCycle)
                                {
                                    summon.CurrentAnimation = (int)MetalwoofAnimList.SummonEndClone;
                                }
                                break;
                            case MetalwoofAnimList.SummonEndClone:
                                if (summon.Finished)
                                {
                                    summon.CurrentAnimation = (int)MetalwoofAnimList.TeleportOut;
                                    if (IsVisibleOnScreen)
                                        AudioManager.Singleton.PlaySound((int)SndID.MetalWoofTeleportOut);
                                }
                                break;
                            case MetalwoofAnimList.TeleportOut:
                                // A finished TeleportOut hides the clone; sub-state 5 polls
                                // mSummons[0].Visible for this.
                                if (summon.Finished)
                                    summon.Visible = false;
                                break;
                        }
                    }

                    switch (mSubState)
                    {
                        case 0:
                            if (Animator.Finished)
                            {
                                // Position snaps to the spot once TeleportOut has finished, and
                                // TeleportIn then plays there.
                                mSubState++;
                                Position = GetSpotPosition();
                                Animator.CurrentAnimation = (int)MetalwoofAnimList.TeleportIn;
                                if (IsVisibleOnScreen)
                                    AudioManager.Singleton.PlaySound((int)SndID.MetalWoofTeleportIn);
                            }
                            break;
                        case 1:
                            if (Animator.Finished)
                            {
                                mSubState++;
                                // Zone damage, stopped in the Constructor step, resumes as the
                                // boss reappears.
                                StartZoneDamage();
                                Animator.CurrentAnimation = (int)MetalwoofAnimList.SummonBegin;
                                if (IsVisibleOnScreen)
                                    AudioManager.Singleton.PlaySound((int)SndID.MetalWoofTeleportOut);
                            }
                            break;
                        case 2:
                            if (Animator.Finished)
                            {
                                // When SummonBegin ends, IgnoreBullet is cleared, but DoDamage
                                // deflects every hit while SummonCycle plays; the clones are shown
                                // and unpaused at this point.
                                mSubState++;
                                Animator.CurrentAnimation = (int)MetalwoofAnimList.SummonCycle;
                                IgnoreBullet = false;
                                foreach (AnimatedObject2d summon in mSummons)
                                {
                                    summon.Visible = true;
                                    summon.Paused = false;
                                }
                                if (IsVisibleOnScreen)
                                    AudioManager.Singleton.PlaySound((int)SndID.MetalWoofTeleportIn);
                            }
                            break;
                        case 3:
                            // With SUMMON_DURATION at 4, the cycle lasts until mTimer exceeds 4
                            // seconds counted from this sub-state.
                            mTimer += deltaTime;
                            if (mTimer > SUMMON_DURATION)
                            {
                                mSubState++;
                                Animator.CurrentAnimation = (int)MetalwoofAnimList.SummonEnd;
                                StartZoneDamage();
                            }
                            break;
                        case 4:
                            if (Animator.Finished)
                            {
                                Animator.CurrentAnimation = (int)MetalwoofAnimList.Idle;
                                mSubState++;
                            }
                            break;
                        case 5:
                            // Wait for summons to go away
                            if (!mSummons[0].Visible)
                            {
                                // The state is left only after the first clone's TeleportOut has
                                // finished and hidden it. The exit path is taken if the escape
                                // timer is spent and alternate spots exist.
                                if (m_fEscapeTimer <= 0 && HasAlternateSpots)
                                    m_fsm.ChangeState((int)BossStates.Exit);
                                else
                                    GotoNextState();
                            }
                            break;
                    }
                    break;
                case FSM.StateStep.Render:
                    // Clones are drawn only in this state's Render step, at the boss's render
                    // priority.
                    foreach (AnimatedObject2d summon in mSummons)
                        if (summon.Visible)
                            summon.Render(this.GetRenderPriority());
                    break;
                case FSM.StateStep.Destructor: break;
            }
        }

        // Attack4 -> Run
        public void StateRun(FSM.StateStep stateStep, float deltaTime)
        {
            // The fight zone is read on every step because Tick uses it for both the edge test and
            // the clamp.
            Rectangle fightZone = GetFightZone();
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    IgnoreBullet = false;
                    Animator.CurrentAnimation = (int)MetalwoofAnimList.Run;
                    SetWalkSpeed(0, RUN_SPEED);
                    break;
                case FSM.StateStep.Tick:
                    if (Animator.CurrentAnimation == (int)MetalwoofAnimList.Run)
                    {
                        // dist is the room left ahead in the facing direction.
                        float dist = IsFacingRight ? fightZone.Right - Position.X : Position.X - fightZone.Left;
                        float speed = BodyComponent.Displacement.MaxSpeed.X;
                        // Turn around when close to the edge
                        if (dist < Math.Abs(speed) * 0.15f)
                        {
                            // The turn starts once dist drops below 15% of the current maximum X
                            // speed, which is 36 pixels at 240. SetWalkSpeed then gets three times
                            // that speed, with the current speed as its third argument, and the
                            // Turn animation takes over.
                            SetWalkSpeed(Math.Abs(speed * 3), 0f, speed);
                            Animator.CurrentAnimation = (int)MetalwoofAnimList.Turn;
                            if (IsVisibleOnScreen)
                                AudioManager.Singleton.PlaySound((int)SndID.MetalWoofTurn);
                        }

                        // Sound when he steps
                        if (IsVisibleOnScreen)
                        {
                            // Footstep sounds play on the ticks that frames 3 and 6 begin.
                            if (Animator.HasJustChangedFrame && Animator.CurrentFrameID == 3)
                                AudioManager.Singleton.PlaySound((int)SndID.MetalWoofClone_Step1);
                            else if (Animator.HasJustChangedFrame && Animator.CurrentFrameID == 6)
                                AudioManager.Singleton.PlaySound((int)SndID.MetalWoofClone_Step2);
                        }
                    }
                    else if (Animator.Finished && Animator.CurrentAnimation == (int)MetalwoofAnimList.Turn)
                    {
                        // When Turn finishes, the flip is inverted, Idle is set and the queue
                        // advances, so one Run is a single dash to an edge followed by a turn.
                        Animator.HorizontalFlipped = !Animator.HorizontalFlipped;
                        Animator.CurrentAnimation = (int)MetalwoofAnimList.Idle;
                        GotoNextState();
                    }

                    // Clamping on every tick keeps the boss inside the fight zone even when a
                    // frame's movement overshoots the turn threshold.
                    Position = ParisMath.Clamp(Position, fightZone);
                    break;
                case FSM.StateStep.Destructor:
                    // Speed is zeroed on leaving Run, whatever state comes next.
                    SetWalkSpeed(0f, 0f);
                    break;
            }
        }

        // Attack5 -> CloneRush
        public void StateCloneRush(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    this.StopZoneDamage();
                    Animator.CurrentAnimation = (int)MetalwoofAnimList.TeleportOut;
                    IgnoreBullet = true;
                    if (IsVisibleOnScreen)
                        AudioManager.Singleton.PlaySound((int)SndID.MetalWoofTeleportOut);
                    // Sub-states form two identical rush passes, 0 to 2 and 3 to 5, followed by a
                    // final repositioning in 6 and 7.
                    mSubState = 0;
                    break;
                case FSM.StateStep.Tick:
                    Rectangle fightZone = GetFightZone();
                    switch (mSubState)
                    {
                        case 0:
                        case 3:
                            // Wait for end
                            if (Animator.Finished)
                            {
                                // The boss moves to the edge opposite its current half: at or
                                // right of the centre it lands on Left, otherwise on Right.
                                // HorizontalFlipped becomes false when it lands on Left and true
                                // when it lands on Right.
                                bool wasLeft = Position.X >= fightZone.Center.X;
                                Position2D = new Vector2(wasLeft ? fightZone.Left : fightZone.Right, Position2D.Y);
                                Animator.CurrentAnimation = (int)MetalwoofAnimList.TeleportIn;
                                if (IsVisibleOnScreen)
                                    AudioManager.Singleton.PlaySound((int)SndID.MetalWoofTeleportIn);
                                HorizontalFlipped = !wasLeft;
                                mSubState++;
                            }
                            break;
                        case 1:
                        case 4:
                            // Wait for appear
                            if (Animator.Finished)
                            {
                                // After TeleportIn the boss deals zone damage and runs RunClone at
                                // RUN_SPEED. It stays immune, since nothing in this state clears
                                // IgnoreBullet.
                                StartZoneDamage();
                                Animator.CurrentAnimation = (int)MetalwoofAnimList.RunClone;
                                SetWalkSpeed(0, RUN_SPEED);
                                mSubState++;
                            }
                            break;
                        case 2:
                        case 5:
                            // The rush stops when the boss reaches or passes the far edge, or when
                            // BodyComponent reports a collision on X.
                            float dist = IsFacingRight ? fightZone.Right - Position.X : Position.X - fightZone.Left;

                            // Stop when near from the edge
                            if (dist <= 0 || BodyComponent.HasCollidedWithPlayfieldOnX)
                            {
                                // Stopping moves on to sub-state 3 or 6; the footstep check below
                                // still runs on this same tick.
                                SetWalkSpeed(0f, 0f);
                                Animator.CurrentAnimation = (int)MetalwoofAnimList.TeleportOut;
                                if (IsVisibleOnScreen)
                                    AudioManager.Singleton.PlaySound((int)SndID.MetalWoofTeleportOut);
                                this.StopZoneDamage();
                                mSubState++;
                            }

                            // Sound when he steps
                            if (IsVisibleOnScreen)
                            {
                                if (Animator.HasJustChangedFrame && Animator.CurrentFrameID == 3)
                                    AudioManager.Singleton.PlaySound((int)SndID.MetalWoofClone_Step1);
                                else if (Animator.HasJustChangedFrame && Animator.CurrentFrameID == 6)
                                    AudioManager.Singleton.PlaySound((int)SndID.MetalWoofClone_Step2);
                            }
                            break;
                        case 6:
                            // Wait for end
                            if (Animator.Finished)
                            {
                                // Same edge placement as sub-states 0 and 3, but the facing is
                                // left as it is; sub-state 7 then waits for TeleportIn.
                                bool wasLeftAtEnd = Position.X >= fightZone.Center.X;
                                Position2D = new Vector2(wasLeftAtEnd ? fightZone.Left : fightZone.Right, Position2D.Y);
                                Animator.CurrentAnimation = (int)MetalwoofAnimList.TeleportIn;
                                if (IsVisibleOnScreen)
                                    AudioManager.Singleton.PlaySound((int)SndID.MetalWoofTeleportIn);
                                mSubState++;
                            }
                            break;
                        case 7:
                            if (Animator.Finished)
                            {
                                // Zone damage resumes before leaving; IgnoreBullet stays true
                                // until a later state clears it.
                                StartZoneDamage();
                                if (m_fEscapeTimer <= 0 && HasAlternateSpots)
                                    m_fsm.ChangeState((int)BossStates.Exit);
                                else
                                    GotoNextState();
                            }
                            break;
                    }
                    break;
                case FSM.StateStep.Destructor: break;

            }
        }

        // Continue Walk
        public override void StateWalk(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            // Base walk logic runs first; the boss only swaps in the Run animation and RUN_SPEED.
            base.StateWalk(i_stateStep, i_fDeltaTime);
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)MetalwoofAnimList.Run;
                    SetWalkSpeed(0, RUN_SPEED);
                    break;
                case FSM.StateStep.Destructor: break;
            }
        }
        // Continue Turn
        public override void StateTurn(FSM.StateStep stateStep, float deltaTime)
        {
            // Base turn logic runs first, and then the Turn animation is set.
            base.StateTurn(stateStep, deltaTime);
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)MetalwoofAnimList.Turn;
                    break;
                case FSM.StateStep.Destructor: break;
            }
        }

        // Intro
        public override void StateEnter(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    // The base handler is called in the Constructor and Destructor steps only; the
                    // Tick step is handled entirely here.
                    base.StateEnter(stateStep, deltaTime);
                    
                    if (IsVisibleOnScreen)
                        AudioManager.Singleton.PlaySound((int)SndID.MetalWoofTeleportIn);

                    // The first entry since Reset plays Intro; later entries use the shorter
                    // TeleportIn.
                    if (mFirstTime)
                        // Lower plane sequence
                        Animator.CurrentAnimation = (int)MetalwoofAnimList.Intro;
                    else
                        Animator.CurrentAnimation = (int)MetalwoofAnimList.TeleportIn;
                    break;
                case FSM.StateStep.Tick:
                    if (mFirstTime)
                    {
                        // Until frame 21 of Intro the boss cannot be hurt and its body is
                        // disabled; from frame 21 on, hits are deflected by DoDamage instead.
                        IgnoreBullet = Animator.CurrentFrameID < 21;
                        BodyComponent.Enabled = Animator.CurrentFrameID >= 21;
                        // Kick out the lower plane
                        if (IsVisibleOnScreen)
                            if (Animator.CurrentFrameID == 47 && Animator.HasJustChangedFrame)
                                AudioManager.Singleton.PlaySound((int)SndID.ExplosionBig_Generic);
                        // FlashColor is written on every tick, red on frames 47 and 49 and off on
                        // all others, so the flash lasts only those frames.
                        if (Animator.CurrentFrameID == 49 || Animator.CurrentFrameID == 47)
                            Scene2d.Active.FlashColor = Color.Red;
                        else
                            Scene2d.Active.FlashColor = Scene2d.SCENE2D_FLASH_OFF;

                    }

                    if (Animator.Finished)
                    {
                        // Entering ends directly in Run rather than Idle, with zone damage
                        // switched on.
                        StartZoneDamage();
                        m_fsm.ChangeState((int)MetalWolfStates.Run);
                    }
                    break;
                case FSM.StateStep.Destructor:
                    // Escape time
                    EscapeDelay = 180f;
                    // EscapeDelay is set to 180 before the base Destructor step runs.
                    base.StateEnter(stateStep, deltaTime);

                    mFirstTime = false;

                    // Summons
                    int i_offset = this.GetFightZone().Width / 3;
                    // Clones are placed one third of the fight zone width on either side of the
                    // spot; a 300-wide zone puts them 100 pixels left and right. The left clone is
                    // unflipped and the right one flipped.
                    mSummons[0].SetPosition(ParisMath.ToVector2(GetSpotPosition()) - Vector2.UnitX * i_offset);
                    mSummons[0].HorizontalFlipped = false;
                    mSummons[1].SetPosition(ParisMath.ToVector2(GetSpotPosition()) + Vector2.UnitX * i_offset);
                    mSummons[1].HorizontalFlipped = true;
                    break;
            }
        }

        public void StateWait(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    // Animation
                    if (Animator.CurrentAnimation != (int)MetalwoofAnimList.Idle)
                        Animator.CurrentAnimation = (int)MetalwoofAnimList.Idle;

                    // Speed
                    SetWalkSpeed(0f, 0f);
                    // A two-second pause, queued after PuppyBlast by Idle. On each tick the escape
                    // check runs before the timer.
                    mTimer = 2f;
                    break;
                case FSM.StateStep.Tick:
                    mTimer -= deltaTime;

                    if (HasAlternateSpots && m_fEscapeTimer <= 0)
                    {
                        m_fsm.ChangeState((int)BossStates.Exit);
                    }
                    else if (mTimer <= 0)
                    {
                        GotoNextState();
                    }

                    break;
                case FSM.StateStep.Destructor: break;
            }
        }

        // Exit Default
        public override void StateExit(FSM.StateStep stateStep, float deltaTime)
        {
            // Base exit logic runs on every step; the boss only adds the TeleportOut animation and
            // sound on entry.
            base.StateExit(stateStep, deltaTime);
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)MetalwoofAnimList.TeleportOut;
                    if (IsVisibleOnScreen)
                        AudioManager.Singleton.PlaySound((int)SndID.MetalWoofTeleportOut);
                    break;
                case FSM.StateStep.Destructor: break;
            }
        }

        public override void StateDead(FSM.StateStep stateStep, float deltaTime)
        {
            base.StateDead(stateStep, deltaTime);
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    // The explosion gets the index of the Die animation's last frame, which is its
                    // frame count minus one, and the MunsterLanderDeath pattern; it is spawned
                    // before Die is set as the current animation.
                    MegaBigExplosionFX.SpawnWithActor(this, Animator.AnimationData.AnimationList[(int)MetalwoofAnimList.Die].frame.Count - 1, null, BigExplosionFX.Patterns.MunsterLanderDeath);
                    
                    Animator.CurrentAnimation = (int)MetalwoofAnimList.Die;
                    break;
                case FSM.StateStep.Destructor: break;
            }
        }
    }
}
