/*
 * Holds audio configuration: a master volume plus separate lists of sound-effect and music
 * entries. Each entry has an ID, a volume, a loop flag and a pool size. The setters keep values in
 * range, clamping volumes to 0–100 and raising pool sizes below 1 to 1. AlreadyInSoundList
 * searches only the sound-effect list and compares IDs without regard to case.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Paris.System;
using Microsoft.Xna.Framework.Audio;
using NLog;

namespace Paris.Engine
{
    public class SoundSettings
    {
        public class GlobalSettings
        {
            private float m_fMasterVolume = 100f;

            [Description("Master Volume control (0 to 100)")]
            public float MasterVolume
            {
                get
                {
                    return m_fMasterVolume;
                }
                set
                {
                    // Values pass through Clamp with bounds 0 and 100, the range given in the
                    // description.
                    m_fMasterVolume = ParisMath.Clamp( value, 0, 100);
                }
            }
        }

        /// <summary>
        /// Starts with a default GlobalSettings, so MasterVolume is 100 until it is changed.
        /// </summary>
        private GlobalSettings m_globalSettings = new GlobalSettings();
        public GlobalSettings Settings
        {
            get
            {
                return m_globalSettings;
            }
            set
            {
                m_globalSettings = value;
            }
        }

        private List<SoundInfo> m_sounds = new List<SoundInfo>();
        public List<SoundInfo> Sounds
        {
            get
            {
                return m_sounds;
            }
            set
            {
                m_sounds = value;
            }
        }

        private List<SoundInfo> m_music = new List<SoundInfo>();
        public List<SoundInfo> Music
        {
            get
            {
                return m_music;
            }
            set
            {
                m_music = value;
            }
        }

        public class SoundInfo
        {
            private string m_sSoundID = "";
            private float m_fVolume = 100f;
            private bool m_bLoop = false;
            private int m_iPoolSize = 1;

            /// <summary>
            /// Keeps the field defaults: an empty ID, volume 100, no looping and a pool size of 1.
            /// </summary>
            public SoundInfo()
            {

            }

            public SoundInfo(string i_sSoundID)
            {
                // Goes through the SoundID setter, which stores the ID unchanged.
                this.SoundID = i_sSoundID;
            }

            public string SoundID
            {
                get
                {
                    return m_sSoundID;

                }
                set
                {
                    m_sSoundID = value;
                }
            }

            public float Volume
            {
                get
                {
                    return m_fVolume;

                }
                set
                {
                    // Out-of-range input is clamped rather than rejected: 150 becomes 100 and -5
                    // becomes 0.
                    m_fVolume = ParisMath.Clamp( value, 0, 100);
                }
            }

            public bool Loop
            {
                get
                {
                    return m_bLoop;

                }
                set
                {
                    m_bLoop = value;
                }
            }

            public int PoolSize
            {
                get
                {
                    return m_iPoolSize;

                }
                set
                {
                    m_iPoolSize = value;
                    // Zero or any negative value becomes 1, so an entry never has a pool smaller
                    // than one.
                    if (m_iPoolSize < 1)
                        m_iPoolSize = 1;
                }
            }
        }

        public bool AlreadyInSoundList ( string i_sFilename)
        {
            // Music entries are not checked, and an empty Sounds list returns false.
            foreach(SoundInfo info in m_sounds)
            {
                // Both sides are lowercased, so "Click.WAV" matches "click.wav". A null argument
                // or a null SoundID throws NullReferenceException.
                if ( i_sFilename.ToLower() == info.SoundID.ToLower() )
                {
                    return true;
                }
            }


            return false;
        }
    }
}
