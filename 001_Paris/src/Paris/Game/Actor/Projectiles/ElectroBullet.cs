using System;
using Microsoft.Xna.Framework;
using Paris.Engine;

namespace Paris.Game.Actor.Projectiles
{
    /// <summary>
    /// A projectile fired with no speed whose direction is chosen afterwards, in steps of 45
    /// degrees clockwise starting to the right (positive Y points down).
    /// </summary>
    public class ElectroBullet : Projectile
    {
        public enum Directions
        {
            Right,
            DownRight,
            Down,
            DownLeft,
            Left,
            UpLeft,
            Up,
            UpRight,
        }

        /// <summary>
        /// Travel speed in units per second, along any of the eight directions.
        /// </summary>
        private const float SPEED = 120.0f;

        private Directions mDirection;

        public Directions Direction
        {
            get { return mDirection; }
            set
            {
                mDirection = value;

                float angle = (int)value * MathHelper.PiOver4;
                Vector3 speed = new Vector3((float)Math.Cos(angle), (float)Math.Sin(angle), 0.0f) * SPEED;

                if (BodyComponent != null)
                {
                    BodyComponent.Displacement.Speed = speed;
                    BodyComponent.Displacement.MaxSpeed = speed;
                }
                else
                {
                    MenuDisplacement.Speed = speed;
                    MenuDisplacement.MaxSpeed = speed;
                }

                if (RotateToDirection)
                    ForceRotate(speed);
            }
        }
    }
}
