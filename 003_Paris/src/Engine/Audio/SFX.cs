/*
 * Plays one loaded sound through a fixed pool of instances so copies can overlap. Play starts a
 * stopped instance and moves it to slot 0. When no instance is free, a forced Play stops the last
 * slot and sets a pending request that Tick retries. Every member checks that the sound loaded, so
 * after a failed load every call does nothing.
 */
using System;

using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

using Paris.Engine.Context;

namespace Paris.Engine.Audio
{
    public class SFX : IDisposable
    {
        private SoundEffect m_soundEffect;
        /// <summary>
        /// Slot 0 holds the most recently started instance, and later slots were started earlier.
        /// </summary>
        private SoundEffectInstance[] m_soundEffectInstance;
        private bool m_bRequestedPlay;
        private float m_fPlayVolume = 1.0f;

        public SFX(string i_sFilename, int i_iVolume, int i_poolSize, bool i_bLoop, float i_fMasterVolume)
        {
            m_soundEffectInstance = new SoundEffectInstance[i_poolSize];

            m_soundEffect = ContextManager.Singleton.LoadContent<SoundEffect>(i_sFilename, true);

            // This is the base volume: 50 with master 0.8 gives 50 / 100 * 0.8 = 0.4, and the
            // Volume setter scales it.
            m_fPlayVolume = (float)i_iVolume / 100.0f * i_fMasterVolume;

            for (int i = 0; i < i_poolSize; i++)
            {
                // On a failed load the slots stay null, so the other members guard on the sound
                // and not on the slots.
                if (m_soundEffect != null)
                {
                    m_soundEffectInstance[i] = m_soundEffect.CreateInstance();

                    m_soundEffectInstance[i].IsLooped = i_bLoop;
                }
            }

            Volume = 1.0f;
        }

        /// <summary>
        /// Set-only: each instance gets value times the base volume, so 0.5 with a base of 0.4
        /// gives 0.2.
        /// </summary>
        public float Volume
        { 
            set 
            {
                if (m_soundEffect != null)
                {
                    for (int i = 0; i < m_soundEffectInstance.Length; i++)
                    {
                        m_soundEffectInstance[i].Volume = value * m_fPlayVolume;
                    }
                }
            }
        }

        #region Properties

        /// <summary>
        /// True if any pooled instance is playing, and false after disposal or a failed load.
        /// </summary>
        public bool IsPlaying 
        {
            get
            {
                if (m_soundEffect != null)
                {
                    for (int i = 0; i < m_soundEffectInstance.Length; i++)
                    {
                        if (m_soundEffectInstance[i].State == SoundState.Playing)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }

        public bool IsPaused 
        {
            get 
            {
                if (m_soundEffect != null)
                {
                    for (int i = 0; i < m_soundEffectInstance.Length; i++)
                    {
                        if (m_soundEffectInstance[i].State == SoundState.Paused)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// The finalizer path releases nothing, because Dispose(bool) only acts when disposing is
        /// true.
        /// </summary>
        ~SFX()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the instances before the sound they came from, then nulls both, so a second
        /// Dispose or any later call touches no sound.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing && m_soundEffectInstance != null)
            {
                foreach (var i in m_soundEffectInstance)
                {
                    if (i != null)
                    {
                        i.Dispose();
                    }
                }

                m_soundEffectInstance = null;

                if (m_soundEffect != null)
                {
                    m_soundEffect.Dispose();
                }
                m_soundEffect = null;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Retries a pending forced play, passing false so a retry never stops another instance.
        /// </summary>
        public void Tick()
        {
            if(m_bRequestedPlay)
            {
                Play(false);
            }
        }

        /// <summary>
        /// Searches from the last slot, which holds the least recently started instance. Paused
        /// instances count as busy, and an unforced call that finds no free slot is dropped.
        /// </summary>
        public void Play(bool i_bForcePlay)
        {
            if (m_soundEffect != null)
            {
                #region Check Instances

                for (int i = m_soundEffectInstance.Length - 1; i >= 0; i--)
                {
                    if (m_soundEffectInstance[i].State == SoundState.Stopped)
                    {
                        m_soundEffectInstance[i].Play();

                        // Moves the started instance to slot 0 and shifts the ones before it up by
                        // one. For example, pool [A,B,C] with C stopped plays C and becomes
                        // [C,A,B].
                        if (m_soundEffectInstance.Length > 1)
                        {
                            SoundEffectInstance lastInstance = m_soundEffectInstance[i];

                            for (int j = i; j > 0; j--)
                            {
                                m_soundEffectInstance[j] = m_soundEffectInstance[j - 1];
                            }

                            m_soundEffectInstance[0] = lastInstance;
                        }
                        
                        m_bRequestedPlay = false;
                        return;
                    }
                }

                // The pending flag keeps repeated forced calls from stopping more instances, and
                // the freed slot plays on the next Tick or Play.
                if (i_bForcePlay && !m_bRequestedPlay)
                {
                    m_soundEffectInstance[m_soundEffectInstance.Length - 1].Stop();
                    m_bRequestedPlay = true;
                }
            }
            #endregion
        }

        public void Stop()
        {
            Stop(false);
        }

        public void Stop(bool i_bImmediate)
        {
            if (m_soundEffect != null)
            {
                for (int i = 0; i < m_soundEffectInstance.Length; i++)
                {
                    // Looped instances always stop immediately, and the others do so only when
                    // i_bImmediate is true.
                    m_soundEffectInstance[i].Stop(m_soundEffectInstance[i].IsLooped ? true : i_bImmediate);
                }
            }

            // Clears any pending forced play so that Tick will not restart the sound.
            m_bRequestedPlay = false;
        }

        /// <summary>
        /// Only playing instances are paused, so stopped ones stay free for Play.
        /// </summary>
        public void Pause()
        {
            if (m_soundEffect != null)
            {
                for (int i = 0; i < m_soundEffectInstance.Length; i++)
                {
                    if (m_soundEffectInstance[i].State == SoundState.Playing)
                    {
                        m_soundEffectInstance[i].Pause();
                    }
                }
            }
        }

        /// <summary>
        /// Restarts only paused instances and leaves stopped ones for Play.
        /// </summary>
        public void Resume()
        {
            if (m_soundEffect != null)
            {
                for (int i = 0; i < m_soundEffectInstance.Length; i++)
                {
                    if (m_soundEffectInstance[i].State == SoundState.Paused)
                    {
                        m_soundEffectInstance[i].Play();
                    }
                }
            }     
        }

        #endregion
    }
}
