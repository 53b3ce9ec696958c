/*
 * Describes one achievement: localisation IDs for its name and description, its points, an icon
 * texture name, an ID string and a test callback that takes a player ID. Init loads the icon and
 * derives a greyscale copy from it. Icon and IconGrey stay null until Init has run.
 */
using System.Text;
using Paris.Engine.System.Localisation;
using Paris.Engine.Context;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Paris.Engine.System.Achievements
{
    public class Achievement
    {
        public delegate bool TestAchivementCallback(int i_playerID);

        public static readonly string ACHIEVEMENT_BASE_PATH = @"2d\Achievements\";
        int m_iName = -1;
        int m_iDescription = -1;
        string m_sTexture = "";
        int m_iPoints = 10;
        string m_sID = "";

        TestAchivementCallback m_testAchivementCallback = null;
        Texture2D m_icon = null;
        Texture2D m_iconGrey = null;

        public Achievement(int i_achivementName, int i_achivementDescription, int i_points, string i_achivementTexture, string i_sID)
        {
            m_iName = i_achivementName;
            m_iDescription = i_achivementDescription;
            m_iPoints = i_points;
            m_sTexture = i_achivementTexture;
            m_sID = i_sID;
        }

        public TestAchivementCallback Test { set { m_testAchivementCallback = value; } }
        /// <summary>
        /// Looked up through LocManager on every read rather than cached.
        /// </summary>
        public string Name { get { return LocManager.Singleton.GetString(m_iName); } }
        public string Description { get { return LocManager.Singleton.GetString(m_iDescription); } }
        public string ID { get { return m_sID; } }
        public Texture2D Icon { get { return m_icon; } }
        /// <summary>
        /// The icon in shades of grey, shown while the achievement is locked. Made from Icon by Init.
        /// </summary>
        public Texture2D IconGrey { get { return m_iconGrey; } }

        public void Init()
        {
            m_icon = ContextManager.Singleton.LoadContent<Texture2D>(Achievement.ACHIEVEMENT_BASE_PATH + m_sTexture, true);

            // Reads every pixel of the icon, converts it on the CPU and writes the result into a
            // new texture of the same size.
            Color[] pixels = new Color[m_icon.Width * m_icon.Height];
            m_icon.GetData(pixels);
            for (int i = 0; i < pixels.Length; i++)
            {
                // Uses the Rec. 601 luma weights. Pure red (255,0,0) gives 76.245, which truncates
                // to 76. Alpha is kept, so transparent areas stay transparent.
                byte l_grey = (byte)(pixels[i].R * 0.299f + pixels[i].G * 0.587f + pixels[i].B * 0.114f);
                pixels[i] = new Color(l_grey, l_grey, l_grey, pixels[i].A);
            }
            m_iconGrey = new Texture2D(m_icon.GraphicsDevice, m_icon.Width, m_icon.Height);
            m_iconGrey.SetData(pixels);
        }

        public void Tick(float i_fDeltaTime)
        {
        }

    }
}
