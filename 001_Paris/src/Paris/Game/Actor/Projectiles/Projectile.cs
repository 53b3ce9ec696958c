using System;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Graphics;
using Paris.Engine.Messaging;
using Paris.Engine.Physic;
using Paris.Engine.Scene;
using Paris.Engine.System.Networking;
using Paris.Engine.Types;
using Paris.Damage;
using Paris.AnimationData;
using Paris.Game.Data;
using Paris.System.FSM;
using Microsoft.Xna.Framework;
using NLog;

namespace Paris.Game.Actor.Projectiles
{
	/// <summary>
	/// Pooled shot actor. Pierce, homing, bounce, fragment and similar behaviours come from the
	/// flags of its ProjectileSettingType and are read fresh on each property access.
	/// </summary>
	public class Projectile : Actor2d, IDeflectable
	{
		#region Enumerations

		/// <summary>
		/// How ForceRotate snaps the facing angle. Pi keeps the rotation at zero and mirrors the
		/// sprite horizontally instead.
		/// </summary>
		public enum DirectionSnap
		{
			None = 0,
			QuarterPi = 1,
			HalfPi = 2,
			Pi = 3,
		}

		/// <summary>
		/// Custom starts where the base states end, so subclasses can add their own states without
		/// clashing.
		/// </summary>
		protected enum States
		{
			// This state is used to setup the projectile
			Idle = 0, 

			// Bad name... this state is used for death even if it doesn't mean the bullet
			// was deleted
			Dead, 
			
			// Animation inhibitor to allow death animation to be played before disappearance
			Disappear, 
			Count,
			Custom = Count
		}

		#endregion


		#region Constants

		/// <summary>
		/// Homing lerp rates, scaled by the frame delta. Enemy shots turn faster than friendly
		/// ones.
		/// </summary>
		private const float HOMING_SPEED = 5.0f;
		private const float HOMING_ENEMY_SPEED = 9.0f;
		/// <summary>
		/// Homing search radius squared, so distances can be compared without a square root. 90000
		/// is 300 pixels.
		/// </summary>
		private const float MAX_HOMING_DISTANCE_SQUARED = 90000.0f;

		/// <summary>
		/// Fragments are fired 45 degrees apart, and 8 of them make a full circle.
		/// </summary>
		protected const int FRAGMENT_COUNT = 8;

		#endregion


		#region Members

		private static Logger log = LogManager.GetCurrentClassLogger();


		private Vector3 m_vStartPos = Vector3.Zero;
		private ProjectileSettingType m_projectileSettings = ProjectileSettingType.Player;
		private GameObject2d m_target = null;
		private Vector3 m_vPreviousSpeed = Vector3.Zero;
		private Vector3 m_vPreviousPos = Vector3.Zero;
		private float m_fExplodePriority = 0.0f;

		private PrioritySettings.Priority m_ObjPriority;
		private int m_bounceCount = 0;
		private int m_iFindTargetDelay = 0;

		private bool mDeflected;
		private int mBounceMax;
		#endregion


		#region Properties
		/// <summary>
		/// Has the projectile been killed by any means?
		/// </summary>
		public bool Dead
		{
			// Death is only tracked through Active. The Dead and Disappear states still count as
			// alive until their animation finishes.
			get { return !this.Active; }
		}


		public override bool SendReliable
		{
			get
			{
				// Shots are sent unreliably. Spawn broadcasts a lost or late shot once and never
				// resends it.
				return false;
			}
		}


		/// <summary>
		/// For the not so impressive menu purpose, Displacement object used to set the 
		/// projectile's position. We don't want to bother giving it a body component because
		/// it's not really a "living" object and neither it's taking part into game
		/// </summary>
		public Vector3Displacement MenuDisplacement
		{
			get { return mMenuDisplacement; }
			private set { mMenuDisplacement = value; }
		}
		private Vector3Displacement mMenuDisplacement;


		/// <summary>
		/// Owner's identity: A reference to the character which shot it
		/// </summary>
		public Character Owner
		{
			get { return mOwner; }
			protected set { mOwner = value; }
		}
		private Character mOwner;


		public override GameRenderPriority.GamePriority GamePriority
		{
			get
			{
				return IsFriendly ? GameRenderPriority.GamePriority.PlayerProjectile : GameRenderPriority.GamePriority.EnemyProjectile;
			}
		}

		public override PrioritySettings.Priority ObjectPriority
		{
			get { return m_ObjPriority; }
		}


		/// <summary>
		/// Number of times the bullets can hit the ground
		/// </summary>
		public int BounceMax
		{
			get { return mBounceMax; }
			// Setting the maximum also refills the remaining bounce count, so Reset and the
			// constructor both start fresh.
			set 
			{
				mBounceMax = value;
				m_bounceCount = mBounceMax;
			}
		}


		/// <summary>
		/// Is the projectile from the player or from the enemies?
		/// </summary>
		public bool IsFriendly
		{
			get { return mIsFriendly; }
			private set { mIsFriendly = value; }
		}
		private bool mIsFriendly;


		/// <summary>
		/// Can pass through level walls?
		/// </summary>
		protected bool PassthruWalls
		{
			// Write-only. It has no effect until a body exists, because priority and tile masks
			// live on the body.
			set
			{
				if (BodyComponent != null)
				{
					// Because we've allocated so many bullets, 
					// prioritize other MAPOBJECT over bullets as well
					if (value)
					{
						m_ObjPriority = PrioritySettings.Priority.Bottom;

						// Bullet shouldn't collide with jump-thru tiles
						BodyComponent.CollideWithTiles &= ~PlayfieldMask.FALLTHRU;
					}
					else
					{
						// set physical priority, so that it can go through any physical tiles
						// that might be beyond it's start point
						m_ObjPriority = base.ObjectPriority;

						// Bullet shouldn't normaly collide with unpassable background tiles
						// but will scrape along floor tiles for the sake of better management
						// of glitches.  It's also needed by some of the homing implementations.
						BodyComponent.CollideWithTiles |= PlayfieldMask.FALLTHRU;
						BodyComponent.CollideWithTiles |= PlayfieldMask.PHYSICALS;
					}
				}
			}
		}

		/// <summary>
		/// Can this projectile pass thru enemies?
		/// </summary>
		public bool IsPiercing
		{
			get { return Data.BulletData.GetInfo(m_projectileSettings).Flags.HasFlag(BulletFlags.Pierce); }
		}


		/// <summary>
		/// Is this projectile actively turning towards the nearest enemy?
		/// </summary>
		public bool IsHoming
		{
			get { return Data.BulletData.GetInfo(m_projectileSettings).Flags.HasFlag(BulletFlags.Homing); }
		}


		/// <summary>
		/// Will this projectile explode into multiple projectiles on death?
		/// </summary>
		public bool IsFragment
		{
			get { return Data.BulletData.GetInfo(m_projectileSettings).Flags.HasFlag(BulletFlags.Fragment); }
		}


		/// <summary>
		/// Is this projectile a lowramage sidearm round?
		/// </summary>
		public bool IsLead
		{
			get { return Data.BulletData.GetInfo(m_projectileSettings).Flags.HasFlag(BulletFlags.LeadShot); }
		}


		/// <summary>
		/// Will this projectile ricochet off of walls?
		/// </summary>
		public bool IsBouncing
		{
			get { return Data.BulletData.GetInfo(m_projectileSettings).Flags.HasFlag(BulletFlags.Bounce); }
		}


		/// <summary>
		/// Does this projectile use an animation that cycles between in-air and on-death?
		/// </summary>
		public bool UseCyclingAnim
		{
			get { return Data.BulletData.GetInfo(m_projectileSettings).Flags.HasFlag(BulletFlags.UseCyclingAnim); }
		}


		/// <summary>
		/// Will this projectile create a huge explosion animation on death?
		/// </summary>
		public bool IsExplodingOnDeath
		{
			get { return Data.BulletData.GetInfo(m_projectileSettings).Flags.HasFlag(BulletFlags.BigExplosionOnDeath); }
		}


		/// <summary>
		/// Will this projectile adjust it's direction on spawn?
		/// </summary>
		public bool RotateOnSpawn
		{
			get { return Data.BulletData.GetInfo(m_projectileSettings).Flags.HasFlag(BulletFlags.RotateOnSpawn); }
		}


		/// <summary>
		/// Can this projectile destroy enemy bullets?
		/// </summary>
		public bool DeflectOtherProjectiles
		{
			get { return Data.BulletData.GetInfo(m_projectileSettings).Flags.HasFlag(BulletFlags.DeflectOtherProjectiles); }
		}

		/// <summary>
		/// Can this projectile be deflected by a knife?
		/// </summary>
		public bool KnifeCanDeflect
		{
			get { return Data.BulletData.GetInfo(m_projectileSettings).Flags.HasFlag(BulletFlags.KnifeDeflect); }
		}


		/// <summary>
		/// Sound index for hit audio
		/// </summary>
		public int HitSound
		{
			get { return mHitSound; }
			set { mHitSound = value; }
		}
		private int mHitSound;

		// Number of pixels travelled by projectile
		public float TravelledDistance
		{
			get { return mTravelledDistance; }
			private set { mTravelledDistance = value; }
		}
		private float mTravelledDistance;


		public GunRange GunRange
		{
			get{ return mGunRange; }
			set{ mGunRange = value; }
		}
		private GunRange mGunRange;

		public float BulletRange
		{
			// GunRange is cast straight to an index into BULLET_RANGE, so every GunRange value
			// needs an entry there.
			get { return BulletData.BULLET_RANGE[(int)GunRange]; }
		}


		/// <summary>
		/// Projectile constantly changes rotation based on movement direction
		/// </summary>
		public bool RotateToDirection
		{
			get { return Data.BulletData.GetInfo(m_projectileSettings).Flags.HasFlag(BulletFlags.RotateToDirection); }
		}


		// Getting animation index with possible modification based on elements
		private int BulletAnimation
		{
			get
			{
				// With ElementalAffectAnim, the animation index moves in steps of 3 per element.
				// For ElmType 1 the offset is (1+1)*3 = 6.
				int bulletAnimation = Data.BulletData.GetInfo(m_projectileSettings).BulletAnimation;

				MKDamageInfo mkDmgInfo = m_attackBoxDmgInfo as MKDamageInfo;

				if (mkDmgInfo != null)
				{
					// ElementalType.Count means "no element". Zero elemental damage also keeps the
					// base animation.
					if (mkDmgInfo.ElmType != Data.ElementalType.Count && mkDmgInfo.ElementalDamage > 0.0f)
					{
						// affect animation based on elemental damage info
						if (Data.BulletData.GetInfo(m_projectileSettings).Flags.HasFlag(BulletFlags.ElementalAffectAnim))
						{
							// animation order in sprite is: normal, fire, ice, electric
							// projectile's animations are in groups of three. i.e.:
							// pistol normal is anim 0, pistol fire is anim 3, pistol ice is 6, 
							// and pistol electric is 9.
							// So adding 3 for each index in the data
							bulletAnimation += ((int)mkDmgInfo.ElmType + 1) * 3;
						}
					}
				}
				
				return bulletAnimation;
			}
		}

		#endregion


		#region Methods

		/// <summary>
		/// Creates a projectile from its settings
		/// </summary>
		public Projectile()
		{
			// Five ground hits before a bouncing shot vanishes. Reset restores the same value when
			// the shot is reused.
			BounceMax = 5;
			TravelledDistance = 0.0f;
			IsFriendly = false;
			MenuDisplacement = new Vector3Displacement();
			Owner = null;
			GunRange = GunRange.Long;
		}


		/// <summary>
		/// Subscribing to all proper states
		/// </summary>
		protected override void AddStates()
		{
			base.AddStates();

			m_fsm.AddState(new FSM.State(StateIdle));
			m_fsm.AddState(new FSM.State(StateDead));
			m_fsm.AddState(new FSM.State(StateDisappear));
		}


		/// <summary>
		/// Preparing to to it's job
		/// </summary>
		public override void Init()
		{
			// Only the first Init reserves the elemental effect. Pooled shots can be initialised
			// again without allocating more.
			if (!this.Initialized)
				GameFX.AllocateFX(GameFX.Types.Elemental, 1);

			base.Init();
		}


		/// <summary>
		/// Sets up the body and its collision settings
		/// </summary>
		public override void CreateBody()
		{
			base.CreateBody();

			// Applied again here because the body did not exist when IsFriendly was set.
			SetFriendly(IsFriendly);

			if (BodyComponent != null)
			{
				// We don't detect bounds because we won't produce landing particles
				BodyComponent.CollideWithTiles = PlayfieldMask.FALLTHRU | PlayfieldMask.PHYSICALS;
				BodyComponent.CollideWith = CollisionMask.PLAYER;

				BodyComponent.CollisionType = CollisionMask.ENEMY;
			}
		}


		public override CollisionMask GetAttackBoxType()
		{
			// Friendly and hostile shots use different attack-box masks, so each only hits the
			// opposite side.
			CollisionMask mask = CollisionMask.PROJECTILE | (IsFriendly ? CollisionMask.ENEMY : CollisionMask.PLAYER);

			// if can destroy... we gotta send it as destroyable too
			if (DeflectOtherProjectiles)
				mask |= CollisionMask.ENEMY;

			return mask;
		}


		public override CollisionMask GetVulnerabilityType()
		{
			return CollisionMask.ENEMY;
		}


		/// <summary>
		/// Decrements it's hp and take invincibility from attacker if applicable
		/// </summary>
		public override bool DoDamage(GameObject2d i_hurtFrom, DamageInfo i_dmg)
		{
			// If the base rejects the hit, nothing is recorded or sent.
			if (!base.DoDamage(i_hurtFrom, i_dmg))
				return false;

			// prepare for next frame collision
			AddHitToProcessed(i_dmg.DamageID);

			// I have many owners, but they forsake me...
			SendMessage(i_hurtFrom, (int)MessageType.DidDamage, null);

			return true;
		}


		public void Deflect()
		{
			// Default deflection turns the shot 135 degrees.
			Deflect(135.0f);
		}

		/// <summary>
		/// Deflects the projectile in the screen.  Angle is clockwise, starting with pointing down.
		/// </summary>
		public void Deflect(float angle)
		{
			// Only the first deflection turns the shot. A second deflection kills it instead.
			if (!mDeflected)
			{
				if (IsVisibleOnScreen)
					AudioManager.Singleton.PlaySound(25);

				if (!IsBouncing)
				{
					// The sign of the angle follows the horizontal direction, so a deflected shot
					// always turns back the same way relative to its heading.
					float theta = ParisMath.DegreeToRadian(BodyComponent.Displacement.Speed.X > 0 ? -angle : angle);

					Matrix m = Matrix.CreateRotationZ(theta);

					BodyComponent.Displacement.Speed = Vector3.Transform(BodyComponent.Displacement.Speed, m);
					// MaxSpeed is rotated with Speed, because an unrotated cap would clamp the new
					// heading.
					BodyComponent.Displacement.MaxSpeed = Vector3.Transform(BodyComponent.Displacement.MaxSpeed, m);

					ForceRotate(BodyComponent.Displacement.Speed);
				}
				else // Full bounce?
				{
					// Bouncing shots are mirrored horizontally instead of being rotated.
					Animator.HorizontalFlipped = !Animator.HorizontalFlipped;

					BodyComponent.Displacement.Speed = ParisMath.InvertX(BodyComponent.Displacement.Speed);
					BodyComponent.Displacement.MaxSpeed = ParisMath.InvertX(BodyComponent.Displacement.MaxSpeed);
				}

				// Don't track targets after deflection
				m_target = null;

				// Any deflection records called more than once are safely disabled.
				mDeflected = true;
			}
			else
			{
				// Reaching here means the shot was already deflected once.
				Kill();
			}
		}


		/// <summary>
		/// Shut down and lifeless
		/// </summary>
		public virtual void Kill()
		{
			// Kill is safe to repeat. Re-entering Dead would restart its animation and respawn its
			// fragments.
			if (!m_fsm.IsInState((int)States.Dead))
			{
				m_fsm.ChangeState((int)States.Dead);
			}
		}


		/// <summary>
		/// Determine what happens when the bullet connects with an attack box of some kind.
		/// Piercers will keep going, while normal bullets will die.
		/// </summary>
		public override void AttackBoxCollided(GameObject2d i_attackee)
		{
			base.AttackBoxCollided(i_attackee);

			// Only Normal damage ends the shot on contact. Piercing damage carries on through
			// targets.
			if (!IsPiercing && m_attackBoxDmgInfo.TypeOfDamage == DamageType.Normal)
			{
				// Any piercers will pass thru enemies and kill only the first one but anything 	
				// else will die
				Kill();
			}
		}


		public override void ProcessMessage(ParisObject i_sender, int i_messageType, MessageExtraInfo i_param)
		{
			base.ProcessMessage(i_sender, i_messageType, i_param);

			switch ((MessageType)i_messageType)
			{
				case MessageType.DidDamage:

					// A shot that deflects others turns the struck shot around instead of
					// crediting its owner with a hit.
					if (DeflectOtherProjectiles && i_sender is IDeflectable)
					{
						IDeflectable thing = i_sender as IDeflectable;

						// We don't want to deflect our own bullets...
						if (IsFriendly ^ thing.IsFriendly)
						{
							thing.Deflect();
						}
					}
					else if (Owner != null)
					{
						// To give owner a chance to add bonuses to the score
						SendMessage(Owner, (int)MessageType.DidDamage, null);

						// Spawns Elemental particles and applies status effects for bullets
						GameFX.SpawnElementalFX(m_attackBoxDmgInfo as MKDamageInfo, this, i_sender as Character);
					}

					break;
			}
		}


		public override void Reset()
		{
			base.Reset();

			BounceMax = 5;
			// -1 means no hit sound. StateDead checks for it before playing anything.
			HitSound = -1;
			TravelledDistance = 0.0f;
			m_vPreviousSpeed = Vector3.Zero;
			// SetState rather than ChangeState, so a pooled shot starts its next use in Idle.
			m_fsm.SetState((int)States.Idle);

			// Allow someone else to be deflected
			mDeflected = false;
			m_target = null;
		}

		/// <summary>
		/// CollideWith stays Player whichever side the shot is on. Only IsFriendly changes.
		/// </summary>
		public void SetFriendly(bool i_bFriendly)
		{
			IsFriendly = i_bFriendly;

			if (BodyComponent != null)
				BodyComponent.CollideWith = CollisionMask.PLAYER;
		}


		/// <summary>
		/// Spawns the projectile in the level
		/// </summary>
		private void Shoot(Character i_owner, MKDamageInfo i_dmgInfo, ProjectileSettingType i_projectileSetting,
			Vector3 i_vSpeed)
		{
			// Staggering acquisition lookup...
			m_iFindTargetDelay = ParisMath.GetRandom(0, 20);


			// Who dragged me here?
			Owner = i_owner;
			// Must be set before the flag properties below are read, because they look up these
			// settings.
			m_projectileSettings = i_projectileSetting;

			if (i_owner != null)
			{
				SetFriendly(i_owner.IsFriendly);

				GunRange = i_owner.GetGunRange();
			}
			else
			{
				// A shot without an owner is treated as friendly and given the longest range.
				SetFriendly(true);

				// Just in case...
				GunRange = GunRange.Extreme;
			}

			// Without a body, movement is written to the menu displacement.
			Vector3Displacement disp = MenuDisplacement;

			if (BodyComponent != null)
				disp = BodyComponent.Displacement;

			// Setting up movement...
			disp.Speed = i_vSpeed;

			// Not sure why this won't proc as an initialization below... guess it doesn't like a default max speed
			// of 0,0,0
			if (RotateToDirection)
				ForceRotate(i_vSpeed);

			if (RotateOnSpawn)
				ForceRotate(i_vSpeed, DirectionSnap.QuarterPi);

			if (IsBouncing)
			{
				// Refill the bounce count for this shot.
				m_bounceCount = BounceMax;

				if (BodyComponent != null)
				{
					// bullets spawned in mid-air... bounce on everything
					// 384 is the minimum speed Pocket D possesses while airborne...
					if (i_vSpeed.Y <= 384 && !Data.BulletData.GetInfo(m_projectileSettings).Flags.HasFlag(BulletFlags.DoesntBounceOnJumpThru))
						BodyComponent.CollideWithTiles = PlayfieldMask.FALLTHRU | PlayfieldMask.BULLETKILL | PlayfieldMask.PHYSICALS;
					else
						BodyComponent.CollideWithTiles = PlayfieldMask.FALLTHRU | PlayfieldMask.PHYSICALS;
				}

				// Give pocket D gravity for rolling grenades...
				disp.Acceleration = PlayerSettings.GRAVITY_ACCEL;
				// The horizontal cap takes the firing speed on top of the gravity limit.
				disp.MaxSpeed = PlayerSettings.GRAVITY_MAX + new Vector3(i_vSpeed.X, 0.0f, 0.0f);

				// If fired close to a possible physical playfield, assume fired from
				// inappropriate point and reverse vertical movement.
				if (IsInPhysicalTiles())
					disp.Speed *= -1.0f;
			}
			else
			{
				if (BodyComponent != null)
					BodyComponent.CollideWithTiles = PlayfieldMask.FALLTHRU | PlayfieldMask.PHYSICALS;
				disp.Acceleration = Vector3.Zero;
				disp.MaxSpeed = i_vSpeed;
			}


			// Damage...
			if (i_dmgInfo == null)
				m_attackBoxDmgInfo = new MKDamageInfo(
				i_owner,
				1.0f,  //Damage
				0.0f,  // Elemental Damage
				ElementalType.Count,  // Elemental Type
				IsPiercing ? DamageType.Pierce : DamageType.Normal,
				false);
			else
			{
				// Fragments have reduced damage
				if (IsFragment)
				{
					// A copy is scaled, so the caller's object (and what Spawn sends over the
					// network) keeps its damage. ExplodeFragments divides the 0.35 back out.
					i_dmgInfo = new MKDamageInfo(i_dmgInfo);
					i_dmgInfo.Damage *= 0.35f;
					i_dmgInfo.ElementalDamage *= 0.35f;
				}

				// Indexing a more elemental bullet image if applicable
				if (i_dmgInfo.ElmType == ElementalType.Count || i_dmgInfo.ElementalDamage <= 0 || 
					!Data.BulletData.GetInfo(m_projectileSettings).Flags.HasFlag(BulletFlags.ElementalAffectTexture))
					Animator.CurrentAnimationTexture = 0;
				else
					Animator.CurrentAnimationTexture = 1 + (int)i_dmgInfo.ElmType;

				m_attackBoxDmgInfo = i_dmgInfo;
			}

			if (IsPiercing || Data.BulletData.GetInfo(m_projectileSettings).Flags.HasFlag(BulletFlags.PassThruWalls))
			{
				PassthruWalls = true;
			}
			else
			{
				PassthruWalls = false;
			}

			// Must follow the speed and flag setup, and comes before the state change that starts
			// travel.
			m_vStartPos = base.Position;

			if (UseCyclingAnim)
				BodyComponent.Displacement.Enabled = false;

			UpdatePriority();

			m_fsm.ChangeState((int)States.Idle);
		}


		protected override void UpdatePriority()
		{
			base.UpdatePriority();

			PrioritySettings.Priority priority = ObjectPriority;

			// Exploders are done showing off in this priority...
			m_fExplodePriority = PrioritySettings.GetRenderPriority(priority) + GameRenderPriority.GetRenderPriority( GameRenderPriority.GamePriority.FX ); 
		}

		public override float GetRenderPriority()
		{
			if (m_fsm.IsInState((int)States.Dead))
				return m_fExplodePriority;

			return base.GetRenderPriority();
		}

		#endregion


		#region Static Methods

		/// <summary>
		/// Fires a projectile based on the input setting
		/// </summary>
		/// <param name="i_owner">Who's shooting this projectile?</param>
		/// <param name="i_vPosition">Where is it starting?</param>
		/// <param name="i_vSpeed">Where is it going?</param>
		/// <param name="i_dmgInfo">How much damage will it inflict?</param>
		/// <param name="i_projectileSetting">What type of projectile is this?</param>
		/// <param name="i_bSendNetwork">Do we have to broadcast this spawn request?</param>
		/// <returns>The spawned projectile refernece.  Null if none are available in the spawn pool.</returns>
		public static Projectile Spawn(Character i_owner, Vector3 i_vPosition, Vector3 i_vSpeed, MKDamageInfo i_dmgInfo,
			ProjectileSettingType i_projectileSetting, bool i_bSendNetwork)
		{
			// Takes an instance from the object pool. It returns null when the pool for this
			// template is empty.
			Projectile proj = (Projectile)(GameObjectPoolManager.Singleton.SpawnObject(BulletData.GetInfo(i_projectileSetting).Template, i_vPosition, false, false));

			if (proj != null)
			{
				proj.Shoot(i_owner, i_dmgInfo, i_projectileSetting, i_vSpeed);

				if( proj.RotateToDirection )
					proj.ForceRotate(i_vSpeed);

				proj.JustSpawned();
			}
			else
			{
				Projectile.log.Error("Could not spawn projectile of type '{0}' because none seems available in the spawn pool. ",
					BulletData.GetInfo(i_projectileSetting).Template.Substring(BulletData.GetInfo(i_projectileSetting).Template.LastIndexOf("\\") + 1));
			}

			// Sync to server
			if (i_bSendNetwork && NetworkManagerBase.Singleton.IsConnected)
			{
				// Can't send a projectile object over, so sending what matters about it
				NetworkManagerBase.Singleton.PacketMan.Write((byte)GamePacketType.ShootProjectile,
					new ShootProjectileExtraInfo(i_owner, i_vPosition, i_vSpeed, i_dmgInfo, i_projectileSetting), false);
			}

			return proj;
		}

		#endregion


		#region Working Methods

		protected void UpdateDirection()
		{
			// Keep the rotation aligned with the movement direction
			if (RotateToDirection && BodyComponent != null)
			{
				ForceRotate(BodyComponent.Displacement.Speed);
			}
		}


		protected void UpdateDistanceTravelled()
		{
			// Adds the straight-line step taken each frame. StateIdle compares the total with
			// BulletRange.
			TravelledDistance += (Position - m_vPreviousPos).Length();
			m_vPreviousPos = Position;
		}


		protected void ResetDistanceTravelled()
		{
			m_vPreviousPos = Position;
			TravelledDistance = 0.0f;
		}


		/// <summary>
		/// Steers a homing projectile towards its target while keeping its speed.
		/// </summary>
		protected void UpdateHomingDirection(float i_fDeltaTime)
		{
			// Assign or validate target
			FindTarget();

			if (IsHoming && m_target != null)
			{
				// Determine the vector between us
				Vector2 vDirection = new Vector2(BodyComponent.Displacement.Speed.X, BodyComponent.Displacement.Speed.Y);
				Point vTargetPoint = m_target.GetVulnerabilityBox().Center;
				Vector2 vTargetPos = new Vector2(vTargetPoint.X, vTargetPoint.Y);
				// Vector from this shot's centre to the centre of the target's vulnerability box.
				Vector2 vTargetDir = (vTargetPos - Position2D);

				float fSpeed = vDirection.Length();
				// A zero vector cannot be normalised. Homing waits until the shot moves and sits
				// off the target.
				if (fSpeed > 0 && vTargetDir.LengthSquared() > 0)
				{
					// Normalize
					vDirection.Normalize();
					vTargetDir.Normalize();

					// The rate times delta is the lerp factor. At 60 fps an enemy shot gets 9/60 =
					// 0.15, so it turns part of the way each frame.
					vDirection = Vector2.Lerp(vDirection, vTargetDir, (IsFriendly ? HOMING_SPEED : HOMING_ENEMY_SPEED) * (float)i_fDeltaTime);

					// Normalize to retarget result
					vDirection.Normalize();

					// Move in different direction at same speed
					Vector3 vSpeed = new Vector3(vDirection.X, vDirection.Y, 0.0f) * fSpeed;

					BodyComponent.Displacement.Speed = vSpeed;
					// Cap and speed move together so the body does not clamp the new heading.
					BodyComponent.Displacement.MaxSpeed = vSpeed;
				}
			}
		}


		private void ExplodeFragments()
		{
			MKDamageInfo mkDmgInfo = (MKDamageInfo)m_attackBoxDmgInfo;

			// Each of the 8 fragments gets one eighth of the damage, undoing the 0.35 cut first.
			// 3.5 damage gives 3.5/8/0.35 = 1.25 each.
			float fragDamage = mkDmgInfo.Damage / FRAGMENT_COUNT;

			// It was already lowered in Shoot()
			fragDamage /= 0.35f;

			float fragElemDamage = mkDmgInfo.ElementalDamage / FRAGMENT_COUNT;

			// It was already lowered in Shoot()
			fragElemDamage /= 0.35f;

			// fan out spray of bullets
			int startAngle = 0;
			int angSpread = 45;

			for (int i = 0; i < FRAGMENT_COUNT; i++)
			{
				Vector2 vec = ParisMath.Vector2FromAngle(ParisMath.DegreeToRadian(startAngle));
				// Fragments fly at 480 in every direction, starting from angle 0.
				Vector3 velocity = new Vector3(vec.X, vec.Y, 0.0f) * 480;

				Spawn(Owner, Position, velocity, new MKDamageInfo(Owner, fragDamage, fragElemDamage, mkDmgInfo.ElmType,
					 DamageType.Normal, false), BulletData.GetInfo(m_projectileSettings).FragmentSetting, false);

				startAngle += angSpread;
			}
		}


		private bool IsInPhysicalTiles()
		{
			if (BodyComponent != null)
			{
				Rectangle rect = BodyComponent.CollisionRect;
				// Checks the collision rectangle at the shot's current position against
				// jump-through and physical tiles.
				return Scene2d.Active.Playfield.CollisionLayer.HasCollidableTileOfType(PlayfieldMask.FALLTHRU | PlayfieldMask.PHYSICALS, ParisMath.OffsetExt(rect, Position));
			}

			return false;
		}
		

		/// <summary>
		/// Orient the bullet towards the appropriate angle
		/// </summary>
		public virtual void ForceRotate(Vector3 dir, DirectionSnap snapAngle)
		{
			// A zero direction has no angle, so the current rotation is kept.
			if ( dir.LengthSquared() == 0 )
				return;

			// Reset first. Only the Pi snap mirrors the sprite.
			Animator.HorizontalFlipped = false;

			float angle = ParisMath.Angle(dir);

			switch (snapAngle)
			{
				case DirectionSnap.QuarterPi:
					angle = ParisMath.SnapAngleToQuarterPi(angle);
					break;
				case DirectionSnap.HalfPi:
					angle = ParisMath.SnapAngleToHalfPi(angle);
					break;
				case DirectionSnap.Pi:
					angle = 0f; // North, East, South, West order to give natural flip effect
					Animator.HorizontalFlipped = dir.X < 0;
					break;
				// no adjustment
				case DirectionSnap.None:
					break;
			}

			Animator.Rotation = angle;
		}

		public void ForceRotate(Vector3 dir)
		{
			ForceRotate(dir, DirectionSnap.None);
		}


		private void FindTarget()
		{
			if (IsHoming && m_target == null)
			{
				// Staggering the lookup
				if (m_iFindTargetDelay > 0)
				{
					m_iFindTargetDelay--;
					return;
				}
				
				// After a search runs, the next one is 300 to 319 frames away. A target once found
				// is kept until Reset or deflection.
				m_iFindTargetDelay = ParisMath.GetRandom(300, 320);

				// Enemies farther than 300 pixels are never chosen.
				float fLowest = MAX_HOMING_DISTANCE_SQUARED;

				for (int i = 0; i < EnemyManager.Singleton.Enemies.Count; ++i)
				{
					Enemy factory = EnemyManager.Singleton.Enemies[i];
					// Only visible enemies that allow homing can be chosen.
					if (factory.IsValidHomingTarget && factory.IsVisibleOnScreen)
					{
						float dist = (factory.Position - Position).LengthSquared();
						if (dist < fLowest) // resolve properly
						{
							fLowest = dist;
							m_target = factory;
						}
					}
				}
			}
		}

		#endregion


		#region States

		public virtual void StateIdle(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					Active = true;
				// Falls back to animation 0 when the elemental offset goes past the animations the
				// sprite has.
				if (BulletAnimation < Animator.AnimationCount)
				    Animator.CurrentAnimation = BulletAnimation;
				else
					Animator.CurrentAnimation = 0;
					
					UpdateDirection();
					ResetDistanceTravelled();
					break;
				case FSM.StateStep.Tick:
					UpdateDistanceTravelled();
					// Distance is updated before the bounce and range checks that read it.
					UpdateHomingDirection(i_fDeltaTime);

					// Update animation if applicable
					if (UseCyclingAnim)
					{
						// when the ide animation loop completes, change to the proper in-air anim
						if (Animator.CurrentAnimation == BulletAnimation && Animator.Finished)
						{
							// The in-air animation comes right after the idle one.
							Animator.CurrentAnimation = Animator.CurrentAnimation + 1;

							// Give it the displacement as projectiles animations are not harmfull
							// on all surfaces
							BodyComponent.Displacement.Enabled = true;
						}
					}

					// Bounciness!
					if (BodyComponent!=null && BodyComponent.CollidingWithPlayfield)
					{
						// bullet flagged to bounce... do that
						if (IsBouncing)
						{

							// The speed saved last frame, because the body may already have zeroed
							// the speed on impact.
							Vector3 oldSpeed = m_vPreviousSpeed;

							// Tracking max speed to prevent locking out reverse direction
							Vector3 oldMaxSpeed = BodyComponent.Displacement.MaxSpeed;

							// X-axis bounce
							if (BodyComponent.HasCollidedWithPlayfieldOnX)
							{
								oldSpeed.X = -oldSpeed.X;
								oldMaxSpeed.X = -oldMaxSpeed.X;
						
								// Flip direction for animation
								Animator.HorizontalFlipped = !Animator.HorizontalFlipped;
							}
					
							// Y-axis bounce	
							if (BodyComponent.PlayfieldCollision.Y != 0)
							{
								//  Preventing some cases where vertical bounce can send grenade thru ground
								oldSpeed.Y = -oldSpeed.Y * 0.95f;
								m_bounceCount--;
							}

							// Making sure speed is correct
							BodyComponent.Displacement.Speed = oldSpeed;
							BodyComponent.Displacement.MaxSpeed = oldMaxSpeed;

							// Time to die
							if (m_bounceCount <= 0)
							{
								m_fsm.ChangeState((int)States.Disappear);
								// Leave at once so the speed saved below is not overwritten.
								break;
							}
							else if (m_projectileSettings == Data.ProjectileSettingType.WarDroid && IsVisibleOnScreen)
							{
								AudioManager.Singleton.PlaySound(263);
							}
						}
						else 
						{
							// normal bullet hit this...
							if (IsFriendly && IsVisibleOnScreen)
							{
								AudioManager.Singleton.PlaySound(27);
							}
							Kill();
							// Non-bouncing shots die on any playfield contact.
							break;
						}
					}

					UpdateDirection();

					// Past its gun range the shot fades out. It does not play the hit death.
					if (TravelledDistance > BulletRange)
						m_fsm.ChangeState((int)States.Disappear);
					else
						m_vPreviousSpeed = BodyComponent.Displacement.Speed;

					break;
				case FSM.StateStep.Destructor:
					break;
			}
		}

		public virtual void StateDisappear(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:

					// Finish death animation and disappear...
				if (Animator.CurrentAnimation + 2 < Animator.AnimationCount)
					Animator.CurrentAnimation += 2;
				else
					Animator.CurrentAnimation = 2;
					
					// No longer needed to enforce "on hit" behavior
					if (BodyComponent != null)
						BodyComponent.Enabled = false;

					if (IsExplodingOnDeath)
						BigExplosionFX.Spawn(Position, BigExplosionFX.Patterns.BigWardroidBullet);

					break;
				case FSM.StateStep.Tick:
					if (Animator.Finished)
					{
						if (IsFragment)
						{
							// Fragments spawn only after the fade animation ends. Dead spawns them
							// right away.
							ExplodeFragments();
						}

						Active = false;
					}
					break;
				case FSM.StateStep.Destructor:
					break;
			}
		}

		public virtual void StateDead(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					
					if (BodyComponent != null)
						BodyComponent.Displacement.Enabled = false;

					// Finish off putting the relaized explosions out...
					if (Animator.CurrentAnimation + 1 < Animator.AnimationCount)
						Animator.CurrentAnimation += 1;
					else
						Animator.CurrentAnimation = 1;

					// Sound the alarm...
					if (IsVisibleOnScreen && HitSound != -1)
						AudioManager.Singleton.PlaySound(HitSound);

					if (IsExplodingOnDeath)
					{
						BigExplosionFX.Spawn(Position, BigExplosionFX.Patterns.BigWardroidBullet);
					}

					if (IsFragment)
					{
						ExplodeFragments();
					}

					break;

				case FSM.StateStep.Tick:
					// Stall for animation...
					if (Animator.Finished)
					{
						// Go away
						Active = false;
					}
					break;

				case FSM.StateStep.Destructor:
					break;
			}
		}

		#endregion
    }
}
