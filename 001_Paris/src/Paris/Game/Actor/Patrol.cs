/*
 * An enemy that idles, paces along its floor, shoots at a targeted player, and drops through
 * fall-through platforms when a target is below it. It adds Shoot, Walk, Jump, Fall and Land
 * states to the inherited Enemy state machine, and its Idle state picks among shooting, walking
 * and dropping. mShootTimer is shared across states: Tick and Walk add to it and leaving Shoot
 * zeroes it, so shots are spaced by SHOOT_DELAY. The Jump override empties the collision rect and
 * turns on FallThru, and the Fall override restores the rect saved in Init and clears FallThru
 * once the body has passed a fall-through tile.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Paris.Damage;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Graphics;
using Paris.Engine.Physic;
using Paris.Engine.Scene;
using Paris.Game.Actor.Objects;
using Paris.Game.Actor.Projectiles;
using Paris.Game.Data;
using Paris.System.FSM;
using Paris.System.Utilities;

namespace Paris.Game.Actor
{
	public class Patrol : Enemy
	{
		protected enum PatrolStates
		{
			/// <summary>
			/// Shoot starts at EnemyStates.Custom, so these ids follow the base enemy states, and
			/// Custom = Count lets a subclass append its own states after them.
			/// </summary>
			Shoot = (int)EnemyStates.Custom, Walk, Jump, Fall, Land,
			Count,
			Custom = Count
		}

		private enum ShootStance
		{
			Standing, Crouched,
			Count
		}

		/// <summary>
		/// Default for UnderneathDetectionRange, which sets how far down the drop-detection box
		/// reaches.
		/// </summary>
		const int	DEFAULT_UNDERNEATH_VIEW_RANGE = 96;

		/// <summary>
		/// Timers below are compared against accumulated tick deltas: SHOOT_DELAY spaces shots,
		/// WALK_DELAY is the idle time before walking, WALK_DURATION caps a walk.
		/// </summary>
		const float SHOOT_DELAY = 2f;
		const float WALK_DELAY = 3f;
		const float WALK_DURATION = 3.5f;

		const float WALK_SPEED = 60f;

		const float HEADSHOT_DEATH_OFFSET = -28f;

		const float JUMP_DISTANCE = 0f;

		/// <summary>
		/// Indexed by ShootStance: bullet spawn offset for standing (0) and crouched (1).
		/// </summary>
		static readonly Vector3[] STANCE_SHOOT_OFFSET = 
        {
            new Vector3(32, -26, 0),
            new Vector3(32, -15, 0)
        };

		/// <summary>
		/// Also indexed by ShootStance: the animation frame on which the bullet is fired.
		/// </summary>
		static readonly int[] STANCE_SHOOT_FRAME = 
        {
            3,
            5
        };

		readonly Vector3 JUMP_IMPULSE = new Vector3(0, -100, 0);

		/// <summary>
		/// Static, so every Patrol shares one copy and each Init overwrites it; Fall restores the
		/// body rect from it after Jump has emptied it.
		/// </summary>
		static Rectangle	msOriginalCollisionRect;


		float	mTimer = 0;
		float	mShootTimer = 0;
		bool	mHasWalkedIntoWall = false;
		/// <summary>
		/// Set true by Reset, cleared by Jump, set again in Fall once over a fall-through tile;
		/// after that, leaving the tile turns FallThru off.
		/// </summary>
		bool	mHasJumpThroughFloor = false;
		/// <summary>
		/// Guards against firing more than one bullet per shoot animation.
		/// </summary>
		bool	m_bShot = false;
		/// <summary>
		/// When true, FlashOnDeath returns false and the air-death animation is used.
		/// </summary>
		bool	mDiedInAir = false;

		/// <summary>
		/// Doors and ladders collected on Reset; a drop is refused when any of their zones overlaps
		/// the under box.
		/// </summary>
		List<Trigger>	mTriggers;

		public Patrol()
		{
			// Relative to the patrol, the view box spans x from -60 to 220 and y from -44 to 0.
			m_viewDistance = new Rectangle(-60, -44, 280, 44);
			UnderneathDetectionRange = DEFAULT_UNDERNEATH_VIEW_RANGE;
		}

        public override Vector3 JumpImpulse
        {
            get
            {
                return JUMP_IMPULSE;
            }
        }

        public override float JumpDistance
        {
            get
            {
                return JUMP_DISTANCE;
            }
        }

        public override int JumpAnimation
        {
            get
            {
                return 7;
            }
        }

		public override byte JumpState
		{
			get
			{
				return (byte)PatrolStates.Jump;
			}
		}

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance),
        global::System.ComponentModel.Category("Instance"),
        global::System.ComponentModel.Description("Distance which the patrol see underneath it.")]
		public int	UnderneathDetectionRange { get; set; }

        public override bool FlashOnDeath
        {
            get { return !mDiedInAir; }
        }

        protected override bool FallOnDeath
        {
            get { return false; }
        }

		/// <summary>
		/// Local box, offset by Position at each use. Inflate grows both sides, so width doubles
		/// and height becomes 2*range - h; then the top is moved to y = 8. Example: a 20x40 body
		/// rect with range 96 gives a 40 wide, 152 tall box from y 8 to 160.
		/// </summary>
		protected Rectangle	UnderDetectionBox
		{
			get
			{
				// We use the body collision box for width.
				Rectangle lRes = BodyComponent.CollisionRect;
				
				// Make it a range
				lRes.Inflate(lRes.Width/2, UnderneathDetectionRange - lRes.Height);

				// Move it to be bottom to center of the patrol.
				lRes.Y = 8;

				return lRes;
			}
		}

		protected override void AddStates()
		{
			base.AddStates();
			m_fsm.AddState(new FSM.State(StateShoot));
			m_fsm.AddState(new FSM.State(StateWalk));
			m_fsm.AddState(new FSM.State(StateJump));
			m_fsm.AddState(new FSM.State(StateFall));
			m_fsm.AddState(new FSM.State(StateLand));
		}

		public override void Init()
		{
			base.Init();

			GameObjectPoolManager.Singleton.AddPool("Bullets\\EnemyBullet", 1);
			UpdateViewZone(ViewDistance);

			// Saved here, before Jump can replace the rect with Rectangle.Empty.
			if (BodyComponent != null)
				msOriginalCollisionRect = BodyComponent.CollisionRect;
		}

		public override void Reset()
		{
			base.Reset();

			mShootTimer = 0;
			// Starting true means a Fall not begun by Jump, such as walking off a ledge, clears
			// FallThru as soon as the body is not over a fall-through tile.
			mHasJumpThroughFloor = true;
			mTriggers = Scene2d.Active.GetGameObjectsOfType<Trigger>()
				.Where(go => go is Door || go is Ladder).ToList();
		}

		public override void Tick(float i_fDeltaTime)
		{
			// Cap the value to prevent some crazy stuff.
			if (mShootTimer < SHOOT_DELAY)
				mShootTimer += i_fDeltaTime;

			base.Tick(i_fDeltaTime);
		}

		protected override void DoHurt(DamageInfo i_dmg)
		{
			base.DoHurt(i_dmg);

			// 255 marks no target. When a player hits an untargeted patrol, it adopts that player,
			// turns to face them and breaks off any walk.
			if (TargetPlayerID == 255 && m_lastHitOwner is Player)
			{
				Player p = m_lastHitOwner as Player;
				TargetPlayerID = p.PlayerNetID;

				// The XOR is true when facing side and target side differ, so a flip makes them
				// match.
				if (IsFacingRight ^ IsTargetOnRight())
					Animator.HorizontalFlipped = !Animator.HorizontalFlipped;

				if (m_fsm.IsInState((int)PatrolStates.Walk))
					m_fsm.ChangeState((int)States.Idle);
			}
		}

		/// <summary>
		/// True when the body's collision rect, moved to world space, touches any FALLTHRU tile.
		/// </summary>
		bool IsOverFallThru()
		{
			Rectangle lCollRect = BodyComponent.CollisionRect;

			return Scene2d.Active.Playfield.CollisionLayer.HasCollidableTileOfType(PlayfieldMask.FALLTHRU,
				lCollRect.OffsetExt(Position));
		}

		/// <summary>
		/// True only when a target is found inside the under box, the patrol stands on a
		/// fall-through tile, and no door or ladder zone overlaps the box.
		/// </summary>
		bool	ShouldDrop()
		{
			// Check if the target is under the Patrol.
			if (EnemyManager.Singleton.FindTarget(Position, UnderDetectionBox.OffsetExt(Position), true) != 
				byte.MaxValue && IsOverFallThru())
			{
				// Check if there is no trigger above.
				Rectangle lBox = UnderDetectionBox.OffsetExt(this);
				bool lResult = !mTriggers.Any(trigger => lBox.Intersects(trigger.Zone.OffsetExt(trigger.Position)));

				return lResult;
			}

			return false;
		}

		public override void RenderDebug()
		{
			base.RenderDebug();
			Renderer.Singleton.DrawRectangle(UnderDetectionBox.OffsetExt(Position), Color.Beige);
		}

		public override void RenderEditor()
		{
			base.RenderEditor();

			if (Selected)
			{
				Renderer.Singleton.DrawRectangle(UnderDetectionBox.OffsetExt(Position), Color.Beige);
			}
		}

		public override void StateIdle(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			base.StateIdle(i_stateStep, i_fDeltaTime);

			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					// Animation 5 follows a shot; it is swapped for 4 once it finishes.
					if (m_fsm.PreviousState == (byte)PatrolStates.Shoot)
						Animator.CurrentAnimation = 5;
					else
						Animator.CurrentAnimation = 4;

					SetWalkSpeed(0, 0);
					mTimer = 0.0f;
					break;
				case FSM.StateStep.Tick:
					mTimer += i_fDeltaTime;
					if (Animator.Finished && Animator.CurrentAnimation == 5)
						Animator.CurrentAnimation = 4;

					// Priority order: a visible target leads to shooting, then WALK_DELAY expiry
					// to walking, and only otherwise a drop check.
					if (UpdateTarget(false))
					{
						if (IsFacingRight ^ IsTargetOnRight())
							Animator.HorizontalFlipped = !Animator.HorizontalFlipped;

						if (mShootTimer > SHOOT_DELAY)
							m_fsm.ChangeState((int)PatrolStates.Shoot);
					}
					else if (mTimer > WALK_DELAY)
					{
						// A walk that ended on a wall flips the patrol first, so the next walk
						// heads away from it.
						if (mHasWalkedIntoWall)
							Animator.HorizontalFlipped = !Animator.HorizontalFlipped;
						 
						m_fsm.ChangeState((int)PatrolStates.Walk);
					}
					else if (ShouldDrop())
					{
						// Fall for a bit
						m_fsm.ChangeState((int)PatrolStates.Jump);
					}
					break;
			}
		}

		public void		StateWalk(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					mHasWalkedIntoWall = false;
					mTimer = 0.0f;
					Animator.CurrentAnimation = 6;

					SetWalkSpeed(0, WALK_SPEED);
					break;
				case FSM.StateStep.Tick:
					mShootTimer += i_fDeltaTime;
					mTimer += i_fDeltaTime;
					// Losing floor contact while walking switches to Fall.
					if (!BodyComponent.HasCollidedWithPlayfieldOnY)
					{
						m_fsm.ChangeState((int)PatrolStates.Fall);
					}
					else
					{
						if (UpdateTarget(false) && mShootTimer > SHOOT_DELAY)
						{
							m_fsm.ChangeState((int)PatrolStates.Shoot);
						}
						else if (mTimer > WALK_DURATION || BodyComponent.HasCollidedWithPlayfieldOnX)
						{
							// Records whether the walk ended on a wall, so Idle knows to turn
							// around.
							mHasWalkedIntoWall = BodyComponent.HasCollidedWithPlayfieldOnX;
							m_fsm.ChangeState((int)States.Idle);
						}
					}
					break;
			}
		}

		public void		StateShoot(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					if (IsFacingRight ^ IsTargetOnRight())
						Animator.HorizontalFlipped = !Animator.HorizontalFlipped;

					SetWalkSpeed(0, 0);

					m_bShot = false;
					
					Player player = GetTargetPlayer();
					// A crouched target selects animation 2, which the Tick step maps to the
					// crouched stance and its lower offset.
					if (player != null && player.IsCrouched)
						Animator.CurrentAnimation = 2;
					else
						Animator.CurrentAnimation = 3;
					break;
				case FSM.StateStep.Tick:
					// Stance is derived from the animation chosen in the Constructor step.
					int lStance = Animator.CurrentAnimation == 2 ? (int)ShootStance.Crouched : (int)ShootStance.Standing;

					if (Animator.Finished)
					{
						m_fsm.ChangeState((int)States.Idle);
					}
					else if (!m_bShot && Animator.HasJustChangedFrame && 
						Animator.CurrentFrameID == STANCE_SHOOT_FRAME[lStance])
					{
						m_bShot = true;
						
						if (IsVisibleOnScreen)
							AudioManager.Singleton.PlaySound((int)SndID.PatrolShoot);

						Shoot(STANCE_SHOOT_OFFSET[lStance],
								Vector3.UnitX * 150, ProjectileSettingType.Patrol);
					}
					break;

				case FSM.StateStep.Destructor:
					// Zeroing here makes the next shot wait a full SHOOT_DELAY, however the shoot
					// state was left.
					mShootTimer = 0;
					break;
			}
		}

		/// <summary>
		/// Runs on every step, so the collision rect stays empty for the whole jump and the body
		/// can pass the platform.
		/// </summary>
		public override void StateJump(FSM.StateStep stateStep, float deltaTime)
		{
			mHasJumpThroughFloor = false;
			BodyComponent.FallThru = true;

			// Shrink collision zone so we can pass through platform collision box.
			BodyComponent.CollisionRect = Rectangle.Empty;

			base.StateJump(stateStep, deltaTime);
		}

		public override void StateFall(FSM.StateStep stateStep, float deltaTime)
		{
			base.BodyComponent.FallThru = true;
			base.StateFall(stateStep, deltaTime);
			
			if (stateStep == FSM.StateStep.Constructor)
			{
				// Restore collision zone to normal.
				BodyComponent.CollisionRect = msOriginalCollisionRect;
			}
			else if (stateStep == FSM.StateStep.Tick)
			{
				// After a jump the flag starts false; the first tick over a fall-through tile sets
				// it, and the first tick after leaving such tiles turns FallThru off so the next
				// platform below catches the body.
				bool over = IsOverFallThru();
				if (!mHasJumpThroughFloor)
					mHasJumpThroughFloor = over;
				else if (!over)
					BodyComponent.FallThru = false;
			}
		}

		public override void StateLand(FSM.StateStep stateStep, float deltaTime)
		{
			BodyComponent.FallThru = false;

			base.StateLand(stateStep, deltaTime);

			if (stateStep == FSM.StateStep.Constructor)
				BodyComponent.CollideWithTiles = BodyComponent.CollideWithTiles.Add(PlayfieldMask.PHYSICALS);
		}

		public override void StateDead(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			base.StateDead(i_stateStep, i_fDeltaTime);

			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					// No floor contact on Y at death counts as dying in air.
					mDiedInAir = !BodyComponent.HasCollidedWithPlayfieldOnY;

					if (!mDiedInAir)
					{
						// Example: a last hit at y -30 is at most -28 and plays the headshot
						// animation 1; a hit at -20 plays animation 0.
						if (mLastHitPos.Y <= HEADSHOT_DEATH_OFFSET)
						{
							if (IsVisibleOnScreen)
								AudioManager.Singleton.PlaySound((int)SndID.PatrolHeadshot);

							Animator.CurrentAnimation = 1;
						}
						else
						{
							if (IsVisibleOnScreen)
								AudioManager.Singleton.PlaySound((int)SndID.PatrolDeath);

							Animator.CurrentAnimation = 0;
						}
					}
					else
					{
						Animator.CurrentAnimation = 18;

						if (IsVisibleOnScreen)
							AudioManager.Singleton.PlaySound((int)SndID.KoopaSpin);
					}
					break;

				case FSM.StateStep.Tick:
					break;
			}
		}
	}
}
