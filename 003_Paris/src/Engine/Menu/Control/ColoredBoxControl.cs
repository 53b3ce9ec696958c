/*
 * Fills a box of BoxSize in BoxColor at Position as a menu control. The same rectangle serves as
 * its selection zone and as the area drawn.
 */
using Microsoft.Xna.Framework;

namespace Paris.Engine.Menu.Control
{
    /// <summary>
    /// Menu control that fills a box of the given size with one colour.
    /// </summary>
    public class ColoredBoxControl : MenuObject
    {
        Vector2 m_vBoxSize = new Vector2(10.0f, 10.0f);
        Color m_boxColor = Color.Black;

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance),
          global::System.ComponentModel.Category("Instance"),
          global::System.ComponentModel.Description("Size of the box")]
        public Vector2 BoxSize
        {
            get { return m_vBoxSize; }
            set { m_vBoxSize = value; }
        }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance),
          global::System.ComponentModel.Category("Instance"),
          global::System.ComponentModel.Description("Colour of the box")]
        public Color BoxColor
        {
            get { return m_boxColor; }
            set { m_boxColor = value; }
        }

        public override Rectangle GetSelectionZone()
        {
            // The position and size are cut down to whole pixels, so a size of 10.6 by 3.9 gives a
            // 10 by 3 box.
            return new Rectangle((int)Position.X, (int)Position.Y, (int)m_vBoxSize.X, (int)m_vBoxSize.Y);
        }

        public override void Render()
        {
            Graphics.Renderer.Singleton.DrawBox(GetSelectionZone(), m_boxColor);

            // Children are drawn after the box, so they appear on top of it.
            base.Render();
        }
    }
}
