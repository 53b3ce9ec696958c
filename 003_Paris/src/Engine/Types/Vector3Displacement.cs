using System;
using Microsoft.Xna.Framework;

namespace Paris.Engine.Types
{
    /// <summary>
    /// Moves a position by a speed that is pushed toward MaxSpeed, on each axis, by Acceleration
    /// per second. MaxSpeed is a signed target speed and Acceleration a rate: with an
    /// acceleration of 0 on an axis the speed on that axis is MaxSpeed at once (a platform's or a
    /// roll's constant speed, a stop when MaxSpeed is 0).
    /// </summary>
    public class Vector3Displacement
    {
        private Vector3 m_vPosition = Vector3.Zero;
        private Vector3 m_vSpeed = Vector3.Zero;
        private Vector3 m_vAcceleration = Vector3.Zero;
        private Vector3 m_vMaxSpeed = Vector3.Zero;
        private bool m_bEnabled = true;

        public Vector3 Position
        {
            get { return m_vPosition; }
            set { m_vPosition = value; }
        }

        public Vector3 Speed
        {
            get { return m_vSpeed; }
            set { m_vSpeed = value; }
        }

        public Vector3 Acceleration
        {
            get { return m_vAcceleration; }
            set { m_vAcceleration = value; }
        }

        public Vector3 MaxSpeed
        {
            get { return m_vMaxSpeed; }
            set { m_vMaxSpeed = value; }
        }

        /// <summary>
        /// When false, Tick neither changes the speed nor moves the position.
        /// </summary>
        public bool Enabled
        {
            get { return m_bEnabled; }
            set { m_bEnabled = value; }
        }

        public void Tick(float i_fDeltaTime)
        {
            if (!m_bEnabled)
            {
                return;
            }

            m_vSpeed.X = Approach(m_vSpeed.X, m_vMaxSpeed.X, m_vAcceleration.X * i_fDeltaTime);
            m_vSpeed.Y = Approach(m_vSpeed.Y, m_vMaxSpeed.Y, m_vAcceleration.Y * i_fDeltaTime);
            m_vSpeed.Z = Approach(m_vSpeed.Z, m_vMaxSpeed.Z, m_vAcceleration.Z * i_fDeltaTime);

            m_vPosition += m_vSpeed * i_fDeltaTime;
        }

        /// <summary>
        /// Moves i_fValue toward i_fTarget by at most |i_fStep|, never past the target; a step of 0
        /// reaches the target at once.
        /// </summary>
        private static float Approach(float i_fValue, float i_fTarget, float i_fStep)
        {
            float step = Math.Abs(i_fStep);
            if (step == 0.0f)
            {
                return i_fTarget;
            }

            if (i_fValue < i_fTarget)
            {
                return Math.Min(i_fValue + step, i_fTarget);
            }

            if (i_fValue > i_fTarget)
            {
                return Math.Max(i_fValue - step, i_fTarget);
            }

            return i_fValue;
        }
    }
}
