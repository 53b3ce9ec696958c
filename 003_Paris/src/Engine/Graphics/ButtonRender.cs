using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Paris.Engine.Graphics
{
    /// <summary>
    /// Draws the prompt of a pad button (its name in a frame) in a given font, so button prompts
    /// line up with the text drawn beside them.
    /// </summary>
    public class ButtonRender
    {
        /// <summary>
        /// The buttons in the bit order of the menu buttons (cancel, confirm, talk, menu action X,
        /// menu action Y, back ... scroll minimap at bit 21).
        /// </summary>
        public enum BRButtons
        {
            XBOX_B = 0,
            XBOX_A = 1,
            XBOX_X = 2,
            XBOX_LB = 3,
            XBOX_Y = 4,
            XBOX_BACK = 5,
            XBOX_RS = 21,
        }

        /// <summary>
        /// Space between the frame and the button name, on each side.
        /// </summary>
        const int FRAME_MARGIN = 2;

        GamePadButtonType m_currentPadType = GamePadButtonType.Xbox360;

        /// <summary>
        /// Pad layout used by the controls that draw with the current player's pad.
        /// </summary>
        public GamePadButtonType CurrentPadType
        {
            get { return m_currentPadType; }
            set { m_currentPadType = value; }
        }

        /// <summary>
        /// Name printed for the button: the part after the pad prefix, e.g. "A" for XBOX_A.
        /// </summary>
        public string GetButtonName(GamePadButtonType i_padType, BRButtons i_button)
        {
            string sName = i_button.ToString();
            int iPrefixEnd = sName.IndexOf('_');
            return iPrefixEnd >= 0 ? sName.Substring(iPrefixEnd + 1) : sName;
        }

        public Vector2 MeasureButton(GamePadButtonType i_padType, BRButtons i_button, int i_fontID)
        {
            Vector2 vSize = Renderer.Singleton.MeasureString(i_fontID, GetButtonName(i_padType, i_button));
            return vSize + new Vector2(FRAME_MARGIN * 2, FRAME_MARGIN * 2);
        }

        /// <summary>
        /// i_vPos is the top left corner of the prompt for Left alignement; Centered and Right
        /// move it left by half or all of its width.
        /// </summary>
        public void Render(GamePadButtonType i_padType, BRButtons i_button, int i_fontID, Vector2 i_vPos, Renderer.Alignement i_alignement, Color i_color)
        {
            Renderer renderer = Renderer.Singleton;
            Vector2 vSize = MeasureButton(i_padType, i_button, i_fontID);

            Vector2 vPos = i_vPos;
            if (i_alignement == Renderer.Alignement.Centered)
                vPos.X -= vSize.X * 0.5f;
            else if (i_alignement == Renderer.Alignement.Right)
                vPos.X -= vSize.X;

            renderer.DrawRectangle(new Rectangle((int)vPos.X, (int)vPos.Y, (int)vSize.X, (int)vSize.Y), i_color);
            renderer.DrawText(i_fontID, vPos + new Vector2(FRAME_MARGIN, FRAME_MARGIN), GetButtonName(i_padType, i_button), i_color);
        }
    }
}
