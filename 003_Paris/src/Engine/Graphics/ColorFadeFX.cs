/*
 * Runs a screen fade as a state machine with a countdown timer and draws it as a tinted box.
 * StartFade begins fading out toward a color, StopFade begins fading back in, and Tick counts the
 * timer down and settles the state once it reaches zero. ColorFadeFX.Render turns the state and
 * the timer-to-duration ratio into the box's alpha, so callers tick each frame and then render.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Paris.Engine.Graphics;

namespace Paris.Engine.Graphics
{
    public abstract class FadeFX
    {
        private FadeState m_eFadeState;
        protected float m_fDuration;
        protected float m_fTimer;
        /// <summary>
        /// Set by every change made through the Fadestate setter and cleared at the start of each
        /// Tick, so a change made inside Tick stays visible until the next Tick.
        /// </summary>
        private bool m_bFadeStateChanged;

        protected Color m_cColor = Color.Black;

        public FadeState Fadestate
        {
            get { return m_eFadeState; }
            private set { m_eFadeState = value; m_bFadeStateChanged = true; }
        }

        public bool FadeStateChanged
        {
            get { return m_bFadeStateChanged; }
        }

        public bool IsFading
        {
            get { return Fadestate != FadeState.FadedIn && Fadestate != FadeState.FadedOut; }
        }

        public virtual void Reset()
        {
            m_eFadeState = FadeState.FadedIn;
            m_fDuration = 0.0f;
            m_fTimer = 0.0f;
            m_cColor = Color.Black;
            m_bFadeStateChanged = false;
        }

        public virtual void Tick(float i_fDeltaTime)
        {
            // Cleared first, so a change made by StartFade or StopFade before this Tick is no
            // longer reported after it.
            m_bFadeStateChanged = false;
            if (Fadestate == FadeState.FadingIn || Fadestate == FadeState.FadingOut)
            {
                m_fTimer -= (float)i_fDeltaTime;
                // The fade settles once the timer reaches or passes zero; for example, a 1.0 s
                // fade ticked in 0.4 s steps settles on the third Tick, with the timer at -0.2.
                if (m_fTimer <= 0.0f)
                {
                    Fadestate = Fadestate == FadeState.FadingIn ? FadeState.FadedIn : FadeState.FadedOut;
                }
            }
        }

        public virtual void Render(Vector2 i_vStart, Vector2 i_vEnd)
        {
            
        }

        public void StartFade(float i_fDuration) 
        {
            StartFade(i_fDuration, Color.Black);
        }

        /// <summary>
        /// A duration of zero or less jumps straight to FadedOut and leaves the previous
        /// m_fDuration in place.
        /// </summary>
        public virtual void StartFade(float i_fDuration, Color i_cColor)
        {
            // new fade
            if (i_fDuration > 0.0f)
            {
                m_fDuration = i_fDuration;
                m_fTimer = i_fDuration;
                Fadestate = FadeState.FadingOut;
            }
            else
            {
                Fadestate = FadeState.FadedOut;
            }
            m_cColor = i_cColor;
            
        }

        public void StopFade()
        {
            StopFade(m_fDuration);
        }

        /// <summary>
        /// A zero duration still passes through FadingIn; the next Tick finds the timer at zero and
        /// settles on FadedIn.
        /// </summary>
        public virtual void StopFade(float i_fDuration)
        {
            Fadestate = FadeState.FadingIn;
            m_fDuration = i_fDuration;
            m_fTimer = i_fDuration;
        }

        public virtual void StopFade(float i_fDuration, Color i_cColor)
        {
            StopFade(i_fDuration);
            m_cColor = i_cColor;
        }
    }

    public class ColorFadeFX : FadeFX
    {
        private Color m_cFadeColor = Color.Black;

        /// <summary>
        /// Draw depth of the fade box; 0.1 unless set.
        /// </summary>
        public float Priority { get; set; }

        public ColorFadeFX()
        {
            Priority = 0.1f;
        }

        public override void Render(Vector2 i_vStart, Vector2 i_vEnd)
        {
            base.Render(i_vStart, i_vEnd);
            if (Fadestate != FadeState.FadedIn)
            {
                Renderer renderer = Renderer.Singleton;
                Color fadeColor = m_cColor;
                switch (Fadestate)
                {
                    case FadeState.FadingOut:
                        {
                            // Alpha rises as the timer falls: with a 2 s fade and 0.5 s left, 255
                            // - 255 * 0.25 = 191.25, which Convert.ToByte rounds to 191.
                            fadeColor.A = Convert.ToByte(255.0f - (255.0f * Math.Max(0.0f, (m_fTimer / m_fDuration))));
                            break;
                        }

                    case FadeState.FadedOut:
                        {
                            fadeColor.A = 255;
                            break;
                        }

                    case FadeState.FadingIn:
                    default:
                        {
                            if (m_fDuration == 0.0f)
                            {
                                fadeColor.A = 0;
                            }
                            else
                            {
                                // This is the reverse of fading out; without Max, a timer below
                                // zero would give a negative alpha, which Convert.ToByte rejects.
                                fadeColor.A = Convert.ToByte(255.0f * Math.Max(0.0f, (m_fTimer / m_fDuration)));
                            }
                            break;
                        }
                }
                renderer.DrawBox(new Rectangle((int)i_vStart.X, (int)i_vStart.Y, (int)i_vEnd.X, (int)i_vEnd.Y), fadeColor, Priority);
            }
        }
    }
}
