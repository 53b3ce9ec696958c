/*
 * A timed spout hazard that cycles between an invisible Idle wait and a visible Spout run through
 * a two-state FSM driven by Tick. Idle counts mTimer up to SpoutDelay, then Spout plays three
 * consecutive animations chosen by ElmType (start, loop, end), holding the loop for SpoutDuration
 * before returning to Idle. Direction rotates the sprite in quarter turns, and TurnRect rotates
 * the animator's boxes to match, so visibility, selection and attack zones follow the facing.
 * mTimer is shared by both states and is reset whenever either state is entered.
 */
using System;
using System.Linq;

using Paris;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Graphics;
using Paris.Game.Data;
using Paris.System;
using Paris.System.FSM;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Color = Microsoft.Xna.Framework.Color;

namespace Paris.Game.Actor.Objects
{
	class HazardSpout : Hazard
	{
		/// <summary>
		/// Each elemental type owns this many consecutive animation slots: start at 3*type, loop at
		/// 3*type+1 and end at 3*type+2, so type 2 uses 6, 7 and 8.
		/// </summary>
		const int ANIMATION_COUNT = 3;

		public override bool HasDynamicBoxes
		{
			get { return true; }
		}

		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
		[global::System.ComponentModel.Category("Instance")]
		[global::System.ComponentModel.Description("Direction where ")]
		public Directions Direction
		{
			get { return mDirection; }
			// Setting the direction re-applies the rotation at once, so the editor shows the new
			// facing without waiting for a state change.
			set { mDirection = value; UpdateAnimationRotation();  }
		}
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		[global::System.ComponentModel.Category("Class")]
		[global::System.ComponentModel.Description("Delay between 2 spouts.")]
		public float SpoutDelay { get; set; }

		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		[global::System.ComponentModel.Category("Class")]
		[global::System.ComponentModel.Description("Spout duration.")]
		public float SpoutDuration { get; set; }

		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
		[global::System.ComponentModel.Category("Instance")]
		[global::System.ComponentModel.Description("Delay added to the first idle timer.")]
		public float StartDelay { get; set; }

		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
		[global::System.ComponentModel.Category("Instance")]
		[global::System.ComponentModel.Description("Elemental Damage Type")]
		public override Paris.Game.Data.ElementalType ElmType { get; set; }

		protected enum HazardSpoutStates
		{
			Idle,
			Spout,
			Count,
			/// <summary>
			/// Custom shares Count's value, so any added states are numbered after Spout.
			/// </summary>
			Custom = Count,
		}
		public enum Directions
		{
			Up,
			Right,
			Down,
			Left,
		}
		protected FSM mFsm = new FSM();
		protected float mTimer;

		protected Directions mDirection = Directions.Up;

        public HazardSpout()
        {
            SpoutDelay = 2.0f;
            SpoutDuration = 2.0f;
        }

		public override void Init()
		{
			base.Init();

			mFsm.Init();
			// States are added in the same order as HazardSpoutStates, which is what lets the enum
			// values be passed as state ids to SetState and ChangeState.
			mFsm.AddState( new FSM.State(StateIdle) );
			mFsm.AddState( new FSM.State(StateSpout) );
		}

		public override void Uninit()
		{
			base.Uninit();

			mFsm.Uninit();
		}

		public override void Render()
		{
			base.Render();

			mFsm.Render();
		}
		public override void Reset()
		{
			base.Reset();

			mFsm.Render();
            mFsm.SetState((byte)HazardSpoutStates.Idle);

			// The timer is lowered after Idle is entered, which lengthens the first wait: with
			// StartDelay 0.5 and SpoutDelay 2, Idle's Tick has to carry mTimer from -0.5 to past
			// 2.
			mTimer -= StartDelay;
		}

		public override void Tick(float i_fDeltaTime)
		{
			base.Tick(i_fDeltaTime);
			
			mFsm.Tick(i_fDeltaTime);
		}

		public override void RenderEditor()
		{
			if( ElmType != ElementalType.Count )
			{
				// The editor shows the loop slot of the chosen element, for example slot 4 for
				// type 1, so a placed spout is visible in its active pose.
				int iAnimVisible = ANIMATION_COUNT * (int)ElmType + 1;

				if( Animator.CurrentAnimation != iAnimVisible )
					Animator.CurrentAnimation = iAnimVisible;
			}

			base.RenderEditor();
		}

		public override Rectangle GetVisibilityZone()
		{
			// The zone is moved to be relative to Position, rotated about that origin and moved
			// back, because TurnRect only works on local coordinates.
			Rectangle box = ParisMath.OffsetExt( base.GetVisibilityZone(), -Position );
			return ParisMath.OffsetExt( TurnRect(box,mDirection), Position );
		}

		protected void UpdateAnimationRotation()
		{
			// Each direction step adds a quarter turn: Up 0, Right π/2, Down π, Left 3π/2.
			Animator.Rotation = ( (int)mDirection ) * ((float)Math.PI / 2);
		}

		public override Rectangle GetAttackBox()
		{
			Rectangle box = ParisMath.OffsetExt( Animator.GetAttackBox(), -Position );
			return ParisMath.OffsetExt( TurnRect(box,Direction), Position );
		}

		public override Rectangle GetSelectionZone()
		{
			Rectangle box = ParisMath.OffsetExt( base.GetVisibilityZone(), -Position );
			return ParisMath.OffsetExt( TurnRect(box,Direction), Position );
		}

		protected Rectangle TurnRect( Rectangle rect, Directions dir )
		{
			Rectangle box = rect;
			Rectangle origin = box;

			switch( mDirection )
			{
			case Directions.Up:
				break;

			case Directions.Down:
				// Mirrors the box across the horizontal axis: a box at Y -40 with height 40 ends
				// up at Y 0.
				box.Y = -box.Y - box.Height;
				break;
			case Directions.Left:
				box.Width = origin.Height;
				box.Height = origin.Width;
				box.X = origin.Y;
				box.Y = origin.X;
				break;
			case Directions.Right:
				box.Width = origin.Height;
				box.Height = origin.Width;
				// Width and height swap, and the old vertical extent becomes horizontal: X -8, Y
				// -40, W 16, H 40 becomes X 0, Y -8, W 40, H 16.
				box.X = -origin.Y - origin.Height;
				box.Y = origin.X;
				break;
			}

			return box;
		}

		public virtual void StateIdle( FSM.StateStep stateStep, float deltaTime )
		{
			switch( stateStep )
			{
			case FSM.StateStep.Constructor:
				mTimer = 0;

				Animator.CurrentAnimation = 0;
				// While idle the spout is hidden and its animation is paused, so nothing is drawn
				// until the next spout.
				Animator.Visible = false;
                Animator.Paused = true;
				UpdateAnimationRotation();

				break;
			case FSM.StateStep.Tick:
				mTimer += deltaTime;

				// The comparison is strict, so the spout starts on the first tick after the
				// accumulated time exceeds SpoutDelay.
				if (mTimer > SpoutDelay)
					mFsm.ChangeState(
                        (byte)HazardSpoutStates.Spout);

				break;
			case FSM.StateStep.Destructor:
				break;
			}
		}
		public virtual void StateSpout( FSM.StateStep stateStep, float deltaTime )
		{
			int iAnimBase = ANIMATION_COUNT * (int)ElmType;
			switch( stateStep )
			{
			case FSM.StateStep.Constructor:
				Animator.CurrentAnimation = iAnimBase;
                Animator.Visible = true;
                Animator.Paused = false;
				UpdateAnimationRotation();
				mTimer = 0;
					// The sound depends on the element index and plays only when the hazard is on
					// screen; element values outside 0 to 3 play nothing.
					switch((int)ElmType)
                    {
					case 0:
						 if(IsVisibleOnScreen) AudioManager.Singleton.PlaySound(92);
                     	 break;
					case 1:
						 if(IsVisibleOnScreen) AudioManager.Singleton.PlaySound(92);
                     	 break;
                    case 2:
						 if(IsVisibleOnScreen) AudioManager.Singleton.PlaySound(90);
                     	 break;
                    case 3:
						 if(IsVisibleOnScreen) AudioManager.Singleton.PlaySound(91);
						 break;
					}
				break;
			case FSM.StateStep.Tick:
				int iAnimAttackLoop = iAnimBase + 1;
				if( Animator.CurrentAnimation == iAnimAttackLoop )
				{
					// The loop animation is held until SpoutDuration has passed. The timer only
					// counts up while the loop slot is showing, so time spent in the start
					// animation does not count toward it.
					if( mTimer > SpoutDuration )
					{
						Animator.CurrentAnimation++;
						UpdateAnimationRotation();
					}
                    else
					{
						mTimer += deltaTime;
					}
				}
				else if( Animator.Finished )
				{
					// When the start animation finishes, the next slot is the loop. The rotation
					// is applied again after each animation change so the new animation keeps the
					// current facing.
					if( Animator.CurrentAnimation == iAnimBase ) // Idle to attack loop
					{
						Animator.CurrentAnimation++;
						UpdateAnimationRotation();
					}
					else if( Animator.CurrentAnimation-iAnimBase == 2 ) // attack animation over
					{
						// Once the end animation finishes, the spout returns to Idle, which hides
						// it and resets the timer for the next cycle.
						mFsm.ChangeState(
                            (byte)HazardSpoutStates.Idle);
					}
				}

				break;
			case FSM.StateStep.Destructor:
				break;
			}
		}
	}
}
