/*
 * Holds a mutable X/Y pair that a property grid shows expanded, converts to an XNA Vector2 and
 * prints as "x,y".
 */
using System;
using System.ComponentModel;
using Microsoft.Xna.Framework;

namespace Paris.Engine.Types
{
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PropertyVector2
    {
        #region variables
        private float x;
        private float y;
        #endregion

        #region properties
        public float X
        {
            get { return x; }
            set { x = value; }
        }

        public float Y
        {
            get { return y; }
            set { y = value; }
        }

        [Browsable(false)]
        public Vector2 Vector
        {

            get
            {
                // Each read builds a new Vector2, so changing the returned value leaves X and Y
                // unchanged.
                return new Vector2(this.X, this.Y);
            }
        }
        #endregion

        public override string ToString() { return x.ToString() + "," + y.ToString(); }
    }
}
