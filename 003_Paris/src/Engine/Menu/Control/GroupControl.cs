using Microsoft.Xna.Framework;

namespace Paris.Engine.Menu.Control
{
    /// <summary>
    /// Menu control that only holds other controls: showing, hiding or greying the group does so
    /// for all of its children.
    /// </summary>
    public class GroupControl : MenuObject
    {
        public override Rectangle GetSelectionZone()
        {
            // The zone covers all the children, or a 10 by 10 box at Position when there are
            // none, so the group can still be selected.
            Rectangle zone = Rectangle.Empty;
            foreach (GameObject2d child in Child)
            {
                Rectangle childZone = child.GetSelectionZone();
                zone = zone == Rectangle.Empty ? childZone : Rectangle.Union(zone, childZone);
            }

            if (zone == Rectangle.Empty)
                zone = new Rectangle((int)Position.X, (int)Position.Y, 10, 10);

            return zone;
        }
    }
}
