/*
 * Drives an NPC who puts on a helmet once a mission is set. In the idle state, with no helmet and
 * a non-null MissionData.CurrentMission, the mission arrow is shown and the FSM switches to
 * PutHelm. That state sets the helmet flag, plays the helmet animation and returns to idle. From
 * then on the idle, blink, goodbye and talk properties return the hat variants. The arrow is
 * ticked and rendered with the NPC and follows its position, and the base dialog arrow is hidden
 * while it shows.
 */
using Microsoft.Xna.Framework;
using Paris.Engine.System.Helper;
using Paris.Game.Actor;
using Paris.Game.HUD.SubMenu;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Scene;
using F = Paris.System.FSM.FSM;
using Paris.Engine.Messaging;
using Paris.Game.Data;
using Paris.Engine;
using PAI = Paris.AnimationData.PlayerAnimList;
using Paris.Game.HUD;
using Paris.Engine.System;

namespace Paris.Game.Actor.Objects
{
	public class Bobby : NPC
	{
		#region Paths
		private const string TALKARROW = @"2d\Animations\Menu\TalkArrow\Talkarrow";
		#endregion
		#region Animations
		private const int ANIM_BLINK_HAT = 4;
		private const int ANIM_GOODBYE_HAT = 5;
		private const int ANIM_IDLE_HAT = 6;
		private const int ANIM_TALK_HAT = 9;
		private const int ANIM_PUT_HELMET = 10;
		#endregion
		/// <summary>
		/// Reset does not clear this, so a Bobby who has put the helmet on keeps the hat animations
		/// after a reset.
		/// </summary>
		private bool m_bHasHelmet = false;
		private AnimatedObject2d m_missionArrow = new AnimatedObject2d();
		protected enum BobbyStates
		{
			/// <summary>
			/// Custom states are numbered from States.Custom so they never clash with the base NPC
			/// state ids.
			/// </summary>
			PutHelm = (int)States.Custom,
			Count
		};
		public override int IdleAnimation
		{
			get { return m_bHasHelmet ? ANIM_IDLE_HAT : base.IdleAnimation; }
		}
		public override int BlinkAnimation
		{
			get { return m_bHasHelmet ? ANIM_BLINK_HAT : base.BlinkAnimation; }
		}
		public override int GoodbyeAnimation
		{
			get { return m_bHasHelmet ? ANIM_GOODBYE_HAT : base.GoodbyeAnimation; }
		}
		public override int TalkAnimation
		{
			get { return m_bHasHelmet ? ANIM_TALK_HAT : base.TalkAnimation; }
		}
		public override bool ShowDialogArrow
		{
			// The dialog arrow and the mission arrow are never shown at the same time.
			get { return !m_missionArrow.Visible; }
		}
		public override Vector3 Position
		{
			get { return base.Position; }
			set
			{
				base.Position = value;
				// The arrow is moved only here, so it tracks the actor through this setter.
				m_missionArrow.SetPosition(Position);
			}
		}

		#region Methods
		public override void Init()
		{
			base.Init();
			m_missionArrow.AnimationSetPath = TALKARROW;
			m_missionArrow.Visible = false;

			// Registers for StartingMission so that ProcessMessage receives it.
			LinkMessage((int)MessageType.StartingMission);

			// Add states
			mFsm.AddState(new F.State(StatePutHelm));
		}
		public override void Reset()
		{
			base.Reset();
			m_missionArrow.Visible = false;
		}

		public override void Tick(float i_fDeltaTime)
		{
			base.Tick(i_fDeltaTime);
			m_missionArrow.Tick(i_fDeltaTime);
		}

		public override void Render()
		{
			base.Render();
			m_missionArrow.Render();
		}
		// Update state
		public override void ProcessMessage(ParisObject i_sender, int i_messageType, MessageExtraInfo i_param)
		{
			switch ((MessageType)i_messageType)
			{
				case MessageType.StartingMission:
					// Plays the hat goodbye clip whether or not the helmet is on; the base class
					// still handles the message afterwards.
					Animator.CurrentAnimation = ANIM_GOODBYE_HAT;
					break;
			}

			base.ProcessMessage(i_sender, i_messageType, i_param);
		}
		public override void StateIdle(F.StateStep i_stateStep, float i_fDeltaTime)
		{
			base.StateIdle(i_stateStep, i_fDeltaTime);

			switch (i_stateStep)
			{
				case F.StateStep.Constructor:
					break;
				case F.StateStep.Tick:
					// PutHelm's constructor sets the helmet flag, so this transition can happen
					// only once.
					if (!m_bHasHelmet && MissionData.CurrentMission != null)
					{
						m_missionArrow.Visible = true;
						mFsm.ChangeState((byte)BobbyStates.PutHelm);
					}
					break;
				case F.StateStep.Destructor:
					break;
			}
		}
		public void StatePutHelm(F.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case F.StateStep.Constructor:
					Animator.CurrentAnimation = ANIM_PUT_HELMET;
					m_bHasHelmet = true;
					break;
				case F.StateStep.Tick:
					if (Animator.Finished)
						mFsm.ChangeState((byte)States.Idle);
					break;
				case F.StateStep.Destructor:
					break;
			}
		}
		#endregion
	}
}
