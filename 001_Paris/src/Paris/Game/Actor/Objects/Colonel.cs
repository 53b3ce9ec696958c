/*
 * Drives a colonel NPC who drinks coffee while idle, throws it when the NPC menu is entered, and
 * then talks. Idle replaces the base idle behaviour completely: a drink-start clip leads into a
 * drink loop that plays a failed-drink clip every COFFEE_DRINK_DELAY seconds. Once GameInfo
 * reports a mission, Tick waits half a second and then plays the talk-start clip and a sound, once
 * per Reset. Goodbye plays its clip, then returns to idle after three seconds of the idle clip.
 */
using Paris.Game.Actor;
using Paris.Engine.Graphics.Animations;
using Paris.Game.HUD.SubMenu;
using F = Paris.System.FSM.FSM;
using Paris.Engine.Scene;
using Paris.Engine.Graphics.Playfield;
using Paris.Game.Data;
using Paris.Engine;
using Paris.Game.HUD;
using Paris.Engine.Audio;
using PAI = Paris.AnimationData.PlayerAnimList;

namespace Paris.Game.Actor.Objects
{
	class Colonel : NPC
	{
		#region Constants
		private const float COFFEE_LOOP_DURATION = 15.0f;
		private const float COFFEE_DRINK_DELAY = 4.0f;
		private const int SFX_COLONEL_NOTE = 303;
		#endregion

		#region Animations
		private const int ANIM_TALK_START = 1;
		private const int ANIM_BLINK = 2;
		private const int ANIM_DRINK_START = 3;
		private const int ANIM_DRINK_LOOP = 4;
		private const int ANIM_THROW_COFFEE = 5;
		private const int ANIM_DRINK_FAIL = 6;
		private const int ANIM_GOODBYE = 8;
		private const int ANIM_TALK_LOOP = 9;
		#endregion

		#region States
		private enum ColonelStates
		{
			ThrowCoffee = (int)States.Custom,
			Count
		};
		#endregion

		#region Members
		/// <summary>
		/// Latched once a mission is seen; m_fMoveOutTimer is the half-second countdown that this
		/// starts.
		/// </summary>
		private bool m_bSaidMoveOut = false;
		private float m_fMoveOutTimer = 0.0f;
		#endregion

		#region Methods
		public Colonel()
		{
			// Sets the NPC's animation properties so the inherited talk, blink and goodbye logic
			// uses the colonel's clips.
			BlinkAnimation = ANIM_BLINK;
			TalkAnimation = ANIM_TALK_LOOP;
			GoodbyeAnimation = ANIM_GOODBYE;
		}

		public override void Init()
		{
			base.Init();
			mFsm.AddState(new F.State(StateThrowCoffee));
		}

		public override void Reset()
		{
			base.Reset();
			m_bSaidMoveOut = false;
		}

		public override void Tick(float i_fDeltaTime)
		{
			base.Tick(i_fDeltaTime);

			// -1 means no mission; the latch makes this fire once until Reset clears it.
			if (!m_bSaidMoveOut && GameInfo.Singleton.CurrentMission != -1)
			{
				m_fMoveOutTimer = 0.5f;
				m_bSaidMoveOut = true;
			}
			if (m_fMoveOutTimer > 0.0f)
			{
				m_fMoveOutTimer -= i_fDeltaTime;
				// Fires on the frame the countdown crosses zero; the timer then stays at or below
				// zero, so it does not fire again.
				if (m_fMoveOutTimer <= 0.0f)
				{
					Animator.CurrentAnimation = ANIM_TALK_START;
					AudioManager.Singleton.PlaySound(SFX_COLONEL_NOTE);
				}
			}
		}

		public override void MenuEvent(NPCMenu.Event evt)
		{
			if (evt == NPCMenu.Event.Enter)
			{
				// Enter is handled here, playing the throw and then Talk; every other event goes
				// to the base class.
				mFsm.ChangeState((byte)ColonelStates.ThrowCoffee);
			}
			else
			{
				base.MenuEvent(evt);
			}
		}

		public override void StateIdle(F.StateStep stateStep, float deltaTime)
		{
			// base.StateIdle is not called, so none of the base idle logic runs for the colonel.
			switch (stateStep)
			{
				case F.StateStep.Constructor:
					Animator.CurrentAnimation = ANIM_DRINK_START;
					mTimer = 0.0f;
					break;
				case F.StateStep.Tick:
					if (Animator.CurrentAnimation == ANIM_DRINK_START)
					{
						if (Animator.Finished)
							Animator.CurrentAnimation = ANIM_DRINK_LOOP;
					}
					else if (Animator.CurrentAnimation == ANIM_DRINK_FAIL )
					{
						if (Animator.Finished)
						{
							Animator.CurrentAnimation = ANIM_DRINK_LOOP;
							mTimer = 0.0f;
						}
					}
					else if (Animator.CurrentAnimation == ANIM_DRINK_LOOP )
					{
						// mTimer advances only in the drink loop. It is reset when the fail clip
						// ends, so a fail plays every 4 s plus the fail clip's length.
						mTimer += deltaTime;
						if (mTimer > COFFEE_DRINK_DELAY)
							Animator.CurrentAnimation = ANIM_DRINK_FAIL;
					}
					break;
				case F.StateStep.Destructor:
					break;
			}
		}

		public void StateThrowCoffee(F.StateStep stateStep, float deltaTime)
		{
			switch (stateStep)
			{
				case F.StateStep.Constructor:
					Animator.CurrentAnimation = ANIM_THROW_COFFEE;
					break;
				case F.StateStep.Tick:
					if (Animator.Finished)
					{
						mFsm.ChangeState((byte)States.Talk);
					}
					break;
				case F.StateStep.Destructor:
					break;
			}
        }

        public override void StateGoodBye(F.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case F.StateStep.Constructor:
                    // The base goodbye runs only on entry; ticking is handled here.
                    base.StateGoodBye(stateStep, deltaTime);
                    mTimer = 0.0f;
                    break;
                case F.StateStep.Tick:
                    // When the goodbye clip ends the idle clip starts. The timer counts only while
                    // that clip shows, and after more than 3 s the state goes back to Idle.
                    if (Animator.CurrentAnimation == GoodbyeAnimation && Animator.Finished)
                    {
                        Animator.CurrentAnimation = IdleAnimation;
                    }
                    else if(mTimer > 3.0f)
                    {
                        mFsm.ChangeState((byte)States.Idle);
                    }
                    else if (Animator.CurrentAnimation == IdleAnimation)
                    {
                        mTimer += deltaTime;
                    }
                    break;
                case F.StateStep.Destructor:
                    break;
            }
        }
		#endregion
	}
}
