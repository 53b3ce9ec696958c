/*
 * Holds a set of animations, each a list of frames with a source rectangle, anchor, duration and
 * attack and vulnerability boxes, together with the texture file names and loaded textures, and
 * draws one frame at a time. LoadTextures must run before anything appears, because Render draws
 * nothing while the texture list is empty. Every Render overload funnels into the one taking a
 * size: the size defaults to the frame's source rectangle, the colour to white and the override
 * texture to none. The frame index is clamped to the animation's last frame, while the animation
 * index is used as given.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using System;
using System.IO;
namespace Paris.Engine.Graphics.Animations
{
    public class AnimatedObject2dData
    {
        /// <summary>
        /// rect is the source region inside the texture, and pos is the frame's anchor, negated
        /// into the draw origin.
        /// </summary>
        public struct Frame
        {
            public Rectangle    AttackBox;
            public Rectangle    VulnerabilityBox;
            
            public Vector2      pos;
            public Rectangle    rect;
            public float        frameDuration;

        }

        public struct Animation
        {
            public List<Frame>              frame;
            public bool                     cycleOnLastFrame;
            public string                   name;
        }


        public AnimatedObject2dData()
        {
            // Only the animation list is created here; TextureFilename stays null until assigned,
            // and LoadTextures reads it.
            m_animationList = new List<Animation>();
        }

        /// <summary>
        /// Drawing scale of every frame; 1 draws the frames at their size.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public float Scale
        {
            get { return m_fScale; }
            set { m_fScale = value; }
        }

        /// <summary>
        /// 1 draws frames at their source size; 2 doubles them around their anchor.
        /// </summary>
        private float m_fScale = 1.0f;

        public List<Animation>      AnimationList
        {
            get { return m_animationList; }
            set { m_animationList = value; }
        }

        public List<string>      TextureFilename
        {
            get { return m_textureFilename; }
            set { m_textureFilename = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        public List<Texture2D>   Texture
        {
            get { return m_texture; }
            set { m_texture = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        public string            Path
        {
            get { return m_sPath; }
            set { m_sPath = value; }
        }

        // Private member
        private List<string>                    m_textureFilename;
        private List<Animation>                 m_animationList;
        /// <summary>
        /// Filled in step with TextureFilename, so texture i comes from file name i.
        /// </summary>
        private List<Texture2D>                 m_texture = new List<Texture2D>();
        private string                          m_sPath = "";

        // Game workflow
        public void Init()
        {
        }

        public void Uninit()
        {
        }

        public void LoadTextures(string i_sPath)
        {
            Path = i_sPath;
            // Starts at the number already loaded, so a repeat call only loads new names, e.g.
            // with 2 textures loaded and 3 names only index 2 is loaded. The path is joined to
            // each name with no separator added.
            for (int i = Texture.Count; i < TextureFilename.Count; ++i)
            {
                Texture.Add(ContextManager.Singleton.LoadContent<Texture2D>(Path + TextureFilename[i]));
            }
        }

         // Rendering
        public void Render(Vector2 i_vPos, int i_iCurrentAnimation, int i_iCurrentFrame, int i_iCurrentAnimationTexture, bool i_bHorizontalFlipped, bool i_bVerticalFlipped, float i_fRotation, float i_fPriority)
        {
            Render(i_vPos, i_iCurrentAnimation, i_iCurrentFrame, i_iCurrentAnimationTexture, i_bHorizontalFlipped, i_bVerticalFlipped, i_fRotation, i_fPriority, Color.White, null);
        }

        public void Render(Vector2 i_vPos, int i_iCurrentAnimation, int i_iCurrentFrame, int i_iCurrentAnimationTexture, bool i_bHorizontalFlipped, bool i_bVerticalFlipped, float i_fRotation, float i_fPriority, Color i_color)
        {
            Render(i_vPos, i_iCurrentAnimation, i_iCurrentFrame, i_iCurrentAnimationTexture, i_bHorizontalFlipped, i_bVerticalFlipped, i_fRotation, i_fPriority, i_color, null);
        }

        public void Render(Vector2 i_vPos, int i_iCurrentAnimation, int i_iCurrentFrame, int i_iCurrentAnimationTexture, bool i_bHorizontalFlipped, bool i_bVerticalFlipped, float i_fRotation, float i_fPriority, Color i_color, Texture2D i_overrideTexture)
        {
            // Only the frame rectangle's size is read here and passed on as the source size, e.g.
            // asking for frame 7 of a 5-frame animation uses frame 4.
            Frame frame = m_animationList[i_iCurrentAnimation].frame[Math.Min(i_iCurrentFrame, m_animationList[i_iCurrentAnimation].frame.Count - 1)];
            Vector2 vSize = new Vector2(frame.rect.Width, frame.rect.Height);

            Render(i_vPos, vSize, i_iCurrentAnimation, i_iCurrentFrame, i_iCurrentAnimationTexture, i_bHorizontalFlipped, i_bVerticalFlipped, i_fRotation, i_fPriority, i_color, i_overrideTexture);
        }

        public void Render(Vector2 i_vPos, Vector2 i_vSize, int i_iCurrentAnimation, int i_iCurrentFrame, int i_iCurrentAnimationTexture, bool i_bHorizontalFlipped, bool i_bVerticalFlipped, float i_fRotation, float i_fPriority, Color i_color, Texture2D i_overrideTexture)
        {
            // Nothing is drawn until LoadTextures has added at least one texture.
            if (m_texture.Count > 0)
            {
                SpriteEffects spriteEffect = SpriteEffects.None;
                // Render
                Frame animFrame = m_animationList[i_iCurrentAnimation].frame[Math.Min(i_iCurrentFrame, m_animationList[i_iCurrentAnimation].frame.Count - 1)];
                
                // Frames with a zero-width source rectangle are skipped.
                if (animFrame.rect.Width > 0)
                {
                    Vector2 vRectPos = new Vector2(animFrame.rect.X, animFrame.rect.Y);

                    // The anchor is negated into the draw origin, e.g. pos (-16, -32) gives origin
                    // (16, 32).
                    Vector2 vTexCenter = -animFrame.pos;
                    if (i_bHorizontalFlipped == true)
                    {
                        spriteEffect |= SpriteEffects.FlipHorizontally;
                        // A horizontal flip mirrors the origin across the frame width so the
                        // anchor stays in place, e.g. width 40 and origin X 16 give 24. A vertical
                        // flip leaves the origin unchanged.
                        vTexCenter.X = i_vSize.X - vTexCenter.X;
                    }
                    if (i_bVerticalFlipped == true)
                    {
                        spriteEffect |= SpriteEffects.FlipVertically;
                    }

                    // The destination is the source size times Scale; the origin is in source
                    // pixels, so the sprite grows around its anchor.
                    Vector2 vDestSize = i_vSize * Scale;

                    // Overide normal texture if we found an active animation state texture
                    if (i_overrideTexture != null && i_iCurrentAnimationTexture == 0)
                    {
                        // The override texture is used only for texture index 0; other indices
                        // still draw from the loaded textures.
                        Renderer.Singleton.DrawTexture(i_overrideTexture,
                                                       vRectPos,
                                                       i_vSize,
                                                       i_vPos,
                                                       vDestSize,
                                                       i_fRotation,
                                                       vTexCenter,
                                                       spriteEffect,
                                                       i_color,
                                                       i_fPriority);
                    }
                    else
                    {

                        // An index past the loaded textures falls back to texture 0.
                        Renderer.Singleton.DrawTexture(m_texture[((i_iCurrentAnimationTexture >= m_texture.Count) ? 0 : i_iCurrentAnimationTexture)],
                                                       vRectPos,
                                                       i_vSize,
                                                       i_vPos,
                                                       vDestSize,
                                                       i_fRotation,
                                                       vTexCenter,
                                                       spriteEffect,
                                                       i_color,
                                                       i_fPriority);
                    }
                }
            }
        }
        
        private static NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();
    }
}
