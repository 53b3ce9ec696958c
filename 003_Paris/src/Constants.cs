/*
 * Fixed game-wide settings held as static readonly or const fields: display mode, base screen size
 * and soft scale, player limit, scene sector size and reach, circle step for the renderer, and a
 * safe zone ratio.
 */
using Microsoft.Xna.Framework;

namespace Paris
{
    public static class Constants
    {
        public static readonly bool FULLSCREEN = true;

        public static readonly bool ONECONTENTMANAGER = false;

        public const string PLATFORM_NAME = "Windows";

        public const int SOFT_SCALE = 3;

        public static readonly Vector2 GAME_SCREENSIZE = new Vector2(480.0f, 270.0f);

        public static readonly bool IS_3D_GAME = false;

        public const int RENDERER_CIRCLE_DEGREE_INCREMENT = 10;

        public const int MAX_PLAYERS = 4;

        public static readonly Vector2 GAME_SCENE_SECTOR_SIZE = new Vector2(512.0f, 512.0f);

        public const int GAME_SCENE_SECTOR_REACH = 1;

        public const float SAFE_ZONE_RATIO = 0.1f;
    }
}
