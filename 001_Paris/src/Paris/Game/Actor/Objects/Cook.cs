/*
 * Ties a cook NPC to a ladder object and a tile platform that are set up in the editor. On every
 * Reset and visibility update the ladder is moved to the cook's position plus LadderOffset. If the
 * cook is visible and active outside editor mode, the ladder is activated and the platform tiles
 * in the collision layer get id 9. If the cook is hidden or inactive, the ladder is deactivated
 * and those tiles get id 0. In the editor a selected cook places and draws its ladder and shades
 * the platform. Idle plays a chopping clip about every eight seconds.
 */
#region Using Directives

using System.ComponentModel;

using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Graphics.Playfield;
using Paris.Engine.Messaging;
using Paris.Engine.Physic;
using Paris.Engine.GameObject;
using Paris.Engine.System.Helper;

using Paris.Game.Actor.Projectiles;
using Paris.Game.Data;
using Paris.Game.HUD;
using PAI = Paris.AnimationData.PlayerAnimList;
using Paris.System.FSM;
using Paris.Game.Actor.Objects;
using Paris.Game.HUD.SubMenu;
using Paris.Engine.Scene;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;

#endregion

namespace Paris.Game.Actor.Objects
{
	public class Cook : NPC
	{
		#region [ Constants ]
		private const float CHOP_CHOP_TIMER = 8.0f;
		private const int ANIM_IDLE = 0;
		private const int ANIM_CHOP_CHOP = 4;
		#endregion

		#region [Properties]

		/// <summary>
		/// Resolved with To&lt;Ladder&gt;; when that gives null, UpdateCollision changes nothing,
		/// platform tiles included.
		/// </summary>
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
		[Category("Instance")]
		[Description("Id of the ladder to move.")]
		public GameObjectHandle Ladder
		{
			get;
			set;
		}

		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		[Category("Class")]
		[Description("Ladder Offset")]
		public Vector2 LadderOffset
		{
			get;
			set;
		}

		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		[Category("Class")]
		[Description("Platform rect")]
		public Rectangle Platform
		{
			get;
			set;
		}
		#endregion

		#region [ Editor ]
		public Cook()
		{
			Ladder = GameObjectHandle.Invalid;
			LadderOffset = Vector2.Zero;
            Platform = Rectangle.Empty;
		}
		public override void RenderEditor()
		{
			base.RenderEditor();
			if (Selected)
			{
				Ladder ladder = Ladder.To<Ladder>();
				if (ladder != null)
				{
					ladder.Position2D = ParisMath.Offset(Position2D, LadderOffset);
					if (Selected)
					{
						ladder.Selected = true;
						ladder.RenderEditor();
					}
				}
                if (!Platform.IsEmpty)
                {
                    Rectangle dest = TileLayer.SnapRectToTile(Position, Platform);
			        Engine.Graphics.Renderer.Singleton.DrawBox(ParisMath.OffsetExt(dest, Position), Microsoft.Xna.Framework.Color.Red.WithAlpha(0.1f));
                }
			}
		}
		#endregion

		#region [ Methods ]
		public override void Reset()
		{
			base.Reset();
			UpdateCollision();
		}

		private void UpdateCollision()
		{
			Ladder ladder = Ladder.To<Ladder>();
			if (ladder != null)
			{
				ladder.Position2D = ParisMath.Offset(Position2D, LadderOffset);
				// In editor mode a visible, active cook leaves both the ladder and the tiles as
				// they are.
				if (m_bVisible && Active)
				{
					if (!ContextManager.Singleton.EditorMode)
					{
						ladder.Active = true;
						Rectangle dest = ParisMath.OffsetExt(TileLayer.SnapRectToTile(Position, Platform), Position);
						Scene2d.Active.Playfield.CollisionLayer.SetTilesId(dest, 9);
					}
				}
				else
				{
                    ladder.Active = false;
					Rectangle dest = ParisMath.OffsetExt(TileLayer.SnapRectToTile(Position, Platform), Position);
					Scene2d.Active.Playfield.CollisionLayer.SetTilesId(dest, 0);
				}
			}
		}

		protected override void UpdateVisibility()
		{
			base.UpdateVisibility();
			// Runs on every visibility update, so the ladder and platform tiles follow the cook's
			// visibility and activity.
			UpdateCollision();
		}
		#endregion

		#region [ FSMs ]
		public override void StateIdle(Paris.System.FSM.FSM.StateStep stateStep, float deltaTime)
		{
			base.StateIdle(stateStep, deltaTime);
			switch (stateStep)
			{
				case FSM.StateStep.Constructor:
					mTimer = 0.0f;
					break;
				case FSM.StateStep.Tick:
					// mTimer keeps rising while the chop clip plays, so chops start about 8 s
					// apart from one start to the next; with a 2 s chop the plain idle lasts about
					// 6 s.
					if (mTimer > CHOP_CHOP_TIMER)
					{
						mTimer = 0.0f;
						Animator.CurrentAnimation = ANIM_CHOP_CHOP;
					}
					else if (Animator.Finished && Animator.CurrentAnimation == ANIM_CHOP_CHOP )
					{
						Animator.CurrentAnimation = ANIM_IDLE;
					}
					else
					{
						mTimer += deltaTime;
					}
					break;
				case FSM.StateStep.Destructor:
					break;
			}
		}
		#endregion
	}
}
