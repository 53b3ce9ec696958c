/*
 * Runs the tank boss as a state machine. Idle waits IDLE_DELAY, then plans the next move: it
 * queues an optional turn, an optional back-off or approach, and one attack with AppendNextState,
 * and starts the queue with GotoNextState. Each attack state calls EndAttack when its last
 * animation ends, and EndAttack either carries on with the queue or sends the tank to its spot
 * once the escape timer has run out. The field cz holds the X the tank moves to and is shared by
 * Idle, Walk and Backward. mHasShot lets each attack animation fire only once, and Init registers
 * projectile pools for the shells, the sub-cannon bullets and, for an elemental tank, the puffs.
 */
using System;
using System.ComponentModel;
using Microsoft.Xna.Framework;
using Paris.Damage;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Scene;
using Paris.Game.Actor.Projectiles;
using Paris.Game.Data;
using Paris.System.FSM;

using AnimList = Paris.AnimationData.BigtankAnimList;

namespace Paris.Game.Actor
{
    /// <summary>
    /// Tank boss. From Idle it aims at the closest player, turns if needed, drives closer or backs
    /// away to keep its distance, then fires one attack: the main cannon straight ahead, a burst
    /// from the sub cannon, a shell lobbed from the raised cannon onto the player, or, for an
    /// elemental tank, a charge that throws two elemental puffs.
    /// </summary>
    public class Bigtank : Boss
    {
        /// <summary>
        /// Numbering starts at BossStates.Custom so these ids follow the base boss states, and
        /// Custom = Count lets a subclass continue after them.
        /// </summary>
        protected enum BigtankStates
        {
            Backward = (byte)BossStates.Custom,
            MainCannon,
            SubCannon,
            ElevateShoot,
            ElementalCharge,
            Count,
            Custom = Count
        }

        /// <summary>
        /// Seconds Idle waits before it plans an attack.
        /// </summary>
        private const float IDLE_DELAY = 1.0f;
        /// <summary>
        /// Forward speed given to SetWalkSpeed while driving toward cz.
        /// </summary>
        private const float WALK_SPEED = 60f;
        private const float BACKWARD_SPEED = 45f;
        /// <summary>
        /// How far one back-off moves the tank from where it stands.
        /// </summary>
        private const float BACKWARD_DISTANCE = 96f;
        /// <summary>
        /// Closer than this it backs away before attacking; further than FAR_DISTANCE it drives
        /// up to KEEP_DISTANCE from the target first.
        /// </summary>
        private const float CLOSE_DISTANCE = 96f;
        private const float FAR_DISTANCE = 288f;
        private const float KEEP_DISTANCE = 192f;

        /// <summary>
        /// Number of shots in one sub-cannon burst; it is also the size of the bullet pool.
        /// </summary>
        private const int SUBCANNON_SHOTS = 3;
        private const float SUBCANNON_SPEED = 180f;
        /// <summary>
        /// Upward speed of the lobbed shell; its horizontal speed is worked out to land on the
        /// target.
        /// </summary>
        private const float ELEVATE_SHOT_SPEED_Y = 400f;

        /// <summary>
        /// Spawn offsets from the tank's position for each weapon and for the puffs; negative Y is
        /// up.
        /// </summary>
        private static readonly Vector3 MAINCANNON_OFFSET = new Vector3(48f, -24f, 0f);
        private static readonly Vector3 SUBCANNON_OFFSET = new Vector3(32f, -12f, 0f);
        private static readonly Vector3 ELEVATE_OFFSET = new Vector3(32f, -48f, 0f);
        private static readonly Vector3 PUFF_OFFSET = new Vector3(0f, -8f, 0f);

        /// <summary>
        /// Seconds spent in the current Idle; reset each time Idle is entered.
        /// </summary>
        private float mTimer;
        /// <summary>
        /// Sub-cannon shots still to fire in the current burst.
        /// </summary>
        private int mShotsLeft;
        /// <summary>
        /// Set once the current animation has fired; cleared whenever a shooting animation starts
        /// or restarts.
        /// </summary>
        private bool mHasShot;

        /// <summary>
        /// Default values for the editable class properties.
        /// </summary>
        public Bigtank()
        {
            BigGunDamage = 20f;
            PuffDmgElm = 10;
            PuffDmgRaw = 10;
        }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class"), Description("Raw damage of the main cannon shells.")]
        public float BigGunDamage { get; set; }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class"), DisplayName("PuffDmgElm"), Description("Puff Elm Damage")]
        public int PuffDmgElm { get; set; }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class"), DisplayName("PuffDmgRaw"), Description("Puff Raw Damage")]
        public int PuffDmgRaw { get; set; }

        /// <summary>
        /// The pools are sized to what can be in the air at once: two big shells and one bullet per
        /// shot of a burst.
        /// </summary>
        public override void Init()
        {
            base.Init();

            GameObjectPoolManager.Singleton.AddPool(BulletData.BIGTANK_BULLET_PROJECT, 2);
            GameObjectPoolManager.Singleton.AddPool(BulletData.ENEMY_BULLET_PROJECT, SUBCANNON_SHOTS);
            // ElementalType.Count means no element: no charge attack, so no puffs.
            if (ElementalDamageType != ElementalType.Count)
                GameObjectPoolManager.Singleton.AddPool("Bullets\\ElementalPuff", 2);
        }

        /// <summary>
        /// The base states are added first, then these in the same order as BigtankStates.
        /// </summary>
        protected override void AddStates()
        {
            base.AddStates();
            m_fsm.AddState(new FSM.State(StateBackward));
            m_fsm.AddState(new FSM.State(StateMainCannon));
            m_fsm.AddState(new FSM.State(StateSubCannon));
            m_fsm.AddState(new FSM.State(StateElevateShoot));
            m_fsm.AddState(new FSM.State(StateElementalCharge));
        }

        /// <summary>
        /// Ends an attack: with the escape timer run out it drives back to its spot (and exits
        /// from there), otherwise it carries on with the queue.
        /// </summary>
        private void EndAttack()
        {
            // The escape check only applies to a tank that has alternate spots.
            if (m_fEscapeTimer <= 0 && HasAlternateSpots)
            {
                // The rest of the queued plan is dropped so that nothing runs after the move to
                // the spot.
                ClearNextStates();
                // cz becomes the spot's X, and the base helper is asked to head there through
                // Walk.
                cz = GetSpotPosition().X;
                ShouldChangeDirectionToGoToState((byte)BossStates.Walk);
            }
            else
                GotoNextState();
        }

        /// <summary>
        /// Builds new damage info on each call: BigGunDamage as raw damage plus the tank's own
        /// elemental damage and type. Both the main cannon and the lobbed shell use it.
        /// </summary>
        private MKDamageInfo GetBigGunDmg()
        {
            return new MKDamageInfo(this, BigGunDamage, ElementalDamage, ElementalDamageType);
        }

        /// <summary>
        /// True once per animation, when it reaches its middle frame.
        /// </summary>
        private bool IsShootFrame()
        {
            // Example: with an 8-frame animation it fires on the first tick that frame 4 or later
            // is shown. mHasShot keeps later frames from firing again.
            if (!mHasShot && Animator.CurrentFrameID >= Animator.CurrentAnimationFrameCount / 2)
            {
                mHasShot = true;
                return true;
            }
            return false;
        }

        #region States

        public override void StateIdle(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            // The base Idle runs first, and this override adds the planning on top of it.
            base.StateIdle(i_stateStep, i_fDeltaTime);
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)AnimList.BigTankIdle;
                    // The pause before planning starts over each time Idle is entered.
                    mTimer = 0f;
                    break;
                case FSM.StateStep.Tick:
                    mTimer += i_fDeltaTime;
                    // Checked on every tick before the delay, so a tank whose escape time is up
                    // heads for its spot without attacking.
                    if (m_fEscapeTimer <= 0 && HasAlternateSpots)
                    {
                        cz = GetSpotPosition().X;
                        ShouldChangeDirectionToGoToState((byte)BossStates.Walk);
                    }
                    else if (mTimer > IDLE_DELAY)
                    {
                        // Clears what is left of any earlier queue so the new plan starts fresh.
                        ClearNextStates();
                        // After this call cz is read as the target's X.
                        AimClosestPlayer();

                        float targetX = cz;
                        // The turn is queued first so that any move and the attack happen facing
                        // the target.
                        if (ShouldChangeDirectionToGoToState(targetX))
                            AppendNextState((byte)BossStates.Turn);

                        // Only the horizontal gap is used; at a gap between 96 and 288 the tank
                        // attacks from where it stands.
                        float distance = Math.Abs(targetX - Position.X);
                        if (distance < CLOSE_DISTANCE)
                            AppendNextState((byte)BigtankStates.Backward);
                        else if (distance > FAR_DISTANCE)
                        {
                            // Stops KEEP_DISTANCE short of the target, on this side of it.
                            cz = targetX + (targetX > Position.X ? -KEEP_DISTANCE : KEEP_DISTANCE);
                            // Example: tank at X 100, target at 500, gap 400 > 288; cz becomes
                            // 308, so Walk stops 192 short of the target.
                            AppendNextState((byte)BossStates.Walk);
                        }

                        // The three cases are split evenly. The third case is the lobbed shell for
                        // a tank without an element; an elemental tank shares it between the lob
                        // and the charge.
                        switch (GetRandom() % 3)
                        {
                            case 0:
                                AppendNextState((byte)BigtankStates.MainCannon);
                                break;
                            case 1:
                                AppendNextState((byte)BigtankStates.SubCannon);
                                break;
                            default:
                                // Without an element (Count) the charge is never chosen;
                                // otherwise it has a one in two chance.
                                if (ElementalDamageType == ElementalType.Count || GetRandom() % 2 == 0)
                                    AppendNextState((byte)BigtankStates.ElevateShoot);
                                else
                                    AppendNextState((byte)BigtankStates.ElementalCharge);
                                break;
                        }

                        // Starts the queue, e.g. Turn, then Backward, then MainCannon.
                        GotoNextState();
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public override void StateWalk(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            // The base Walk runs first; this override only sets the forward animation and the
            // speed.
            base.StateWalk(i_stateStep, i_fDeltaTime);
            if (i_stateStep == FSM.StateStep.Constructor)
            {
                Animator.CurrentAnimation = (int)AnimList.BigTankForward;
                SetWalkSpeed(0f, WALK_SPEED);
            }
        }

        /// <summary>
        /// Backs away BACKWARD_DISTANCE while still facing the same way.
        /// </summary>
        public void StateBackward(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)AnimList.BigTankBackward;
                    // Sets cz behind the tank: facing right at X 300 gives cz 204.
                    cz = Position.X + (IsFacingRight ? -BACKWARD_DISTANCE : BACKWARD_DISTANCE);
                    ClampTargetPos();
                    // A negative speed is signed against the facing, so it drives backwards.
                    SetWalkSpeed(0f, -BACKWARD_SPEED);
                    break;
                case FSM.StateStep.Tick:
                    // Once cz is reached the position snaps to it, so any overshoot from the last
                    // step is removed.
                    if (GetDistanceToTarget() <= 0)
                    {
                        Position = new Vector3(cz, Position.Y, Position.Z);
                        GotoNextState();
                    }
                    else if (BodyComponent.HasCollidedWithPlayfieldOnX)
                        GotoNextState();
                    break;
                case FSM.StateStep.Destructor:
                    // Speed is cleared on leaving, so the next state starts with the tank still.
                    SetWalkSpeed(0f, 0f, 0f);
                    break;
            }
        }

        public void StateMainCannon(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)AnimList.BigTankMaincannon;
                    // Clears the flag left from the last attack so this animation can fire.
                    mHasShot = false;
                    break;
                case FSM.StateStep.Tick:
                    // The shell leaves at the middle frame with a positive X speed whatever the
                    // facing, like every shot here.
                    if (IsShootFrame())
                    {
                        Shoot(MAINCANNON_OFFSET, new Vector3(BulletData.BIGTANK_BULLET_SPEED, 0f, 0f), ProjectileSettingType.BigTank, GetBigGunDmg());
                        // Sound and camera shake play only when the tank is on screen.
                        if (IsVisibleOnScreen)
                        {
                            AudioManager.Singleton.PlaySound((int)SndID.BigTankShootCannon);
                            Scene2d.Active.ApplyGeneralCameraShakeInRange(Position2D, 480f, new Vector2(2f, 0f), 0.2f);
                        }
                    }
                    // Checked in the same tick after the shot, so the attack ends on the first
                    // tick the animation is finished.
                    if (Animator.Finished)
                        EndAttack();
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public void StateSubCannon(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)AnimList.BigTankSubcannon;
                    // The burst counter and the shot flag are both reset on entry.
                    mShotsLeft = SUBCANNON_SHOTS;
                    mHasShot = false;
                    break;
                case FSM.StateStep.Tick:
                    if (IsShootFrame())
                    {
                        Shoot(SUBCANNON_OFFSET, new Vector3(SUBCANNON_SPEED, 0f, 0f), ProjectileSettingType.BigTankNormalBullet);
                        if (IsVisibleOnScreen)
                            AudioManager.Singleton.PlaySound((int)SndID.EnemyShootLarge);
                    }
                    if (Animator.Finished)
                    {
                        // The animation is replayed for each shot of the burst.
                        if (--mShotsLeft > 0)
                        {
                            Animator.CurrentAnimation = (int)AnimList.BigTankSubcannon;
                            mHasShot = false;
                        }
                        else
                            EndAttack();
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// Raises the cannon, lobs one shell onto the target, and lowers it again.
        /// </summary>
        public void StateElevateShoot(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)AnimList.BigTankElevateUp;
                    mHasShot = false;
                    break;
                case FSM.StateStep.Tick:
                    // The state stays the same while the current animation picks the phase: raise,
                    // shoot, lower.
                    switch ((AnimList)Animator.CurrentAnimation)
                    {
                        case AnimList.BigTankElevateUp:
                            if (Animator.Finished)
                                Animator.CurrentAnimation = (int)AnimList.BigTankElevateShoot;
                            break;
                        case AnimList.BigTankElevateShoot:
                            // The raise phase never calls IsShootFrame, so the flag is still clear
                            // when the shoot animation begins.
                            if (IsShootFrame())
                                LobShell();
                            if (Animator.Finished)
                                Animator.CurrentAnimation = (int)AnimList.BigTankElevateDown;
                            break;
                        case AnimList.BigTankElevateDown:
                            if (Animator.Finished)
                                EndAttack();
                            break;
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        private void LobShell()
        {
            // Time up and back down to the same height under gravity, e.g. 400 up with 1090
            // gravity gives about 0.73 s; the horizontal speed covers the distance in that time.
            float flightTime = 2f * ELEVATE_SHOT_SPEED_Y / PlayerSettings.GRAVITY_ACCEL.Y;
            Player target = GetTargetPlayer();
            // The gap is measured from the muzzle, not from the tank's centre; with no target the
            // shell flies KEEP_DISTANCE.
            float distance = target != null ? Math.Abs(target.Position.X - (Position.X + ParisMath.InvertFacing(ELEVATE_OFFSET, IsFacingRight).X)) : KEEP_DISTANCE;

            // Example: a gap of 220 with a 0.73 s flight gives a horizontal speed of about 301.
            Projectile proj = Shoot(ELEVATE_OFFSET, new Vector3(distance / flightTime, -ELEVATE_SHOT_SPEED_Y, 0f), ProjectileSettingType.BigTank, GetBigGunDmg());
            // Shoot can return null, and the arc is only set up on a real projectile.
            if (proj != null)
            {
                // Gravity is added only to this shell, which makes it curve back down.
                proj.BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;
                // The speed cap takes the shell's X speed on top of the gravity limit, so its
                // horizontal motion is kept within the cap.
                proj.BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX + proj.BodyComponent.Displacement.Speed * Vector3.UnitX;
            }
            if (IsVisibleOnScreen)
                AudioManager.Singleton.PlaySound((int)SndID.BigTankShootCannon);
        }

        /// <summary>
        /// Charges its element and throws two puffs, one each way, when the charge ends.
        /// </summary>
        public void StateElementalCharge(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)AnimList.BigTankElementalCharge;
                    if (IsVisibleOnScreen)
                        AudioManager.Singleton.PlaySound((int)SndID.BossChargeBegin);
                    break;
                case FSM.StateStep.Tick:
                    // The puffs are thrown once, on the tick the charge animation finishes.
                    if (Animator.Finished)
                    {
                        // Each puff gets its own copy of the damage info.
                        var dmg = new MKDamageInfo(this, PuffDmgRaw, PuffDmgElm, ElementalDamageType, DamageType.Normal);
                        for (int i = 0; i < 2; ++i)
                        {
                            // Facing is forced to true for the first puff and false for the
                            // second, so the two go opposite ways.
                            ShootElementalPuff(PUFF_OFFSET, ParisMath.InvertFacing(BulletData.EXOSUIT_PUFF_SPEED, i == 0), dmg);
                            // Copies the info so that the second puff does not share the object
                            // given to the first.
                            dmg = new MKDamageInfo(dmg);
                        }
                        if (IsVisibleOnScreen)
                        {
                            // Plays one sound per element type; any other type plays none.
                            switch (ElementalDamageType)
                            {
                                case ElementalType.Incendiary: AudioManager.Singleton.PlaySound((int)SndID.FireAttack); break;
                                case ElementalType.Cryogenic: AudioManager.Singleton.PlaySound((int)SndID.IceAttack); break;
                                case ElementalType.Caustic: AudioManager.Singleton.PlaySound((int)SndID.CausticAttack); break;
                                case ElementalType.Electrical: AudioManager.Singleton.PlaySound((int)SndID.ElectricAttack); break;
                            }
                        }
                        EndAttack();
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public override void StateEnter(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            // The base Enter runs first, then the appear animation is set.
            base.StateEnter(i_stateStep, i_fDeltaTime);
            if (i_stateStep == FSM.StateStep.Constructor)
                Animator.CurrentAnimation = (int)AnimList.BigTankAppear;
        }

        public override void StateExit(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            // The base Exit runs first, then the exit animation is set.
            base.StateExit(i_stateStep, i_fDeltaTime);
            if (i_stateStep == FSM.StateStep.Constructor)
                Animator.CurrentAnimation = (int)AnimList.BigTankExit;
        }

        public override void StateTurn(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            // The base Turn runs first, then the turn animation is set.
            base.StateTurn(i_stateStep, i_fDeltaTime);
            if (i_stateStep == FSM.StateStep.Constructor)
                Animator.CurrentAnimation = (int)AnimList.BigTankTurn;
        }

        public override void StateDead(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            // The base death runs first; the explosion sound plays only when the tank is on
            // screen.
            base.StateDead(i_stateStep, i_fDeltaTime);
            if (i_stateStep == FSM.StateStep.Constructor)
            {
                Animator.CurrentAnimation = (int)AnimList.BigTankDie;
                if (IsVisibleOnScreen)
                    AudioManager.Singleton.PlaySound((int)SndID.ExplosionBig_Generic);
            }
        }

        #endregion
    }
}
