/*
 * Base class for hostile characters, adding what a plain character lacks: damage settings, player
 * targeting through EnemyManager, a local view zone, stun and freeze states, respawning, a
 * jump/fall/land arc, network sync and a minimap icon. Each frame, Tick runs the stun branch first
 * and the freeze branch second, and either one returns early, so contact damage and the base tick
 * are skipped while the enemy is held. Stun and Freeze both switch off the body's displacement and
 * store its previous flag in one shared field, and whichever effect ends last restores it. On
 * death, StateDead moves to WaitForRespawn, which later calls Reset on the host. Init must run
 * before Reset, because Reset relies on the HP, pools and icon that Init set up.
 */
using System;
using System.ComponentModel;
using System.IO;
using NLog ;
using Microsoft.Xna.Framework;
using Paris;
using Paris.Damage;
using Paris.Engine;
using Paris.Engine.System;
using Paris.Engine.System.Achievements;
using Paris.Engine.System.Networking;
using Paris.Engine.Audio;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Messaging;
using Paris.Engine.Physic;
using Paris.Engine.Scene;
using Paris.System.FSM;
using Paris.Game.Actor.Objects;
using Paris.Game.Actor.Projectiles;
using Paris.Game.Data;

namespace Paris.Game.Actor
{
	public abstract class Enemy : Character
    {
        private static NLog.Logger log = LogManager.GetCurrentClassLogger() ;

		protected static readonly Color FREEZE_COLOR = new Color(63, 210, 255, 128);
		/// <summary>
		/// Chooses the hurt effect: Meat spawns Blood and Robots spawns HitSolid. Robots also
		/// allocate a debris pool, throw debris on death and shake the camera by default. None
		/// spawns no hurt effect.
		/// </summary>
		public enum EnemyFleshType
		{
			None = 0,
			Meat,
			Robots,
		}

		#region Fields

		private const string MINIMAP_ENEMY_ICON = "2d\\Animations\\Menu\\EnemyMapIcon\\Enemymapicon";
        /// <summary>
        /// Base freeze length in seconds. The real duration is this value times m_fFreezeMaxHealth
        /// / FreezeMaxHealth, so each later freeze gets shorter.
        /// </summary>
        protected const float FREEZE_DURATION = 5f;
		/// <summary>
		/// Added to the freeze ratio on every freeze, so the cryogenic damage needed to freeze
		/// grows each time: 200, then 300, then 400 with the default pool.
		/// </summary>
		protected const float FREEZE_INCREMENT_RATIO = 0.5f;
        
        /// <summary>
        /// Landing X computed when a jump starts. The jump and fall ticks treat 0 as "no target".
        /// </summary>
        protected float cz = 0;
        /// <summary>
        /// Respawns left before the long SpawnDepletedRespawnTime wait. Reset refills it, and
        /// WaitForRespawn keeps it across its own Reset call.
        /// </summary>
        private int m_iRespawnsLeft = 0;
		/// <summary>
		/// Positive while stunned. Tick decreases it only while the body is enabled.
		/// </summary>
		private float m_fStunTimer = 0;
        protected float m_fFrozenTimer = 0;
		/// <summary>
		/// Multiplies the freeze pool outside editor mode. It starts at 1 and Reset puts it back to
		/// 1.
		/// </summary>
		protected float m_fFreezeMaxHealthRatio = 1;
		private float m_fFreezeMaxHealth = 200;
		/// <summary>
		/// Freeze pool drained by cryogenic damage. When it reaches zero or below, a freeze is
		/// triggered.
		/// </summary>
		private float m_fFreezeHealth = 0;

        /// <summary>
        /// Tile collision mask saved when a jump starts. StateFall restores it once the fall
        /// animation ends.
        /// </summary>
        protected PlayfieldMask mPreJumpPlayfieldMask;
		/// <summary>
		/// Debris pieces thrown on death, set in Init for robot enemies only.
		/// </summary>
		private int mDebrisCount;
		/// <summary>
		/// Displacement enabled flag saved before a stun or freeze disables movement, and restored
		/// when both have ended. It is also sent in network packets.
		/// </summary>
		private bool mPreviousRigidBodyState = false;
		/// <summary>
		/// Local rectangle around the enemy, offset by position in ViewZone.
		/// </summary>
		private Rectangle mViewZone = Rectangle.Empty;
        protected Rectangle m_viewDistance = Rectangle.Empty;

		/// <summary>
		/// Countdown to the next shock effect spawned while stunned.
		/// </summary>
		private float m_stunfxtimer = 0;
		
		/// <summary>
		/// Custom equals Count (3), so subclasses can number their own states after WaitForRespawn.
		/// </summary>
		protected enum EnemyStates
		{
			WaitForRespawn = 2,
			Count,
			Custom = Count,
		}
		#endregion

		/// <summary>
		/// A TargetPlayerID of 255 means "no target". UpdateTarget returns false when FindTarget
		/// gives 255.
		/// </summary>
		public Enemy()
		{
			TargetPlayerID = 255;
			MaxRespawn = 10;
			SpawnDepletedRespawnTime = 60;
			RespawnTime = 5;
			RespawnRadius = 48;
			BodyElementalDamageType = ElementalType.Count;
			BodyElementalDamage = 0;
			BodyRawDamage = 1;
			ElementalDamageType = ElementalType.Count;
			IsCaptureMissionTarget = false;
			ElementalDamage = 0;
			RawDamage = 1;
			HasRespawn = true;
			EnemyFlesh = EnemyFleshType.None;
		}

		/// <summary>
		/// RawDamage applied to player
		/// </summary>
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		[Category("Class"), DisplayName("DamageRaw"), Description("Raw damage dealt.")]
		public float RawDamage { get; set; }
		/// <summary>
		/// ElementalDamage applied to player
		/// </summary>
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		[Category("Class"), DisplayName("DamageElemental"), Description("Elemental damage dealt.")]
		public float ElementalDamage { get; set; }
		public override GameRenderPriority.GamePriority GamePriority { get { return GameRenderPriority.GamePriority.Enemies; } }
		/// <summary>
		/// By default an enemy counts as captured whenever it is stunned. Stun and RenderMinimap
		/// read this.
		/// </summary>
		public virtual bool IsCaptured { get { return IsStunned; } }
		public bool IsCaptureMissionTarget { get; set; }
		/// <summary>
		/// Type of Elemental damage applied to player
		/// </summary>
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		[Category("Class"), DisplayName("DamageElementalType"), Description("Type of elemental damage.")]
		public ElementalType ElementalDamageType { get; set; }
		/// <summary>
		/// RawDamage applied to player when enemy body touch him
		/// </summary>
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		[Category("Class"), DisplayName("DamageRawBody"), Description("Raw damage dealt by body.")]
		public float BodyRawDamage { get; set; }
		/// <summary>
		/// ElementalDamage applied to player when enemy bofy touch him
		/// </summary>
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		[Category("Class"), DisplayName("DamageElementalBody"), Description("Elemental damage dealt by body.")]
		public float BodyElementalDamage { get; set; }
		/// <summary>
		/// Type of Elemental damage applied to player
		/// </summary>
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		[Category("Class"), DisplayName("DamageElementalBodyType"), Description("Type of elemental damage.")]
		public ElementalType BodyElementalDamageType { get; set; }
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance"), DisplayName("HasRespawn"), Description("If false, this actor won't respawn")]
		public virtual bool HasRespawn { get; set; }
		protected virtual bool IsBig { get { return false; } }
		protected virtual float SpreadForDebrisFX { get { return 2.042035f; } }
		protected virtual bool IsCameraShakingOnDeath { get { return EnemyFlesh == EnemyFleshType.Robots; } }
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		[Category("Class"), DisplayName("EnemyFlesh"), Description("Flesh type for this enemy.")]
		public EnemyFleshType EnemyFlesh { get; set; }
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		[Category("Class"), Description("Needs an additionnal distance to respawn")]
		public float RespawnRadius { get; set; }
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		[Category("Class"), Description("Freeze health")]
		public float FreezeMaxHealth
		{
			get
			{
				if (ContextManager.Singleton.EditorMode)
					return m_fFreezeMaxHealth;
				else
					return m_fFreezeMaxHealth * m_fFreezeMaxHealthRatio;
			}
			set
			{
				m_fFreezeMaxHealth = value;
			}
		}
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		[Category("Class"), Description("When dead, respawn time")]
		public float RespawnTime { get; set; }
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		[Category("Class"), Description("When spawns are depleted, wait time")]
		public float SpawnDepletedRespawnTime { get; set; }
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		[Category("Class"), Description("Maximum respawn before long wait.")]
		public int MaxRespawn { get; set; }
		/// <summary>
		/// Shifts the local zone by the enemy through OffsetExt.
		/// </summary>
		public virtual Rectangle ViewZone { get { return mViewZone.OffsetExt(this); } }
		public byte TargetPlayerID { get; protected set; }
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
		[Category("Instance"), Description("View distance around the enemy.")]

		public Rectangle ViewDistance
		{
			get
			{
				return m_viewDistance;
			}
			set
			{
				m_viewDistance = value;
				UpdateViewZone(ViewDistance);
			}
		}

		/// <summary>
		/// Overridden by jumping subclasses. StateJump moves to JumpState+1 and StateFall to
		/// JumpState+2, and the jump animations are used from JumpAnimation to JumpAnimation+4.
		/// </summary>
		public virtual Vector3 JumpImpulse { get { return Vector3.Zero; } }
		public virtual int JumpAnimation { get { return -1; } }
		public virtual byte JumpState { get { return 0; } }
		public virtual float JumpDistance { get { return 0; } }
        public bool IsFrozen { get { return m_fFrozenTimer > 0; } }
        public bool IsStunned { get { return m_fStunTimer > 0; } }
		/// <summary>
		/// During networked play, a sync is sent only when the state machine changed and the enemy
		/// is not pending death. A living enemy is sent by the host when it is in reach of a player
		/// spawner. A dead one is sent by the peer where the damage was done locally.
		/// </summary>
		public override bool ShouldUpdateNetwork
		{
			get
			{
				if (NetworkManagerBase.Singleton != null && NetworkManagerBase.Singleton.CurrentNetState == NetworkSessionState.Playing)
				{
					return !m_bShouldBeDead && m_fsm.HasChanged
						&&
						(
							(
								PlayerSpawner.Singleton.IsInReach(m_vSectoPos, true) &&
								NetworkManagerBase.Singleton.IsHost &&
								!m_fsm.IsInState((byte)States.Dead)
							)
							||
							(
								m_fsm.IsInState((byte)States.Dead) &&
								m_bDamageDoneLocally
							)
						);
				}
				return base.ShouldUpdateNetwork;
			}
		}

		/// <summary>
		/// Returns false only in a real level, when no player can reach the enemy and it is not
		/// dead. An enemy in WaitForRespawn always ticks, so its respawn timer keeps running.
		/// </summary>
		public override bool ShouldTick
		{
			get 
			{
				return 
				 	!( 
				 	Scene2d.Active.TypeOfLevel != Scene2d.LevelType.None &&
					!PlayerSpawner.Singleton.IsObjectInPlayerReach(m_vSectoPos) &&
					!m_fsm.IsInState((byte)States.Dead)
					) || m_fsm.IsInState((byte)EnemyStates.WaitForRespawn);
			}
		}

		public virtual bool IsUsingDefaultEnemyMinimap
		{
			get { return true; }
		}

		/// <summary>
		/// Scales HP by a boost table indexed by player count minus one, capped at the last entry.
		/// For example, with 3 players max becomes (int)(max * table[2]). The editor and an empty
		/// player list leave max unchanged.
		/// </summary>
		protected virtual int AdjustMaxHPForMultiplayer(int max)
		{
			if (!ContextManager.Singleton.EditorMode && PlayerManager.Singleton.Players.Count > 0)
				max = (int)((float)max * PlayerSettings.ENEMY_MULTIPLAYER_HP_BOOST[Math.Min(PlayerManager.Singleton.Players.Count - 1, PlayerSettings.ENEMY_MULTIPLAYER_HP_BOOST.Length - 1)]);

			return max;
		}

		protected override MKDamageInfo GetShootDmg()
		{
			return new MKDamageInfo(this, RawDamage, ElementalDamage, ElementalDamageType, DamageType.Normal, false);
		}

		/// <summary>
		/// Fires along +X, then replaces the motion: gravity acceleration makes it arc, and it
		/// bounces without limit. Its max speed is gravity max plus the X part of speed. A gun
		/// range below 2 is raised to Long, and the shot is lifted by half its collision height.
		/// </summary>
		protected Projectile ShootElementalPuff(Vector3 offset, Vector3 speed, MKDamageInfo dmg)
		{
			Projectile proj = Shoot(offset, Vector3.UnitX, ProjectileSettingType.ExosuitElementalPuff, dmg);
			if (proj != null)
			{
				Vector3 maxSpeed = PlayerSettings.GRAVITY_MAX + speed*Vector3.UnitX;
				proj.GunRange = (int)GetGunRange() < 2 ? GunRange.Long : GetGunRange();
				proj.BodyComponent.Displacement.MaxSpeed = maxSpeed;
				proj.BodyComponent.Displacement.Speed = speed;
				proj.BodyComponent.Displacement.Acceleration = Paris.Game.Data.PlayerSettings.GRAVITY_ACCEL;
				proj.BounceMax = int.MaxValue;
				proj.Position -= (proj.BodyComponent.CollisionRect.Height/2) * Vector3.UnitY;
			}
			return proj;
		}

        /// <summary>
        /// Predicts the landing time by stepping copies of the body's Y speed, acceleration and max
        /// speed at 60 Hz, without moving the body. It loops while Y is under the target or the
        /// speed is still negative. The last step adds only the fraction of a step needed to reach
        /// the target.
        /// </summary>
        protected float CalculateTimeToLand(float i_fPosY)
        {
			const float TIMESTEP = 1f / 60f;
            float lTimeToLand = 0;
            float accelYOrig = BodyComponent.Displacement.Acceleration.Y;
            float maxspeedYOrig = BodyComponent.Displacement.MaxSpeed.Y;
            float speedYOrig = BodyComponent.Displacement.Speed.Y;
            float posYOrig = Position.Y;

            while (posYOrig < i_fPosY || speedYOrig < 0)
            {
                speedYOrig += accelYOrig * TIMESTEP;
                if (speedYOrig > maxspeedYOrig) speedYOrig = maxspeedYOrig;
                float hypotheticalDiffPosY = speedYOrig * TIMESTEP;
                if (posYOrig + hypotheticalDiffPosY >= i_fPosY && speedYOrig > 0)
                {
                    lTimeToLand += (i_fPosY - posYOrig) / hypotheticalDiffPosY * TIMESTEP;
                }
                else
                    lTimeToLand += TIMESTEP;
                posYOrig += hypotheticalDiffPosY;
            }

            return lTimeToLand;
        }


		#region Methods
		/// <summary>
		/// The rectangle spans from -back to front on X and from -top to down on Y. For example,
		/// front 100, back 30, top 24, down 0 gives X -30, Y -24, width 130, height 24.
		/// </summary>
		protected void UpdateViewZone(int front, int back, int top, int down)
		{
			Rectangle viewZone = Rectangle.Empty;
			viewZone.Width = front + back;
			viewZone.Height = down + top;
			viewZone.X = -back;
			viewZone.Y = -top;
			mViewZone = viewZone;
		}

		protected void UpdateViewZone(Rectangle zone)
		{
			mViewZone = zone;
		}

		protected void UpdateViewZone(int front, int back)
		{
			// Uses the body height as the top extent, or 16 when there is no body.
			int maxHeight = BodyComponent != null ? BodyComponent.CollisionRect.Height : 16;
			UpdateViewZone(front, back, maxHeight, 0);
		}

		protected void UpdateViewZone(int front, float backratio = 0.3f)
		{
			// Back is front * ratio, so front 100 gives back 30 by default. Height falls back to
			// 24 when there is no body.
			UpdateViewZone(front, (int)(front * backratio), BodyComponent != null ? BodyComponent.CollisionRect.Height : 24, 0);
		}

		protected void UpdateViewZoneRadius(int radius)
		{
			// Gives a square of side 2 * radius centred on the enemy.
			UpdateViewZone(radius, radius, radius, radius);
		}

		protected bool IsTargetOnRight()
		{
			return EnemyManager.Singleton.PlayerOnRight(this, TargetPlayerID);
		}
		
		protected bool IsTargetInViewZone()
		{
			Player target = GetTargetPlayer();
			// Returns false when there is no target player.
			return target != null ? ParisMath.Contains(ViewZone, target.Position2D) : false;
		}

		public override Rectangle GetAttackBox()
		{
			// A stunned or frozen enemy has an empty attack box, so it cannot hit anyone.
			if (IsStunned || IsFrozen)
				return Rectangle.Empty;
			else
				return base.GetAttackBox();
		}

        protected virtual bool UpdateTarget(bool thruwall = false)
        {
			TargetPlayerID = EnemyManager.Singleton.FindTarget(this, thruwall);
			return (TargetPlayerID != 255);
        }

		protected Player GetTargetPlayer()
		{
			return EnemyManager.Singleton.GetPlayer(TargetPlayerID);
		}

		/// <summary>
		/// Sets up the minimap icon, the shock and debris pools, the multiplayer HP and the render
		/// priority. It builds the kill stat name from the file name after its last backslash plus
		/// "Kills". If no GameStatsID member has that name, it logs a warning and no per-type kill
		/// stat is counted.
		/// </summary>
		public override void Init()
		{
			base.Init();
			m_minimapTargetIcon.AnimationSetPath = MINIMAP_ENEMY_ICON;
			m_minimapTargetIcon.Init();
			GameFX.AllocateFX(GameFX.Types.Shock, 3);
			if (EnemyFlesh == EnemyFleshType.Robots)
			{
				// Uses one piece per 64 units of collision area, up to 6. For example, 16x16 gives
				// 256 / 64 = 4, and 32x32 gives 16, which is capped to 6.
				mDebrisCount = Math.Min(ParisMath.Surface(CollisionBox) / 64, 6);
				GameObjectPoolManager.Singleton.AddPool(DebrisFX.DEBRIS_PROJECT_PATH, mDebrisCount);
			}

			MaxHP = AdjustMaxHPForMultiplayer(MaxHP);

			m_fPriority = GetRenderPriority() + GameRenderPriority.GetRenderPriority(GameRenderPriority.GamePriority.Enemies);

			GameStatsID killType = GameStatsID.Count;
			string stat = Filename.Substring(Filename.LastIndexOf("\\") + 1) + "Kills";
            if (Enum.TryParse<GameStatsID>(stat, out killType))
				m_killStat = killType;
			else
				log.Warn(String.Format("{0} doesn't have a kill stat associated to it.", ClassName));
		}

		/// <summary>
		/// Count means "no per-type kill stat". StateDead skips the increment in that case.
		/// </summary>
		private GameStatsID m_killStat = GameStatsID.Count;

		public override void CreateBody()
		{
            base.CreateBody();
			if (BodyComponent != null)
			{
				// The body collides only with players.
				BodyComponent.CollideWith = CollisionMask.PLAYER;
				BodyComponent.CollisionType = CollisionMask.ENEMY;
				BodyComponent.CollideWithTiles = PlayfieldMask.AI | PlayfieldMask.AI;

			}
		}

		public override CollisionMask GetAttackBoxType()
		{
			// The attack box hits players and hostages. Vulnerability is tested against ENEMY.
			return CollisionMask.PLAYER | CollisionMask.HOSTAGE; 
		}

		public override CollisionMask GetVulnerabilityType()
		{
			return CollisionMask.ENEMY;
		}

		protected override void AddStates()
		{
			base.AddStates();

			// Added after the base states so it gets the index WaitForRespawn expects.
			m_fsm.AddState(new FSM.State(StateWaitForRespawn));
		}

		/// <summary>
		/// Returns the enemy to Idle with gravity restored and clears its target, stun, freeze and
		/// respawn count. The freeze ratio is reset to 1 before the pool is refilled, so the pool
		/// goes back to its base size. Contact damage restarts at the end.
		/// </summary>
		public override void Reset()
		{
			base.Reset();

			ShowTargetMinimap = false;
			m_minimapTargetIcon.Reset();
			m_fsm.SetState((byte)States.Idle);
			if (BodyComponent != null)
			{
                BodyComponent.CollideWithTiles = PlayfieldMask.AI | PlayfieldMask.AI;
                BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;
                BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX;
				BodyComponent.Reset();
			}
			mDisplayHPWithAnalyser = true;
			TargetPlayerID = 255;
			m_iRespawnsLeft = MaxRespawn;
			m_fFrozenTimer = 0;
			m_fStunTimer = 0;
			m_fFreezeMaxHealthRatio = 1;
			mDisplayHPWithAnalyser = true;
			m_fFreezeHealth = FreezeMaxHealth;
			StartZoneDamage();
		}

		protected virtual void StartZoneDamage()
		{
			// Contact damage uses the body damage values over the collision box.
			StartZoneDamage(CollisionBox, new MKDamageInfo(this, BodyRawDamage, BodyElementalDamage, BodyElementalDamageType, DamageType.Normal, false));
		}

		/// <summary>
		/// The damage object passed in is changed in place: it is doubled for the base call and
		/// halved afterwards, so the caller gets its values back. For example, 10 becomes 20 when
		/// applied, then 10 again.
		/// </summary>
		public override bool DoDamage(GameObject2d i_hurtFrom, DamageInfo i_dmg)
		{
			// double player hits when enemy is stunned
			{
				if (IsStunned && i_dmg is MKDamageInfo)
				{
					i_dmg.Damage *= 2;
					((MKDamageInfo)i_dmg).ElementalDamage *= 2;
				}
			}

			var dmgDone = base.DoDamage(i_hurtFrom, i_dmg);
		
			if (IsStunned && i_dmg is MKDamageInfo)
			{
				i_dmg.Damage /= 2;
				((MKDamageInfo)i_dmg).ElementalDamage /= 2;
			}
			
			return dmgDone;
		}

		protected override void DoHurt(DamageInfo i_dmg)
		{
			base.DoHurt(i_dmg);

            // Hurt FX
            if (EnemyFlesh == EnemyFleshType.Meat || EnemyFlesh == EnemyFleshType.Robots)
            {
				// Meat bleeds and Robots spark. The hit comes from mLastHitPos, and a negative X
				// flips the effect.
				var meatfx = EnemyFlesh == EnemyFleshType.Meat ? GameFX.Types.Blood : GameFX.Types.HitSolid;
				if (GameFX.Available(meatfx))
				{
					GameFX hitFX = GameFX.Spawn(meatfx, Position + mLastHitPos);
					if (hitFX != null)
					{
						hitFX.Animator.HorizontalFlipped = mLastHitPos.X < 0;
						// A critical hit uses animation 4.
						if (((MKDamageInfo)i_dmg).IsCritical)
							hitFX.Animator.CurrentAnimation = 4;
						else
							hitFX.Animator.CurrentAnimation = GetRandom() % 1;
					}
				}
            }
		}

		protected override void PlayHurtSound(DamageInfo i_dmg)
		{
			base.PlayHurtSound(i_dmg);
			// Plays the extra hit sound only when the enemy is on screen. It picks the sound by
			// melee or projectile. Other sources add nothing.
			if (IsVisibleOnScreen)
			{
				if (m_lastDamageFrom == DamageFrom.Melee)
					AudioManager.Singleton.PlaySound((int)SndID.KnifeHitEnemy);
				else if (m_lastDamageFrom == DamageFrom.Projectile)
					AudioManager.Singleton.PlaySound((int)SndID.BulletHitEnemy);
			}
		}

		protected override void ReceivedElementalDamage(float i_fDmg, Paris.Game.Data.ElementalType i_elmType)
		{
			base.ReceivedElementalDamage(i_fDmg, i_elmType);
			// Only positive cryogenic damage drains the pool, and only while not already frozen.
			// For example, with base 200: the pool hits 0, the ratio becomes 1.5, the pool refills
			// to 300, and the freeze lasts 5 * 200 / 300 ≈ 3.3 s.
			if(i_elmType == ElementalType.Cryogenic && i_fDmg > 0 && FreezeMaxHealth > 0 && !IsFrozen)
			{
				m_fFreezeHealth -= i_fDmg;
				if (m_fFreezeHealth <= 0)
				{
					m_fFreezeMaxHealthRatio += FREEZE_INCREMENT_RATIO;// augmente la quatité de dommage infligé pour chaque gel
					m_fFreezeHealth = FreezeMaxHealth;
					Freeze(FREEZE_DURATION * (m_fFreezeMaxHealth /FreezeMaxHealth));
				}
			}
		}

		/// <summary>
		/// Overwrites any running freeze timer, tints the enemy for that time and stops contact
		/// damage. It saves the movement flag only when not stunned, because a stun already saved
		/// the real one.
		/// </summary>
		public void Freeze(float duration)
		{
			m_fFrozenTimer = duration;
			ApplyColorFX(FREEZE_COLOR, 192, m_fFrozenTimer, false);
			StopZoneDamage();
			if (BodyComponent != null && !IsStunned)
			{
				mPreviousRigidBodyState = BodyComponent.Displacement.Enabled;
				BodyComponent.Displacement.Enabled = false;
			}
		}

		/// <summary>
		/// Has no effect on a dead enemy. A capture-mission target (a Boss only when weak) gets its
		/// body disabled. Since Tick counts the stun down only while the body is enabled, such a
		/// target stays stunned.
		/// </summary>
		public void Stun(float i_fDuration)
		{
			if (HP > 0)
			{
                var lWasCaptured = IsCaptured;
				
				if (IsCaptureMissionTarget && (!(this is Boss) || ((Boss)this).IsWeak))
				{
					BodyComponent.Enabled = false;
				}

				ForceNetworkSync = true;

				if (i_fDuration > 0 && !IsFrozen && !IsStunned && BodyComponent != null)
				{
					mPreviousRigidBodyState = BodyComponent.Displacement.Enabled;
					BodyComponent.Displacement.Enabled = false;
				}

				// Keeps the longer of the current and the new stun, so a short stun never cuts a
				// long one.
				m_fStunTimer = Math.Max(m_fStunTimer, i_fDuration);
				StopZoneDamage();

				// The Stunned message goes out only on the change into the captured state.
				if (!lWasCaptured && IsCaptured)
					SendMessageAll((int)MessageType.Stunned, null, IsCaptureMissionTarget,IsCaptureMissionTarget);
			}
		}

		public override void Tick(float i_fDeltaTime)
		{
			// A living stunned enemy returns early, skipping the freeze countdown, contact damage
			// and the base tick.
			if (IsStunned) //has priority over freeze timer
			{
				if (HP > 0)
				{
					if (BodyComponent.Enabled)
						m_fStunTimer -= i_fDeltaTime;

					m_stunfxtimer -= i_fDeltaTime;
					if (m_stunfxtimer < 0)
					{
						// Inflating by minus half the width leaves a zero-width column at the
						// horizontal centre, trimmed 12 units at the top and bottom. Shocks appear
						// along that line.
						var collisionRect = CollisionBox.OffsetExt(Position2D);
						collisionRect.Inflate(-collisionRect.Width / 2,  -12);

						Vector3 rndpos = collisionRect.GetRandom().ToVector3();
						GameFX fx = GameFX.Spawn(GameFX.Types.Shock, rndpos);

						fx.Animator.HorizontalFlipped = mLastHitPos.X < 0;
						fx.Animator.CurrentAnimation = IsBig ? 0 : 1;
						fx.SetPriorityOverride(this.GetRenderPriority() - 0.0009999999f);

						// The next shock spawns after 75% of the current one's animation, so they
						// overlap.
						m_stunfxtimer = fx.Animator.CurrentAnimationDuration * .75f;
					}

					if (m_fStunTimer <= 0)
					{
                        // If the enemy is still frozen, the freeze branch restores movement and
                        // damage later instead.
                        if (!IsFrozen)
						{
							StartZoneDamage();							
							if (BodyComponent != null)
								BodyComponent.Displacement.Enabled = mPreviousRigidBodyState;

							if (NetworkManagerBase.Singleton.IsHost)
								ForceNetworkSync = true;
						}
					}
					return;
				}
				// The enemy died while stunned: restore movement and clear the stun so the freeze
				// branch and the base tick run.
				BodyComponent.Displacement.Enabled = mPreviousRigidBodyState;
				m_fStunTimer = 0;
			}

            if (IsFrozen)
            {
				if (HP > 0)
				{
					m_fFrozenTimer -= (float)i_fDeltaTime;

                    if (m_fFrozenTimer <= 0)
                    {
                        // Stays held if a stun was applied during the freeze.
                        if (!IsStunned)
                        {
							StartZoneDamage();                        	
                            if (BodyComponent != null)
                                BodyComponent.Displacement.Enabled = mPreviousRigidBodyState;

							if (NetworkManagerBase.Singleton.IsHost)
								ForceNetworkSync = true;
                        }
                    }
                    TickColorFX(i_fDeltaTime);
					return;
				}
                // The enemy died while frozen: clear the freeze, restore movement and remove the
                // tint.
                m_fFrozenTimer = 0;
                BodyComponent.Displacement.Enabled = mPreviousRigidBodyState;
                StopColorFX();
            }

			// Contact damage is processed only while the enemy is alive and its body is enabled.
			if (!IsDead && HP > 0 && BodyComponent != null && BodyComponent.Enabled)
			{
				ProcessZoneDamage();
			}

			m_minimapTargetIcon.Tick(i_fDeltaTime);
            base.Tick(i_fDeltaTime);
        }

		/// <summary>
		/// Returns true only when the enemy is outside every player's view grown by RespawnRadius.
		/// The view is the camera centre ± size / zoom / 2, or the screen half size around the
		/// player if there is no camera. For example, a 640x360 view at zoom 1 with radius 48
		/// requires more than 368 horizontally or more than 228 vertically. With no players it
		/// returns true.
		/// </summary>
		private bool IsOutsideOfViewToRespawn()
		{
			foreach (Player player in PlayerSpawner.Singleton.Players)
			{
				Vector2 viewCenter = player.Position2D;
				Vector2 halfViewSize = Vector2.Zero;
				if (player.Camera != null)
				{
					viewCenter = player.Camera.CenterPos;
					halfViewSize = player.Camera.Size / player.Camera.Zoom / 2f;
				}
				else
					halfViewSize = Constants.GAME_SCREENSIZE / 2f;

				Vector2 diff = Position2D - viewCenter;
				if (Math.Abs(diff.X) < halfViewSize.X + RespawnRadius && Math.Abs(diff.Y) < halfViewSize.Y + RespawnRadius)
				{
					return false;
				}
			}
			return true;
		}

		private AnimatedObject2d m_minimapTargetIcon = new AnimatedObject2d();
		public bool ShowTargetMinimap { get; set; }

		#endregion

		#region StateMethods
		/// <summary>
		/// On entry, drops loot, clears the freeze and target, and shakes the camera or throws
		/// debris where set. Stats go to the last damaging player, but only on the peer that did
		/// the damage (or always for a Boss) and only in a real level.
		/// </summary>
		public override void StateDead(Paris.System.FSM.FSM.StateStep i_stateStep, float i_fDeltaTime){
			base.StateDead(i_stateStep, i_fDeltaTime);
			switch (i_stateStep) {
				case FSM.StateStep.Constructor:
					DropLoot();
					m_fFrozenTimer = 0;
					TargetPlayerID = 255;
					if (IsCameraShakingOnDeath && IsVisibleOnScreen)
						Scene2d.Active.ApplyGeneralCameraShakeInRange(Position2D, 480f, new Vector2(0, 1.5f), .1f);


					if (EnemyFlesh == EnemyFleshType.Robots && SpreadForDebrisFX != 0f)
						DebrisFX.Spawn(DebrisFX.Materials.Metal, mDebrisCount, 300, Position, -Vector3.UnitY, SpreadForDebrisFX);
 
					if ((m_bDamageDoneLocally || this is Boss) &&
						PlayerSpawner.Singleton != null &&
						Scene2d.Active.TypeOfLevel != Scene2d.LevelType.None)
					{

						Player player = PlayerSpawner.Singleton.GetPlayerByID(m_iLastDamageFrom);
						if (player != null)
						{
                            if(m_killStat != GameStatsID.Count)
                                StatsManagerBase.Singleton.IncrementStat(player.CurrentSave, (int)m_killStat, 1f);

							// Animals count only toward their own kill stat, not toward the total
							// kills used for achievements.
							if (!(this is Animal))
							{
								var totalKills = (int)StatsManagerBase.Singleton.IncrementStat(player.CurrentSave, (int)GameStatsID.EnemyKills, 1);

								if (totalKills >= AchievementsData.ACHIEVEMENTINFO[(int)AchievementID.Executioner].m_iRequirement)
									AchievementManager.Singleton.UnlockAchievement((int)AchievementID.Executioner, player.PlayerNetID);

								if (totalKills >= AchievementsData.ACHIEVEMENTINFO[(int)AchievementID.GrimReaper].m_iRequirement)
									AchievementManager.Singleton.UnlockAchievement((int)AchievementID.GrimReaper, player.PlayerNetID);
							}
						}
					}
					break;
				case FSM.StateStep.Tick:
					// With HasRespawn, a dead enemy moves straight on to WaitForRespawn.
					if (IsDead){
						if(HasRespawn)
						{
						    m_fsm.ChangeState((byte)EnemyStates.WaitForRespawn);
						}
					}
					break;
				case FSM.StateStep.Destructor:
					break;
			}
		}

		/// <summary>
		/// On entry, the body is disabled and the short timer is used while respawns remain. With
		/// MaxRespawn 10, deaths one to ten wait RespawnTime, and the eleventh waits
		/// SpawnDepletedRespawnTime and refills the count.
		/// </summary>
		public virtual void StateWaitForRespawn(Paris.System.FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					mDisplayHPWithAnalyser = false;
					BodyComponent.Enabled = false;

					if (m_iRespawnsLeft <= 0)
					{
						m_iRespawnsLeft = MaxRespawn;
						m_fLocalTimer = SpawnDepletedRespawnTime;
					}
					else
					{
						m_fLocalTimer = RespawnTime;
						--m_iRespawnsLeft;
					}

					//if enemy is moved then killed, lets respawn him at its initial position
					Position = InitialPosition;
					break;
				case FSM.StateStep.Tick:
					// Only the host counts down and respawns. Clients follow through the network
					// state.
					if (NetworkManagerBase.Singleton.IsHost)
					{
						if (m_fLocalTimer < 0 && Scene2d.Active.TypeOfLevel != Scene2d.LevelType.None)
						{
							// si enemy est à l'écran, on attend
							if (IsOutsideOfViewToRespawn())
							{
								// get some reset state to then respawn : the respawn timer & maxrespawn counter
								var leftresp = m_iRespawnsLeft;
								var showTargetMinimap = ShowTargetMinimap;
								Reset();
								ShowTargetMinimap = showTargetMinimap;
                            	m_iRespawnsLeft = leftresp;
							}
						}
						else
						{
							m_fLocalTimer -= i_fDeltaTime;
						}
					}
					break;
				case FSM.StateStep.Destructor:
					// Leaving this state re-enables the body and contact damage.
					BodyComponent.Enabled = true;	
					StartZoneDamage();
					break;
			}		
		}

        /// <summary>
        /// Aims to land JumpDistance ahead in the facing direction, back at the starting Y. The
        /// horizontal max speed is distance / flight time, for example 120 / 0.8 s = 150. Movement
        /// stays off until the take-off animation ends, and only AI tiles collide during the jump.
        /// </summary>
        public virtual void StateJump(Paris.System.FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    cz = Position.X + (IsFacingRight ? JumpDistance : -JumpDistance);
                    BodyComponent.Displacement.Speed = JumpImpulse;
                    BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;
                    BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX;
                    Animator.CurrentAnimation = JumpAnimation;
                    BodyComponent.Displacement.Enabled = false;

                    // trajectory helper
                    {
                        // first get addressed time to land
                        float timetoland = CalculateTimeToLand(Position.Y);
                        // distance * addressed traject : val/sec
                        float diffposX = cz - Position.X;
                        float targetVelocity = diffposX / timetoland;
                        BodyComponent.Displacement.MaxSpeed = new Vector3(targetVelocity, BodyComponent.Displacement.MaxSpeed.Y, 0);
                    }
                    mPreJumpPlayfieldMask = BodyComponent.CollideWithTiles;
                    BodyComponent.CollideWithTiles = PlayfieldMask.AI;

                    break;
				case FSM.StateStep.Tick:
					// If the direction to cz no longer matches the horizontal speed sign, the
					// enemy has passed its landing X, so horizontal speed is stopped and it snaps
					// to cz.
					if (cz != 0 && BodyComponent.Displacement.MaxSpeed.X != 0)
					{
						float diffposX = cz - Position.X;
						if (Math.Sign(diffposX) != Math.Sign(BodyComponent.Displacement.MaxSpeed.X))
						{
							BodyComponent.Displacement.MaxSpeed = new Vector3(0, BodyComponent.Displacement.MaxSpeed.Y, 0);
							Position = new Vector3(cz, Position.Y, Position.Z);
						}
					}

                    // Offset 0 is take-off and offset 1 is rising. Once the Y speed turns
                    // positive, the fall state begins.
                    switch (Animator.CurrentAnimation - JumpAnimation)
                    {
                        case 0:
                          if (Animator.Finished)
                          {
                            BodyComponent.Displacement.Enabled = true;
                            Animator.CurrentAnimation++;
                            if (this is Exosuit || this is WarDroid)
                            {
                                if (IsVisibleOnScreen)
                                    AudioManager.Singleton.PlaySound(69);
                            }
						  }
						  break;
                        case 1:
                            if (BodyComponent.Displacement.Speed.Y > 0)
                                m_fsm.ChangeState((byte)(JumpState+1));
							break;
                    }
					break;
                case FSM.StateStep.Destructor:
                    BodyComponent.Displacement.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// Plays fall animation +2, then +3 with the pre-jump tile mask restored. It lands once it
        /// is moving down and blocked below (PlayfieldCollision.Y &lt; 0).
        /// </summary>
        public virtual void StateFall(Paris.System.FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = JumpAnimation+2;
					break;
                case FSM.StateStep.Tick:
					if (cz != 0 && BodyComponent.Displacement.MaxSpeed.X != 0)
					{
						float diffposX = cz - Position.X;
						if (Math.Sign(diffposX) != Math.Sign(BodyComponent.Displacement.MaxSpeed.X))
						{
							BodyComponent.Displacement.MaxSpeed = new Vector3(0, BodyComponent.Displacement.MaxSpeed.Y, 0);
							Position = new Vector3(cz, Position.Y, Position.Z);
						}
					}

                    if (Animator.CurrentAnimation - JumpAnimation == 2)
                    {
                        if (Animator.Finished)
                        {
                            Animator.CurrentAnimation = JumpAnimation + 3;
                            BodyComponent.CollideWithTiles = mPreJumpPlayfieldMask;
                        }
                    }
                    if (BodyComponent.Displacement.Speed.Y >= 0 && BodyComponent.PlayfieldCollision.Y < 0)
                        m_fsm.ChangeState((byte)(JumpState+2));

					break;
				case FSM.StateStep.Destructor:
					break;
			}
		}

        /// <summary>
        /// Plays landing animation +4 and resets gravity limits. Big enemies shake the camera when
        /// on screen. It goes to Dead if HP ran out, otherwise to Idle after the animation.
        /// </summary>
        public virtual void StateLand(Paris.System.FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
               case FSM.StateStep.Constructor:
                    // P-Landing animation
                    Animator.CurrentAnimation = JumpAnimation+4;
                    
                    BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX;
                    BodyComponent.Displacement.Speed = PlayerSettings.GRAVITY_ACCEL;

                    if(IsBig && IsVisibleOnScreen) Scene2d.Active.ApplyGeneralCameraShakeInRange(Position2D, 800f, new Vector2(0, 5), 0.3f);
					break;
                case FSM.StateStep.Tick:
					if (HP <= 0)
						GoToDeadState(false);
                    else if (Animator.Finished)
                        m_fsm.ChangeState((byte)States.Idle);
					break;
				case FSM.StateStep.Destructor:
					break;
			}
		}

		/// <summary>
		/// The write order must match ReadPacket exactly: flip, target, base data, stun timer,
		/// movement flag.
		/// </summary>
		public override void WritePacket(BinaryWriter i_packetWriter)
		{
			i_packetWriter.Write(HorizontalFlipped);
			i_packetWriter.Write(TargetPlayerID);
			base.WritePacket(i_packetWriter);
			i_packetWriter.Write(m_fStunTimer);
			i_packetWriter.Write(mPreviousRigidBodyState);
		}

		public override bool ReadPacket(BinaryReader i_packetReader)
		{
			HorizontalFlipped = i_packetReader.ReadBoolean();
			TargetPlayerID = i_packetReader.ReadByte();
			// Saved before the base read so the received target survives anything the base read
			// changes.
			var tmpTargetPlayerID = TargetPlayerID; // request unsynched beacuse we must keep tick state from server
			var b = base.ReadPacket(i_packetReader);
			// On failure, the stun timer and movement flag are left unread.
			if (!b)
				return b;

			TargetPlayerID = tmpTargetPlayerID;
			m_fStunTimer = i_packetReader.ReadSingle();
			mPreviousRigidBodyState = i_packetReader.ReadBoolean();
			return b;
		}
		public override bool CanNetworkChangeToState(byte i_newState)
		{
            // A dead enemy accepts only WaitForRespawn from the network, so a packet cannot bring
            // it straight back to another state.
            if (m_fsm.IsInState((byte)States.Dead))
                return i_newState == (byte)EnemyStates.WaitForRespawn;
            else
				return base.CanNetworkChangeToState(i_newState);
		}
		#endregion

		#region Map editor

		public override void RenderEditor()
		{
			base.RenderEditor();
			if (Selected)
			{
				Renderer.Singleton.DrawRectangle(ViewZone, Color.Beige);
			}
		}
		public override void RenderDebug()
		{
			base.RenderDebug();
			// Draws the view zone and a red 2x2 marker at the body's collision centre.
			if (!ViewZone.IsEmpty && !IsDead && IsVisibleOnScreen)
			{
				Renderer.Singleton.DrawRectangle(ViewZone, Color.Beige);
				Renderer.Singleton.DrawRectangle(new Rectangle(-1, -1, 2, 2).OffsetExt(BodyComponent.GetCollisionAtWorldPos().Center.ToVector2()), Color.Red);
			}
		}

		#endregion

		public override void RenderMinimap(Rectangle i_zone, float i_fScale)
		{
			base.RenderMinimap(i_zone, i_fScale);
			// draw icons only if target is visible, other dead or beeing captured
			if (ShowTargetMinimap && IsUsingDefaultEnemyMinimap && !IsDead && (!IsCaptureMissionTarget ||!IsCaptured))
			{
				// Uses the body's collision centre scaled to the minimap, or the base conversion
				// when there is no body.
				Vector2 convertedPos = BodyComponent != null ? BodyComponent.GetCollisionAtWorldPos().Center.ToVector2() * i_fScale : GetMinimapConvertedPos(i_fScale);
				// draw dot if and only if object is visible on minimap
				if (i_zone.Contains((int)convertedPos.X, (int)convertedPos.Y))
				{
					m_minimapTargetIcon.SetPosition(convertedPos);
					m_minimapTargetIcon.Render();
				}
			}
		}
    }
}
