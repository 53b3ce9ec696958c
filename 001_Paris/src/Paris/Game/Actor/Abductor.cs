/*
 * An enemy that holds a hostage: it idles until a delay runs out and a target is found, then moves
 * the hostage aside, fires one shot and moves back, looping through its state machine. While it
 * idles with a live hostage, a local player's hit whose horizontal direction matches its facing
 * kills the hostage instead of (or as well as) hurting the abductor. Killing the abductor
 * otherwise frees the hostage, which is spawned from a pool in the dead state. Hostage flags
 * travel in network packets ahead of the base enemy data, and the hostage's gender picks
 * animations, sounds and pool template throughout.
 */
using Microsoft.Xna.Framework;
using Paris.System.FSM;
using System.IO;
using Paris.Damage;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Scene;
using Paris.Engine.Messaging;
using Paris.Engine.Audio;
using Paris.Engine.System.Networking;
using Paris.Game.Data;
using Paris.AnimationData;

namespace Paris.Game.Actor
{
    public class Abductor: Enemy
    {
        /// <summary>
        /// Values start at 3 and are cast to byte in the same state machine as the base States
        /// values, so they must not collide with base state numbers; AddStates registers them in
        /// this same order, and Custom equals Count so further states can continue the numbering.
        /// </summary>
        protected enum AbductorStates
        {
            Shoot = 3,
            MoveHostage,
            MoveBackHostage,
            HostageDie,
            Count,
            Custom = Count,
        }

        /// <summary>
        /// Loaded into the counter each time the Shoot state is entered; one shot per visit.
        /// </summary>
        private const int BULLETS_TO_SHOOT = 1;
        /// <summary>
        /// Seconds spent in Idle before targeting is attempted, counted down by frame delta time.
        /// </summary>
        private const float DELAY_SHOOT = 3.0f;
        /// <summary>
        /// Horizontal distance from the abductor at which a freed hostage is spawned, signed by
        /// facing.
        /// </summary>
        private const float HOSTAGE_OFFSET = 10.0f;
        /// <summary>
        /// Bullet origin relative to the abductor, passed to Shoot.
        /// </summary>
        private static readonly Vector3 SHOOT_OFFSET = new Vector3(35, -33, 0.0f);
        private const string MALEHOSTAGE_TEMPLATE = "NPC\\Hostages\\Male";
        private const string FEMALEHOSTAGE_TEMPLATE = "NPC\\Hostages\\Female";
        
        #region Members
        private bool m_bMaleHostage = true;
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]        
        [global::System.ComponentModel.Category("Instance")]        
        [global::System.ComponentModel.Description("Is hostage a male.")]
        public bool HostageMale
        {
            get { 
                return m_bMaleHostage; 
            }
            // In editor mode the idle animation is switched right away so the chosen gender is
            // visible while placing the actor.
            set {
                m_bMaleHostage = value;
                if (ContextManager.Singleton.EditorMode)
                    Animator.CurrentAnimation = (m_bMaleHostage ? (int)AbductorAnimList.IdleMale : (int)AbductorAnimList.IdleFemale);
            }
        }
        /// <summary>
        /// Cleared only in the HostageDie state; m_bHostageSaved is set only when the abductor
        /// dies.
        /// </summary>
        private bool m_bHostageAlive = true;
        private bool m_bHostageSaved = false;
        private int m_iBulletsToShoot = 0;
        private float m_fDelayShoot = 0.0f;        
        /// <summary>
        /// Guards the Shoot state so a bullet fires once per animation pass, even if frame 1 is
        /// reported again.
        /// </summary>
        private bool m_bShot = false;        
        #endregion

        #region Properties
        public override bool FlashOnDeath
        {
            get
            {
                return true;
            }
        }
        protected override bool GoDirectlyToDeath
        {
            get
            {
                return false;
            }
        }
        public bool HostageSaved
        {
            get
            {
                return m_bHostageSaved;
            }
        }
        /// <summary>
        /// True only while the hostage is neither freed nor killed.
        /// </summary>
        public override bool IsHostageAvailable
        {
            get
            {
                return !m_bHostageSaved && m_bHostageAlive;   
            }
        }
        #endregion

        #region Constructor       
        public Abductor()
        {
            // A 480 by 272 view rectangle centred on the actor: X and Y are minus half the width
            // and height.
            m_viewDistance.Width = 480;
            m_viewDistance.Height = 272;
            m_viewDistance.X = -240;
            m_viewDistance.Y = -136;
        }
        public override void Init()
        {
            base.Init();

            // The hostage pool holds one object and its template is chosen from the gender at
            // Init, so HostageMale must be set before Init for the spawn in StateDead to find a
            // matching pool.
            GameObjectPoolManager.Singleton.AddPool("Bullets\\EnemyBullet", 8);
            GameObjectPoolManager.Singleton.AddPool(m_bMaleHostage ? MALEHOSTAGE_TEMPLATE : FEMALEHOSTAGE_TEMPLATE, 1);

            UpdateViewZone(ViewDistance);
        }          
        /// <summary>
        /// Hostage flags are restored before the base reset runs.
        /// </summary>
        public override void Reset()
        {            
            m_bHostageAlive = true;
            m_bHostageSaved = false;
            base.Reset();
        }    
        #endregion

        #region FSM
        protected override void AddStates()
        {
            base.AddStates();
            m_fsm.AddState(new FSM.State(StateShoot));
            m_fsm.AddState(new FSM.State(StateMoveHostage));
            m_fsm.AddState(new FSM.State(StateMoveBackHostage));
            m_fsm.AddState(new FSM.State(StateHostageDie));
        }
        #endregion    

        #region Networking
        public override void WritePacket(BinaryWriter i_packetWriter)
        {
            // Field order here must mirror ReadPacket: saved, then alive, then base data.
            i_packetWriter.Write(m_bHostageSaved);
            i_packetWriter.Write(m_bHostageAlive);            
            base.WritePacket(i_packetWriter);
        }
        public override bool ReadPacket(BinaryReader i_packetReader)
        {
            m_bHostageSaved = i_packetReader.ReadBoolean();
            m_bHostageAlive = i_packetReader.ReadBoolean();
            bool ret = base.ReadPacket(i_packetReader);            
            return ret;
        }
        #endregion

        #region Damage
        /// <summary>
        /// Returns true when the hit either killed the hostage or was applied to the abductor; only
        /// hits counted as local change state or force a network sync.
        /// </summary>
        public override bool DoDamage(GameObject2d i_hurtFrom, DamageInfo i_dmg)
        {
            bool cancelledDamageDone = false;
            bool bDamageDone = false;
            if (HP > 0)
            {
                // A hit counts as local when its owner is a player with no PlayerInfo or a local
                // player; non-player owners and ownerless hits stay non-local.
                m_bDamageDoneLocally = false;
                if (i_dmg.Owner != null)
                {
                    if (i_dmg.Owner is Player)
                    {
                        Player player = (Player)i_dmg.Owner;
                        m_bDamageDoneLocally = player.PlayerInfo == null || player.PlayerInfo.IsLocalPlayer;
                    }
                }
                // The hostage is hit only while alive, in Idle, for a not-yet-processed hit ID
                // whose horizontal direction sign matches the facing; a zero X direction never
                // hits it.
                if (m_bHostageAlive && m_fsm.IsInState((byte)States.Idle))
                {
                    if (!HitAlreadyProcessed(i_dmg.DamageID))
                    {
                        Vector2 direction = GetDamageDirection(i_hurtFrom);
                        if (direction.X != 0)
                        {
                            if ((direction.X > 0) == IsFacingRight)
                            {
                                if (m_bDamageDoneLocally)
                                    cancelledDamageDone = true;
                            }
                        }
                    }
                }
                // A hostage-hitting hit skips base damage unless its type is Normal, so a Normal
                // hit can both kill the hostage and hurt the abductor.
                if (!cancelledDamageDone || i_dmg.TypeOfDamage == DamageType.Normal)
                    bDamageDone = base.DoDamage(i_hurtFrom, i_dmg);
                if (m_bDamageDoneLocally)
                {                                   
                    ForceNetworkSync = true;
                    // If the abductor survives a hostage-killing hit that base damage did not
                    // take, the hit ID is recorded so later calls with the same ID are not
                    // evaluated again, then the hostage dies.
                    if (HP>0 & cancelledDamageDone)
                    {
                        if (!bDamageDone)
                            AddHitToProcessed(i_dmg.DamageID);
                        m_fsm.ChangeState((byte)AbductorStates.HostageDie);
                    }
                    else
                        if (HP <= 0)
                        {
                            // Example: a Normal hit from the matching side that drops HP to 0
                            // leaves cancelledDamageDone true, so the hostage is not saved and
                            // StateDead plays the die-with-hostage animation.
                            m_bHostageSaved = m_bHostageAlive && (!cancelledDamageDone);
                            GoToDeadState(false);
                        }
                }
            }
            // A hostage-killing hit counts as done even when base damage was skipped.
            return cancelledDamageDone || bDamageDone;
        }
        #endregion

        #region States
        public override void StateIdle(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            base.StateIdle(i_stateStep, i_fDeltaTime);
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = m_bMaleHostage ? (int)AbductorAnimList.IdleMale : (int)AbductorAnimList.IdleFemale;
                    // Example: with a 3 second delay at 60 frames per second, targeting is first
                    // tried after about 180 ticks, then every tick until a target is found.
                    m_fDelayShoot = DELAY_SHOOT;
                    break;
                case FSM.StateStep.Tick:
                    if (m_fDelayShoot <= 0.0f)
                    {
                        if (UpdateTarget(false))
                        {
                            m_fsm.ChangeState((byte)AbductorStates.MoveHostage);
                        }
                    }
                    else
                        m_fDelayShoot-= i_fDeltaTime;
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }
        public void StateShoot(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {            
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    m_bShot = false;
                    m_iBulletsToShoot = BULLETS_TO_SHOOT;
                    if (m_bHostageAlive && !m_bHostageSaved)
                        Animator.CurrentAnimation = m_bMaleHostage ? (int)AbductorAnimList.ShootMale : (int)AbductorAnimList.ShootFemale;
                    else
                        Animator.CurrentAnimation = (int)AbductorAnimList.Shoot;
                    break;
                case FSM.StateStep.Tick:
                    // The bullet leaves on the tick the animation enters frame 1; with no second
                    // frame-1 event, no shot is fired that pass.
                    if (!m_bShot && Animator.HasJustChangedFrame && Animator.CurrentFrameID == 1)
                    {
                        m_iBulletsToShoot--;
                        Shoot(SHOOT_OFFSET, Vector3.UnitX * 150.0f, Game.Data.ProjectileSettingType.Patrol);
                        m_bShot = true;                        
                        if (IsVisibleOnScreen)
                            AudioManager.Singleton.PlaySound((int)SndID.Gun_Shotgun_Shot);
                    }
                    else if (Animator.Finished)
                    {                        
                        // While the hostage lives, both branches return to MoveBackHostage; with
                        // the hostage dead the state repeats, re-aiming at the target each time
                        // the animation finishes, and never leaves Shoot on its own.
                        if (m_bHostageAlive && m_iBulletsToShoot == 0)
                        {                            
                            m_fsm.ChangeState((byte)AbductorStates.MoveBackHostage);
                        }
                        else
                        {                         
                            if (m_bHostageAlive)
                            {
                                m_fsm.ChangeState((byte)AbductorStates.MoveBackHostage);
                            }
                            else
                            {
                                // re-start
                                m_bShot = false;
                                // Facing is only updated when a target is found; otherwise the
                                // next pass fires in the old direction.
                                if (UpdateTarget(false))
                                    HorizontalFlipped = !IsTargetOnRight();
                            }
                        }
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }
        public void StateMoveBackHostage(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:                    
                    // Once this animation finishes, Idle is re-entered and its constructor
                    // restarts the shoot delay.
                    Animator.CurrentAnimation = m_bMaleHostage ? (int)AbductorAnimList.MovebackHostageMale : (int)AbductorAnimList.MovebackHostageFemale;
                    break;
                case FSM.StateStep.Tick:
                    if (Animator.Finished)
                        m_fsm.ChangeState((byte)States.Idle);
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }
        public void StateMoveHostage(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = m_bMaleHostage ? (int)AbductorAnimList.MoveHostageMale : (int)AbductorAnimList.MoveHostageFemale;
                    // Faces the targeted player before the shot; with no valid target the current
                    // facing is kept.
                    if (TargetPlayerID != Paris.Engine.System.PlayerManager.INVALID_ID)
                        HorizontalFlipped = EnemyManager.Singleton.GetPlayer(TargetPlayerID).Position.X < Position.X;                           
                    break;
                case FSM.StateStep.Tick:
                    if (Animator.Finished)
                        m_fsm.ChangeState((byte)AbductorStates.Shoot);
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }
        public void StateHostageDie(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
             switch (i_stateStep)
             {
                case FSM.StateStep.Constructor:
                     // Only the host broadcasts the hostage-death message, and not when the state
                     // is entered again from itself.
                     if (m_fsm.PreviousState != (byte)AbductorStates.HostageDie && NetworkManager.Singleton.IsHost)
                        SendMessageAll((int)MessageType.AbductorHostageDied, null);
                    if (IsVisibleOnScreen)
                    {
                        AudioManager.Singleton.PlaySound(m_bMaleHostage ? (int)SndID.AnimalExclameMark : (int)SndID.HurtImpact);
                        AudioManager.Singleton.PlaySound((int)SndID.PatrolDeath);                        
                    }
                    Animator.CurrentAnimation = m_bMaleHostage ? (int)AbductorAnimList.HostageMaleDie : (int)AbductorAnimList.HostageFemaleDie;
                    // From now on DoDamage no longer spares the abductor, and Shoot loops instead
                    // of moving the hostage back.
                    m_bHostageAlive = false;
                    break;
                case FSM.StateStep.Tick:
                    if (Animator.Finished)
                    {
                        // With the hostage dead, Shoot uses the plain shoot animation and keeps
                        // firing.
                        m_fsm.ChangeState((byte)AbductorStates.Shoot);
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
             }
        }
        public override void StateDead(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            base.StateDead(i_stateStep, i_fDeltaTime);
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    if (IsVisibleOnScreen)                        
                        AudioManager.Singleton.PlaySound((int)SndID.BloodSplat);
                    // Dying with a live, unsaved hostage plays the hostage-death sounds and an
                    // animation that includes the hostage.
                    if (m_bHostageAlive && !m_bHostageSaved)
                    {
                        if (IsVisibleOnScreen)
                        {                            
                            AudioManager.Singleton.PlaySound(m_bMaleHostage ? (int)SndID.AnimalExclameMark : (int)SndID.HurtImpact);
                            AudioManager.Singleton.PlaySound((int)SndID.PatrolDeath);                            
                        }                        
                        Animator.CurrentAnimation = (m_bMaleHostage ? (int)AbductorAnimList.DieWithHostageMale : (int)AbductorAnimList.DieWithHostageFemale);
                    }
                    else
                        Animator.CurrentAnimation = (int)AbductorAnimList.Die;

                    // A saved hostage appears offset toward the abductor's facing; the spawn
                    // result is null-checked before it is set up.
                    if (m_bHostageSaved)
                    {
                        Vector3 pos = Position;
                        pos.X += IsFacingRight ? HOSTAGE_OFFSET : -HOSTAGE_OFFSET;
                        Hostage hostage = (Hostage)GameObjectPoolManager.Singleton.SpawnObject(m_bMaleHostage? MALEHOSTAGE_TEMPLATE : FEMALEHOSTAGE_TEMPLATE, pos, false, false);
                        if (hostage != null)
                        {
                            hostage.HorizontalFlipped = !IsFacingRight;
                            hostage.ShowHostageMinimap = true;
                        }
                    }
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
