/*
 * Runs one soldier of a boss fight in which a group of these soldiers shares one fight zone and
 * one set of helicopters. Reset finds the arena spot (a shield, if one is in the zone), the
 * copters and the other soldiers, and stores the soldiers in mSoldiers. Instances steer each other
 * directly through that list: they assign roles, reset bullet counts, trigger bombing, gather
 * soldiers and pull them off copters. Each behaviour is an FSM state whose Constructor, Tick and
 * Destructor steps are driven by the base class. Follow-up states are queued with AppendNextState
 * and started with GotoNextState. Random choices run only on the host and reach peers through
 * WritePacket/ReadPacket and ForceNetworkSync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Paris.AnimationData;
using Paris.Damage;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Context;
using Paris.Engine.Scene;
using Paris.Engine.System.Networking;
using Paris.Engine.Physic;
using Paris.Engine.System.Helper;
using Paris.Game.Actor.Objects;
using Paris.Game.Data;
using Paris.Game.Actor.GameCutscene;
using Paris.Game.Actor.Projectiles;
using Paris.System.FSM;
using Paris.System.Utilities;

namespace Paris.Game.Actor
{
	public class PrimeSoldier : Boss
	{
		/// <summary>
		/// Cast to byte and used as FSM state ids. AddStates registers a handler for each value
		/// from Jump to TornadoAttack in this same order. Count and Custom both mark the end of the
		/// list.
		/// </summary>
		protected enum PrimeSoldierStates
		{
			Jump = 8,
			Fall = 9,
			Land = 10,
			Melee = 11,
			Shoot = 12,
			PowerWave = 13,
			Dash = 14,
			DashFacing = 15,
			WalkMiddle = 16,
			WalkSide = 17,
			HangShootGrenade = 18,
			HangWait = 19,
			JumpOnCopter = 20,
			JumpMiddle = 21,
			JumpSide = 22,
			SwitchRole = 23,
			WaitForTornado = 24,
			TornadoAttack = 25,
			Count = 26,
			Custom = 26,
		}

		/// <summary>
		/// Count doubles as "no role assigned yet": Reset and StateWaitToEnter set it until the
		/// host hands out roles.
		/// </summary>
		protected enum Roles
		{
			Leader = 0,
			RightSupport = 1,
			LeftSupport = 2,
			Count = 3,
		}

		/// <summary>
		/// BulletOffset, HangOffset and GrenadeOffset are written for one facing. The code mirrors
		/// them with ParisMath.InvertFacing according to IsFacingRight before use.
		/// </summary>
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		[global::System.ComponentModel.Category("Variations Parameters")]
		[global::System.ComponentModel.DisplayName("Bullet Offset")]
		[global::System.ComponentModel.Description("Bullet's spawn offset")]
		public Vector3 BulletOffset { get; set; }

		/// <summary>
		/// Animation frame index of the Shot animation on which a bullet is fired.
		/// </summary>
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		[global::System.ComponentModel.Category("Variations Parameters")]
		[global::System.ComponentModel.DisplayName("Bullet Frame")]
		[global::System.ComponentModel.Description("Bullet's spawn frame")]
		public int BulletFrame { get; set; }

		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		[global::System.ComponentModel.Category("Variations Parameters")]
		[global::System.ComponentModel.DisplayName("Hang Offset")]
		[global::System.ComponentModel.Description("Offset for the hand when holding the copter.")]
		public Vector3 HangOffset { get; set; }

		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		[global::System.ComponentModel.Category("Variations Parameters")]
		[global::System.ComponentModel.DisplayName("Grenade Offset")]
		[global::System.ComponentModel.Description("Grenade's spawn offset.")]
		public Vector3 GrenadeOffset { get; set; }

		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		[global::System.ComponentModel.Category("Variations Parameters")]
		[global::System.ComponentModel.DisplayName("Grenade Frame")]
		[global::System.ComponentModel.Description("Grenade's spawn frame.")]
		public int GrenadeFrame { get; set; }

		/// <summary>
		/// Maximum horizontal distance, in world units, between this soldier and a player for
		/// IsPlayerInMeleeRange to succeed.
		/// </summary>
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		[global::System.ComponentModel.Category("Variations Parameters")]
		[global::System.ComponentModel.DisplayName("Melee Range")]
		[global::System.ComponentModel.Description("Range for melee attack.")]
		public int MeleeRange { get; set; }

		protected override bool IsBig { get { return false; } }
		protected override bool GoDirectlyToDeath { get { return false; } }
		protected override bool FallOnDeath { get { return true; } }

		protected Roles Role { get; set; }
		/// <summary>
		/// True when Reset found no other soldier in the zone; in editor mode the list stays empty,
		/// so this is also true there.
		/// </summary>
		protected bool IsAlone { get { return mSoldiers.Count == 0; } }

		public override bool HasDynamicBoxes { get { return true; } }
		public override bool IsBreakingBackground { get { return false; } }

		protected bool IsIntroDone { get; set; }
		/// <summary>
		/// Death gate used by every state: with HP at or below zero, a soldier only dies once this
		/// is true. In a group it checks only the other soldiers' IsIntroDone flags, not this
		/// soldier's own. When alone it returns this soldier's own flag.
		/// </summary>
		private bool AllIntroDone
		{
			get
			{
				bool ret = true;

				if (IsAlone == false)
				{
					for (int i = 0; i < mSoldiers.Count; ++i)
					{
						ret &= mSoldiers[i].IsIntroDone;
					}
				}
				else
				{
					ret = IsIntroDone;
				}

				return ret;
			}
		}

		/*******************************************************************************/
		public override float JumpDistance { get { return Math.Abs(Position.X - cz); } }
		public override int JumpAnimation { get { return (int)AcidAnimList.JumpB; } }
		public override byte JumpState { get { return (byte)PrimeSoldierStates.Jump; } }
		public override Vector3 JumpImpulse { get { return JUMP_DEFAULT_IMPULSE; } }

		/// <summary>
		/// Negative Y points up here, as the copter jump in StateJumpOnCopter also uses negative
		/// speeds to rise.
		/// </summary>
		private static readonly Vector3 JUMP_DEFAULT_IMPULSE = new Vector3(0, -420, 0);
		public static readonly float WALK_SPEED = 240;
		private static readonly float DASH_SPEED = 600;
		private static readonly float DASH_ACCEL = 3600;

		/// <summary>
		/// Each attack has a raw and an elemental damage value, passed together to MKDamageInfo
		/// along with the soldier's ElementalDamageType.
		/// </summary>
		private static readonly float MELEE_RAW_DMG = 12;
		private static readonly float MELEE_ELM_DMG = 16;
		/// <summary>
		/// Cooldown in seconds, started when Melee is left and counted down in PostTick;
		/// IsPlayerInMeleeRange refuses while it is positive.
		/// </summary>
		private static readonly float MELEE_DELAY = 1.25f;

		private static readonly float BULLET_RAW_DMG = 12;
		private static readonly float BULLET_ELM_DMG = 12;
		private static readonly float BULLET_SPEED = 180;
		/// <summary>
		/// Seconds spent idle after the third bullet before the queued state starts.
		/// </summary>
		private static readonly float BULLET_POST_DELAY = 1.0f;

		/// <summary>
		/// Seconds between two pairs of elemental puffs during the power wave cycle.
		/// </summary>
		private static readonly float POWERWAVE_DELAY = 0.27f;
		private static readonly float POWERWAVE_RAW_DMG = 16;
		private static readonly float POWERWAVE_ELM_DMG = 24;
		private static readonly float POWERWAVE_BALLS_RAW_DMG = 12;
		private static readonly float POWERWAVE_BALLS_ELM_DMG = 16;

		private static readonly int GRENADE_COUNT = 3;
		private static readonly float GRENADE_RAW_DMG = 4;
		private static readonly float GRENADE_ELM_DMG = 20;
		/// <summary>
		/// Indexed by (int)ElementalDamageType, so its order has to follow that enum's values.
		/// </summary>
		private static readonly GrenadeTypes[] GRENADE_TYPES = new GrenadeTypes[] { GrenadeTypes.Fire, GrenadeTypes.Normal, GrenadeTypes.Acid, GrenadeTypes.Electric };

		private static readonly float TORNADO_RAW_DMG = 16;
		private static readonly float TORNADO_ELM_DMG = 24;

		/// <summary>
		/// Armed by StateJumpOnCopter and cleared by DetachFromCopter. AttachToCopters only looks
		/// for a copter while it is set, so a missed jump can still catch one while falling.
		/// </summary>
		private bool mTrytoCatchCopter = false;
		/// <summary>
		/// Arena anchor: the shield's position if Reset finds one in the zone, otherwise
		/// InitialPosition. It is used to decide sides, roles and facing.
		/// </summary>
		private Vector3 mSpot;
		/// <summary>
		/// The other soldiers of the same fight, excluding this one, ordered by Id so every
		/// instance walks them in the same order.
		/// </summary>
		protected List<PrimeSoldier> mSoldiers = new List<PrimeSoldier>();
		/// <summary>
		/// Shared timer. Idle, Shoot, PowerWave, TornadoAttack and Dead each reset it in their
		/// constructor before using it.
		/// </summary>
		protected float mTimer = 0;
		protected float mMeleeAttackTimer = 0;
		/// <summary>
		/// Last solo pattern, so StateIdle never repeats the same one twice in a row. It is -1
		/// after Reset.
		/// </summary>
		protected int mLastPattern;
		/// <summary>
		/// Multi-use counter for bullets, puffs or grenades. While hanging, zero means "ready to
		/// bomb". A finished grenade volley leaves it at 3 until a leader's power wave resets it.
		/// </summary>
		protected int mBulletCount = 0;
		protected List<PrimeSoldierCopter> mCopters;
		protected PrimeSoldierCopter mAttachedCopter;
		/// <summary>
		/// While set, FindSideTogo keeps the cz chosen by GatherUp instead of picking a side.
		/// StateWaitForTornado clears it.
		/// </summary>
		private bool mHaxForTargetPosWithTornados = false;
		/// <summary>
		/// Added to the base render priority. Set while waiting for the tornado and during a group
		/// death; cleared when TornadoAttack ends.
		/// </summary>
		private float? mPriorityOveride = null;
		private Tornado mTornado;
		private GameCutscene.Cutscene mCutscene;
		/// <summary>
		/// Number of puff pairs the current power wave fires: 3 when alone, 1 in a group.
		/// </summary>
		private int mPowerwaveBulletCount;

		public PrimeSoldier()
		{
			// Provisional only; Reset recomputes mSpot from the shield once the scene is known.
			mSpot = InitialPosition;
			m_viewDistance = Rectangle.Empty;
		}

		/// <summary>
		/// Pre-sizes the object pools for puffs, enemy bullets and the tornado, and looks up the
		/// battle cutscene once; mCutscene may stay null.
		/// </summary>
		public override void Init()
		{
			base.Init();

			GameObjectPoolManager.Singleton.AddPool("Bullets\\ElementalPuff", 2);
			GameObjectPoolManager.Singleton.AddPool("Bullets\\EnemyBullet", 3);
			GameObjectPoolManager.Singleton.AddPool(Tornado.TORNADO_ACTOR_PROJECT, 1);

			UpdateViewZone(ViewDistance);

			mCutscene = Scene2d.Active.GetGameObjectsOfType<GameCutscene.BattleForTheArk>().FirstOrDefault();
		}

		protected override void AddStates()
		{
			base.AddStates();

			// Registration order matches the PrimeSoldierStates numbering, from Jump (8) to
			// TornadoAttack (25).
			m_fsm.AddState(new FSM.State(StateJump));
			m_fsm.AddState(new FSM.State(StateFall));
			m_fsm.AddState(new FSM.State(StateLand));
			m_fsm.AddState(new FSM.State(StateMelee));
			m_fsm.AddState(new FSM.State(StateShoot));
			m_fsm.AddState(new FSM.State(StatePowerWave));
			m_fsm.AddState(new FSM.State(StateDash));
			m_fsm.AddState(new FSM.State(StateDashFacing));
			m_fsm.AddState(new FSM.State(StateWalkMiddle));
			m_fsm.AddState(new FSM.State(StateWalkSide));
			m_fsm.AddState(new FSM.State(StateHangShootGrenade));
			m_fsm.AddState(new FSM.State(StateHangWait));
			m_fsm.AddState(new FSM.State(StateJumpOnCopter));
			m_fsm.AddState(new FSM.State(StateJumpCenter));
			m_fsm.AddState(new FSM.State(StateJumpSide));
			m_fsm.AddState(new FSM.State(StateSwitchRole));
			m_fsm.AddState(new FSM.State(StateWaitForTornado));
			m_fsm.AddState(new FSM.State(StateTornadoAttack));
		}

		public override void Reset()
		{
			base.Reset();
			// Clears any melee or power wave hit box left over from a previous run.
			m_attackBoxDmgInfo = null;

			mAttachedCopter = null;
			mTimer = 0;
			mMeleeAttackTimer = 0;
			mSpot = InitialPosition;

			// -1 can never equal a rolled pattern (0 to 4), so the first solo roll is always
			// accepted.
			mLastPattern = -1;
			Role = Roles.Count;

			mPriorityOveride = null;

			if (mCutscene != null)
			{
				// Keeps the cutscene drawn just above this soldier.
				mCutscene.RenderPriority = GetRenderPriority() + 0.001f;
			}

			if (ContextManager.Singleton.EditorMode == false)
			{
				// Find the shield
				var zone = FightZone.OffsetExt(InitialPosition);
				var shield = Scene2d.Active.GetGameObjectsOfType<Objects.BossShield>().FirstOrDefault(s => zone.Contains(s.Position));
				mSpot = shield != null ? shield.Position : mSpot;

				// Find the copters
				zone = FightZone.OffsetExt(mSpot);
				mCopters = Scene2d.Active.GetGameObjectsOfType<PrimeSoldierCopter>().Where(go => zone.Contains(go.Position)).OrderBy(go => go.Id).ToList();
				// Other soldiers are matched by InitialPosition rather than current position, so
				// the group is the same whatever state they are in. Ordering by Id gives each
				// instance the same ordering.
				mSoldiers = Scene2d.Active.GetGameObjectsOfType<PrimeSoldier>().Where(go => go != this && zone.Contains(go.InitialPosition)).OrderBy(go => go.Id).ToList();

				m_fsm.SetState((byte)BossStates.WaitToEnter);
			}
		}

		/// <summary>
		/// In the editor the shield lookup has not run, so the placed InitialPosition is used
		/// instead.
		/// </summary>
		public override Vector3 GetSpotPosition()
		{
			if (ContextManager.Singleton.EditorMode == false)
			{
				return mSpot;
			}
			else
			{
				return base.InitialPosition;
			}
		}

		public override float GetRenderPriority()
		{
			var ret = base.GetRenderPriority();
			if (mPriorityOveride.HasValue)
				ret += mPriorityOveride.Value;
			return ret;
		}

		/// <summary>
		/// The melee cooldown runs down once per frame here, whatever state is active. A hanging
		/// soldier is snapped to its copter every frame, offset by the mirrored HangOffset.
		/// </summary>
		public override void PostTick(float deltaTime)
		{
			base.PostTick(deltaTime);

			if (mMeleeAttackTimer > 0)
			{
				mMeleeAttackTimer -= deltaTime;
			}

			if (mAttachedCopter != null)
			{
				Position = mAttachedCopter.Position - ParisMath.InvertFacing(HangOffset, IsFacingRight);
			}
		}

		/// <summary>
		/// Duplicate damage ids and dying soldiers take nothing. During the dash and power wave
		/// animations, and in Melee when the incoming attack box overlaps this soldier's own attack
		/// box, the hit is deflected and reported as not applied. Every other hit goes to the base
		/// boss handling.
		/// </summary>
		public override bool DoDamage(GameObject2d hurtFrom, DamageInfo dmg)
		{
			if (HitAlreadyProcessed(dmg.DamageID) || IsDying)
				return false;

			bool isInAbsorbState = false;
			var attackBox = hurtFrom.GetAttackBox();

			isInAbsorbState |= Animator.CurrentAnimation == (int)AcidAnimList.DashCycle;
			isInAbsorbState |= Animator.CurrentAnimation == (int)AcidAnimList.PowerWaveBegin;
			isInAbsorbState |= Animator.CurrentAnimation == (int)AcidAnimList.PowerWaveCycle;
			isInAbsorbState |= Animator.CurrentAnimation == (int)AcidAnimList.DashBegin;
			isInAbsorbState |= m_fsm.IsInState((byte)PrimeSoldierStates.Melee) && GetAttackBox().Intersects(attackBox);

			if (isInAbsorbState)
			{
				DeflectDamage(hurtFrom, dmg);
				return false;
			}
			else
			{
				return base.DoDamage(hurtFrom, dmg);
			}
		}

		/// <summary>
		/// Builds an 8-unit-high strip at hand height and grabs the first free copter overlapping
		/// it, in mCopters order. For example, with Position.Y 200 and HangOffset.Y -60, the strip
		/// spans Y 136 to 144. Attaching forces the role from the side of the spot: left of it
		/// gives LeftSupport, facing unflipped; right of it gives RightSupport, flipped.
		/// </summary>
		private bool AttachToCopters()
		{
			if (mAttachedCopter != null || mTrytoCatchCopter == false)
				return false;

			var box = this.CollisionBox.OffsetExt(this);
			box.Height = 8;	// override Y offset
			box.Y = (int)(Position.Y + HangOffset.Y - (box.Height / 2.0f));

			for (int i = 0; i < mCopters.Count; ++i)
			{
				var cop = mCopters[i];
				if (cop.IsFree && cop.CollisionBox.OffsetExt(cop).Intersects(box))
				{
					mAttachedCopter = cop;
					cop.AttachSoldier(this);

					// Force Role
					Role = Position.X < GetSpotPosition().X ? Roles.LeftSupport : Roles.RightSupport;
					Animator.HorizontalFlipped = Role == Roles.RightSupport;

					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Also called on other instances by GatherUp, StateSwitchRole and StateDead. It restores
		/// gravity with zero speed, drops every queued state and forces Fall, so callers must queue
		/// follow-up states after calling it.
		/// </summary>
		private void DetachFromCopter()
		{
			mTrytoCatchCopter = false;
			if (mAttachedCopter != null)
			{
				mAttachedCopter.Detach();
				mAttachedCopter = null;
			}

			BodyComponent.Displacement.Enabled = true;
			BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX;
			BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;
			BodyComponent.Displacement.Speed = Vector3.Zero;

			ClearNextStates();
			m_fsm.ChangeState((byte)PrimeSoldierStates.Fall);
		}

		/// <summary>
		/// Relational operators bind tighter than ^, so this is IsFacingRight XOR (player is to the
		/// left). Facing right with the player on the right gives true; facing right with the
		/// player on the left gives false.
		/// </summary>
		protected bool IsFacingPlayer(Player player)
		{
			return IsFacingRight ^ player.Position.X < Position.X;
		}

		/// <summary>
		/// Succeeds for the first living player inside the fight zone who is in front and within
		/// MeleeRange horizontally. It always fails while the melee cooldown runs.
		/// </summary>
		protected bool IsPlayerInMeleeRange()
		{
			if (mMeleeAttackTimer > 0)
				return false;

			var zone = GetFightZone();
			for (int i = 0; i < PlayerSpawner.Singleton.Players.Count; ++i)
			{
				var player = PlayerSpawner.Singleton.Players[i];
				if (player.IsAlive == true && zone.Contains(player.Position)
					&& IsFacingPlayer(player)
					&& Math.Abs(Position2D.X - player.Position2D.X) < MeleeRange)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// 20 units is the arrival tolerance used by the walk and jump states to skip a move.
		/// </summary>
		protected bool IsNearTarget()
		{
			return Math.Abs(Position.X - cz) < 20;
		}

		/// <summary>
		/// Picks the zone edge to head for, one collision width inside it. Within 72 units of the
		/// centre, facing decides: facing right picks the right edge. Farther out, a soldier left
		/// of the centre picks the right edge, and one right of it picks the left edge. Example:
		/// zone 0 to 640 and width 32; at X 100 the target is 608, and at X 300 facing left it is
		/// 32.
		/// </summary>
		protected void FindSideTogo()
		{
			if (mHaxForTargetPosWithTornados)
				return;

			var w = this.CollisionBox.Width;
			var zone = GetFightZone();
			bool left;

			if (Math.Abs(Position.X - zone.Center.X) <= 72)
				left = IsFacingRight;
			else
				left = Position.X < zone.Center.X;

			cz = left ? zone.Right - w : zone.Left + w;
		}

		/// <summary>
		/// Counts living soldiers in the group, this one included, so a lone survivor gets 1.
		/// </summary>
		protected int SoldierAlive()
		{
			return mSoldiers.Count(x => x.IsDying == false) + (IsDying == false ? 1 : 0);
		}

		/// <summary>
		/// Only a soldier that is hanging and reloaded (count zero) starts a volley; any other call
		/// is ignored.
		/// </summary>
		protected void StartBombing()
		{
			if (m_fsm.IsInState((byte)PrimeSoldierStates.HangWait) && mBulletCount == 0)
			{
				m_fsm.ChangeState((byte)PrimeSoldierStates.HangShootGrenade);
			}
		}

		/// <summary>
		/// Run on the other soldiers by whoever starts the tornado, with that soldier's target X.
		/// When more than 48 units away, the target moves two collision widths toward the spot and
		/// a side jump is queued. The soldier then waits for the tornado. Example: target 608, spot
		/// 320, width 32 gives 544. The caller itself stops one width in, at 576.
		/// </summary>
		private void GatherUp(float target)
		{
			cz = target;
			mHaxForTargetPosWithTornados = true;

			DetachFromCopter();

			ClearNextStates();
			// DetachFromCopter has just cleared the queue and switched to Fall, so these states
			// run after the fall lands.
			if (Math.Abs(target - Position.X) > 48)
			{
				cz += CollisionBox.Width * (cz < GetSpotPosition().X ? 2 : -2);
				AppendNextState((byte)PrimeSoldierStates.JumpSide);
			}
			AppendNextState((byte)PrimeSoldierStates.WaitForTornado);
		}

		/// <summary>
		/// ReadPacket must read the same fields in exactly this order and type. mLastPattern and
		/// Role travel as single bytes.
		/// </summary>
		public override void WritePacket(global::System.IO.BinaryWriter writer)
		{
			base.WritePacket(writer);
			writer.Write(mHaxForTargetPosWithTornados);
			Helpers.Write(writer, mSpot);
			writer.Write((byte)mLastPattern);
			writer.Write((byte)Role);
			writer.Write(mTrytoCatchCopter);
			Helpers.WriteObjectLink(writer, mAttachedCopter);
		}

		public override bool ReadPacket(global::System.IO.BinaryReader reader)
		{
			var ret = base.ReadPacket(reader);
			mHaxForTargetPosWithTornados = reader.ReadBoolean();
			mSpot = Helpers.ReadVector3(reader);
			mLastPattern = reader.ReadByte();
			Role = (Roles)reader.ReadByte();
			mTrytoCatchCopter = reader.ReadBoolean();
			mAttachedCopter = Helpers.ReadObjectLink(reader) as PrimeSoldierCopter;
			return ret;
		}

		/// <summary>
		/// Holds the soldier at its spot until its entrance, with zone damage off.
		/// </summary>
		public override void StateWaitToEnter(FSM.StateStep stateStep, float deltaTime)
		{
			switch (stateStep)
			{
				case FSM.StateStep.Constructor:
					base.StateWaitToEnter(stateStep, deltaTime);
					Position = GetSpotPosition();
					Role = Roles.Count;
					IsIntroDone = false;
					if (mCutscene != null)
					{
						Animator.Paused = false;
					}
					StopZoneDamage();
					break;

				case FSM.StateStep.Tick:
					{
						// Roles, shuffling and entrance order are decided by the host only.
						if (NetworkManagerBase.Singleton.IsHost == false)
							return;

						// The first soldier ticking without a role handles the whole group, itself
						// included. It shuffles them randomly, copies one facing to all, and
						// assigns Leader, LeftSupport and RightSupport. Because every role is then
						// set, the other instances skip this block.
						if (IsAlone == false && Role == Roles.Count)
						{
							PrimeSoldier.Roles side;
							PrimeSoldier first, second;

							// Shuffle the soldiers of the fight zone
							var zone = GetFightZone();
							var soldiers = Scene2d.Active.GetGameObjectsOfType<PrimeSoldier>().Where(go => zone.Contains(go.InitialPosition)).OrderBy(go => GetRandom()).ToList();

							foreach (var s in soldiers)
								s.FaceRightOnStart = soldiers[0].FaceRightOnStart;

							// Assign roles
							soldiers[0].Role = Roles.Leader;
							soldiers[1].Role = Roles.LeftSupport;
							soldiers[2].Role = Roles.RightSupport;

							// The support on the side named by side walks to that side and boards
							// a copter. The other support shoots, dashes and boards too. The
							// leader opens with a power wave, a dash and a role switch.
							side = FaceRightOnStart ? Roles.LeftSupport : Roles.RightSupport;

							// First support walks to the side
							first = side == PrimeSoldier.Roles.RightSupport ? soldiers[2] : soldiers[1];
							first.AppendNextState((byte)BossStates.Walk);
							first.AppendNextState((byte)PrimeSoldierStates.WalkSide);
							first.AppendNextState((byte)PrimeSoldierStates.JumpOnCopter);

							// Second support shoots
							second = side == PrimeSoldier.Roles.RightSupport ? soldiers[1] : soldiers[2];
							second.AppendNextState((byte)PrimeSoldierStates.Shoot);
							second.AppendNextState((byte)PrimeSoldierStates.DashFacing);
							second.AppendNextState((byte)PrimeSoldierStates.JumpOnCopter);

							// Then Leader
							soldiers[0].AppendNextState((byte)PrimeSoldierStates.PowerWave);
							soldiers[0].AppendNextState((byte)PrimeSoldierStates.Dash);
							soldiers[0].AppendNextState((byte)PrimeSoldierStates.SwitchRole);

							foreach (var s in soldiers)
								s.ForceNetworkSync = true;
						}

						// Wait for players to be close before advancing
						if (IsPlayerInZone(GetFightZone()) && (mCutscene == null || mCutscene.IsDone))
						{
							// Wait for the previous soldier's intro
							var previousRoles = new[] {
								FaceRightOnStart ? Roles.RightSupport : Roles.LeftSupport,
								FaceRightOnStart ? Roles.LeftSupport : Roles.Count,
								FaceRightOnStart ? Roles.Count : Roles.RightSupport };

							var prev = mSoldiers.FirstOrDefault(x => x.Role == previousRoles[(int)Role]);

							if (IsAlone == true || prev == null || prev.IsIntroDone == true)
							{
								IsFound = true;
								Position = GetSpotPosition();
								m_fsm.ChangeState((byte)BossStates.Enter);
							}
						}
						break;
					}

				case FSM.StateStep.Destructor:
					base.StateWaitToEnter(stateStep, deltaTime);
					break;
			}
		}

		/// <summary>
		/// Plays the teleport-in, faces the start direction, and only turns zone damage on and
		/// takes the first queued state once the animation has finished.
		/// </summary>
		public override void StateEnter(FSM.StateStep stateStep, float deltaTime)
		{
			switch (stateStep)
			{
				case FSM.StateStep.Constructor:
					base.StateEnter(stateStep, deltaTime);
					Animator.CurrentAnimation = (int)AcidAnimList.TeleportIn;
					if (IsVisibleOnScreen) AudioManager.Singleton.PlaySound((int)SndID.Teleport_DOWN);
					HorizontalFlipped = !FaceRightOnStart;
					break;

				case FSM.StateStep.Tick:
					if (Animator.Finished)
					{
						StartZoneDamage();
						GotoNextState();
					}
					break;

				case FSM.StateStep.Destructor:
					base.StateEnter(stateStep, deltaTime);
					break;
			}
		}

		/// <summary>
		/// Waits half a second, then only the host queues the next attack sequence and starts it.
		/// </summary>
		public override void StateIdle(FSM.StateStep stateStep, float deltaTime)
		{
			base.StateIdle(stateStep, deltaTime);

			switch (stateStep)
			{
				case FSM.StateStep.Constructor:
					Animator.CurrentAnimation = (int)AcidAnimList.Idle;
					SetWalkSpeed(0, 0, 0);
					mTimer = 0;
					break;

				case FSM.StateStep.Tick:
					// Death is delayed until every soldier's intro is done; see AllIntroDone.
					if (HP <= 0 && AllIntroDone)
					{
						GoToDeadState();
						break;
					}

					mTimer += deltaTime;
					if (NetworkManagerBase.Singleton.IsHost == false)
						return;

					if (mTimer > 0.5f)
					{
						var alive = SoldierAlive();

						// Solo pattern: a soldier alone, or the last one alive, rolls 0 to 4 and
						// rerolls until the result differs from the previous pattern. Every
						// pattern starts with a jump to a side.
						if (IsAlone || alive == 1)
						{
							IsIntroDone = true;

							// randomize!
							int pattern = mLastPattern;
							while (pattern == mLastPattern)
								pattern = GetRandom() % 5;

							mLastPattern = pattern;
							if (pattern == 0)
							{
								AppendNextState((byte)PrimeSoldierStates.JumpSide);
								AppendNextState((byte)PrimeSoldierStates.WalkMiddle);
								AppendNextState((byte)PrimeSoldierStates.PowerWave);
							}
							else if (pattern == 1)
							{
								AppendNextState((byte)PrimeSoldierStates.JumpSide);
								AppendNextState((byte)PrimeSoldierStates.Dash);
								AppendNextState((byte)PrimeSoldierStates.Dash);
							}
							else if (pattern == 2)
							{
								AppendNextState((byte)PrimeSoldierStates.JumpSide);
								AppendNextState((byte)PrimeSoldierStates.Shoot);
							}
							else if (pattern == 3)
							{
								AppendNextState((byte)PrimeSoldierStates.JumpSide);
								AppendNextState((byte)PrimeSoldierStates.Shoot);
								AppendNextState((byte)PrimeSoldierStates.Dash);
								AppendNextState((byte)PrimeSoldierStates.WalkMiddle);
								AppendNextState((byte)PrimeSoldierStates.PowerWave);
							}
							else if (pattern == 4)
							{
								AppendNextState((byte)PrimeSoldierStates.JumpSide);
								AppendNextState((byte)PrimeSoldierStates.WalkMiddle);
								AppendNextState((byte)PrimeSoldierStates.JumpSide);
								AppendNextState((byte)PrimeSoldierStates.WalkMiddle);
							}
						}
						else if (Role == Roles.Leader)
						{
							AppendNextState((byte)PrimeSoldierStates.WalkMiddle);
							AppendNextState((byte)PrimeSoldierStates.PowerWave);
							AppendNextState((byte)PrimeSoldierStates.JumpSide);

							AppendNextState((byte)PrimeSoldierStates.Dash);
							AppendNextState((byte)PrimeSoldierStates.Shoot);

							AppendNextState((byte)PrimeSoldierStates.WalkMiddle);
							// Condition second wave
							if (GetRandom() % 4 < 3)
							{

								AppendNextState((byte)PrimeSoldierStates.JumpSide);

								if (alive == 3 && GetRandom() % 10 < 4)
								{
									AppendNextState((byte)PrimeSoldierStates.WaitForTornado);
								}
								else
								{
									AppendNextState((byte)PrimeSoldierStates.SwitchRole);
								}
							}
						}

						GotoNextState();
					}
					break;

				case FSM.StateStep.Destructor:
					break;
			}
		}

		/// <summary>
		/// On leaving Melee, whether by finishing or by dying, the hit box is removed and the
		/// cooldown starts.
		/// </summary>
		public void StateMelee(FSM.StateStep stateStep, float deltaTime)
		{
			switch (stateStep)
			{
				case FSM.StateStep.Constructor:
					SetWalkSpeed(0, 0, 0);
					Animator.CurrentAnimation = (int)AcidAnimList.Melee;
					m_attackBoxDmgInfo = new MKDamageInfo(this, MELEE_RAW_DMG, MELEE_ELM_DMG, ElementalDamageType) { DamageID = int.MinValue };
					break;

				case FSM.StateStep.Tick:
					// The blade sound is tied to frame 4 and played only when that frame has just
					// been entered, so it fires once per swing.
					if (IsVisibleOnScreen
						&& Animator.CurrentFrameID == 4
						&& Animator.HasJustChangedFrame)
					{
						if (ElementalDamageType == ElementalType.Electrical)
							AudioManager.Singleton.PlaySound((int)SndID.KnifeAttackElectric);
						else
							AudioManager.Singleton.PlaySound((int)SndID.KnifeAttackThick);
					}

					if (HP <= 0 && AllIntroDone)
					{
						GoToDeadState();
					}
					else if (Animator.Finished == true)
					{
						// Melee is entered from StateWalk, so a finished swing goes back to that
						// state.
						m_fsm.ChangeState(m_fsm.PreviousState);
					}
					break;

				case FSM.StateStep.Destructor:
					m_attackBoxDmgInfo = null;
					mMeleeAttackTimer = MELEE_DELAY;
					break;
			}
		}

		/// <summary>
		/// Fires three bullets, one each time the Shot animation enters BulletFrame. Electrical
		/// soldiers also fire an extra uncounted bullet on frame 4. The soldier then idles for
		/// BULLET_POST_DELAY before the next queued state.
		/// </summary>
		public void StateShoot(FSM.StateStep stateStep, float deltaTime)
		{
			switch (stateStep)
			{
				case FSM.StateStep.Constructor:
					// Away from the spot, the soldier turns to shoot toward the zone centre; near
					// the spot it keeps its facing.
					if (Math.Abs(Position.X - GetSpotPosition().X) > 20.0f)
					{
						Animator.HorizontalFlipped = Position.X > GetFightZone().Center.X;
					}
					Animator.CurrentAnimation = (int)AcidAnimList.Shot;
					mBulletCount = 0;
					mTimer = 0;
					break;

				case FSM.StateStep.Tick:
					if (HP <= 0 && AllIntroDone)
					{
						GoToDeadState();
						break;
					}

					if (mBulletCount < 3)
					{
						if (Animator.HasJustChangedFrame == true && Animator.CurrentFrameID == BulletFrame)
						{
							mBulletCount++;
							var dmg = new MKDamageInfo(this, BULLET_RAW_DMG, BULLET_ELM_DMG, ElementalDamageType);
							Shoot(BulletOffset, new Vector3(BULLET_SPEED, 0, 0), ProjectileSettingType.Patrol, dmg);
							if (IsVisibleOnScreen) AudioManager.Singleton.PlaySound((int)SndID.PrimeSoldierShoot);
						}
						if (ElementalDamageType == ElementalType.Electrical)
						{
							if (Animator.HasJustChangedFrame == true && Animator.CurrentFrameID == 4)
							{
								var dmg = new MKDamageInfo(this, BULLET_RAW_DMG, BULLET_ELM_DMG, ElementalDamageType);
								Shoot(BulletOffset, new Vector3(BULLET_SPEED, 0, 0), ProjectileSettingType.Patrol, dmg);
								if (IsVisibleOnScreen) AudioManager.Singleton.PlaySound((int)SndID.PrimeSoldierShoot);
							}
						}
					}
					else
					{
						mTimer += deltaTime;
						if (Animator.CurrentAnimation != (int)AcidAnimList.Idle)
							Animator.CurrentAnimation = (int)AcidAnimList.Idle;
						if (mTimer > BULLET_POST_DELAY)
							GotoNextState();
					}
					break;

				case FSM.StateStep.Destructor:
					break;
			}
		}

		/// <summary>
		/// Walks through three consecutive animations, PowerWaveBegin, PowerWaveCycle and
		/// PowerWaveEnd, by incrementing CurrentAnimation, so the enum must keep them in that
		/// order. Entering it marks this soldier's intro as done.
		/// </summary>
		public void StatePowerWave(FSM.StateStep stateStep, float deltaTime)
		{
			switch (stateStep)
			{
				case FSM.StateStep.Constructor:
					IsIntroDone = true;
					SetWalkSpeed(0, 0, 0);

					Animator.CurrentAnimation = (int)AcidAnimList.PowerWaveBegin;

					mTimer = 0;
					mBulletCount = 0;
					mPowerwaveBulletCount = IsAlone ? 3 : 1;


					break;

				case FSM.StateStep.Tick:
					switch ((AcidAnimList)Animator.CurrentAnimation)
					{
						case AcidAnimList.PowerWaveBegin:
							if (IsVisibleOnScreen)
							{
								var frame = Animator.CurrentFrameID;

								if (frame == 5 && Animator.HasJustChangedFrame)
									AudioManager.Singleton.PlaySound((int)SndID.PrimeSoldierPowerWave_Pound);
								else if (frame >= 5)
									AudioManager.Singleton.PlaySound((int)SndID.PrimeSoldierPowerWave_Loop);
							}

							if (Animator.Finished == true)
							{
								// The hit box is active only during the cycle phase. Resetting
								// every other soldier's counter reloads them for bombing. The host
								// then picks one living soldier at random to start throwing, which
								// only takes effect if it is hanging.
								Animator.CurrentAnimation++;
								m_attackBoxDmgInfo = new MKDamageInfo(this, POWERWAVE_RAW_DMG, POWERWAVE_ELM_DMG, ElementalDamageType) { DamageID = int.MinValue };

								// tell other soldiers to start shooting
								foreach (var s in mSoldiers)
									s.mBulletCount = 0;

								if (NetworkManagerBase.Singleton.IsHost == true)
								{
									var chosen = mSoldiers.OrderBy(x => GetRandom()).FirstOrDefault(x => x.IsDying == false);
									if (chosen != null)
									{
										chosen.StartBombing();
									}
								}
							}
							break;

						case AcidAnimList.PowerWaveCycle:
							mTimer += deltaTime;

							if (IsVisibleOnScreen) AudioManager.Singleton.PlaySound((int)SndID.PrimeSoldierPowerWave_Loop);

							// A pair is fired every POWERWAVE_DELAY seconds, one puff each way.
							// Solo that is 3 pairs (about 0.81 s), in a group 1 pair, before the
							// end animation starts.
							if (mBulletCount >= mPowerwaveBulletCount)
							{
								m_attackBoxDmgInfo = null;
								Animator.CurrentAnimation++;
							}
							else if (mTimer > POWERWAVE_DELAY)
							{
								mTimer = 0;
								mBulletCount++;

								var dmg = new MKDamageInfo(this, POWERWAVE_BALLS_RAW_DMG, POWERWAVE_BALLS_ELM_DMG, ElementalDamageType, DamageType.Normal);
								for (int i = 0; i < 2; ++i)
								{
									ShootElementalPuff(Vector3.Zero, ParisMath.InvertFacing(BulletData.EXOSUIT_PUFF_SPEED, i == 0), dmg);

									// Each puff gets its own copy of the damage info.
									dmg = new MKDamageInfo(dmg);
								}

								if (IsVisibleOnScreen)
								{
									var balls = new[] { SndID.FireAttack, SndID.IceAttack, SndID.CausticAttack, SndID.ElectricAttack };
									AudioManager.Singleton.PlaySound((int)balls[(int)ElementalDamageType]);
								}
							}
							break;

						case AcidAnimList.PowerWaveEnd:
							if (Animator.Finished)
							{
								if (IsVisibleOnScreen) AudioManager.Singleton.PlaySound((int)SndID.PrimeSoldierPowerWave_Tail);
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
		/// Near the spot, within 10 units, the host picks a random direction and forces a sync so
		/// peers see the same one. Otherwise the soldier faces back across the zone, flipped when
		/// it is right of the spot.
		/// </summary>
		public void StateDash(FSM.StateStep stateStep, float deltaTime)
		{
			if (stateStep == FSM.StateStep.Constructor)
			{
				if (Math.Abs(Position.X - GetSpotPosition().X) < 10.0f)
				{
					Animator.HorizontalFlipped = GetRandom() % 2 == 0;
					if (NetworkManagerBase.Singleton.IsHost) ForceNetworkSync = true;
				}
				else
				{
					Animator.HorizontalFlipped = Position.X > GetSpotPosition().X;
				}
			}

			StateDashFacing(stateStep, deltaTime);
		}

		/// <summary>
		/// Dashes in the current facing. The dash starts after DashBegin, brakes near the zone
		/// edge, then turns around once DashEnd has finished.
		/// </summary>
		public void StateDashFacing(FSM.StateStep stateStep, float deltaTime)
		{
			switch (stateStep)
			{
				case FSM.StateStep.Constructor:
					Animator.CurrentAnimation = (int)AcidAnimList.DashBegin;
					break;

				case FSM.StateStep.Tick:
					if (HP <= 0 && AllIntroDone)
					{
						GoToDeadState();
						break;
					}

					switch ((AcidAnimList)Animator.CurrentAnimation)
					{
						case AcidAnimList.DashBegin:
							if (Animator.Finished)
							{
								SetWalkSpeed(DASH_ACCEL, DASH_SPEED, 0);
								Animator.CurrentAnimation++;
								if (IsVisibleOnScreen) AudioManager.Singleton.PlaySound((int)SndID.PrimeSoldierDash);
							}
							break;

						case AcidAnimList.DashCycle:
							// check till end of the screen
							int width = CollisionBox.Width;
							var zone = GetFightZone();
							// Braking starts when the distance left to the edge, inset one
							// collision width, is under a tenth of a second of travel. At
							// DASH_SPEED 600 that is 60 units.
							var distance = IsFacingRight ? (zone.Right - width - Position.X) : (Position.X - (zone.Left + width));
							var speed = BodyComponent.Displacement.MaxSpeed.X;

							if (distance < Math.Abs(speed) * 0.1f)
							{
								SetWalkSpeed(Math.Abs(speed * 3), 0, speed);
								Animator.CurrentAnimation++;
							}
							break;

						case AcidAnimList.DashEnd:
							if (Animator.Finished)
							{
								Animator.HorizontalFlipped = !Animator.HorizontalFlipped;
								SetWalkSpeed(0, 0, 0);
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
		/// Targets the zone centre. If the soldier is already within 20 units it skips straight to
		/// the next queued state; otherwise it walks.
		/// </summary>
		public void StateWalkMiddle(FSM.StateStep stateStep, float deltaTime)
		{
			if (stateStep == FSM.StateStep.Constructor)
			{
				cz = GetFightZone().Center.X;

				if (IsNearTarget())
				{
					GotoNextState();
					return;
				}
				else
				{
					Animator.HorizontalFlipped = IsFacingRight ^ (cz - Position.X) < 0;
				}
			}

			StateWalk(stateStep, deltaTime);
		}

		/// <summary>
		/// Targets a side edge. If a tornado wait is next, the host gathers the other soldiers at
		/// that edge and this soldier stops one collision width closer to the spot.
		/// </summary>
		public void StateWalkSide(FSM.StateStep stateStep, float deltaTime)
		{
			if (stateStep == FSM.StateStep.Constructor)
			{
				FindSideTogo();


				if (GetNextState() == (States)PrimeSoldierStates.WaitForTornado)
				{
					if (NetworkManagerBase.Singleton.IsHost)
						foreach (var s in mSoldiers)
							s.GatherUp(cz);

					cz += CollisionBox.Width * (cz < GetSpotPosition().X ? 1 : -1);
				}

				if (IsNearTarget())
				{
					GotoNextState();
					return;
				}
				else
				{
					// Puts a BossStates.Walk at the front of the queue.
					InsertNextState((byte)BossStates.Walk);
					Animator.HorizontalFlipped = IsFacingRight ^ (cz - Position.X) < 0;
				}
			}

			StateWalk(stateStep, deltaTime);
		}

		/// <summary>
		/// Throws GRENADE_COUNT grenades from the copter, one each time the animation enters
		/// GrenadeFrame, then goes back to HangWait.
		/// </summary>
		public void StateHangShootGrenade(FSM.StateStep stateStep, float deltaTime)
		{
			switch (stateStep)
			{
				case FSM.StateStep.Constructor:
					SetWalkSpeed(0, 0, 0);
					Animator.CurrentAnimation = (int)AcidAnimList.GrenadeFire;
					mTimer = 0;
					mBulletCount = 0;
					break;

				case FSM.StateStep.Tick:
					// A soldier killed while hanging drops off the copter instead of dying in
					// place, and dies after the fall.
					if (HP <= 0 && AllIntroDone)
					{
						ClearNextStates();
						DetachFromCopter();
					}
					else if (mBulletCount < GRENADE_COUNT)
					{
						if (Animator.HasJustChangedFrame == true && Animator.CurrentFrameID == GrenadeFrame)
						{
							var dmg = new MKDamageInfo(this, GRENADE_RAW_DMG, GRENADE_ELM_DMG, ElementalDamageType, DamageType.Normal, false);
							Vector3 position = Position + ParisMath.InvertFacing(GrenadeOffset, IsFacingRight);
							GrenadeTypes grenadeType = GRENADE_TYPES[(int)ElementalDamageType];
							// Throw speeds rise with each grenade, so the three land progressively
							// farther: (160,-80), then (256,-304), then (368,-384), mirrored to
							// the facing.
							var speed = new[] { new Vector3(160, -80, 0), new Vector3(256, -304, 0), new Vector3(368, -384, 0) }[mBulletCount];
							var throwSpeed = ParisMath.InvertFacing(speed, IsFacingRight);

							Grenade.Throw(this, position, throwSpeed, grenadeType, dmg, false);

							if (IsVisibleOnScreen)
							{
								if (ElementalDamageType == ElementalType.Electrical)
									AudioManager.Singleton.PlaySound((int)SndID.ElectricAttack);
								else
									AudioManager.Singleton.PlaySound((int)SndID.PrimeSoldierThrow);
							}

							mBulletCount++;
						}
					}
					else
					{
						m_fsm.ChangeState((byte)PrimeSoldierStates.HangWait);
					}
					break;

				case FSM.StateStep.Destructor:
					// After a volley the host passes bombing to another soldier found in
					// mSoldiers; StartBombing ignores it unless that soldier is hanging and
					// reloaded.
					if (NetworkManagerBase.Singleton.IsHost)
					{
						var w = mSoldiers.FirstOrDefault(x => Role != Roles.Leader && x.IsDying == false);
						if (w != null) w.StartBombing();
					}
					break;
			}
		}

		public void StateHangWait(FSM.StateStep stateStep, float deltaTime)
		{
			switch (stateStep)
			{
				case FSM.StateStep.Constructor:
					// Reaching a copter counts as finishing the intro; the leader's TornadoAttack
					// idle waits for this flag on every support.
					IsIntroDone = true;
					if (Animator.CurrentAnimation != (int)AcidAnimList.Hang)
						Animator.CurrentAnimation = (int)AcidAnimList.Hang;
					mTimer = 0;
					break;

				case FSM.StateStep.Tick:
					if (HP <= 0 && AllIntroDone)
					{
						ClearNextStates();
						DetachFromCopter();
					}
					break;

				case FSM.StateStep.Destructor:
					break;
			}
		}

		/// <summary>
		/// Computes a launch that reaches the nearest free copter in half a second. Only the
		/// Constructor is handled here; later steps go through StateJump, which checks for
		/// attachment every tick.
		/// </summary>
		public void StateJumpOnCopter(FSM.StateStep stateStep, float deltaTime)
		{
			if (stateStep == FSM.StateStep.Constructor)
			{
				mTrytoCatchCopter = true;

				// find closest unattached copter
				var closestCopter = mCopters.Where(x => x.IsFree).OrderBy(x => Math.Abs(x.Position.X - Position.X)).FirstOrDefault();
				if (closestCopter != null)
				{
					cz = closestCopter.Position.X;
					Animator.HorizontalFlipped = Position.X > GetSpotPosition().X;
					Animator.CurrentAnimation = JumpAnimation;
					// A moving copter is led by half a second of its horizontal speed, matching
					// the flight time.
					if (closestCopter.BodyComponent.Displacement.Speed.X != 0)
						cz += closestCopter.BodyComponent.Displacement.Speed.X * 0.5f;
					var height = Position.Y + HangOffset.Y - closestCopter.Position.Y + 24;
					var time = 0.5f;
					BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;
					BodyComponent.Displacement.Enabled = true;
					// From height = v*t - g*t*t/2 solved for v: v = height/t + g*t/2. With t 0.5,
					// a height of 100 needs 200 + g/4 upward. The extra 24 units make the jump
					// overshoot the hand height.
					var speedY = height / time + PlayerSettings.GRAVITY_ACCEL.Y / 2 * time;
					BodyComponent.Displacement.Speed = new Vector3(0, -speedY, 0);
					// Horizontal speed covers the gap in 0.5 s; for example 160 units needs 320
					// per second.
					var speedX = (cz - Position.X) / time;
					BodyComponent.Displacement.MaxSpeed = new Vector3(speedX, PlayerSettings.GRAVITY_MAX.Y, 0);
					// Saved so the original tile mask can be restored when the copter is caught.
					mPreJumpPlayfieldMask = BodyComponent.CollideWithTiles;
					BodyComponent.CollideWithTiles = mPreJumpPlayfieldMask.Remove(PlayfieldMask.PHYSICALS).Add(PlayfieldMask.PHYSICALS);
				}
			}
			else
			{
				StateJump(stateStep, deltaTime);
			}
		}

		/// <summary>
		/// Adds copter catching to every jump: as soon as the hand strip touches a free copter, the
		/// saved tile mask comes back and the soldier hangs.
		/// </summary>
		public override void StateJump(FSM.StateStep stateStep, float deltaTime)
		{
			if (stateStep == FSM.StateStep.Tick)
			{
				if (IsVisibleOnScreen && Animator.CurrentAnimation == JumpAnimation && Animator.Finished)
					AudioManager.Singleton.PlaySound((int)SndID.ExosuitJumpShort);

				if (AttachToCopters())
				{
					BodyComponent.CollideWithTiles = mPreJumpPlayfieldMask;
					m_fsm.ChangeState((byte)PrimeSoldierStates.HangWait);
					return;
				}
			}

			base.StateJump(stateStep, deltaTime);
		}

		/// <summary>
		/// A soldier falling after a missed jump can still catch a copter while mTrytoCatchCopter
		/// is set.
		/// </summary>
		public override void StateFall(FSM.StateStep stateStep, float deltaTime)
		{
			if (stateStep == FSM.StateStep.Tick)
			{
				if (AttachToCopters())
				{
					BodyComponent.CollideWithTiles = mPreJumpPlayfieldMask;
					m_fsm.ChangeState((byte)PrimeSoldierStates.HangWait);
					return;
				}
			}

			base.StateFall(stateStep, deltaTime);
		}

		public override void StateLand(FSM.StateStep stateStep, float deltaTime)
		{
			if (stateStep == FSM.StateStep.Constructor)
			{
				if (IsVisibleOnScreen) AudioManager.Singleton.PlaySound((int)SndID.ExosuitJumpShort);
			}

			base.StateLand(stateStep, deltaTime);
		}

		/// <summary>
		/// Jumps to the zone centre, or skips the jump when already within 20 units of it.
		/// </summary>
		public void StateJumpCenter(FSM.StateStep stateStep, float deltaTime)
		{
			if (stateStep == FSM.StateStep.Constructor)
			{
				cz = GetFightZone().Center.X;

				if (IsNearTarget())
				{
					GotoNextState();
					return;
				}
			}

			StateJump(stateStep, deltaTime);
		}

		/// <summary>
		/// Like StateWalkSide, but by jumping. Only the leader gathers the others when a tornado
		/// wait is next.
		/// </summary>
		public void StateJumpSide(FSM.StateStep stateStep, float deltaTime)
		{
			if (stateStep == FSM.StateStep.Constructor)
			{
				FindSideTogo();

				if (Role == Roles.Leader && GetNextState() == (States)PrimeSoldierStates.WaitForTornado)
				{
					foreach (var s in mSoldiers)
						s.GatherUp(cz);

					cz += CollisionBox.Width * (cz < GetSpotPosition().X ? 1 : -1);
				}

				if (IsNearTarget())
				{
					GotoNextState();
					return;
				}
				else
				{
					InsertNextState((byte)BossStates.Walk);
				}
			}

			StateJump(stateStep, deltaTime);
		}

		/// <summary>
		/// While walking, a soldier whose intro is done interrupts the walk with a melee attack
		/// when a player comes in range.
		/// </summary>
		public override void StateWalk(FSM.StateStep stateStep, float deltaTime)
		{
			base.StateWalk(stateStep, deltaTime);

			if (stateStep == FSM.StateStep.Constructor)
			{
				Animator.CurrentAnimation = (int)AcidAnimList.Run;
				SetWalkSpeed(0, WALK_SPEED, 0);
			}
			else if (stateStep == FSM.StateStep.Tick)
			{
				if (HP <= 0 && AllIntroDone)
				{
					GoToDeadState();
				}
				else if (IsPlayerInMeleeRange() && IsIntroDone)
					m_fsm.ChangeState((byte)PrimeSoldierStates.Melee);
			}
		}

		/// <summary>
		/// The host pulls the nearest living soldier off its copter and makes it leader. On the
		/// next tick this soldier jumps for a copter, where AttachToCopters gives it a support
		/// role. With no one to hand over to, it just moves on.
		/// </summary>
		public void StateSwitchRole(FSM.StateStep stateStep, float deltaTime)
		{
			switch (stateStep)
			{
				case FSM.StateStep.Constructor:
					PrimeSoldier closest = null;

					if (NetworkManagerBase.Singleton.IsHost)
					{
						closest = mSoldiers.Where(x => x.IsDying == false).OrderBy(x => Math.Abs(Position.X - x.Position.X)).FirstOrDefault();
						if (closest != null)
						{
							closest.DetachFromCopter();
							closest.Role = Roles.Leader;
						}
					}

					if (closest == null)
						GotoNextState();
					break;

				case FSM.StateStep.Tick:
					if (HP <= 0 && AllIntroDone)
					{
						GoToDeadState();
					}
					else
					{
						ClearNextStates();
						m_fsm.ChangeState((byte)PrimeSoldierStates.JumpOnCopter);
					}
					break;

				case FSM.StateStep.Destructor:
					break;
			}
		}

		/// <summary>
		/// Entering clears the gather flag, so later FindSideTogo calls choose sides normally
		/// again.
		/// </summary>
		public void StateWaitForTornado(FSM.StateStep stateStep, float deltaTime)
		{
			switch (stateStep)
			{
				case FSM.StateStep.Constructor:
					Animator.CurrentAnimation = (int)AcidAnimList.Idle;
					mHaxForTargetPosWithTornados = false;
					break;

				case FSM.StateStep.Tick:
					if (HP <= 0 && AllIntroDone)
					{
						GoToDeadState();
						break;
					}

					// If all others are waiting, attacking or dying, switch to next state (attack)
					if (mSoldiers.All(s => s.IsDying || s.m_fsm.IsInState((byte)PrimeSoldierStates.WaitForTornado) || s.m_fsm.IsInState((byte)PrimeSoldierStates.TornadoAttack)))
					{
						m_fsm.ChangeState((byte)PrimeSoldierStates.TornadoAttack);
					}

					// make sure we are on top for animation
					var center = GetSpotPosition().X;
					var soldiers = mSoldiers.ToList();
					soldiers.Add(this);
					soldiers.Sort((p, k) => (int)Math.Abs(p.Position.X - center));
					// Lowers the render priority by 0.001 per position in the list sorted around
					// the spot.
					mPriorityOveride = -soldiers.IndexOf(this) * 0.001f;
					break;

				case FSM.StateStep.Destructor:
					break;
			}
		}

		/// <summary>
		/// The leader spawns one cryogenic tornado toward the zone edge it faces, whatever its own
		/// element. Supports only play the pose.
		/// </summary>
		public void StateTornadoAttack(FSM.StateStep stateStep, float deltaTime)
		{
			switch (stateStep)
			{
				case FSM.StateStep.Constructor:
					Animator.CurrentAnimation = (int)AcidAnimList.TornadoBegin;
					mTimer = 0;
					mTornado = null;
					break;

				case FSM.StateStep.Tick:
					switch ((AcidAnimList)Animator.CurrentAnimation)
					{
						case AcidAnimList.TornadoBegin:
							if (Animator.Finished)
							{
								Animator.CurrentAnimation++;
								if (Role == Roles.Leader)
								{
									var zone = GetFightZone();
									int dir = IsFacingRight ? zone.Right : zone.Left;
									var dmg = new MKDamageInfo(this, TORNADO_RAW_DMG, TORNADO_ELM_DMG, ElementalType.Cryogenic, DamageType.Normal);
									mTornado = Tornado.Spawn(Position, dir, dmg);

									if (IsVisibleOnScreen) AudioManager.Singleton.PlaySound((int)SndID.Tornado);
								}
							}
							break;

						case AcidAnimList.TornadoCycle:
							// Only the leader holds the tornado, so only the leader sees it
							// finish. It then advances its own animation and that of every living
							// soldier to TornadoEnd, releasing the supports.
							if (mTornado != null && mTornado.Active == false)
							{
								Animator.CurrentAnimation++;
								foreach (var s in mSoldiers)
								{
									if (!s.IsDying) s.Animator.CurrentAnimation++;
								}
								mTornado = null;
							}
							break;

						case AcidAnimList.TornadoEnd:
							if (Animator.Finished)
							{
								ClearNextStates();

								if (HP <= 0 && AllIntroDone)
								{
									GoToDeadState();
								}
								else if (Role != Roles.Leader)
								{
									var rightSide = Position.X > GetSpotPosition().X;
									// Supports go back to their copters. One standing on the side
									// matching its role, such as a RightSupport right of the spot,
									// first jumps to the middle. Clearing IsIntroDone makes the
									// leader wait until they hang again.
									if (Role == Roles.RightSupport == rightSide)
									{
										AppendNextState((byte)PrimeSoldierStates.JumpMiddle);
									}
									AppendNextState((byte)PrimeSoldierStates.JumpOnCopter);
									IsIntroDone = false;
									GotoNextState();
								}
								else
								{
									Animator.CurrentAnimation = (int)AcidAnimList.Idle;
								}
							}
							break;

						case AcidAnimList.Idle:
							// The leader stays idle until every support is back on a copter or
							// dying.
							if (mSoldiers.All(x => x.IsIntroDone == true || x.IsDying == true))
							{
								GotoNextState();
							}
							break;
					}
					break;

				case FSM.StateStep.Destructor:
					mPriorityOveride = null;
					break;
			}
		}

		/// <summary>
		/// Turning is instant: the sprite flips and the next queued state starts without calling
		/// the base turn.
		/// </summary>
		public override void StateTurn(FSM.StateStep stateStep, float deltaTime)
		{
			if (stateStep == FSM.StateStep.Constructor)
			{
				Animator.HorizontalFlipped = !Animator.HorizontalFlipped;
				GotoNextState();
			}
		}

		public override void StateExit(FSM.StateStep stateStep, float deltaTime)
		{
			base.StateExit(stateStep, deltaTime);

			if (stateStep == FSM.StateStep.Constructor)
			{
				Animator.CurrentAnimation = (int)AcidAnimList.TeleportOut;
				if (IsVisibleOnScreen) AudioManager.Singleton.PlaySound((int)SndID.PrimeSoldiersTeleportDeath);
			}
		}

		/// <summary>
		/// A dying leader hands leadership to the first living soldier and pulls it off its copter.
		/// A group death plays the long DeathBegin sequence; a lone soldier just teleports out.
		/// </summary>
		public override void StateDead(FSM.StateStep stateStep, float deltaTime)
		{
			if (stateStep == FSM.StateStep.Constructor)
			{
				mTimer = 0;

				// that soldier was the leader, select new leader

				if (Role == Roles.Leader && SoldierAlive() > 0)
				{
					var s = mSoldiers.FirstOrDefault(x => x.IsDying == false);
					s.DetachFromCopter();
					s.Role = Roles.Leader;
				}

				if (IsAlone == false)
				{
					mPriorityOveride = 0.002f;
					Animator.CurrentAnimation = (int)AcidAnimList.DeathBegin;
					if (IsVisibleOnScreen) AudioManager.Singleton.PlaySound((int)SndID.PrimeSoldierDeathBegin);
				}
				else
				{
					Animator.CurrentAnimation = (int)AcidAnimList.TeleportOut;
					if (IsVisibleOnScreen) AudioManager.Singleton.PlaySound((int)SndID.PrimeSoldiersTeleportDeath);
				}
				base.StateDead(stateStep, deltaTime);
			}
			else if (stateStep == FSM.StateStep.Render)
			{
				// During the death cycle a flipped, translucent black copy is drawn just behind
				// the soldier.
				if (IsAlone == false && Animator.CurrentAnimation == (int)AcidAnimList.DeathCycle)
				{
					Animator.Render(Animator.Position2D, GetRenderPriority() - 0.001f, Animator.CurrentAnimation, Animator.CurrentFrameID, Animator.CurrentAnimationTexture, !Animator.HorizontalFlipped, Animator.VerticalFlipped, Color.Black.WithAlpha(0.25f));
				}
			}
			else if (stateStep == FSM.StateStep.Tick)
			{
				switch ((AcidAnimList)Animator.CurrentAnimation)
				{
					case AcidAnimList.DeathBegin:
						// mimic up and down animation
						if (Animator.CurrentFrameID == 1 || Animator.CurrentFrameID == 3)
							Scene2d.Active.FlashColor = Color.White;
						else if (Animator.CurrentFrameID == 4)
							Scene2d.Active.FlashColor = Color.Black;
						else
							Scene2d.Active.FlashColor = Scene2d.SCENE2D_FLASH_OFF;

						if (Animator.Finished)
						{
							Animator.CurrentAnimation++;
							if (IsVisibleOnScreen)
							{
								if (this.ElementalDamageType == ElementalType.Electrical) AudioManager.Singleton.PlaySound((int)SndID.PrimeSoldierDeathLoop_Electric);
								else if (this.ElementalDamageType == ElementalType.Caustic) AudioManager.Singleton.PlaySound((int)SndID.PrimeSoldierDeathLoop_Acid);
								else if (this.ElementalDamageType == ElementalType.Incendiary) AudioManager.Singleton.PlaySound((int)SndID.PrimeSoldierDeathLoop_Fire);
							}
						}
						break;

					case AcidAnimList.DeathCycle:
						if (IsAlone == false)
						{
							if (IsVisibleOnScreen)
							{
								if (this.ElementalDamageType == ElementalType.Electrical) AudioManager.Singleton.PlaySound((int)SndID.PrimeSoldierDeathLoop_Electric);
								else if (this.ElementalDamageType == ElementalType.Caustic) AudioManager.Singleton.PlaySound((int)SndID.PrimeSoldierDeathLoop_Acid);
								else if (this.ElementalDamageType == ElementalType.Incendiary) AudioManager.Singleton.PlaySound((int)SndID.PrimeSoldierDeathLoop_Fire);
							}

							// Animation ids are compared by order: once every other soldier has
							// reached DeathCycle or later, all copters explode. After one more
							// second the soldier moves on to the final animation.
							if (mSoldiers.All(s => s.Animator.CurrentAnimation >= (int)AcidAnimList.DeathCycle))
							{
								foreach (var c in mCopters)
								{
									c.Explode();
								}

								mTimer += deltaTime;
								if (mTimer > 1)
								{
									Animator.CurrentAnimation++;
									if (IsVisibleOnScreen) AudioManager.Singleton.PlaySound((int)SndID.AlarmTimer);
								}
							}
						}
						else
						{
							// Path without other soldiers: a two-second pause before DeathEnd.
							mTimer += deltaTime;
							if (mTimer > 2)
							{
								Animator.CurrentAnimation = (int)AcidAnimList.DeathEnd;
								if (IsVisibleOnScreen) AudioManager.Singleton.PlaySound((int)SndID.PrimeSoldiersTeleportDeath);
							}
						}
						break;

					case AcidAnimList.DeathEnd:
					case AcidAnimList.TeleportB:
					case AcidAnimList.TeleportOut:
						// The final death animations hand control back to the base boss death
						// handling.
						base.StateDead(stateStep, deltaTime);
						break;
				}
			}
		}
	}
}
