/*
 * Runs a destructible scene object that takes damage through a small state machine and, on death,
 * can play a timed explosion, scatter debris and drop a pickup. Init sizes the object pools it
 * will need from its collision region and mission data, and Reset returns the machine to state 0.
 * The dead state works in two phases: its constructor starts the explosion, and its tick waits for
 * the explosion to finish before playing the sound, spawning debris and dropping the item once.
 * Network packets carry the resolved drop, the collision mask and the landing height, and the
 * reader consumes them in the same order the writer emits them.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Paris.Damage;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Context;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Physic;
using Paris.Engine.Save;
using Paris.Engine.Scene;
using Paris.Engine.System.Networking;
using Paris.Game.Data;
using Paris.System.FSM;
using Paris;

namespace Paris.Game.Actor.Objects
{
	public class BreakableObject : Paris.Game.Actor.Character
	{
		// Nested Types
		private enum AnimationStates
		{
			Idle,
			Dead
		}
		
		// Constants
		private const string MINIMAP_ICON = "2d\\Animations\\Menu\\ObjectiveMapIcon\\Objectivemapicon";
		private const string MINIMAP_MATERIAL_ICON = "2d\\Animations\\Menu\\MaterialMapIcon\\Materialmapicon";
		private const string MINIMAP_SUPPLY_ICON = "2d\\Animations\\Menu\\ItemMapIcon\\Itemmapicon";
		private const string OBJECTIVE_ARROW_ANIMATION = "2d\\Animations\\GameObjects\\Objects\\TargetArrow\\Targetarrow";
		
		// Fields
		private AnimatedObject2d m_objectiveArrow;
		/// <summary>
		/// World Y threshold below which collision stays off. StartCollidingAtPos sets it and
		/// packets carry it. While the collide mask is NONE, StateIdle switches playfield collision
		/// on once Position.Y is greater than this value.
		/// </summary>
		private float m_fStartCollidingAtPos;
		protected Paris.Game.Actor.MegaBigExplosionFX mExplosion;
		/// <summary>
		/// Filled only in Init for BossBackground objects, and read only by StateIdle for that same
		/// type.
		/// </summary>
		private List<Paris.Game.Actor.Boss> mBosses;
		/// <summary>
		/// Number of debris pieces for the death effect, computed once in Init from the region
		/// size.
		/// </summary>
		private int m_fxCount;
		private AnimatedObject2d m_minimapIcon = new AnimatedObject2d();
		private AnimatedObject2d m_minimapIconSupply = new AnimatedObject2d();
		private AnimatedObject2d m_minimapIconMaterial = new AnimatedObject2d();
		/// <summary>
		/// Set when playfield collision switches on, and cleared the first time the body touches
		/// the playfield, so the landing sound plays once per drop.
		/// </summary>
		private bool m_bPlayLandSound;
		
		// Constructors
		public BreakableObject()
		{
			NeverDeflect = false;
			PhysicalCollision = false;
			ClassItemDrop = ItemType.None;
			ItemDrop = ItemType.None;
			OnlyDestroyableByC4 = false;
			IsMissionObjective = false;
			BreakableType = BreakableObjectType.Barricade;
			HasGravity = false;
			Material = DebrisFX.Materials.Metal;
			ExplosionPattern = BigExplosionFX.Patterns.Pattern1;
			SpawnDebrisOnDeath = false;
			DeathTimer = 0f;
		}
		
		// Properties
		[Category("Class")]
		[Description("Type of breakable object")]
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		public Paris.Game.Actor.Objects.BreakableObjectType BreakableType { get; set; }
		
		[Category("Class")]
		[Description("Never deflect any bullets.")]
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		public bool NeverDeflect { get; set; }
		
		/// <summary>
		/// Selects the objective icon in RenderMinimap. Init does not read it; it asks the current
		/// mission instead, and that answer decides whether an arrow is created.
		/// </summary>
		public bool IsMissionObjective { get; set; }
		public bool ShowMaterialMinimap { get; set; }
		
		[Category("Class")]
		[Description("Debris material type to spawn when destroying the object.")]
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		public Paris.Game.Actor.DebrisFX.Materials Material { get; set; }
		
		[Category("Class")]
		[Description("Type of explosion.")]
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		public Paris.Game.Actor.BigExplosionFX.Patterns ExplosionPattern { get; set; }
		
		[Category("Class")]
		[Description("Quantity of debris to spawn.")]
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		public bool SpawnDebrisOnDeath { get; set; }
		
		[Category("Class")]
		[Description("Amount of seconds the object will be exploding. 0 Means the object doesn't explode.")]
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		public float DeathTimer { get; set; }
		
		[Category("Class")]
		[Description("If set to true, object will have gravity.")]
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		public bool HasGravity { get; set; }
		
		/// <summary>
		/// An object qualifies only if Init gave it an objective arrow, that is, only if it is a
		/// current mission objective.
		/// </summary>
		public override bool IsValidHomingTarget
		{
			get { return base.IsValidHomingTarget && m_objectiveArrow != null; }
		}
		
		/// <summary>
		/// Always returns the enum's default value, whatever the object's state.
		/// </summary>
		public override Paris.GameRenderPriority.GamePriority GamePriority
		{
			get { return default(Paris.GameRenderPriority.GamePriority); }
		}
		
		/// <summary>
		/// During a networked game, an update is sent only when the state machine changed. The host
		/// sends any change while the machine is not in state 1. In state 1, only the peer whose
		/// damage was dealt locally sends. Outside the Playing state, the base rule applies.
		/// </summary>
		public override bool ShouldUpdateNetwork
		{
			get
			{
				if (NetworkManagerBase.Singleton.CurrentNetState == NetworkSessionState.Playing)
				{
					return m_fsm.HasChanged
						&& ((NetworkManagerBase.Singleton.IsHost && !m_fsm.IsInState((byte)1))
							|| (m_fsm.IsInState((byte)1) && m_bDamageDoneLocally));
				}
				return base.ShouldUpdateNetwork;
			}
		}
		
		[Category("Class")]
		[Description("Only C4 can damage it")]
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		public bool OnlyDestroyableByC4 { get; set; }
		
		[Category("Class")]
		[Description("Item to drop on break(Overriden by instance if instance not none)")]
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		public Paris.Game.Data.ItemType ClassItemDrop { get; set; }
		
		[Category("Instance")]
		[Description("Item to drop on break")]
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
		public Paris.Game.Data.ItemType ItemDrop { get; set; }
		
		[Category("Class")]
		[Description("Objects physically collide with it")]
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		public bool PhysicalCollision { get; set; }
		
		// Methods
		public Paris.Game.Data.ItemType GetItemDrop()
		{
			return ItemDrop == ItemType.None ? ClassItemDrop : ItemDrop;
		}
		
		public override void Init()
		{
			base.Init();
			// With no current mission, the object is never treated as an objective and gets no
			// arrow.
			bool isObjective = false;
			if (MissionData.CurrentMission != null)
				isObjective = MissionData.CurrentMission.IsMissionObjective(this);
			if (isObjective)
			{
				m_objectiveArrow = new AnimatedObject2d();
				m_objectiveArrow.AnimationSetPath = OBJECTIVE_ARROW_ANIMATION;
				m_objectiveArrow.Init();
			}
			if (GetItemDrop() != ItemType.None)
			{
				// Reserves one pickup in the pool so the drop in StateDead can spawn.
				GameObjectPoolManager.Singleton.AddPool("Pickup\\Pickup", 1);
			}
			if (BreakableType == BreakableObjectType.BossBackground)
			{
				mBosses = Scene2d.Active.GetGameObjectsOfType<Boss>().ToList();
			}
			// Integer area divided by 576, with a floor of 8. A 48x48 region gives 2304/576 = 4,
			// raised to 8. A 100x100 region gives 10000/576 = 17.
			m_fxCount = Math.Max(ParisMath.Surface(GetRegion()) / 576, 8);
			if (SpawnDebrisOnDeath)
			{
				GameObjectPoolManager.Singleton.AddPool(DebrisFX.DEBRIS_PROJECT_PATH, m_fxCount);
			}
			if (DeathTimer > 0f)
			{
				// One instance is enough, because StateDead spawns a timed explosion only when
				// DeathTimer is non-zero.
				MegaBigExplosionFX.AllocateInstances(1);
			}
			m_minimapIcon.AnimationSetPath = MINIMAP_ICON;
			m_minimapIconSupply.AnimationSetPath = MINIMAP_SUPPLY_ICON;
			m_minimapIconMaterial.AnimationSetPath = MINIMAP_MATERIAL_ICON;
			m_minimapIcon.Init();
			m_minimapIconSupply.Init();
			m_minimapIconMaterial.Init();
		}
		
		/// <summary>
		/// Uses the world-offset collision rectangle when a body has a non-empty one, and otherwise
		/// the current animation frame rectangle. Init uses it to size the debris count, and
		/// StateDead uses it as the area for the explosion and the debris.
		/// </summary>
		protected Microsoft.Xna.Framework.Rectangle GetRegion()
		{
			Microsoft.Xna.Framework.Rectangle region;
			if (BodyComponent != null && !BodyComponent.CollisionRect.IsEmpty)
				region = ParisMath.OffsetExt(BodyComponent.CollisionRect, this);
			else
				region = Animator.GetCurrentFrameRect(true);
			return region;
		}
		
		public override void Reset()
		{
			base.Reset();
			m_minimapIcon.Reset();
			m_minimapIconSupply.Reset();
			m_minimapIconMaterial.Reset();
			ShowMaterialMinimap = false;
			if (m_objectiveArrow != null)
				m_objectiveArrow.Reset();
			if (HasGravity)
			{
				// Falling objects take the player gravity settings and collide with the playfield
				// from the start.
				BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX;
				BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;
				BodyComponent.CollideWith = CollisionMask.PLAYFIELD;
			}
			m_fsm.SetState((byte)0);
			// An object with a single hit point turns off the analyser HP display.
			if (MaxHP == 1)
				mDisplayHPWithAnalyser = false;
		}
		
		public override void Tick(float i_fDeltaTime)
		{
			base.Tick(i_fDeltaTime);
			if (m_objectiveArrow != null && BodyComponent != null)
			{
				// The arrow floats above the object by the height of its collision box, so an
				// arrow is only positioned and animated when a body exists.
				Vector3 arrowPos = Position;
				arrowPos.Y -= BodyComponent.CollisionRect.Height;
				m_objectiveArrow.SetPosition(arrowPos);
				m_objectiveArrow.Tick(i_fDeltaTime);
			}
			m_minimapIcon.Tick(i_fDeltaTime);
			m_minimapIconSupply.Tick(i_fDeltaTime);
			m_minimapIconMaterial.Tick(i_fDeltaTime);
		}
		
		public override void Render()
		{
			base.Render();
			// The arrow stops drawing once HP reaches 0.
			if (m_objectiveArrow != null && HP > 0)
				m_objectiveArrow.Render(GetRenderPriority());
		}
		
		public override void RenderMinimap(Microsoft.Xna.Framework.Rectangle i_zone, float i_fScale)
		{
			base.RenderMinimap(i_zone, i_fScale);
			// At most one icon is drawn, in priority order: objective, then supply, then material.
			// The supply test reads the instance ItemDrop directly, so a drop that comes only from
			// ClassItemDrop shows no supply icon.
			if (IsMissionObjective)
			{
				Vector2 iconPos = GetMinimapConvertedPos(i_fScale);
				// The icon is skipped when its converted position falls outside the minimap zone.
				if (i_zone.Contains((int)iconPos.X, (int)iconPos.Y))
				{
					m_minimapIcon.SetPosition(iconPos);
					m_minimapIcon.Render();
				}
			}
			else if (ItemDrop == ItemType.ShockBombItem || ItemDrop == ItemType.C4Item)
			{
				Vector2 iconPos = GetMinimapConvertedPos(i_fScale);
				if (i_zone.Contains((int)iconPos.X, (int)iconPos.Y))
				{
					m_minimapIconSupply.SetPosition(iconPos);
					m_minimapIconSupply.Render();
				}
			}
			else if (ShowMaterialMinimap)
			{
				Vector2 iconPos = GetMinimapConvertedPos(i_fScale);
				if (i_zone.Contains((int)iconPos.X, (int)iconPos.Y))
				{
					m_minimapIconMaterial.SetPosition(iconPos);
					m_minimapIconMaterial.Render();
				}
			}
		}
		
		public override void Uninit()
		{
			base.Uninit();
			if (m_objectiveArrow != null)
				m_objectiveArrow.Uninit();
		}
		
		/// <summary>
		/// Turns all collision off and records the Y threshold, and StateIdle later turns playfield
		/// collision back on. The call does nothing when there is no body.
		/// </summary>
		public void StartCollidingAtPos(float i_fPosY)
		{
			if (BodyComponent != null)
			{
				BodyComponent.CollideWith = CollisionMask.NONE;
				m_fStartCollidingAtPos = i_fPosY;
			}
		}
		
		/// <summary>
		/// The body is typed ENEMY so attacks can find it, but it starts colliding with nothing.
		/// PhysicalCollision also makes it a playfield surface for other objects.
		/// </summary>
		public override void CreateBody()
		{
			base.CreateBody();
			if (BodyComponent != null)
			{
				BodyComponent.CollideWith = CollisionMask.NONE;
				BodyComponent.CollisionType = CollisionMask.ENEMY;
				if (PhysicalCollision)
				{
					BodyComponent.CollisionType |= CollisionMask.PLAYFIELD;
					BodyComponent.PlayfieldType = PlayfieldMask.PHYSICALS | PlayfieldMask.FALLTHRU;
					if (HasGravity)
						BodyComponent.PlayfieldType |= PlayfieldMask.PHYSICALS;
				}
				BodyComponent.CollideWithTiles = PlayfieldMask.PHYSICALS;
			}
		}
		
		/// <summary>
		/// Returns false for null input, a hit ID already processed, or an object already dying.
		/// For a C4-only object, any other source is rejected and deflected unless NeverDeflect is
		/// set. Accepted hits go to the base character damage logic.
		/// </summary>
		public override bool DoDamage(Paris.Engine.GameObject2d i_hurtFrom, Paris.Damage.DamageInfo i_dmg)
		{
			if (i_hurtFrom == null || i_dmg == null || HitAlreadyProcessed(i_dmg.DamageID) || IsDying)
				return false;
			
			if (OnlyDestroyableByC4 && !(i_hurtFrom is C4))
			{
				if (!NeverDeflect)
					DeflectDamage(i_hurtFrom, i_dmg);
				return false;
			}
			
			if (OnlyDestroyableByC4 && !IsDead)
			{
				// The source is always a C4 here, because the previous branch returned for
				// anything else while OnlyDestroyableByC4 is set.
				C4 c4 = (C4)i_hurtFrom;
				Player player = c4.Owner as Player;
				if (player != null)
				{
					// The owning player gets stat 8 incremented by 1 for each C4 hit on a living
					// object.
					StatsManagerBase.Singleton.IncrementStat(player.CurrentSave, 8, 1f);
				}
			}
			return base.DoDamage(i_hurtFrom, i_dmg);
		}
		
		public override Paris.Engine.Physic.CollisionMask GetVulnerabilityType()
		{
			return CollisionMask.ENEMY;
		}
		
		/// <summary>
		/// Breaks only from state 0, so further calls after death do nothing.
		/// </summary>
		public void Break()
		{
			if (m_fsm.IsInState((byte)0))
				GoToDeadState(true);
		}
		
		public override void WritePacket(BinaryWriter i_packetWriter)
		{
			base.WritePacket(i_packetWriter);
			// Writes the resolved drop, not the raw instance value. The receiver stores it in
			// ItemDrop, where it then overrides any class value.
			i_packetWriter.Write((int)GetItemDrop());
			// This flag tells ReadPacket whether a collision mask follows.
			i_packetWriter.Write(BodyComponent != null);
			if (BodyComponent != null)
				i_packetWriter.Write((int)BodyComponent.CollideWith);
			i_packetWriter.Write(m_fStartCollidingAtPos);
		}
		
		public override bool ReadPacket(BinaryReader i_packetReader)
		{
			bool result = base.ReadPacket(i_packetReader);
			ItemDrop = (ItemType)i_packetReader.ReadInt32();
			if (i_packetReader.ReadBoolean())
				BodyComponent.CollideWith = (CollisionMask)i_packetReader.ReadInt32();
			m_fStartCollidingAtPos = i_packetReader.ReadSingle();
			return result;
		}
		
		public override void StateIdle(Paris.System.FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			base.StateIdle(i_stateStep, i_fDeltaTime);
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					Animator.CurrentAnimation = (int)AnimationStates.Idle;
					mDisplayHPWithAnalyser = true;
					break;
				case FSM.StateStep.Tick:
					// Once the object has passed its threshold height, playfield collision is
					// switched on and the landing sound is armed.
					if (BodyComponent != null && BodyComponent.CollideWith == CollisionMask.NONE && Position.Y > m_fStartCollidingAtPos)
					{
						BodyComponent.CollideWith = CollisionMask.PLAYFIELD;
						m_bPlayLandSound = true;
					}
					// A non-zero vertical playfield collision marks the landing contact. The flag
					// is cleared first so the sound plays only once.
					if (m_bPlayLandSound && BodyComponent.PlayfieldCollision.Y != 0f)
					{
						m_bPlayLandSound = false;
						AudioManager.Singleton.PlaySound(257);
					}
					// A background piece breaks as soon as any boss that is breaking the
					// background overlaps its current frame. The loop stops at the first such
					// boss.
					if (BreakableType == BreakableObjectType.BossBackground)
					{
						Microsoft.Xna.Framework.Rectangle frameRect = Animator.GetCurrentFrameRect(true);
						foreach (Boss boss in mBosses)
						{
							if (boss.IsBreakingBackground && frameRect.Intersects(boss.Animator.GetCurrentFrameRect(true)))
							{
								Break();
								break;
							}
						}
					}
					break;
			}
		}
		
		public override void StateDead(Paris.System.FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					// The death sound list is hidden from the base constructor so it does not play
					// yet. Restoring the list lets PlayDeathSound in the tick play it after the
					// explosion ends.
					List<SoundItem> deathSounds = DeathSnd;
					DeathSnd = null;
					base.StateDead(i_stateStep, i_fDeltaTime);
					DeathSnd = deathSounds;
					if (BodyComponent != null)
						BodyComponent.Enabled = false;
					// Switches to the Dead animation only when the animation set has one.
					if ((int)AnimationStates.Dead < Animator.AnimationCount)
						Animator.CurrentAnimation = (int)AnimationStates.Dead;
					// A non-zero DeathTimer keeps the object exploding over its region for that
					// many seconds. Zero leaves no explosion to wait for.
					if (DeathTimer != 0f)
					{
						mExplosion = MegaBigExplosionFX.SpawnWithTimer(GetRegion(), DeathTimer, ExplosionPattern);
					}
					else
					{
						mExplosion = null;
					}
					break;
				case FSM.StateStep.Tick:
					// Runs once: it waits until there is no explosion or the explosion is no
					// longer active, and m_bDead, set at the end, blocks any repeat.
					if (!m_bDead && (mExplosion == null || !mExplosion.Active))
					{
						PlayDeathSound();
						if (SpawnDebrisOnDeath && m_fxCount > 0)
						{
							DebrisFX.Spawn(Material, m_fxCount, 300f, GetRegion(), -Vector3.UnitY, 2.042035f);
						}
						// Only the host spawns the dropped pickup.
						if (NetworkManagerBase.Singleton.IsHost && GetItemDrop() != ItemType.None)
						{
							Pickup pickup = (Pickup)GameObjectPoolManager.Singleton.SpawnObject("Pickup\\Pickup", Position + Pickup.PICKUP_DROP_OFFSET, true, true);
							if (pickup != null)
							{
								ItemType drop = GetItemDrop();
								// Material items drop as four copies, and every other item drops
								// as one.
								if (ItemData.GetItemInfo(drop) is MaterialInfo)
									pickup.SetItem(new ItemType[] { drop, drop, drop, drop });
								else
									pickup.SetItem(new ItemType[] { drop });
								if (ShowMaterialMinimap)
								{
									pickup.ShowMaterialMinimap = true;
								}
							}
						}
						m_bDead = true;
						// Objects marked to disappear on death are deactivated here, after the
						// drop.
						if (DisapearOnDeath)
							Active = false;
					}
					break;
			}
		}
	}
}
