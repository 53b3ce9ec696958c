/*
 * Shows a modal text box with an Ok or Ok/Back choice and reports the player's answer through a
 * callback. Init must run once to set up the Dialog's look before Show, and Show stores the
 * callback and type, plays the text and makes the popup visible. While the popup is visible, each
 * Tick polls the main controller, and Accept or Cancel invokes the callback and then hides the
 * popup. Render draws the dialog only while the popup is visible.
 */
using Microsoft.Xna.Framework;
using Paris.Engine.Graphics;
using Microsoft.Xna.Framework.Graphics;
using Paris.Engine.DialogSystem;
using Paris.Engine.Controller;

namespace Paris.Engine.System
{
    public class Popup
    {
        private static readonly Vector2 POPUP_BUTTON_A_POS = new Vector2(32, 100);
        private static readonly Vector2 POPUP_BUTTON_B_POS = new Vector2(128, 100);
        private static readonly Color POPUP_TEXT_COLOR = Color.White;
        private static readonly Vector2 POPUP_TEXT_OFFSET = new Vector2(8.0f, 8.0f);
        private static readonly Vector2 POPUP_TEXT_SIZE = new Vector2(200.0f, 120.0f);
        private static readonly Vector2 POPUP_POS = new Vector2(92.0f, 48.0f);
        private static readonly Vector2 POPUP_BUTTON_TEXT_OFFSET = new Vector2(1.0f, 12.0f);
        private static readonly Vector2 POPUP_LINE_OFFSET = new Vector2(0.0f, 12.0f);

        private const string POPUP_BOX = "Global\\Popup\\Box";
        public delegate void PopupChoiceCallback(bool i_bAccept);

        public enum PopupType
        {
            Ok, OkBack
        }

        /// <summary>
        /// Hide clears this, so a callback runs at most once per Show.
        /// </summary>
        private PopupChoiceCallback m_callback;
        private bool m_bVisible;
        private PopupType m_popupType;
        private BaseController m_mainController;
        /// <summary>
        /// Font index used when RenderButton draws button labels; it can be set but not read.
        /// </summary>
        private int m_iFontType;
        private Dialog m_dialog = new Dialog();
        

        public Popup()
        {
            
        }

        public BaseController MainController
        {
            get { return m_mainController; }
            set { m_mainController = value; }
        }

        public int FontType
        {
            set { m_iFontType = value; }
        }

        public bool Visible
        {
            get { return m_bVisible; }
        }

        public void Init()
        {
            m_dialog.Init();
            m_dialog.BoxTexture = POPUP_BOX;
            m_dialog.Position = POPUP_POS;
            m_dialog.BoxSize = POPUP_TEXT_SIZE;
            m_dialog.TextOffset = POPUP_TEXT_OFFSET;
            m_dialog.LineOffset = POPUP_LINE_OFFSET;
            m_dialog.TextColor = POPUP_TEXT_COLOR;
            m_dialog.CenterText = true;
            m_dialog.ClearOnDone = false;
        }

        public void Show(string i_sText, PopupType i_popupType, PopupChoiceCallback i_callback)
        {
            Show(i_sText, i_popupType, i_callback, POPUP_POS);
        }

        public void Show(string i_sText, PopupType i_popupType, PopupChoiceCallback i_callback, Vector2 i_vPos)
        {
            m_callback = i_callback;
            m_popupType = i_popupType;
            m_bVisible = true;
            m_dialog.Play(i_sText, null);
            m_dialog.GoToEndOfBlock();
            // Position is set after Play, and the three-argument Show passes POPUP_POS, so every
            // Show replaces any position left by an earlier call.
            m_dialog.Position = i_vPos;
        }

        public void Hide()
        {
            m_callback = null;
            m_bVisible = false;
        }

        public void Tick(float i_fDeltaTime)
        {
            if (m_bVisible)
            {
                m_dialog.Tick(i_fDeltaTime);
                // Without a controller the popup stays up, and only Hide can close it.
                if (m_mainController != null)
                {
                    // Accept wins if both accept and cancel register in the same Tick.
                    if (m_mainController.Accept() || m_mainController.MouseAccept())
                    {
                        Accept();
                    }
                    else if (m_mainController.Cancel())
                    {
                        Cancel();
                    }
                }
            }
        }

        /// <summary>
        /// Both popup types accept. The callback runs before Hide, so if it calls Show for a
        /// follow-up popup, the Hide that follows clears the new callback and makes the popup
        /// invisible.
        /// </summary>
        private void Accept()
        {
            switch (m_popupType)
            {
                case PopupType.Ok:
                case PopupType.OkBack:
                    {
                        if (m_callback != null)
                        {
                            m_callback(true);
                        }
                        Hide();
                        break;
                    }
            }
        }

        /// <summary>
        /// Only OkBack reacts to cancel; an Ok popup ignores it and stays visible.
        /// </summary>
        private void Cancel()
        {
            switch (m_popupType)
            {
                case PopupType.OkBack:
                    {
                        if (m_callback != null)
                        {
                            m_callback(false);
                        }
                        Hide();
                        break;
                    }
            }
        }

        public void Render()
        {
            if (m_bVisible)
            {
                m_dialog.Render();
                if (m_mainController != null)
                {
                    m_mainController.GetControllerType();
                }
            }
        }

        /// <summary>
        /// Places the button relative to the dialog and its label to the right of the texture: with
        /// the dialog at (92, 48) and POPUP_BUTTON_A_POS (32, 100), the texture goes to (124, 148)
        /// and the text to (125 + texture width, 160).
        /// </summary>
        private void RenderButton(Vector2 i_vPos, Texture2D i_texture, string i_sText)
        {
            Vector2 vPos = i_vPos + m_dialog.Position;
            Renderer renderer = Renderer.Singleton;
            renderer.DrawTexture(i_texture, Vector2.Zero, Vector2.Zero, vPos, Vector2.Zero, Color.White);
            Vector2 vTextPos = vPos + POPUP_BUTTON_TEXT_OFFSET;
            vTextPos.X += i_texture.Width;
            renderer.DrawText(m_iFontType, vTextPos, i_sText);
        }
    }
}
