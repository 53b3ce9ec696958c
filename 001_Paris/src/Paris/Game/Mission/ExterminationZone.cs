/*
 * A mission zone that, on each Reset outside the editor, captures the enemies whose initial
 * position lies inside its rectangle and reports how many of them are dead. The rectangle is
 * stored relative to Position, and GetZone converts it to world space for both capture and
 * drawing. Captured enemies get a MaxRespawn of 0. Unless IsSecret is set, the zone is drawn on
 * the minimap as an orange rectangle clipped to the minimap area. In the editor it shows an "EZ"
 * label and, when selected, its world rectangle in red.
 */
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Animations;
using Paris.Game.Actor;
using Paris.Game.Mission.MissionTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using Paris.Engine.Scene;
using System.ComponentModel;
using Paris.Engine.Messaging;

namespace Paris.Game.Mission
{
    public class ExterminationZone : GameObject2d
    {
        private const string MINIMAP_ICON = "2d\\Animations\\Menu\\ObjectiveMapIcon\\Objectivemapicon";
        private static readonly Color MM_COLOR = new Color(255, 166, 0);

        public bool IsSecret { get; set; }

        /// <summary>
        /// Gets a value indicating whether [all enemies dead].
        /// </summary>
        /// <value><c>true</c> if [all enemies dead]; otherwise, <c>false</c>.</value>
        public bool AllEnemiesDead { get { return (mEnemiesToKill.Count(x => x.IsDead) == mEnemiesToKill.Count); } }
        /// <summary>
        /// These counts come from the list built in Reset; with no captured enemies EnemiesInZone
        /// and EnemiesLeft are 0, and AllEnemiesDead above is true because 0 dead equals 0 total.
        /// </summary>
        public int EnemiesInZone { get { return mEnemiesToKill.Count; } }
        public int EnemiesLeft { get { return mEnemiesToKill.Count(x => !x.IsDead); } }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance")]
        [Description("Zone to include enemies in.")]
        public Rectangle Zone { get; set; }

        /// <summary>
        /// Rebuilt on every non-editor Reset; until then it is empty.
        /// </summary>
        private List<Enemy> mEnemiesToKill = new List<Enemy>();

        /// <summary>
        /// Constructor of ExterminationZone
        /// </summary>
        public ExterminationZone()
        {
            // Default 10 by 10 local rectangle, set per instance in the editor.
            Zone = new Rectangle(0, 0, 10, 10);
        }

        /// <summary>
        /// Inits this instance.
        /// </summary>
        public override void Init()
        {
            base.Init();
            m_minimapIcon.AnimationSetPath = MINIMAP_ICON;
        }

        /// <summary>
        /// Gets the zone.
        /// </summary>
        private Rectangle GetZone()
        {
            // Zone is relative to Position; this shifts it into world space, truncating the
            // position to int.
            Rectangle zone = Zone;
            zone.X += (int)Position.X;
            zone.Y += (int)Position.Y;
            return zone;
        }

        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);
            m_minimapIcon.Tick(i_fDeltaTime);
        }

        /// <summary>
        /// Reset this instance.
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            // Enemy capture only runs in game; in the editor the list keeps its previous contents
            // and no enemy's respawn count is touched.
            if (!ContextManager.Singleton.EditorMode)
            {
                Rectangle zone = GetZone();

                // Capture rule: the enemy must start active, must not be a Crusher, and its
                // InitialPosition, not its current position, must lie inside the world zone.
                mEnemiesToKill = Scene2d.Active.GetGameObjectsOfType<Enemy>().
                                    Where(x => x.StartActive).
                                    Where(x => !(x is Crusher)).
                                    Where(x => ParisMath.Contains(zone, x.InitialPosition)).
                                    ToList();

                foreach (Enemy enemy in mEnemiesToKill)
                    enemy.MaxRespawn = 0;
            }
        }

        private AnimatedObject2d m_minimapIcon = new AnimatedObject2d();

        public override string GetEditorTexture()
        {
            return "Editor\\Objects\\Trigger";
        }

        /// <summary>
        /// Renders the minimap.
        /// </summary>
        public override void RenderMinimap(Rectangle i_zone, float i_fScale)
        {
            // Secret zones draw nothing on the minimap, not even the base minimap rendering.
            if (IsSecret == false)
            {
                base.RenderMinimap(i_zone, i_fScale);

                // The world rectangle is scaled into minimap space and then clipped to i_zone;
                // Rectangle.Intersect returns an empty rectangle when they do not overlap.
                Rectangle uiZone = ParisMath.Scale(GetZone(), i_fScale);
                Vector2 miniMapPos = new Vector2(uiZone.Center.X, uiZone.Center.Y);

                Renderer renderer = Renderer.Singleton;

                Rectangle zoneRect = Rectangle.Intersect(uiZone, i_zone);
                renderer.DrawRectangle(zoneRect, MM_COLOR);
            }
        }

        /// <summary>
        /// Renders the editor detail.
        /// </summary>
        public override void RenderEditor()
        {
            base.RenderEditor();

            Renderer renderer = Renderer.Singleton;
            Vector2 pos = Position2D;

            if (Selected)
            {
                Rectangle zoneRect = GetZone();
                renderer.DrawRectangle(zoneRect, Color.Red);
            }

            // The label sits 12 pixels above the object position and is drawn whether or not the
            // zone is selected.
            renderer.DrawText(pos - new Vector2(0f, 12f), "EZ", Color.White);
        }
    }
}
