using Microsoft.Xna.Framework.Graphics;
using Paris.Engine.System.Localisation;

namespace Paris.Engine.Messaging
{
    /// <summary>
    /// Payload of an unlock notice: the player it is for, an optional icon and the
    /// notice's title and text.
    /// </summary>
    public class UnlockMessage : MessageExtraInfo
    {
        public byte PlayerNetID;
        public Texture2D Icon;
        public string Title;
        public string Text;

        public UnlockMessage(byte i_playerNetID, Texture2D i_icon, string i_sTitle, string i_sText)
        {
            PlayerNetID = i_playerNetID;
            Icon = i_icon;
            Title = i_sTitle;
            Text = i_sText;
        }

        /// <summary>
        /// Title and text given as localisation ids.
        /// </summary>
        public UnlockMessage(byte i_playerNetID, Texture2D i_icon, int i_titleLocID, int i_textLocID)
            : this(i_playerNetID, i_icon, LocManager.Singleton.GetString(i_titleLocID), LocManager.Singleton.GetString(i_textLocID))
        {
        }
    }
}
