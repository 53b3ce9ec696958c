/*
 * Persists user settings to a local, non-cloud Settings.cfg by mapping each property straight onto
 * the audio, renderer, localisation and input singletons. Reading a file therefore applies the
 * values to those systems, except fullscreen, which is only requested through
 * ParisGame.ShouldToggle. Read and Write handle a fixed binary sequence after the base data.
 * DoneLoading runs after the load attempt: it chooses a fullscreen default when nothing was loaded
 * and applies the stored language code. The static StartWindowed flag is consumed by the first
 * Fullscreen assignment.
 */
using System;
using System.IO;
using Paris.Engine.Save;
using Paris.Engine;
using Paris.Game.Controller;
using Paris.Engine.Audio;
using Paris.System.Input;
using Paris.System;
using Paris.Engine.Graphics;
using Paris.Game.Menu;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Paris.Engine.System.Helper;
using Paris.Engine.System.Localisation;

namespace Paris.Game
{
    public class SettingsSaveGame : SaveBase
    {

        /// <summary>
        /// The format number written by Write; Read and DoneLoading also reset m_iCurrentVersion to
        /// it.
        /// </summary>
        private const int CURRENTVERSION = 4;
        private int m_iCurrentVersion = CURRENTVERSION;
        /// <summary>
        /// Set through LanguageCodeName and applied by DoneLoading; the getter reports LocManager's
        /// value instead of this field.
        /// </summary>
        private string m_languageCodeName = "";

        public int Version { get { return m_iCurrentVersion; } set { m_iCurrentVersion = value; } }
        public float MusicVolume
        {
            get
            {
                return AudioManager.Singleton.MusicVolume;
            }
            set
            {
                // Out-of-range values are clamped, e.g. 1.5 is stored as 1 and -0.2 as 0.
                AudioManager.Singleton.MusicVolume = ParisMath.Clamp(value, 0f, 1f);
            }
        }

        public bool MuteAll
        {
            get
            {
                return AudioManager.Singleton.MuteAll;
            }
            set
            {

                AudioManager.Singleton.MuteAll = value;

            }
        }

        public bool VoiceChatEnabled
        {
            get
            {
                return AudioManager.Singleton.VoiceChatEnabled;
            }
            set
            {

                AudioManager.Singleton.VoiceChatEnabled = value;

            }
        }

        public bool FaceToFaceMode
        {
            get
            {
                return Renderer.Singleton.TwoPlayerFaceToFaceMode;
            }
            set
            {

                Renderer.Singleton.TwoPlayerFaceToFaceMode = value;

            }
        }



        public float SoundVolume
        {
            get
            {
                return AudioManager.Singleton.SoundVolume;
            }
            set
            {
                AudioManager.Singleton.SoundVolume = ParisMath.Clamp(value, 0f, 1f);
            }
        }

        public int Language
        {
            get
            {
                return LocManager.Singleton.CurrentLanguage;
            }
            set
            {
                LocManager.Singleton.CurrentLanguage = value;
            }
        }

        public string LanguageCodeName
        {
            get
            {
                return LocManager.Singleton.LanguageCodeName;
            }
            set
            {
                m_languageCodeName = value; 
            }
        }

        public static bool StartWindowed = false;

        public bool Fullscreen
        {
            get
            {
                return Renderer.Singleton.Fullscreen;
            }
            set
            {
                // The first assignment after StartWindowed is set only clears the flag and ignores
                // value. After that, a change is not applied here but requested through
                // ParisGame.ShouldToggle, and nothing happens when value already matches.
                if (StartWindowed)
                {
                    StartWindowed = false;
                }
                else if (Renderer.Singleton.Fullscreen != value)
                {
                    ParisGame.ShouldToggle = true;
                }
            }
        }

        /// <summary>
        /// The cast expects InputManager.KeyboardCfg to hold a PlayerController.MKKeyboardConfig;
        /// otherwise the getter throws InvalidCastException.
        /// </summary>
        public PlayerController.MKKeyboardConfig Keyboard { get { return (PlayerController.MKKeyboardConfig)InputManager.KeyboardCfg; } set { InputManager.KeyboardCfg = value; } }
        #region IPlayerXmlData Members

        public override bool CloudSave { get { return false; } }

        public override SaveWriteType WriteType { get { return SaveWriteType.Local; } } 

        

        public override string Filename
        {
            get { return "Settings.cfg"; }
        }

        public override bool Read(BinaryReader reader)
        {
            // A failed base read returns before any field is touched, leaving the current settings
            // as they are.
            bool result = base.Read(reader);

            if (!result)
                return result;

            // Field order must match Write exactly: version int, music and sound floats, language
            // int, then fullscreen and face-to-face booleans.
            int version = reader.ReadInt32();

            MusicVolume = reader.ReadSingle();

            SoundVolume = reader.ReadSingle();
            Language = reader.ReadInt32();

            // Goes through the Fullscreen setter, so it only requests a toggle, or is swallowed
            // when StartWindowed is set.
            Fullscreen = reader.ReadBoolean();


            FaceToFaceMode = reader.ReadBoolean();

            m_iCurrentVersion = CURRENTVERSION;
            
            return result;
        }

        public override void Write(BinaryWriter writer)
        {
            base.Write(writer);

            // The constant CURRENTVERSION is written, not m_iCurrentVersion.
            writer.Write(CURRENTVERSION);

            writer.Write(MusicVolume);
            writer.Write(SoundVolume);
            writer.Write(Language);

            writer.Write(Fullscreen);

            writer.Write(FaceToFaceMode);
        }

        #endregion

        #region ISaveable Members

        public override void DoneLoading()
        {
            base.DoneLoading();
            // When nothing was loaded and StartWindowed is set, the flag is cleared first so that
            // the Fullscreen = false assignment reaches the toggle check; otherwise the
            // Constants.FULLSCREEN default is requested.
            if (!Loaded)
            {
                if (StartWindowed)
                {
                    StartWindowed = false;                    
                    Fullscreen = false;
                }
                else
                    Fullscreen = Constants.FULLSCREEN;
            }

            if(m_iCurrentVersion == 0)
            {
                // before version 1.3, the "easy" settings has a wrong index but it's saved, so need to update with the fixed index
                MainMenu.MenuLockStates[3] = LockState.Unlocked;
            }
            // Set back the current language after the save was read
            LocManager.Singleton.SetLanguage(m_languageCodeName);
            // Normalised after the one-time menu unlock check above, so Version reports
            // CURRENTVERSION from here on.
            m_iCurrentVersion = CURRENTVERSION;
        }

        #endregion
    }
}
