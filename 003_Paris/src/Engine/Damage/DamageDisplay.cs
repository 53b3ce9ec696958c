/*
 * Shows floating damage numbers, kept in one list per player slot. Add builds a visual for each
 * positive damage value and hands it the next StringBuilder from a fixed ring of 60 preallocated
 * builders. Tick advances the visuals in all four slots and drops each one once its 0.8-second
 * life has run out. Render draws one slot's visuals. Each visual moves through a
 * Vector3Displacement that starts with an upward speed and has a downward acceleration, so a
 * number rises, slows and falls.
 */
namespace Paris.Engine.Damage
{
    using global::System;
    using global::System.Text;
    using global::System.Collections.Generic;

    using Microsoft.Xna.Framework;
    
    using Paris.Engine.Graphics;
    using Paris.Engine.System;
    using Paris.Engine.Types;
    
    public class DamageDisplay
    {
        /// <summary>
        /// Number of per-player lists, so the player ID passed to Add and Render must be 0 to 3.
        /// </summary>
        private const int MAX_DISPLAYS = 4;
        private const int STRINGBUILDER_POOL = 60;
        /// <summary>
        /// Initial capacity of each pooled builder; a value longer than six characters makes that
        /// builder grow.
        /// </summary>
        private const int STRINGBUILDER_SIZE = 6;
        
        private class DamageVisual
        {
            const float DURATION = 0.8f; // second

            Vector3Displacement m_vDisplacement = new Vector3Displacement();
            
            Color m_color;
            StringBuilder m_sDmg;
            
            float m_fDuration;

            int m_iFontID;
            
            private static Vector3 ACCELERATION = new Vector3(0, 500, 0);
            
            /// <summary>
            /// Negative Y moves the text up the screen, and ACCELERATION's positive Y turns it back
            /// down.
            /// </summary>
            private static Vector3 SPEED = new Vector3(30, -200, 0);
            private static Vector3 MAX_SPEED = new Vector3(30, 400, 0);

            /// <summary>
            /// Shared by every visual and flipped on each SetSpeed call, so successive numbers
            /// alternate sides when the non-random branch is used.
            /// </summary>
            private static bool ms_bGoRight = true;
            private static bool ms_bNewDamageDisplay = true;

            /// <summary>
            /// Bounds of the random starting Y speed; both are upward, with "max" being the faster
            /// one.
            /// </summary>
            private static float ms_fYMinSpeed = -175;
            private static float ms_fYMaxSpeed = -225;

            public DamageVisual(int i_iFontID, int i_iDmg, Color i_color, Vector2 i_vPositon, StringBuilder i_builder)
            {
                m_iFontID = i_iFontID;
                m_color = i_color;

                m_vDisplacement.Position = new Vector3(i_vPositon.X, i_vPositon.Y, 0);
                m_fDuration = DURATION;
                m_sDmg = i_builder;
                SetValue(i_iDmg);
                SetSpeed();
            }

            public bool Done { get { return m_fDuration <= 0; } }
            
            public void Tick(float i_fDeltaTime)
            {
                m_fDuration -= i_fDeltaTime;
                m_vDisplacement.Tick(i_fDeltaTime);
            }
            
            public void Render()
            {
                var renderer = Renderer.Singleton;

                renderer.DrawText(m_iFontID, new Vector2(m_vDisplacement.Position.X, m_vDisplacement.Position.Y),
                                  m_sDmg, m_color, 1f);
            }
            
            private void SetValue(int i_iDmg)
            {
                // Clearing before Append lets the pooled builder be reused without keeping old
                // digits.
                m_sDmg.Length = 0;
                m_sDmg.Append(i_iDmg);
            }

            private void SetSpeed()
            {
                var speed = SPEED;
                var maxSpeed = MAX_SPEED;

                // When set, each number gets a random spread instead of strictly alternating left
                // and right.
                if (ms_bNewDamageDisplay)
                {
                    // For a random value r this is 60r - 30, so r from 0 to 1 gives an X speed
                    // between -30 and 30.
                    speed.X = (float)((SPEED.X + SPEED.X) * ParisMath.GetRandom() - SPEED.X);
                    // Here r = 0.5 gives (-225 + 175) * 0.5 - 175 = -200.
                    speed.Y = (float)((ms_fYMaxSpeed - ms_fYMinSpeed) * ParisMath.GetRandom() + ms_fYMinSpeed);
                    maxSpeed.X = (float)((MAX_SPEED.X + MAX_SPEED.X) * ParisMath.GetRandom() - MAX_SPEED.X);
                }
                else if(ms_bGoRight)
                {
                    speed.X = -speed.X;
                    maxSpeed.X = -maxSpeed.X;    
                }

                m_vDisplacement.Speed = speed;
                m_vDisplacement.Acceleration = ACCELERATION;
                m_vDisplacement.MaxSpeed = maxSpeed;

                // The flag flips whichever branch ran.
                ms_bGoRight = !ms_bGoRight;
            }
        }
        
        List<DamageVisual>[] m_dmg = new List<DamageVisual>[MAX_DISPLAYS];
        
        StringBuilder[] m_strBlderPool = new StringBuilder[STRINGBUILDER_POOL];

        int m_iCurrentStrBuilder;
        
        public DamageDisplay()
        {
            for(int i = 0; i < MAX_DISPLAYS; ++i)
            {
                m_dmg[i] = new List<DamageVisual>();
            }
            
            for(int i = 0; i < STRINGBUILDER_POOL; i++)
            {
                m_strBlderPool[i] = new StringBuilder(STRINGBUILDER_SIZE);
            }
        }
       
        public void Add(int i_playerID, int i_fontID, Vector2 i_vPosition, int i_dmg, Color i_color)
        {
            // Zero or negative damage shows nothing and does not advance the builder ring.
            if (i_dmg > 0)
            {
                // The player ID indexes the array directly, so a value outside 0..3 throws.
                m_dmg[i_playerID].Add(new DamageVisual(i_fontID, i_dmg, i_color, i_vPosition, m_strBlderPool[m_iCurrentStrBuilder]));
                m_iCurrentStrBuilder++;
                if (m_iCurrentStrBuilder >= STRINGBUILDER_POOL)
                {
                    m_iCurrentStrBuilder = 0;
                }
            }
        }
        
        public void Reset()
        {
            for(int i = 0; i < MAX_DISPLAYS; i++)
            {
                m_dmg[i].Clear();
            }
        }
        
        public void Tick(float i_fDeltaTime)
        {
            for(int x = 0; x < MAX_DISPLAYS; x++)
            {
                // Walking backwards keeps indices valid while RemoveAt removes finished visuals.
                for(int i = m_dmg[x].Count - 1; i >= 0; i--)
                {
                    m_dmg[x][i].Tick(i_fDeltaTime);
                    if(m_dmg[x][i].Done)
                    {
                        m_dmg[x].RemoveAt(i);
                    }
                }
            }
        }
        
        public void Render(int i_playerID)
        {
            int iCount = m_dmg[i_playerID].Count;
            // Newest visuals are drawn first, so older numbers end up drawn on top.
            for(int i = iCount - 1; i >= 0; i--)
            {
                m_dmg[i_playerID][i].Render();
            }
        }
    }
}
