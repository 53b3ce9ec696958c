/*
 * Places an animated icon in a scene that can show it on the minimap and select it in the editor.
 * The icon's animation, visibility and position are all kept in one AnimatedObject2d, which is
 * moved to world coordinates for editor rendering and to converted coordinates for minimap
 * drawing.
 */
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Animations;

namespace Paris.Game.HUD
{
    public class MinimapIcon : GameObject2d
    {
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
		[global::System.ComponentModel.Category("Instance")]
		[global::System.ComponentModel.Description("Animation Set")]
		[FilePath("2d\\Animations\\", "JSON (.json)|*.json")]
		public string AnimationSet
		{
			get { return m_animatedObject.AnimationSetPath; }
			set { m_animatedObject.AnimationSetPath = value; }
		}

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [global::System.ComponentModel.Category("Instance")]
        [global::System.ComponentModel.Description("Animation to play")]
        public int AnimationID
        {
            get { return m_animatedObject.CurrentAnimation; }
            set { m_animatedObject.CurrentAnimation = value; }
        }

		/// <summary>
		/// Holds the animation set, current animation, visibility and drawing position; the
		/// properties above forward to it.
		/// </summary>
		AnimatedObject2d m_animatedObject = new AnimatedObject2d();

		public override Vector3 Position
		{
			get { return base.Position; }
			// Setting Position also moves the animation, so editor rendering follows the object.
			set { base.Position = value;
			m_animatedObject.SetPosition(value);
			}
		}

		public bool Visible
		{
			get { return m_animatedObject.Visible; }
			set { m_animatedObject.Visible = value; }
		}

        public override void Reset()
        {
            base.Reset();
			// Puts the animation back at the world position; RenderMinimap may have left it at
			// minimap coordinates.
			m_animatedObject.SetPosition(Position);
        }

        public override Rectangle GetSelectionZone()
        {
            Rectangle i_zone = m_animatedObject.GetCurrentFrameRect();
            // Only the width is tested. A frame 2 pixels wide or less, such as an empty frame of
            // width 0, becomes a 10 by 10 zone so it can still be picked.
            if (i_zone.Width <= 2)
            {
                i_zone.Width = 10;
                i_zone.Height = 10;
            }
			return i_zone;
        }
        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);
			m_animatedObject.Tick(i_fDeltaTime);

        }

        public override void RenderEditor() // Render in the editor
        {
            base.RenderEditor();
			m_animatedObject.Render();

        }

        public override void RenderMinimap(Rectangle i_zone, float i_fScale)
        {
            base.RenderMinimap(i_zone, i_fScale);
            if (m_animatedObject.Visible)
            {
                // The icon is drawn only when its converted position falls inside i_zone. Drawing
                // moves the animation to minimap coordinates until Position is set again or Reset
                // runs.
                Vector2 v = GetMinimapConvertedPos(i_fScale);
                if(i_zone.Contains((int)v.X, (int)v.Y))
                {
					m_animatedObject.SetPosition(v);
					m_animatedObject.Render();
                }
            }
        }
    }
}
