/*
 * A trigger that records when a player reaches the extraction area and shows an objective icon on
 * the minimap at the centre of its collision rectangle. The first player contact sets
 * PlayerInExtraction and disables the rigid body; the base collision handling still runs on that
 * contact. Init sets the icon's animation path, and Tick advances the icon each frame.
 */
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Messaging;
using Paris.Engine.Physic;
using Paris.Game.Actor;
using System;
using System.Linq;
using Microsoft.Xna.Framework;

namespace Paris.Game.Mission
{
    public class ExtractionZone : Trigger
    {
        private const string MINIMAP_ICON = "2d\\Animations\\Menu\\ObjectiveMapIcon\\Objectivemapicon";

        public bool PlayerInExtraction { get { return m_bPlayerInExtraction; } }

        /// <summary>
        /// Inits this instance.
        /// </summary>
        public override void Init()
        {
            base.Init();
            m_minimapIcon.AnimationSetPath = MINIMAP_ICON;
        }

        /// <summary>
        /// Ticks the specified i_f delta time.
        /// </summary>
        /// <param name="i_fDeltaTime">The i_f delta time.</param>
        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);
            m_minimapIcon.Tick(i_fDeltaTime);
        }

        private AnimatedObject2d m_minimapIcon = new AnimatedObject2d();

        /// <summary>
        /// Renders the minimap.
        /// </summary>
        public override void RenderMinimap(Rectangle i_zone, float i_fScale)
        {
            base.RenderMinimap(i_zone, i_fScale);

            // Uses the world-space collision rectangle scaled to minimap units; the icon is only
            // drawn when that rectangle's centre falls inside i_zone, e.g. a centre five units
            // right of i_zone.Right is skipped.
            Rectangle uiZone = ParisMath.Scale(BodyComponent.GetCollisionAtWorldPos(), i_fScale);
            Vector2 miniMapPos = new Vector2(uiZone.Center.X, uiZone.Center.Y);
            if (i_zone.Contains((int)miniMapPos.X, (int)miniMapPos.Y))
            {
                m_minimapIcon.SetPosition(miniMapPos);
                m_minimapIcon.Render();
            }
        }

        private bool m_bPlayerInExtraction = false;

        /// <summary>
        /// Called when [collision].
        /// </summary>
        /// <param name="i_bodyContact">The i_body contact.</param>
        public override bool OnCollision(RigidBody i_bodyContact)
        {
            // Only Player owners set the flag; other bodies just go through the base handling.
            if (i_bodyContact.Owner is Player)
            {
                m_bPlayerInExtraction = true;

                // The body is switched off after the first player hit; Trigger.Reset turns it back
                // on.
                BodyComponent.Enabled = false;
            }

            return base.OnCollision(i_bodyContact);
        }
    }
}
