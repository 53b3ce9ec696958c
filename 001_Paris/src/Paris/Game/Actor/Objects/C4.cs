/*
 * A C4 charge pickup that sits idle until Detonate moves its state machine into the explosion
 * state. The explosion hides the charge, stops its motion, and spawns a big explosion effect whose
 * box, together with the body, becomes the attack box. The damage from that attack is credited to
 * the owner set by Drop. The owner also receives forwarded damage messages and has its C4 count
 * adjusted on detonation or pickup. The object deactivates itself once the effect ends.
 */
using Microsoft.Xna.Framework;
using Paris.Damage;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.GameObject;
using Paris.Engine.Messaging;
using Paris.Engine.Physic;
using Paris.Engine.Scene;
using Paris.Engine.System;
using Paris.Game.Controller;
using Paris.Game.Data;
using Paris.System.FSM;
using Paris;

namespace Paris.Game.Actor.Objects
{
	public class C4 : Pickup
	{
		// Nested Types
		protected enum C4States
		{
			/// <summary>
			/// AddStates appends StateExplode after the base states, and Detonate uses this value
			/// to enter it. Count and Custom both equal 4.
			/// </summary>
			Explode = 3,
			Count,
			Custom = Count
		}
		
		// Constants
		private const float EXPLODE_DELAY = 3f;
		private const float RAW_DMG = 1000f;
		private const float ELM_DMG = 100f;
		private const Paris.Game.Data.ElementalType ELM_TYPE = Paris.Game.Data.ElementalType.Incendiary;
		
		// Fields
		private bool m_bJustDetonated;
		private BigExplosionFX m_fx;
		private Paris.Engine.GameObject2d m_owner;
		
		// Properties
		public override bool Bounce
		{
			get { return false; }
		}
		
		public Paris.Engine.GameObject2d Owner
		{
			get { return m_owner; }
		}
		
		protected override bool IsRandomLoot
		{
			get { return false; }
		}
		
		public bool CanDetonate
		{
			get { return m_fsm.IsInState((byte)0); }
		}
		
		public override bool ShouldUpdateNetwork
		{
			get
			{
				// A one-shot flag: reading the property clears it, so a detonation forces exactly
				// one network update.
				if (m_bJustDetonated)
				{
					m_bJustDetonated = false;
					return true;
				}
				return base.ShouldUpdateNetwork;
			}
		}
		
		public override bool HasDynamicBoxes
		{
			get { return true; }
		}
		
		// Methods
		public override void Init()
		{
			base.Init();
			// Reserves the one effect that StateExplode spawns.
			BigExplosionFX.AllocateInstances(1);
			m_itemType = new ItemType[] { ItemType.C4Item };
		}
		
		public override Microsoft.Xna.Framework.Rectangle GetAttackBox()
		{
			// Non-empty only while an explosion effect exists, so an idle charge hurts nothing.
			if (m_fx != null)
				return Microsoft.Xna.Framework.Rectangle.Union(ParisMath.OffsetExt(BodyComponent.CollisionRect, this), m_fx.GetAttackBox());
			return Microsoft.Xna.Framework.Rectangle.Empty;
		}
		
		public override void Reset()
		{
			base.Reset();
			m_bJustDetonated = false;
			m_fx = null;
		}
		
		protected override void AddStates()
		{
			base.AddStates();
			m_fsm.AddState(new FSM.State(StateExplode));
		}
		
		public override void ProcessMessage(Paris.Engine.ParisObject i_sender, int i_messageType, Paris.Engine.Messaging.MessageExtraInfo i_param)
		{
			base.ProcessMessage(i_sender, i_messageType, i_param);
			if ((MessageType)i_messageType != MessageType.DidDamage)
				return;
			// Damage reports from any sender other than a player are forwarded to the owner as
			// message 12.
			if (m_owner != null && !(i_sender is Player))
			{
				SendMessage(m_owner, 12, null);
			}
		}
		
		public void Drop(Player i_owner)
		{
			m_owner = i_owner;
		}
		
		public override Paris.Engine.Physic.CollisionMask GetAttackBoxType()
		{
			return CollisionMask.ENEMY | CollisionMask.ENEMY;
		}
		
		public void Detonate()
		{
			// Does not check CanDetonate, so callers must test it themselves if the charge should
			// not be able to detonate twice.
			m_bJustDetonated = true;
			m_fsm.ChangeState((byte)C4States.Explode);
		}
		
		public override void StateIdle(Paris.System.FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			base.StateIdle(i_stateStep, i_fDeltaTime);
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					Animator.CurrentAnimation = 0;
					if (IsVisibleOnScreen)
						AudioManager.Singleton.PlaySound(29);
					break;
			}
		}
		
		public void StateExplode(Paris.System.FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					Animator.Visible = false;
					BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
					BodyComponent.Displacement.Speed = Vector3.Zero;
					m_fx = BigExplosionFX.Spawn(Position, BigExplosionFX.Patterns.BigWardroidBullet);
					// Each hit deals 1000 raw damage plus 100 incendiary damage, attributed to the
					// owner.
					m_attackBoxDmgInfo = new MKDamageInfo(m_owner, RAW_DMG, ELM_DMG, ELM_TYPE, DamageType.Normal, false);
					if (IsVisibleOnScreen)
						AudioManager.Singleton.PlaySound(28);
					// The owner's C4 count is decremented on detonation, except on HQ levels.
					if (m_owner is Player && Scene2d.Active.TypeOfLevel != Scene2d.LevelType.HQ)
					{
						((Player)m_owner).DecrementC4(true);
					}
					Scene2d.Active.ApplyGeneralCameraShakeInRange(Position2D, 800f, new Vector2(0f, 5f), 0.3f);
					break;
				case FSM.StateStep.Tick:
					// The charge deactivates only after the explosion effect has finished.
					if (!m_fx.Active)
					{
						m_fx = null;
						Active = false;
					}
					break;
			}
		}
		
		public override void StatePickedUp(Paris.System.FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			base.StatePickedUp(i_stateStep, i_fDeltaTime);
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					// A pickup by anyone other than the owner decrements with true, and a pickup
					// by the owner decrements with false.
					if (m_playerPickup != m_owner)
					{
						if (m_owner is Player)
							((Player)m_owner).DecrementC4(true);
					}
					else
					{
						if (m_owner is Player)
							((Player)m_owner).DecrementC4(false);
					}
					break;
			}
		}
	}
}
