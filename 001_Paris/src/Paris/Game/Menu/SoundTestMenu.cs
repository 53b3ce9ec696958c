/*
 * Sound test screen with two rows, background music and sound effects. Init loads the menu, finds
 * its selection control, and builds the music list: localised string 104 first, followed by the
 * names of the audio files in the music folder. Left and right cycle the song index or the effect
 * id, wrapping at each end. Accept plays the current choice, and Cancel restarts the main theme
 * and returns to the main menu. Render draws both current values, plus two arrows around the
 * selected one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.IO;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.System.Achievements;
using Paris.Engine.Types;


using Paris.Game.Menu.Control;
using Paris.Game.Controller;
using Paris.Game.Data;

using Paris.Engine.System.Localisation;

namespace Paris.Game.Menu
{
    public class SoundTestMenu : MenuBase
    {
        private const string GAME_MENU = "Menu\\Project\\SoundTest";
        private const string SOUND_SELECTION = "SoundMenu";
        private const string ARROW="Menu\\SoundTest\\LeftArrow";

        /// <summary>
        /// Found by name in the loaded menu during Init; every later method expects it to be set.
        /// </summary>
        SelectionMenuControl m_soundSelection = null;
        IntString m_sfxId = new IntString();

	    /// <summary>
	    /// Index into m_musicList. Index 0 is the localised entry, which Accept treats as stopping
	    /// the music.
	    /// </summary>
	    int m_iCurrentSong = 0;

        List<string> m_musicList = new List<string>();

        private Texture2D m_arrow = null;

        public SoundTestMenu()
            :base(MenuButtons.Confirm | MenuButtons.Cancel, "")
        {}

        public override void Init()
        {
            ContextManager contextManager = ContextManager.Singleton;
            m_menu = contextManager.LoadContent<GameMenu>(GAME_MENU);

            // The menu and its focus are set before base.Init, so MenuBase.Init initialises a menu
            // that is already loaded.
            m_soundSelection = (SelectionMenuControl)m_menu.GetGameObjectByName(SOUND_SELECTION);
            m_menu.Focus = m_soundSelection;

            base.Init();

	        // Hardcoded
            m_buttonDisplay.SetLocID(MenuButtons.Confirm, Data.LocID.mnuPlay);

	        // Pads the id to three digits, so 7 shows as "007".
	        m_sfxId.Format ="{0:000}";
	        m_sfxId.Value = 0;

	        m_musicList.Add(LocManager.Singleton.GetString(104));

            // Raw-data mode reads from RawDataPath, otherwise from Content. The backslashes are
            // turned into '/' and the path is resolved under the application base directory, so
            // "Content\Audio\Music\" becomes "Content/Audio/Music/".
            string sDir = ParisContentManager.RawDataMode ? ParisContentManager.RawDataPath + "\\" : "Content\\";
            //Command files are expected to be located here
            sDir = sDir + "Audio\\Music\\";
            DirectoryInfo dir = new DirectoryInfo(Path.Combine(global::System.AppContext.BaseDirectory, sDir.Replace('\\', '/')));
            foreach (FileInfo file in dir.GetFiles())
            {
                string ext = Path.GetExtension(file.FullName);
                // The extension check is an exact, case-sensitive match, so ".WAV" files are
                // skipped. Song order follows the order GetFiles returns.
                if (ext == ".wav" || ext == ".ogg" || ext == ".opus")
                    m_musicList.Add(Path.GetFileNameWithoutExtension(file.FullName));
            }
	
	        m_soundSelection.Items.Add(new TextSelectionItem(LocID.mnuBGM, 
                                                                0,
                                                                Color.White,
                                                                Color.White,
                                                                Color.White));
            m_soundSelection.Items.Add(new TextSelectionItem(LocID.mnuSFX, 
                                                                0,
                                                                Color.White,
                                                                Color.White,
                                                                Color.White));
	
	        // Positions are refreshed after both rows are added, because Render reads each row's
	        // Position2D.
	        m_soundSelection.RefreshPositioning();

            m_arrow = contextManager.LoadContent<Texture2D>(ARROW);
            // Done after base.Init, which is where m_controller is assigned.
            m_menu.Ctrl = m_controller;
        }

        protected override bool Cancel()
        {
            // The base result is ignored. Cancel always returns true, so MenuBase plays the cancel
            // sound.
            base.Cancel();

            AudioManager.Singleton.PlayMusic("00_Main_Theme", true, true);
            ContextManager.Singleton.SwitchToContext(typeof(MainMenu).AssemblyQualifiedName, 1.0f, Color.Black);            

            return true;
        }
	
        protected override bool Accept(bool i_bMouseClick)
        {
            bool bReturn = base.Accept(i_bMouseClick);

	        // Mouse clicks return the base result, which is false. Pad or keyboard input plays the
	        // choice for the selected row and returns true.
	        if(!i_bMouseClick)
            {
		        if (m_soundSelection.Selection == 0)
                {
                    if (m_iCurrentSong == 0)
                        AudioManager.Singleton.StopMusic(false);
                    else
                        AudioManager.Singleton.PlayMusic(m_musicList[m_iCurrentSong], true, true);
		        }
		        else
			        AudioManager.Singleton.PlaySound(m_sfxId.Value);
                return true;
	        }

            return bReturn;
        }

        protected override void PressedLeft()
        {
            base.PressedLeft();

	        if (m_soundSelection.Selection == 0)
            {
		        // Stepping below 0 wraps to the last song. The list always holds at least the
		        // localised entry, so Count - 1 is never negative.
		        m_iCurrentSong--;
		        if (m_iCurrentSong < 0)
			        m_iCurrentSong = m_musicList.Count - 1;
	        }
            else 
            {
		        m_sfxId.Value--;
		        // Sound ids wrap within 0 to SndID.Custom - 1.
		        if (m_sfxId.Value < 0)
			        m_sfxId.Value = (int)SndID.Custom-1;
	        }
        }

	    protected override void PressedRight()
        {
            base.PressedRight();

            if (m_soundSelection.Selection == 0)
            {
                m_iCurrentSong++;
                if (m_iCurrentSong >= m_musicList.Count)
                    m_iCurrentSong = 0;
            }
            else
            {
                // Stepping past SndID.Custom - 1 wraps back to 0, matching the lower wrap in
                // PressedLeft.
                m_sfxId.Value++;
                if (m_sfxId.Value >= (int)SndID.Custom)
                    m_sfxId.Value = 0;
            }
        }

        public override void Render()
        {
            base.Render();

            Renderer renderer = Renderer.Singleton;

	        // Hardcoded
	        renderer.DrawTextAligned(0, 
                                     m_soundSelection.Position2D + m_soundSelection.Items[0].Position2D + new Vector2(120,0), 
                                     m_musicList[m_iCurrentSong],
                                     Color.White, 
                                     Renderer.Alignement.Centered);
            renderer.DrawTextAligned(0, 
                                     m_soundSelection.Position2D + m_soundSelection.Items[1].Position2D + new Vector2(120,0), 
                                     m_sfxId.StringValue, 
                                     Color.White, 
                                     Renderer.Alignement.Centered);

            // The offset is half the measured text width, truncated, plus 10. Text 50 pixels wide
            // gives 35, so the arrows sit 35 pixels left and right of the text centre, raised 4
            // pixels, scaled 2 by 3, with the right arrow flipped.
            Vector2 vOffset = new Vector2((float)(((int)(renderer.MeasureString(m_soundSelection.Selection == 0 ? m_musicList[m_iCurrentSong] : m_sfxId.StringValue).X /2.0f))) + 10, 0);

            renderer.DrawTexture(m_arrow,
                                 Vector2.Zero,
                                 Vector2.Zero,
                                 m_soundSelection.Position2D + m_soundSelection.SelectedItem.Position2D + new Vector2(120, 0.0f) - vOffset + new Vector2(0, -4),
                                 Vector2.Zero, 0, new Vector2(2.0f, 3.0f), SpriteEffects.None, Color.White, 0.0f);

            renderer.DrawTexture(m_arrow,
                                 Vector2.Zero,
                                 Vector2.Zero,
                                 m_soundSelection.Position2D + m_soundSelection.SelectedItem.Position2D + new Vector2(120, 0) + vOffset + new Vector2(0, -4),
                                 Vector2.Zero, 0, new Vector2(2.0f, 3.0f), SpriteEffects.FlipHorizontally, Color.White, 0.0f);
        }

    }
}
