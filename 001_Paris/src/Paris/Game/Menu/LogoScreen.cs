/*
 * Plays a series of splash logos from the static m_logos table; each fades in, stays for its
 * duration or until any input, may play a sound, and fades out, and after the last one the game
 * switches to SaveWarningScreen. Tick is driven by ContextManager's fade state: while faded in it
 * starts the sound once and counts down the timer, and once faded out it loads the next entry and
 * fades in again. LoadNextLogo advances m_iNextLogoID as it loads, so HasNextLogo says whether
 * another entry follows the one on screen.
 */
using Microsoft.Xna.Framework;
using Paris.Engine.Context;
using Paris.Engine.Audio;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Graphics;
using Paris.System.Input;

namespace Paris.Game.Menu
{
    public class LogoScreen : Context
    {
        const float LOGOSCREEN_SFX_VOLUME = 0.8f;

        /// <summary>
        /// Describes one logo: m_sPath is an animation set path when m_bAnimated is true and a
        /// texture path otherwise, and an empty m_sSfx means no sound.
        /// </summary>
        private struct LogoInfo
        {
            public string m_sPath;
            public bool m_bAnimated;
            public string m_sSfx;

            public Vector2 m_vPosition;

            public float m_fDuration;
            public Color m_clearColor;
            public LogoInfo(string i_sPath, bool i_bAnimated, string i_sSfx, Vector2 i_vPos, float i_fDuration, Color i_clearColor)
            {
                m_sPath = i_sPath;
                m_bAnimated = i_bAnimated;
                m_vPosition = i_vPos;                
                m_fDuration = i_fDuration;
                m_clearColor = i_clearColor;
                m_sSfx = i_sSfx;
            }
        }

        /// <summary>
        /// Holds one entry, so after it the screen goes straight to SaveWarningScreen.
        /// </summary>
        static private LogoInfo[] m_logos = new LogoInfo[]
        {
            new LogoInfo("Global\\Tribute\\Tribute", true, "Global\\TributeLogoSFX", new Vector2(112f, 94f), 5.0f, new Color(255,255,255))
            
        };

        Vector2 m_vLogoPos = Vector2.Zero;
        AnimatedObject2d m_animatedLogo = new AnimatedObject2d();
        Texture2D m_currentLogo = null;
        /// <summary>
        /// LoadNextLogo increments m_iNextLogoID after loading, so this is false while the last
        /// entry is showing.
        /// </summary>
        bool HasNextLogo
        {
            get
            {
                return m_iNextLogoID < m_logos.Length;
            }
        }
        int m_iNextLogoID = 0;
        float m_fLogoTimer = 0;
        SoundEffectInstance m_sfx = null;
        bool m_bStartedSfx = false;

        Color m_clearColor = Color.Black;
        /// <summary>
        /// Taken from the current entry in LoadNextLogo.
        /// </summary>
        public override Color ClearColor
        {
            get
            {
                return m_clearColor;
            }
        }

        public LogoScreen()
            : base()
        {
        }

        public override void Init()
        {
            base.Init();
            m_iNextLogoID = 0;
            // The first logo is loaded before fading in so there is something to show during the
            // fade.
            LoadNextLogo();
            ContextManager.Singleton.RequestFadeIn(1);
            ContextManager.Singleton.StartPreLoadingGlobalAssets();
        }

        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);

            ContextManager manager = ContextManager.Singleton;
            if(manager.Fadestate == FadeState.FadedIn)
            {
                // The sound starts only once per logo, after the fade-in has finished, at the
                // AudioManager sound volume.
                if(!m_bStartedSfx && m_sfx != null)
                {
                    m_sfx.Play();
                    m_sfx.Volume = AudioManager.Singleton.SoundVolume;
                    m_bStartedSfx = true;
                }
                m_animatedLogo.Tick(i_fDeltaTime);
                if(m_fLogoTimer > 0)
                {
                    m_fLogoTimer -= i_fDeltaTime;
                }
                // Either the timer running out or any input ends the logo and stops its sound if
                // it is still playing.
                if(m_fLogoTimer <= 0 || InputManager.Singleton.SomeonePressedSomething())
                {
                    if (m_sfx != null && m_sfx.State == SoundState.Playing)
                    {
                        m_sfx.Stop();
                    }
                    if (HasNextLogo)
                    {
                        // When the fade reaches FadedOut, the branch below loads the next entry.
                        manager.RequestFadeOut(1, Color.Black);
                    }
                    else
                    {
                        manager.SwitchToContext(typeof(SaveWarningScreen).AssemblyQualifiedName, 1, Color.Black);
                    }
                }
            }
            else if (manager.Fadestate == FadeState.FadedOut)
            {
                LoadNextLogo();
                manager.RequestFadeIn(1);
            }
        }

        public override void Uninit()
        {
            base.Uninit();
            // Only the last logo's sound instance is disposed here.
            if(m_sfx != null)
                m_sfx.Dispose();
        }

        public override void Render()
        {
            base.Render();
            // Non-animated entries set Visible to false in LoadNextLogo and draw their texture
            // instead.
            if (m_animatedLogo.Visible)
            {
                m_animatedLogo.Render();
            }
            else
            {
                if (m_currentLogo != null)
                {
                    Renderer renderer = Renderer.Singleton;
                    renderer.DrawTexture(m_currentLogo, Vector2.Zero, Vector2.Zero, m_vLogoPos, Vector2.Zero, Color.White);
                }
            }
        }

        public void LoadNextLogo()
        {
            // Cleared first so an animated entry does not also draw the previous entry's texture.
            m_currentLogo = null;
            if (HasNextLogo)
            {
                ContextManager contextManager = ContextManager.Singleton;

                m_vLogoPos = m_logos[m_iNextLogoID].m_vPosition;

                if (m_logos[m_iNextLogoID].m_bAnimated)
                {
                    m_animatedLogo.AnimationSetPath = m_logos[m_iNextLogoID].m_sPath;
                    m_animatedLogo.CurrentAnimation = 0;
                    m_animatedLogo.SetPosition(m_vLogoPos);
                }
                else
                {
                    m_currentLogo = contextManager.LoadContent<Texture2D>(m_logos[m_iNextLogoID].m_sPath);
                    m_animatedLogo.Visible = false;
                }

                m_sfx = null;
                m_bStartedSfx = false;
                // With no sound path or NoSound set, m_sfx stays null, which Tick and Uninit
                // check.
                if(m_logos[m_iNextLogoID].m_sSfx != "" && !AudioManager.Singleton.NoSound)
                {
                    SoundEffect tempSfx = contextManager.LoadContent<SoundEffect>(m_logos[m_iNextLogoID].m_sSfx);
                    m_sfx = tempSfx.CreateInstance();
                }
                m_fLogoTimer = m_logos[m_iNextLogoID].m_fDuration;

                m_clearColor = m_logos[m_iNextLogoID].m_clearColor;
                m_iNextLogoID++;
            }
        }
    }
}
