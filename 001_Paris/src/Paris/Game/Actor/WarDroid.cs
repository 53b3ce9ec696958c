/*
 * Drives a boss enemy through a finite-state machine. AddStates registers one handler per
 * WarDroidStates value. StateIdle picks one of four attack patterns, never the one picked just
 * before, and queues a chain of states that are left mostly through GotoNextState. The walk, jump
 * and shoot handlers share cz, mJumpDistance and mTimer: each variant sets them in its Constructor
 * step before handing off to StateWalk or StateJump. DoDamage filters hits by facing, a
 * frame-dependent shield window and a rear weak spot, while hits from behind arm mTurnAroundTimer,
 * which later forces a Turn. Several fields travel through WritePacket and are read back in the
 * same order by ReadPacket.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Paris.AnimationData;
using Paris.Damage;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Graphics;
using Paris.Engine.Messaging;
using Paris.Engine.Physic;
using Paris.Engine.Scene;
using Paris.Game.Actor.Projectiles;
using Paris.Game.Data;
using Paris.System.FSM;
using Paris.System.Utilities;
using Microsoft.Xna.Framework;

namespace Paris.Game.Actor
{
	public class WarDroid : Boss
	{
		#region Attributes
		/// <summary>
		/// Class-scoped tuning values. The two BigBullet values are passed as raw and elemental
		/// damage into the MKDamageInfo of the charged shot in StateShootBig.
		/// </summary>
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		[global::System.ComponentModel.Category("Class")]
		[global::System.ComponentModel.DisplayName("BigBulletDmgRaw")]
		[global::System.ComponentModel.Description("Big Bullet Raw Damage")]
		public float BigBulletDmgRaw { get; set; }

		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		[global::System.ComponentModel.Category("Class")]
		[global::System.ComponentModel.DisplayName("BigBulletDmgElm")]
		[global::System.ComponentModel.Description("Big Bullet Elm Damage")]
		public float BigBulletDmgElm { get; set; }

		/// <summary>
		/// Raw and elemental damage for the two puffs spawned on landing from an elemental jump in
		/// StateLand.
		/// </summary>
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		[global::System.ComponentModel.Category("Class")]
		[global::System.ComponentModel.DisplayName("PuffDmgRaw")]
		[global::System.ComponentModel.Description("Puff Raw Damage")]
		public float PuffDmgRaw { get; set; }

		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		[global::System.ComponentModel.Category("Class")]
		[global::System.ComponentModel.DisplayName("PuffDmgElm")]
		[global::System.ComponentModel.Description("Puff Elm Damage")]
		public float PuffDmgElm { get; set; }
		#endregion

		#region Class functions
		static readonly Vector3 SHOOT_OFFSET = new Vector3(67, -67, 0);
		/// <summary>
		/// Direction for regular bullets, built from SHOOT_ANGLE (20, converted from degrees to
		/// radians). StateShoot multiplies it by BULLET_SPEED, so each regular bullet leaves at
		/// that angle with a magnitude scaled by 300.
		/// </summary>
		static readonly Vector3 SHOOT_ANGLE_VECTOR = ParisMath.ToVector3(ParisMath.Vector2FromAngle(ParisMath.DegreeToRadian(SHOOT_ANGLE)));
		readonly Vector3 BIG_BULLET_OFFSET = new Vector3(100, -67, 0);
		readonly Vector3 BIG_BULLET_SPEED = new Vector3(300, 0, 0);

		/// <summary>
		/// Grenade damage is fixed here instead of using class attributes, and StateShootGrenade
		/// always tags it Incendiary, whatever ElementalDamageType is.
		/// </summary>
		readonly float GRENADE_RAW_DMG = 24;
		readonly float GRENADE_ELM_DMG = 16;
		readonly Vector3 GRENADE_OFFSET = new Vector3(35, -94, 0);
		/// <summary>
		/// Seconds the last frame of GrenadetossB is held before GrenadetossC starts, counted in
		/// mTimer.
		/// </summary>
		readonly float GRENADE_END_DELAY = 1.5f;

		/// <summary>
		/// Only the Y component is non-zero, so the scaling in JumpImpulse changes the jump's
		/// height and never adds horizontal push.
		/// </summary>
		static readonly Vector3 JUMP_DEFAULT_IMPULSE = new Vector3(0, -416, 0);

		/// <summary>
		/// Both rectangles are local offsets. WEAK_SPOT is offset through OffsetExt with this
		/// object for rear-hit checks in DoDamage. SHIELD is added as extra zone damage when
		/// StateEnter ends, and is also drawn in RenderBoxes.
		/// </summary>
		static readonly Rectangle WEAK_SPOT = new Rectangle(-51, -122, 36, 47);
		static readonly Rectangle SHIELD = new Rectangle(-13, -148, 61, 83);
		/// <summary>
		/// Aim point for homing projectiles: the horizontal center of the top edge of the
		/// body-based vulnerability box.
		/// </summary>
		public override Vector3 HomingTargetPosition
		{
			get
			{
				Rectangle vulnBox = GetVulnerabilityBox();
				return new Vector3(vulnBox.Center.X, vulnBox.Top, 0);
			}
		}
		protected override bool GoDirectlyToDeath
		{
			get { return true; }
		}
		protected override bool UseAlphaBlendingOnExit
		{
			get { return true; }
		}

		/// <summary>
		/// Handed to the base class through FlashSequence for the death sequence. Each entry pairs
		/// a number with a colour.
		/// </summary>
		static readonly List<DieSequenceFlashFrame> FLASH_SEQUENCE = new List<DieSequenceFlashFrame>
		{
			new DieSequenceFlashFrame(42, Color.White, false),
			new DieSequenceFlashFrame(46, Color.Black, false),
			new DieSequenceFlashFrame(47, Color.White, false),
			new DieSequenceFlashFrame(49, Color.White, false),
			new DieSequenceFlashFrame(51, Color.White, false),
			new DieSequenceFlashFrame(52, Color.Black, false),
			new DieSequenceFlashFrame(53, Color.White, false),
			new DieSequenceFlashFrame(54, Color.Black, false),
			new DieSequenceFlashFrame(56, Color.Black, false),
			new DieSequenceFlashFrame(57, Color.White, false),
			new DieSequenceFlashFrame(59, Color.White, false),
			new DieSequenceFlashFrame(60, Color.Black, false),
			new DieSequenceFlashFrame(61, Color.White, false)
		};
		protected override List<DieSequenceFlashFrame> FlashSequence
		{
			get { return FLASH_SEQUENCE; }
		}
		/// <summary>
		/// Scales the default impulse by distance/200, clamped to 0.95..1.05. A distance of 200
		/// gives a factor of 1 and Y = -416. A distance of 100 gives 0.5, clamped to 0.95, so Y =
		/// -395.2. A distance of 400 gives 2, clamped to 1.05, so Y = -436.8. A zero distance (as
		/// set by StateJumpUp) returns the default directly.
		/// </summary>
		public override Vector3 JumpImpulse
		{
			get
			{
				var distance = global::System.Math.Abs(JumpDistance);
				if (distance == 0)
					return JUMP_DEFAULT_IMPULSE;
				return JUMP_DEFAULT_IMPULSE * ParisMath.Clamp(distance / 200, 0.95f, 1.05f);
			}
		}
		public override float JumpDistance
		{
			get { return mJumpDistance; }
		}
		public override int JumpAnimation { get { return (int)WardroidAnimList.JumpA; } }
		public override byte JumpState { get { return (byte)WarDroidStates.Jump; } }
		/// <summary>
		/// Values start at 8 and are cast to byte as FSM state IDs. AddStates registers the
		/// handlers in the same order, Shoot through JumpElementalAttack. StateFall relies on Jump
		/// (9) + 2 being Land (11). Count and Custom both equal 21.
		/// </summary>
		protected enum WarDroidStates
		{
			Shoot = 8,
			Jump,
			Fall,
			Land,
			WalkBack,
			WalkOnPlayer,
			WalkMiddle,
			ShootBig,
			ShootGrenade,
			JumpUp,
			JumpOnPlayer,
			JumpOnSide,
			JumpElementalAttack,
			Count,
			Custom = Count
		}

		/// <summary>
		/// Pattern chosen by the previous StateIdle pick. -1 excludes nothing on the first pick. It
		/// is reset to -1 in StateEnter and sent as a short in packets, which holds -1..3.
		/// </summary>
		int mLastPattern = -1;

		const float OVERHEAT_DURATION = 2;
		const float TURN_DELAY = 1.5f;
		const float WALK_FWD_DISTANCE = 75;
		const float WALK_BWD_DISTANCE = 100;
		/// <summary>
		/// True in the base Walk state or WalkBack. WalkOnPlayer and WalkMiddle are not checked
		/// here, so ProcessMessage does not interrupt those two.
		/// </summary>
		protected bool IsWalking
		{
			get { return m_fsm.IsInState((byte)BossStates.Walk) || m_fsm.IsInState((byte)WarDroidStates.WalkBack); }
		}
		private const float WALK_SPEED = 120;
		private const float WALK_SPEED_BACKWARD = 80;
		const float BULLET_SPEED = 300;
		private const int SHOOT_FRAME = 1;
		private const int BULLET_BURST_COUNT = 3;
		private const float SHOOT_ANGLE = 20;

		/// <summary>
		/// Frame windows in which frontal hits can land, because DoDamage only accepts a front hit
		/// while this is true. The windows are GrenadetossA from frame 3, all of GrenadetossB, and
		/// GrenadetossC before frame 2. The charge sequence follows the same shape: ChargeC from
		/// frame 3, all of ChargeD, and ChargeE before frame 2.
		/// </summary>
		private bool IsShieldUp
		{
			get
			{
				WardroidAnimList curAnim = (WardroidAnimList)Animator.CurrentAnimation;
				int curFrmID = Animator.CurrentFrameID;
				return curAnim == WardroidAnimList.GrenadetossA && curFrmID >= 3 ||
					curAnim == WardroidAnimList.GrenadetossB ||
					curAnim == WardroidAnimList.GrenadetossC && curFrmID < 2 ||
					curAnim == WardroidAnimList.ChargeC && curFrmID >= 3 ||
					curAnim == WardroidAnimList.ChargeD ||
					curAnim == WardroidAnimList.ChargeE && curFrmID < 2;
			}
		}

		private const int FOOTSTEP_FRM_1 = 2;
		private const int FOOTSTEP_FRM_2 = 6;
		private const int FOOTSTEP_BACK_FRM_1 = 1;
		private const int FOOTSTEP_BACK_FRM_2 = 5;

		/// <summary>
		/// Cycled in order by PlayFootstep; m_iCurrentFootStepID wraps from 3 back to 0.
		/// </summary>
		static readonly int[] FOOTSTEP_SND = new int[] { 476, 477, 478, 479 };
		int m_iCurrentFootStepID = 0;
		#endregion

		#region Attributes
		/// <summary>
		/// mTimer is shared by Idle, ShootBig, ShootGrenade and the elemental fall, and each state
		/// resets it for its own use. mTurnAroundTimer counts down after a hit from behind.
		/// mSpawnBullet counts the shots of one burst.
		/// </summary>
		float mTimer;
		float mTurnAroundTimer;
		float mSpawnBullet;
		/// <summary>
		/// Horizontal jump distance read by JumpImpulse. It is set by each jump variant's
		/// Constructor before StateJump runs.
		/// </summary>
		float mJumpDistance;
		private bool mIsElementalAttack;

		/// <summary>
		/// Covers every jump phase, so Tick never forces a Turn while the boss is airborne or
		/// landing. JumpElementalAttack itself is not listed.
		/// </summary>
		private bool IsJumping
		{
			get
			{
				return m_fsm.IsInState((byte)WarDroidStates.Jump) ||
					m_fsm.IsInState((byte)WarDroidStates.JumpOnPlayer) ||
					m_fsm.IsInState((byte)WarDroidStates.JumpOnSide) ||
					m_fsm.IsInState((byte)WarDroidStates.JumpUp) ||
					m_fsm.IsInState((byte)WarDroidStates.Fall) ||
					m_fsm.IsInState((byte)WarDroidStates.Land);
			}
		}
		#endregion

		#region Initializer
		public WarDroid()
		{
		}
		/// <summary>
		/// Pre-allocates pooled projectiles, grenades and explosion effects used by the attack and
		/// death states, so spawning mid-fight draws from pools sized here.
		/// </summary>
		public override void Init()
		{
			base.Init();
			m_viewDistance = new Rectangle(32, -48, 150, 48);
			GameObjectPoolManager.Singleton.AddPool("Bullets\\ElementalPuff", 2);
			GameObjectPoolManager.Singleton.AddPool("Bullets\\EnemyBullet", 3);
			GameObjectPoolManager.Singleton.AddPool("Objects\\Grenade", 3);
			GameObjectPoolManager.Singleton.AddPool(BulletData.GetInfo(ProjectileSettingType.WarDroid).Template, 3);
			GameObjectPoolManager.Singleton.AddPool(BulletData.GetInfo(ProjectileSettingType.WardroidBig).Template, 1);
			BigExplosionFX.AllocateInstances(1);
			MegaBigExplosionFX.AllocateInstances(1);
		}
		/// <summary>
		/// The elemental flag is cleared before base.Reset runs.
		/// </summary>
		public override void Reset()
		{
			mIsElementalAttack = false;
			base.Reset();
		}
		/// <summary>
		/// Reads fields in exactly the order WritePacket writes them: flag, pattern as Int16, turn
		/// timer, the base payload, then jump distance. If the base read fails it returns false
		/// without reading mJumpDistance.
		/// </summary>
		public override bool ReadPacket(BinaryReader reader)
		{
			mIsElementalAttack = reader.ReadBoolean();
			mLastPattern = reader.ReadInt16();
			mTurnAroundTimer = reader.ReadSingle();
			bool bRes = base.ReadPacket(reader);
			if (!bRes)
				return false;
			mJumpDistance = reader.ReadSingle();
			return bRes;
		}
		public override void WritePacket(BinaryWriter writer)
		{
			writer.Write(mIsElementalAttack);
			writer.Write((short)mLastPattern);
			writer.Write(mTurnAroundTimer);
			base.WritePacket(writer);
			writer.Write(mJumpDistance);
		}
		#endregion

		#region Functions
		/// <summary>
		/// base.AddStates runs first. The handlers here are then added in the same order as the
		/// WarDroidStates values from Shoot onward.
		/// </summary>
		protected override void AddStates()
		{
			base.AddStates();
			m_fsm.AddState(new FSM.State(StateShoot));
			m_fsm.AddState(new FSM.State(StateJump));
			m_fsm.AddState(new FSM.State(StateFall));
			m_fsm.AddState(new FSM.State(StateLand));
			m_fsm.AddState(new FSM.State(StateWalkBack));
			m_fsm.AddState(new FSM.State(StateWalkOnPlayer));
			m_fsm.AddState(new FSM.State(StateWalkMiddle));
			m_fsm.AddState(new FSM.State(StateShootBig));
			m_fsm.AddState(new FSM.State(StateShootGrenade));
			m_fsm.AddState(new FSM.State(StateJumpUp));
			m_fsm.AddState(new FSM.State(StateJumpOnPlayer));
			m_fsm.AddState(new FSM.State(StateJumpOnSide));
			m_fsm.AddState(new FSM.State(StateJumpElementalAttack));
		}
		/// <summary>
		/// When a DidDamage message carries this boss's zone damage ID and the boss is not
		/// escaping, a walk is cut short by switching to Idle. The message is always passed on to
		/// the base afterwards.
		/// </summary>
		public override void ProcessMessage(ParisObject sender, int messageType, MessageExtraInfo param)
		{
			if (messageType == (int)MessageType.DidDamage)
			{
				var mkParam = param as MKDamageExtraInfo;
				if (mkParam != null)
				{
					if (mkParam.DmgInfo.DamageID == GetZoneDamageID() && !IsEscaping)
					{
						if (IsWalking)
						{
							m_fsm.ChangeState((byte)States.Idle);
						}
					}
				}
			}
			base.ProcessMessage(sender, messageType, param);
		}

		/// <summary>
		/// Already-processed hit IDs and a dying boss are rejected first. A hit is then deflected
		/// in three cases. It is deflected when it comes from the front while the shield window is
		/// closed or the attack misses the animator's vulnerability box. It is deflected during
		/// Turn when it misses that box. It is deflected outside Turn when it comes from behind and
		/// the center of the overlap with the body box lies outside the weak spot. Anything else
		/// reaches base.DoDamage.
		/// </summary>
		public override bool DoDamage(GameObject2d hurtFrom, DamageInfo dmg)
		{
			if (HitAlreadyProcessed(dmg.DamageID))
				return false;

			if (IsDying)
				return false;

			bool bIsFront = IsAttackingFront(hurtFrom);
			Vector3 hitCenter = ParisMath.ToVector3(Rectangle.Intersect(hurtFrom.GetAttackBox(), GetVulnerabilityBox()).Center);
			bool bShieldHit = hurtFrom.GetAttackBox().Intersects(Animator.GetVulnerabilityBox());

			bool bNoHit = bIsFront && (!IsShieldUp || !bShieldHit);
			bNoHit |= m_fsm.IsInState((byte)BossStates.Turn) && !bShieldHit;
			bNoHit |= !m_fsm.IsInState((byte)BossStates.Turn) && !bIsFront && !ParisMath.Contains(GetWeakSpot(), hitCenter);

			if (bNoHit)
			{
				DeflectDamage(hurtFrom, dmg);
				return false;
			}
			return base.DoDamage(hurtFrom, dmg);
		}
		/// <summary>
		/// '&gt;' binds tighter than '^', so the timer is armed when (mLastHitPos.X &gt; 0) differs
		/// from IsFacingRight. It is only armed while the timer is at or below zero, so repeated
		/// hits do not push the delayed turn further back.
		/// </summary>
		protected override void DoHurt(DamageInfo dmg)
		{
			base.DoHurt(dmg);
			if (mTurnAroundTimer <= 0 && mLastHitPos.X > 0 ^ IsFacingRight)
				mTurnAroundTimer = TURN_DELAY;
		}
		public override Rectangle GetVulnerabilityBox()
		{
			return ParisMath.OffsetExt(BodyComponent.CollisionRect, this);
		}
		/// <summary>
		/// The timer counts down while positive. Once it drops below zero, Turn is forced unless
		/// the boss is jumping or has no HP left. StateTurn's Destructor sets it back to 0, which
		/// stops the check from firing again.
		/// </summary>
		public override void Tick(float i_fDeltaTime)
		{
			if (mTurnAroundTimer > 0)
			{
				mTurnAroundTimer -= i_fDeltaTime;
			}
			else if (mTurnAroundTimer < 0 && !IsJumping && HP > 0)
			{
				m_fsm.ChangeState((byte)BossStates.Turn);
			}
			base.Tick(i_fDeltaTime);
		}
		public override void RenderEditor()
		{
			base.RenderEditor();
			if (Selected)
				RenderBoxes(Position); 
		}
		public override void RenderDebug()
		{
			base.RenderDebug();
			RenderBoxes(InitialPosition);
		}
		/// <summary>
		/// The weak spot is drawn through OffsetExt with this object. The shield is mirrored by
		/// hand when facing right: X = -(-13) - 61 = -48, so the span moves from -13..48 to
		/// -48..13. It is then offset from Position.
		/// </summary>
		void RenderBoxes(Vector3 orgPos)
		{
			Renderer.Singleton.DrawRectangle(GetWeakSpot(), Color.PaleVioletRed);
			Rectangle shield = SHIELD;
			if (IsFacingRight) shield.X = -shield.X - shield.Width;
			Renderer.Singleton.DrawRectangle(ParisMath.OffsetExt(shield, Position), Color.LawnGreen);
		}
		Rectangle GetWeakSpot()
		{
			return ParisMath.OffsetExt(WEAK_SPOT, this);
		}

		/// <summary>
		/// Sounds play only while the boss is on screen. The index only advances when a sound is
		/// played.
		/// </summary>
		private void PlayFootstep()
		{
			if (IsVisibleOnScreen)
			{
				AudioManager.Singleton.PlaySound(FOOTSTEP_SND[m_iCurrentFootStepID]);
				m_iCurrentFootStepID++;
				if (m_iCurrentFootStepID >= FOOTSTEP_SND.Length)
					m_iCurrentFootStepID = 0;
			}
		}

		#endregion

		#region States
		/// <summary>
		/// base.StateIdle runs before this handler for every step.
		/// </summary>
		public override void StateIdle(FSM.StateStep stateStep, float deltaTime)
		{
			base.StateIdle(stateStep, deltaTime);
			switch (stateStep)
			{
				case FSM.StateStep.Constructor:
					{
						mTimer = 0;
						Animator.CurrentAnimation = (int)WardroidAnimList.Idle;
						// Drops whatever remains of the previous chain, so a chain cut short by
						// Idle (for example from ProcessMessage) is never resumed.
						ClearNextStates();
						break;
					}
				case FSM.StateStep.Tick:
					{
						mTimer += deltaTime;

						Rectangle fightZone = GetFightZone();

						// A pending turn takes priority over picking a pattern. The timer is
						// zeroed here so Tick does not request the Turn a second time.
						if (mTurnAroundTimer < 0)
						{
							mTurnAroundTimer = 0;
							m_fsm.ChangeState((byte)BossStates.Turn);
							break;
						}

						// With the escape timer expired and alternate spots available, the X of
						// the next spot is written into cz and a walk toward it is requested
						// instead of an attack pattern.
						if (m_fEscapeTimer <= 0 && HasAlternateSpots)
						{
							cz = GetSpotPosition().X;
							ShouldChangeDirectionToGoToState((byte)BossStates.Walk);
						}
						else
						{
							int pattern;
							// Rerolls until the pattern differs from the last one, so after the
							// first pick only three patterns are possible each time.
							do { pattern = GetRandom() % 4; } while (pattern == mLastPattern);
							mLastPattern = pattern;
							switch (pattern)
							{
								case 0:
									{
										AppendNextState((byte)WarDroidStates.WalkBack);
										AppendNextState((byte)WarDroidStates.ShootBig);
										break;
									}
								// When ElementalDamageType equals ElementalType.Count, the
								// elemental jump is never chosen. Otherwise it is chosen on odd
								// rolls, about half the time.
								case 1:
									{
										if (ElementalDamageType == ElementalType.Count || GetRandom() % 2 == 0)
										{
											AppendNextState((byte)WarDroidStates.WalkMiddle);
											AppendNextState((byte)WarDroidStates.JumpUp);
											AppendNextState((byte)WarDroidStates.Shoot);
										}
										else
										{
											AppendNextState((byte)WarDroidStates.JumpElementalAttack);
										}
										break;
									}
								case 2:
									{
										AppendNextState((byte)WarDroidStates.JumpOnSide);
										AppendNextState((byte)BossStates.Turn);
										AppendNextState((byte)WarDroidStates.ShootGrenade);
										AppendNextState((byte)BossStates.Walk);
										break;
									}
								case 3:
									{
										AppendNextState((byte)WarDroidStates.JumpOnPlayer);
										AppendNextState((byte)WarDroidStates.WalkOnPlayer);
										AppendNextState((byte)WarDroidStates.JumpOnSide);
										AppendNextState((byte)BossStates.Turn);
										break;
									}
							}
							GotoNextState();
						}
						break;
					}
				case FSM.StateStep.Destructor:
					{
						break;
					}
			}
		}
		/// <summary>
		/// Only the Destructor step calls base.StateWalk, so the base Constructor and Tick are
		/// replaced by the logic here.
		/// </summary>
		public override void StateWalk(FSM.StateStep stateStep, float deltaTime)
		{
			switch (stateStep)
			{
				case FSM.StateStep.Constructor:
					{
						// '>' binds before '=='. bWalkToPlayer is true when cz lies on the side
						// the boss faces. For example, facing left with cz to the right gives
						// false and a speed of -80, which is negated to +80: the boss moves right
						// while playing WalkBackward.
						bool bWalkToPlayer = cz > Position.X == IsFacingRight;
						float speed = bWalkToPlayer ? WALK_SPEED : -WALK_SPEED_BACKWARD;
						if (!IsFacingRight)
							speed *= -1;

						Animator.CurrentAnimation = bWalkToPlayer ? (int)WardroidAnimList.WalkForward : (int)WardroidAnimList.WalkBackward;
						BodyComponent.Displacement.MaxSpeed = new Vector3(speed, 0, 0);
						break;
					}
				case FSM.StateStep.Tick:
					{
						// On arrival Position.X is snapped to cz. The boss then exits if it is
						// escaping, or else continues the queued chain.
						if (GetDistanceToTarget() <= 0)
						{
							Position = new Vector3(cz, Position.Y, Position.Z);
							if (IsEscaping)
								m_fsm.ChangeState((byte)BossStates.Exit);
							else
								GotoNextState();
						}
						else if (BodyComponent.HasCollidedWithPlayfieldOnX)
						{
							// stuck?
							GotoNextState();
						}
						else if (Animator.HasJustChangedFrame)
						{
							// Play footstep
							if ((Animator.CurrentAnimation == (int)WardroidAnimList.WalkForward && (Animator.CurrentFrameID == FOOTSTEP_FRM_1 || Animator.CurrentFrameID == FOOTSTEP_FRM_2)) ||
								(Animator.CurrentAnimation == (int)WardroidAnimList.WalkBackward && (Animator.CurrentFrameID == FOOTSTEP_BACK_FRM_1 || Animator.CurrentFrameID == FOOTSTEP_BACK_FRM_2)))
							{
								PlayFootstep();
							}

						}
						break;
					}
				case FSM.StateStep.Destructor:
					{
						base.StateWalk(stateStep, deltaTime);
						break;
					}
			}
		}
		/// <summary>
		/// Walks to the target player's X. If no target player is found, it walks 75 units ahead of
		/// its facing.
		/// </summary>
		public void StateWalkOnPlayer(FSM.StateStep stateStep, float deltaTime)
		{
			if (stateStep == FSM.StateStep.Constructor)
			{
				UpdateTarget(false);
				Player target = GetTargetPlayer();
				cz = target != null ? target.Position.X : Position.X + (IsFacingRight ? WALK_FWD_DISTANCE : -WALK_FWD_DISTANCE);
				ClampTargetPos();
			}
			StateWalk(stateStep, deltaTime);
		}
		public void StateWalkMiddle(FSM.StateStep stateStep, float deltaTime)
		{
			if (stateStep == FSM.StateStep.Constructor)
				cz = GetSpotPosition().X;
			StateWalk(stateStep, deltaTime);
		}
		/// <summary>
		/// Walks 100 units opposite its facing, so the boss backs off without turning.
		/// </summary>
		public void StateWalkBack(FSM.StateStep stateStep, float deltaTime)
		{
			if (stateStep == FSM.StateStep.Constructor)
			{
				cz = Position.X - (IsFacingRight ? WALK_BWD_DISTANCE : -WALK_BWD_DISTANCE);
				ClampTargetPos();
			}
			StateWalk(stateStep, deltaTime);
		}
		/// <summary>
		/// Animation flow: ShootBegin, then the next animation in the list, then the one after it.
		/// Each entry into SHOOT_FRAME of ShootCycle fires one bullet. Only non-null bullets count
		/// toward the burst of 3. After the third, the animation advances, and when ShootEnd
		/// finishes the state goes to Idle instead of GotoNextState.
		/// </summary>
		public void StateShoot(FSM.StateStep stateStep, float deltaTime)
		{
			switch (stateStep)
			{
				case FSM.StateStep.Constructor:
					{
						Animator.CurrentAnimation = (int)WardroidAnimList.ShootBegin;
						mSpawnBullet = 0;
						break;
					}
				case FSM.StateStep.Tick:
					{
						if (Animator.HasJustChangedFrame && Animator.CurrentAnimation == (int)WardroidAnimList.ShootCycle && Animator.CurrentFrameID == SHOOT_FRAME)
						{
							Vector3 bulletDir = BULLET_SPEED * SHOOT_ANGLE_VECTOR;
							var bullet = Shoot(SHOOT_OFFSET, bulletDir, ProjectileSettingType.WarDroid, null);
							if (IsVisibleOnScreen)
								AudioManager.Singleton.PlaySound(265);
							if (bullet != null)
							{
								bullet.BounceMax = 2;
								if (++mSpawnBullet == BULLET_BURST_COUNT)
									++Animator.CurrentAnimation;
							}
						}
						if (Animator.Finished)
						{
							if (Animator.CurrentAnimation == (int)WardroidAnimList.ShootBegin)
								++Animator.CurrentAnimation;
							else if (Animator.CurrentAnimation == (int)WardroidAnimList.ShootEnd)
								m_fsm.ChangeState((byte)States.Idle);
						}
						break;
					}
				case FSM.StateStep.Destructor: { break; }
			}
		}
		/// <summary>
		/// Stops horizontal movement, then steps through ChargeA to ChargeE. The shot fires on
		/// frame 17 of ChargeB. ChargeD holds for OVERHEAT_DURATION (2 seconds) and falls inside
		/// the shield window, so frontal hits can land during it. The chain continues once ChargeE
		/// finishes.
		/// </summary>
		public void StateShootBig(FSM.StateStep stateStep, float deltaTime)
		{
			switch (stateStep)
			{
				case FSM.StateStep.Constructor:
					{
						SetWalkSpeed(0, 0, 0);
						Animator.CurrentAnimation = (int)WardroidAnimList.ChargeA;
						mTimer = 0;
						break;
					}
				case FSM.StateStep.Tick:
					{
						switch ((WardroidAnimList)Animator.CurrentAnimation)
						{
							case WardroidAnimList.ChargeA:
								{
									if (Animator.Finished)
									{
										++Animator.CurrentAnimation;
										if (IsVisibleOnScreen) AudioManager.Singleton.PlaySound(19);
									}
									break;
								}
							case WardroidAnimList.ChargeB:
								{
									if (Animator.Finished)
									{
										++Animator.CurrentAnimation;
									}
									else if (Animator.HasJustChangedFrame && Animator.CurrentFrameID == 17)
									{
										var dmg = new MKDamageInfo(this, BigBulletDmgRaw, BigBulletDmgElm, ElementalDamageType, DamageType.Normal, false);
										var shot = Shoot(BIG_BULLET_OFFSET, BIG_BULLET_SPEED, ProjectileSettingType.WardroidBig, dmg);
										if (shot != null)
										{
											// The big shot starts at 30% of its maximum speed and
											// accelerates by 30% of that maximum, so it ramps up
											// instead of leaving at full speed.
											var maxSpeed = shot.BodyComponent.Displacement.MaxSpeed;
											shot.BodyComponent.Displacement.Speed = maxSpeed * 0.3f;
											shot.BodyComponent.Displacement.Acceleration = maxSpeed * 0.3f;
										}
										if (IsVisibleOnScreen) AudioManager.Singleton.PlaySound(264);
									}
									break;
								}
							case WardroidAnimList.ChargeC:
								{
									if (Animator.CurrentFrameID == 2 && Animator.HasJustChangedFrame && IsVisibleOnScreen)
										AudioManager.Singleton.PlaySound(481);
									if (Animator.Finished)
									{
										++Animator.CurrentAnimation;
									}
									break;
								}
							case WardroidAnimList.ChargeD:
								{
									// mTimer was zeroed in the Constructor and is only advanced in
									// ChargeD, so it measures the time spent in that phase.
									mTimer += deltaTime;
									if (mTimer > OVERHEAT_DURATION)
									{
										++Animator.CurrentAnimation;
									}
									break;
								}
							case WardroidAnimList.ChargeE:
								{
									if (Animator.CurrentFrameID == 3 && Animator.HasJustChangedFrame && IsVisibleOnScreen)
										AudioManager.Singleton.PlaySound(480);
									if (Animator.Finished)
										GotoNextState();
									break;
								}
						}
						break;
					}
				case FSM.StateStep.Destructor: { break; }
			}
		}
		/// <summary>
		/// On frame 4 of GrenadetossB three grenades are thrown. When the animation finishes, the
		/// state waits GRENADE_END_DELAY before GrenadetossC, and the chain continues once
		/// GrenadetossC finishes.
		/// </summary>
		public void StateShootGrenade(FSM.StateStep stateStep, float deltaTime)
		{
			switch (stateStep)
			{
				case FSM.StateStep.Constructor:
					{
						Animator.CurrentAnimation = (int)WardroidAnimList.GrenadetossA;
						mTimer = 0;
						break;
					}
				case FSM.StateStep.Tick:
					{
						switch ((WardroidAnimList)Animator.CurrentAnimation)
						{
							case WardroidAnimList.GrenadetossA:
								{
									if (Animator.CurrentFrameID == 2 && Animator.HasJustChangedFrame && IsVisibleOnScreen)
										AudioManager.Singleton.PlaySound(481);
									if (Animator.Finished)
										++Animator.CurrentAnimation;
									break;
								}
							case WardroidAnimList.GrenadetossB:
								{
									if (IsVisibleOnScreen && Animator.CurrentFrameID == 2 && Animator.HasJustChangedFrame)
										AudioManager.Singleton.PlaySound(96);
									if (Animator.HasJustChangedFrame && Animator.CurrentFrameID == 4)
									{
										// Each grenade adds WALK_SPEED (120) to X, so the
										// horizontal speeds are 30, 150 and 270 with Y = -300,
										// mirrored by facing. The result is a spread of landing
										// points.
										Vector3 grenadeVel = new Vector3(30, -300, 0);
										for (int i = 0; i < 3; ++i)
										{
											var dmg = new MKDamageInfo(this, GRENADE_RAW_DMG, GRENADE_ELM_DMG, ElementalType.Incendiary, DamageType.Normal);
											Grenade.Throw(this, Position + ParisMath.InvertFacing(GRENADE_OFFSET, IsFacingRight), ParisMath.InvertFacing(grenadeVel, IsFacingRight), GrenadeTypes.Ball, dmg, false, 1f);
											grenadeVel.X += WALK_SPEED;
										}
									}
									else if (Animator.Finished)
									{
										mTimer += deltaTime;
										if (mTimer > GRENADE_END_DELAY)
											++Animator.CurrentAnimation;
									}
									break;
								}
							case WardroidAnimList.GrenadetossC:
								{
									if (Animator.CurrentFrameID == 3 && Animator.HasJustChangedFrame && IsVisibleOnScreen)
										AudioManager.Singleton.PlaySound(480);
									if (Animator.Finished)
										GotoNextState();
									break;
								}
						}
						break;
					}
				case FSM.StateStep.Destructor:
					{
						// The X 75 units ahead is written into cz on leaving, so the Walk that
						// pattern 2 queues after ShootGrenade has its destination ready.
						cz = Position.X + (IsFacingRight ? WALK_FWD_DISTANCE : -WALK_FWD_DISTANCE);
						ClampTargetPos();
						break;
					}
			}
		}
		/// <summary>
		/// A zero distance makes JumpImpulse return the default impulse, giving a straight vertical
		/// jump.
		/// </summary>
		public void StateJumpUp(FSM.StateStep stateStep, float deltaTime)
		{
			if (stateStep == FSM.StateStep.Constructor)
			{
				mJumpDistance = 0;
			}
			StateJump(stateStep, deltaTime);
		}
		public void StateJumpOnPlayer(FSM.StateStep stateStep, float deltaTime)
		{
			if (stateStep == FSM.StateStep.Constructor)
			{
				// IsFacingRight ^ (Position.X < cz) is true when the X in cz lies behind the boss.
				// In that case the same jump is queued again and a Turn runs first, so the jump is
				// retried facing the right way.
				AimClosestPlayer();
				mJumpDistance = global::System.Math.Abs(cz - Position.X);
				if ((IsFacingRight ^ Position.X < cz))
				{
					InsertNextState((byte)WarDroidStates.JumpOnPlayer);
					m_fsm.ChangeState((byte)BossStates.Turn);
				}
				else
				{
					StateJump(stateStep, deltaTime);
				}
			}
			else
			{
				StateJump(stateStep, deltaTime);
			}
		}
		public void StateJumpOnSide(FSM.StateStep stateStep, float deltaTime)
		{
			if (stateStep == FSM.StateStep.Constructor)
			{
				Rectangle fightZone = GetFightZone();
				cz = IsFacingRight ? fightZone.Right : fightZone.Left;
				ClampTargetPos();
				mJumpDistance = global::System.Math.Abs(cz - Position.X);
			}
			StateJump(stateStep, deltaTime);
		}
		public void StateJumpElementalAttack(FSM.StateStep stateStep, float deltaTime)
		{
			// Same facing check and retry as StateJumpOnPlayer, but the distance is doubled and
			// mIsElementalAttack is set. This changes StateFall and StateLand until the landing
			// ends.
			if (stateStep == FSM.StateStep.Constructor)
			{
				AimClosestPlayer();
				mIsElementalAttack = true;
				mJumpDistance = global::System.Math.Abs(cz - Position.X) * 2;
				if ((IsFacingRight ^ Position.X < cz))
				{
					InsertNextState((byte)WarDroidStates.JumpElementalAttack);
					m_fsm.ChangeState((byte)BossStates.Turn);
				}
				else
				{
					StateJump(stateStep, deltaTime);
				}
			}
			else
			{
				StateJump(stateStep, deltaTime);
			}
		}
		/// <summary>
		/// Without the elemental flag the base fall runs and mTimer is zeroed on every step. With
		/// the flag, motion is frozen: the Constructor keeps only the Y part of MaxSpeed and
		/// disables displacement. After 0.4 seconds, once JumpD has finished, a fast dive starts
		/// that passes through fall-through tiles and ignores physical tiles.
		/// </summary>
		public override void StateFall(FSM.StateStep stateStep, float deltaTime)
		{
			if (!mIsElementalAttack)
			{
				base.StateFall(stateStep, deltaTime);
				mTimer = 0;
			}
			else
			{
				switch (stateStep)
				{
					case FSM.StateStep.Constructor:
						{
							if (mIsElementalAttack) BodyComponent.Displacement.MaxSpeed *= Vector3.UnitY;
							Animator.CurrentAnimation = (int)WardroidAnimList.JumpD;
							BodyComponent.Displacement.Enabled = false;
							if (IsVisibleOnScreen) AudioManager.Singleton.PlaySound(19);
							break;
						}
					case FSM.StateStep.Tick:
						{
							mTimer += deltaTime;
							if (Animator.CurrentAnimation == (int)WardroidAnimList.JumpD)
							{
								// Trail sniff sound
								if (IsVisibleOnScreen && !AudioManager.Singleton.IsSoundPlaying(19)) AudioManager.Singleton.PlaySound(20);
								if (mTimer > 0.4f && Animator.Finished)
								{
									Animator.CurrentAnimation = JumpAnimation + 3;
									BodyComponent.CollideWithTiles = BodyComponent.CollideWithTiles.Add(PlayfieldMask.FALLTHRU).Remove(PlayfieldMask.PHYSICALS);
									BodyComponent.Displacement.Enabled = true;
									BodyComponent.Displacement.Speed = PlayerSettings.GRAVITY_MAX * 2;
									BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX * 2;
								}
							}
							// Moving down or at rest while the playfield collision reports a
							// negative Y switches to JumpState + 2, which is 9 + 2 = 11,
							// WarDroidStates.Land.
							if (BodyComponent.Displacement.Speed.Y >= 0 && BodyComponent.PlayfieldCollision.Y < 0)
								m_fsm.ChangeState((byte)(JumpState + 2));
							break;
						}
				}
			}
		}

		/// <summary>
		/// base.StateLand runs first for every step. Camera shake and landing sound happen only
		/// when the boss is on screen.
		/// </summary>
		public override void StateLand(FSM.StateStep stateStep, float deltaTime)
		{
			base.StateLand(stateStep, deltaTime);
			switch (stateStep)
			{
				case FSM.StateStep.Constructor:
					{
						if (IsVisibleOnScreen)
						{
							Scene2d.Active.ApplyGeneralCameraShakeInRange(this.Position2D, 800f, new Vector2(0, 10), 0.6f);
							AudioManager.Singleton.PlaySound(70);
						}
						break;
					}
				case FSM.StateStep.Tick:
					{
						// On frame 1 of an elemental landing, two puffs leave in opposite
						// directions from the boss's position. The second puff gets a new
						// MKDamageInfo built from the first.
						if (mIsElementalAttack && Animator.HasJustChangedFrame && Animator.CurrentFrameID == 1)
						{
							var dmg = new MKDamageInfo(this, PuffDmgRaw, PuffDmgElm, ElementalDamageType, DamageType.Normal);
							for (int i = 0; i < 2; ++i)
							{
								ShootElementalPuff(Vector3.Zero, ParisMath.InvertFacing(BulletData.EXOSUIT_PUFF_SPEED, i == 0), dmg);
								dmg = new MKDamageInfo(dmg);
							}
							switch (ElementalDamageType)
							{
								case ElementalType.Incendiary: if (IsVisibleOnScreen) AudioManager.Singleton.PlaySound(86); break;
								case ElementalType.Cryogenic: if (IsVisibleOnScreen) AudioManager.Singleton.PlaySound(151); break;
								case ElementalType.Caustic: if (IsVisibleOnScreen) AudioManager.Singleton.PlaySound(33); break;
								case ElementalType.Electrical: if (IsVisibleOnScreen) AudioManager.Singleton.PlaySound(56); break;
							}

						}
						break;
					}
				case FSM.StateStep.Destructor:
					{
						// Clearing the flag here ends the elemental variant, so the next jump
						// falls and lands normally unless JumpElementalAttack sets the flag again.
						mIsElementalAttack = false;
						break;
					}
			}
		}
		/// <summary>
		/// The Destructor zeroes mTurnAroundTimer, so a turn requested by Tick or StateIdle is
		/// consumed once.
		/// </summary>
		public override void StateTurn(FSM.StateStep stateStep, float deltaTime)
		{
			base.StateTurn(stateStep, deltaTime);
			if (stateStep == FSM.StateStep.Constructor)
			{
				Animator.CurrentAnimation = (int)WardroidAnimList.Turn;
			}
			else if (stateStep == FSM.StateStep.Tick)
			{
				if (IsVisibleOnScreen && Animator.CurrentFrameID == 10 && Animator.HasJustChangedFrame)
					AudioManager.Singleton.PlaySound(70);
			}
			else if (stateStep == FSM.StateStep.Destructor)
			{
				mTurnAroundTimer = 0;
			}
		}
		public override void StateWaitToEnter(FSM.StateStep stateStep, float deltaTime)
		{
			if (stateStep == FSM.StateStep.Constructor)
			{
				Animator.CurrentAnimation = (int)WardroidAnimList.Idle;
			}
			base.StateWaitToEnter(stateStep, deltaTime);
		}
		/// <summary>
		/// On entry the pattern history is cleared so any pattern can come first. Zone damage
		/// starts only when the entrance ends, with the SHIELD rectangle added as an extra zone.
		/// </summary>
		public override void StateEnter(FSM.StateStep stateStep, float deltaTime)
		{
			base.StateEnter(stateStep, deltaTime);
			if (stateStep == FSM.StateStep.Constructor)
			{
				mLastPattern = -1;
				Animator.CurrentAnimation = (int)WardroidAnimList.Enter;
			}
			else if (stateStep == FSM.StateStep.Destructor)
			{
				StartZoneDamage();
				AddExtraZoneDamage(SHIELD);
			}
		}
		public override void StateExit(FSM.StateStep stateStep, float deltaTime)
		{
			base.StateExit(stateStep, deltaTime);
			if (stateStep == FSM.StateStep.Constructor)
			{
				Animator.CurrentAnimation = (int)WardroidAnimList.Exit;
			}
		}
		public override void StateDead(FSM.StateStep stateStep, float deltaTime)
		{
			base.StateDead(stateStep, deltaTime);
			if (stateStep == FSM.StateStep.Constructor)
			{
				Animator.CurrentAnimation = (int)WardroidAnimList.Die;
				// The boss-kill stat is incremented only when the FSM's previous state is not
				// WaitToEnter.
				MegaBigExplosionFX.SpawnWithActor(this, 45, null, BigExplosionFX.Patterns.WardroidDeath);
				// A death entered from Pause does not count toward the boss-kill stat.
				if (m_fsm.PreviousState != (byte)BossStates.WaitToEnter)
					StatsManagerBase.Singleton.IncrementStatAll((int)GameStatsID.WarDroidBossKill, 1);
			}
			else if (stateStep == FSM.StateStep.Tick)
			{
				if (IsVisibleOnScreen && Animator.CurrentFrameID == 50 && Animator.HasJustChangedFrame)
					AudioManager.Singleton.PlaySound(80);
			}
		}
		#endregion
	}
}
