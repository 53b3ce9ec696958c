using System;
using System.Collections.Generic;
using Paris.Engine.Context;
#if !MANGLE
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
#endif
using Paris.System.Utilities;

#if NETFX_CORE
using Windows.Media.Core;
using Windows.Media.Playback;
#endif

namespace Paris.Engine.Audio
{
    public class AudioManager : IDisposable
    {
        const string SOUND_SETTINGS = @"Audio\SoundsSettings";

        static AudioManager ms_instance;

        private string m_songFilename = "";
        private Song m_currentSong = null;
        private string m_nextSongFilename = "";
        private string m_nextIntroSongFilename = "";
        bool m_bAllowResume = false;
        bool m_bLoopSong = true;
        private bool m_bEditorMode = false;

        private SFX[] m_sfx = null;
        private bool m_bInitialized = false;
        private bool m_bNoSound = false;
        private float m_fSFXVolume = 0.8f;
        private float m_fMusicVolume = 0.8f;
        private float m_fMasterVolume = 1.0f;
        private float m_fVolume = 1.0f;
        private bool m_bGameActive = true;

        ~AudioManager()
        {
            Dispose(false);
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (ms_instance != null)
                {
                    StopAllSounds(false);
                    StopMusic(true);

                    if (m_currentSong != null)
                    {
                        m_currentSong.Dispose();
                        m_currentSong = null;
                    }
                    if (m_sfx != null)
                    {
                        foreach (SFX sfx in m_sfx)
                        {
                            sfx.Dispose();
                        }
                        m_sfx = null;
                    }

                    ms_instance = null;
                }
            }
        }

        public AudioManager()
        {
        }

        public static AudioManager Singleton
        {
            get
            {
                if (AudioManager.ms_instance == null)
                {
                    ms_instance = new AudioManager();
                }
                return AudioManager.ms_instance;
            }
        }

        public bool NoSound
        {
            get { return m_bNoSound; }
            set { m_bNoSound = value; }
        }
        public float Volume
        {
            get { return m_fVolume; }
            set { m_fVolume = value; }
        }
        public bool EditorMode
        {
            get { return this.m_bEditorMode; }
            set { this.m_bEditorMode = value; }
        }
        public float MusicVolume
        {
            get { return m_fMusicVolume; }
            set
            {
                m_fMusicVolume = value;
                if (m_currentSong != null)
                {
                    m_currentSong.Volume = value;
                }
            }
        }

        public float MusicDimVolume
        {
            get { return m_currentSong != null ? m_currentSong.DimVolume : 1.0f; }
            set
            {
                if (m_currentSong != null)
                {
                    m_currentSong.DimVolume = value;
                }
            }
        }

        public float SoundVolume 
        {
            get { return m_fSFXVolume; }
            set
            {
                m_fSFXVolume = value;
                if (m_sfx != null)
                {
                    for (int i = 0; i < m_sfx.Length; i++)
                        m_sfx[i].Volume = value;
                }
            }
        }

        /// <summary>
        /// Name of the song playing (or last asked for), "" when none.
        /// </summary>
        public string CurrentSongName
        {
            get { return m_songFilename; }
        }

        #region Voice chat

        /// <summary>
        /// LastVoiceHeard when no player is speaking.
        /// </summary>
        public const byte NO_VOICE = 255;

        /// <summary>
        /// A player counts as speaking for this long (seconds) after their voice was last heard.
        /// </summary>
        private const float VOICE_SPEAKING_TIME = 0.5f;

        private HashSet<byte> m_mutedVoices = new HashSet<byte>();
        private Dictionary<byte, float> m_voiceTimers = new Dictionary<byte, float>();
        private bool m_bVoiceChatEnabled = true;
        private byte m_lastVoiceHeard = NO_VOICE;

        public bool VoiceChatEnabled
        {
            get { return m_bVoiceChatEnabled; }
            set { m_bVoiceChatEnabled = value; }
        }

        /// <summary>
        /// Mutes the voice of every player, whatever each one's own setting.
        /// </summary>
        public bool MuteAll { get; set; }

        /// <summary>
        /// Network id of the player heard last, while they are speaking; NO_VOICE otherwise.
        /// </summary>
        public byte LastVoiceHeard
        {
            get { return m_lastVoiceHeard; }
        }

        public void SetMuted(byte i_netId, bool i_bMuted)
        {
            if (i_bMuted)
                m_mutedVoices.Add(i_netId);
            else
                m_mutedVoices.Remove(i_netId);
        }

        public bool IsMuted(byte i_netId)
        {
            return MuteAll || m_mutedVoices.Contains(i_netId);
        }

        public bool IsSpeaking(byte i_netId)
        {
            float timer;
            return m_voiceTimers.TryGetValue(i_netId, out timer) && timer < VOICE_SPEAKING_TIME;
        }

        /// <summary>
        /// Called when voice data of a player arrives; ignored while voice chat is off or the
        /// player is muted.
        /// </summary>
        public void VoiceHeard(byte i_netId)
        {
            if (!m_bVoiceChatEnabled || IsMuted(i_netId))
                return;

            m_voiceTimers[i_netId] = 0.0f;
            m_lastVoiceHeard = i_netId;
        }

        private void TickVoices(float i_fDeltaTime)
        {
            if (m_voiceTimers.Count == 0)
                return;

            List<byte> ids = new List<byte>(m_voiceTimers.Keys);
            foreach (byte id in ids)
            {
                m_voiceTimers[id] += i_fDeltaTime;
            }

            if (m_lastVoiceHeard != NO_VOICE && !IsSpeaking(m_lastVoiceHeard))
            {
                m_lastVoiceHeard = NO_VOICE;
            }
        }

        #endregion

        public bool IsMusicPlaying
        {
            get
            {
                if (m_currentSong == null)
                {
                    return false;
                }
                return m_currentSong.IsPlaying;
            }
        }

        public virtual void Init()
        {
        #if !MANGLE
            if (!m_bInitialized && !NoSound)
            {
                SoundSettings soundSettings = ContextManager.Singleton.LoadContent<SoundSettings>(SOUND_SETTINGS, true);
                m_fMasterVolume = ((float)soundSettings.Settings.MasterVolume) / 100.0f;

                m_songFilename = "";

                m_sfx = new SFX[soundSettings.Sounds.Count];

                for (int i = 0; i < soundSettings.Sounds.Count; i++)
                {
                    m_sfx[i] = new SFX(@"Audio\SFX\" + soundSettings.Sounds[i].SoundID, (int)soundSettings.Sounds[i].Volume, soundSettings.Sounds[i].PoolSize, soundSettings.Sounds[i].Loop, m_fMasterVolume);
                }

                m_bInitialized = true;
            }
        #endif
        }

        public virtual void Tick(float i_fDeltaTime, bool i_bGameActive)
        {
            if (m_bGameActive != i_bGameActive)
            {
                m_bGameActive = i_bGameActive;
                Volume = m_bGameActive ? 1.0f : 0.0f;
                if (!EditorMode && m_sfx != null)
                {
                    for (int i = 0; i < m_sfx.Length; i++)
                    {
                        m_sfx[i].Volume = SoundVolume * Volume;
                    }
                }
                if (m_currentSong != null && !m_currentSong.IsStopping)
                {
                    m_currentSong.Volume = MusicVolume * Volume;
                }
            }

            if (m_sfx != null)
            {
                for (int i = 0; i < m_sfx.Length; i++)
                {
                    if (m_sfx[i] != null)
                    {
                        m_sfx[i].Tick();
                    }
                }
            }

            if (m_currentSong != null)
            {
                if (m_nextSongFilename != "" && m_currentSong.IsStopped)
                {
                    m_currentSong.Dispose();
                    m_currentSong = null;

                    PlayMusic(m_nextSongFilename, m_nextIntroSongFilename, m_bLoopSong, m_bAllowResume);
                }
                else
                    m_currentSong.Tick(i_fDeltaTime);
            }

            TickVoices(i_fDeltaTime);
        }
        public virtual void Uninit()
        {
        }

        /// <summary>
        /// The sound effect of an id, null when sounds are not loaded or the id is unknown.
        /// </summary>
        public SFX GetSFX(int i_soundID)
        {
            if (m_sfx != null && i_soundID >= 0 && i_soundID < m_sfx.Length)
            {
                return m_sfx[i_soundID];
            }
            return null;
        }

        public bool IsSoundPlaying(int i_soundID)
        {
            if (m_sfx != null && i_soundID < m_sfx.Length)
            {
                return m_sfx[i_soundID].IsPlaying;
            }
            return false;
        }

        public void PlaySound(int i_soundID)
        {
            if (!NoSound && !EditorMode && m_bInitialized && m_sfx != null)
            {
                if (i_soundID < m_sfx.Length)
                {
                    m_sfx[i_soundID].Play(true);
                    m_sfx[i_soundID].Volume = SoundVolume * Volume;
                }
                else
                {
                    Assert.Throw(false, string.Format("Sound ID[{0}] Is out of range.", i_soundID)); 
                }
            }
        }

        public void StopSound(int i_soundID)
        {
            if (!EditorMode && m_bInitialized && m_sfx != null)
            {
                if (i_soundID < m_sfx.Length)
                {
                    m_sfx[i_soundID].Stop();
                }
                else
                {
                    Assert.Throw(false, string.Format("Sound ID[{0}] Is out of range.", i_soundID));
                }
            }
        }

        public void StopAllSounds(bool i_bOnlyStopPausedSounds) 
        {
            if (!EditorMode && m_sfx != null)
            {
                for (int i = 0; i < m_sfx.Length; i++)
                {
                    if (!i_bOnlyStopPausedSounds || (m_sfx[i] != null && m_sfx[i].IsPaused))
                    {
                        m_sfx[i].Stop(true);
                    }
                }
            }
        }

        public void PauseAllSounds()
        {
            if (!EditorMode && m_sfx != null)
            {
                for (int i = 0; i < m_sfx.Length; i++)
                {
                    m_sfx[i].Pause();
                }
            }
        }

        public void ResumeAllSounds()
        {
            if (!EditorMode && m_sfx != null)
            {
                for (int i = 0; i < m_sfx.Length; i++)
                {
                    m_sfx[i].Resume();
                }
            }
        }

        public void PlayMusic(string i_songName, string i_sIntroName, bool i_bLoop, bool i_bAllowResume)
        {
            if (!NoSound && !EditorMode)
            {
                if (i_songName != m_songFilename || !i_bAllowResume)
                {
                    m_bLoopSong = i_bLoop;
                    if (m_currentSong != null)
                    {
                        m_currentSong.Stop(false);
                        m_nextIntroSongFilename = i_sIntroName;
                        m_nextSongFilename = i_songName;
                        m_bAllowResume = i_bAllowResume;
                    }
                    else
                    {
                        if (i_songName != "")
                        {
                            m_nextSongFilename = "";
                            if (i_sIntroName == "")
                            {
                                m_currentSong = new Song(i_songName);
                            }
                            else
                            {
                                m_currentSong = new Song(i_songName, i_sIntroName);
                            }
                            m_currentSong.Volume = MusicVolume * Volume;
                            m_currentSong.Play(i_bLoop);
                        }
                        m_songFilename = i_songName;
                    }
                }
                else if (m_currentSong != null)
                {
                    if (!m_currentSong.IsPlaying || m_currentSong.IsStopping)
                    {
                        m_currentSong.Play(i_bLoop);
                        m_currentSong.Volume = MusicVolume * Volume;
                    }
                }
            }
        }
        public void PlayMusic(string i_songName, bool i_bLoop, bool i_bAllowResume)
        {
            PlayMusic(i_songName, "", i_bLoop, i_bAllowResume);
        }

        public void StopMusic(bool i_bImmediate)
        {
            if (!EditorMode && m_currentSong != null)
            {
                m_currentSong.Stop(i_bImmediate);
            }
        }
    }
}
