/*
 * Menu for browsing level scene files under the content root's 2d\Level\Scene2d folder and loading
 * one. Up and down move a wrapping selection over the current directory's entries, and a mouse
 * click picks a row. Accept either enters a directory or loads the chosen file as a new context
 * with fresh player saves. Cancel backs out of a subdirectory, or returns to the title screen from
 * the top level.
 */
using Paris.Game.Menu.Control;
using Paris.System.Helper;
using Paris.System.Input;
using Microsoft.Xna.Framework;
using Paris.Engine.System;
using Paris.Engine.Graphics;
using Paris.Engine.Context;
using Paris.Engine.Save;
using System;
using System.Linq;
using Paris;

namespace Paris.Game.Menu
{
    public class LevelSelection : MenuBase
    {
        private static readonly Vector2 LEVELSELECTION_BASE_POS = new Vector2(8, 24);
        private const string LEVELSELECTION_LOGO = "Menu\\MainMenu\\wizorb_titlescreen";

        private DirectoryStructure m_dirStructure;

        private int m_iSelection;
        /// <summary>
        /// Draw origin of the list; its Y is recomputed each tick so the list scrolls with the
        /// selection.
        /// </summary>
        private Vector2 m_levelSelectionPos = LEVELSELECTION_BASE_POS;

        public LevelSelection() : base(MenuButtons.Cancel, "")
        {            
        }

        public override void Init()
        {
            base.Init();

            Renderer.Singleton.IsMouseVisible = true;

            m_dirStructure = new DirectoryStructure(ContextManager.Singleton.ContentManager.RootDirectory + @"\2d\Level\Scene2d");
        }

        public override void Load()
        {
            base.Load();
        }

        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);

            //  mouse only for now
            m_levelSelectionPos.Y = LEVELSELECTION_BASE_POS.Y - m_iSelection * m_dirStructure.SelectionOffset;

            // Only the keyboard player, who has the mouse, picks a row by clicking. The row comes
            // from the list position recomputed just above, so it matches the current scroll.
            switch (PlayerManager.Singleton.Players[0].Input)
            {
                case ParisInputType.Keyboard:
                    if (InputManager.Singleton.IsMouseLeftJustClicked())
                    {
                        m_iSelection = m_dirStructure.GetSelection(m_levelSelectionPos);
                    }
                    break;
            }
        }

        protected override void PressedUp()
        {
            base.PressedUp();

            // Wraps from the first entry to the last; PressedDown wraps the other way.
            m_iSelection--;
            if (m_iSelection < 0)
            {
                m_iSelection = m_dirStructure.Count - 1;
            }
        }

        protected override void PressedDown()
        {
            base.PressedDown();

            m_iSelection++;
            if (m_iSelection >= m_dirStructure.Count)
            {
                m_iSelection = 0;
            }
        }

        protected override bool Accept(bool i_bMouseClick)
        {
            base.Accept(i_bMouseClick);
            DoSelect();

            return true;
        }

        protected override bool Cancel()
        {
            base.Cancel();

            // Inside a subdirectory, cancel calls MoveTo(0) instead of leaving; only at depth zero
            // does it go back to the title screen.
            if (m_dirStructure.Depth > 0)
            {
                m_dirStructure.MoveTo(0);
            }
            else
            {
                ContextManager.Singleton.SwitchToContext(typeof(TitleScreen).AssemblyQualifiedName, 1f, Color.Black);
            }

            return true;
        }

        public override void Uninit()
        {
            Renderer.Singleton.IsMouseVisible = false;
            base.Uninit();
        }

        public override void Render()
        {
            base.Render();

            m_dirStructure.Render(m_iSelection, m_levelSelectionPos);
        }

        private void DoSelect()
        {
            // -1 means no row is selected, so nothing happens.
            if (m_iSelection != -1)
            {
                if (m_dirStructure.IsDirectory(m_iSelection))
                {
                    m_dirStructure.MoveTo(m_iSelection);
                    // The selection restarts at the first entry of the directory just entered.
                    m_iSelection = 0;
                }
                else if (m_iSelection != -1)
                {
                    String path = m_dirStructure.GetFullPath(m_iSelection);
                    // Cuts the path at its last dot, so Stage1.scene becomes Stage1; the result is
                    // then made relative to the content manager.
                    path = path.Substring(0, path.LastIndexOf("."));
                    LoadLevel(path);
                }
            }
        }

        /// <summary>
        /// Disables saving, then gives every player a blank save, resetting an existing one or
        /// creating one for its player ID, before switching to the level context.
        /// </summary>
        private void LoadLevel(String i_sLevelName)
        {
            SaveSystemBase.Singleton.Disabled = true;

            foreach (var pl in PlayerManager.Singleton.Players)
            {
                if (pl.Save != null)
                {
                    pl.Save.Reset();
                }
                else
                {
                    pl.Save = new SaveGame(pl.PlayerID);
                }
            }

            ContextManager.Singleton.SwitchToContext(PathManager.GetContentManagerRelativePath(i_sLevelName), 1f, Color.Black);
        }
    }
}
