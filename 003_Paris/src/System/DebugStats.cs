/*
 * Shows an instantaneous frame rate and the running assembly's version in red near the
 * bottom-right screen corner.
 */
using System;
using Microsoft.Xna.Framework;
using Paris.Engine.Graphics;

namespace Paris.System
{
    public static class DebugStats
    {
        static double m_fps = 0;

        public static void Init()
        {
        }

        public static void Tick(float i_fDeltaTime)
        {
            // This is the reciprocal of one frame's delta; for example, 0.02 s gives 50.
            m_fps = 1.0f / i_fDeltaTime;
        }

        public static void Render()
        {
            Renderer.Singleton.DrawText(Renderer.Singleton.ScreenSize - new Vector2(60, 32), string.Format("{0:N}", m_fps), Color.Red);
            Renderer.Singleton.DrawText(Renderer.Singleton.ScreenSize - new Vector2(60, 16), global::System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), Color.Red);
        }
    }
}
