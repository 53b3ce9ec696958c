/*
 * Draws a drop shadow under an owner object. The frame of a paused animation is picked from how
 * high the owner is rather than from elapsed time. On construction the shadow adds itself to the
 * active scene's object layer, and each render it follows the owner's 2D position.
 */
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Graphics.Animations;

namespace Paris.Game.Effects
{
    public class Shadow : GameObject2d
    {
        GameObject2d m_owner = null;
        AnimatedObject2d m_animatedObject = new AnimatedObject2d();

        float m_fPeak;
        float m_fGroundHeight = 0.0f;

        public Shadow(GameObject2d i_owner, string i_sAnimation, float i_fPeak)
        {
            Paris.Engine.Scene.Scene2d.Active.Playfield.GOLayer.AddGameObject(this);
            
            m_animatedObject.AnimationSetPath = i_sAnimation;
            m_animatedObject.Init();
            // The animation is paused so that Render alone picks the frame, from the owner's
            // height.
            m_animatedObject.Paused = true;
            m_owner = i_owner;
            m_fPeak = i_fPeak;
        }

        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);
            
            m_animatedObject.Tick(i_fDeltaTime);
        }

        public override void Render()
        {
            base.Render();

            if (m_owner != null && m_animatedObject != null && m_owner.Active)
            {
                int iFrameCount = m_animatedObject.CurrentAnimationFrameCount;
                float fHeightEquivalent = m_owner.Position.Z - m_fGroundHeight;
                float fHeightPerFrame = m_fPeak / iFrameCount;
                // The height is split into equal bands: with a peak of 100 and 5 frames each band
                // is 20, so a height of 45 gives frame 2. Heights from 100 upward clamp to frame
                // 4, and negative heights clamp to frame 0.
                int iFrame = (int)MathHelper.Clamp((float)((int)(fHeightEquivalent / fHeightPerFrame)), 0.0f, iFrameCount - 1);
                
                m_animatedObject.CurrentFrameID = iFrame;
                m_animatedObject.SetPosition(m_owner.Position2D);
                m_animatedObject.Render(GetRenderPriority());
            }
        }
    }
}
