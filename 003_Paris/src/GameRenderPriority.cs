/*
 * Maps render priority enums to float layer values through lookup tables indexed by the enum's
 * integer value. The values are read through the GetRenderPriority extension methods.
 */
namespace Paris
{
    public static class PrioritySettings
    {
        public enum Priority
        {
            Unset = 0,
            UnderPlayfield,
            BottomMost,
            Bottom,
            Default,
            Top,
            TopMost,
            OverPlayfield,

            Count
        }

        public const float RENDER_PRIORITY_RANGE = 0.2f;

        /// <summary>
        /// One entry per Priority before Count, in enum order. Default gives 0.4, and the tiers
        /// from BottomMost to Top step by 0.2. Count has no entry.
        /// </summary>
        static readonly float[] RENDER_PRIORITY =
		{
			0.0f,
			0.0f,
			0.8f,
			0.6f,
			0.4f,
			0.2f,
			0.0f,
			0.0f
		};

        public static float GetRenderPriority(this Priority priority)
        {
            return RENDER_PRIORITY[(int)priority];
        }
    }

    public static class GameRenderPriority
    {
        public enum GamePriority
        {
            BreakableObject,
            Enemies,
            EnemyProjectile,
            Player1,
            Player2,
            Player3,
            Player4,
            Pickups,
            FX,
            PlayerProjectile,

            Count
        }

        public const float GAMEOBJECTLAYER_SIZE = 0.02f;

        /// <summary>
        /// Each GamePriority lowers the value by another 0.02, the size of GAMEOBJECTLAYER_SIZE.
        /// Player2, at index 4, gives -0.08. Count has no entry.
        /// </summary>
        static readonly float[] PRIORITY_INFO =
		{
			 -0.0f,
			 -0.02f,
			 -0.04f,
			 -0.06f,
			 -0.08f,
			 -0.10f,
			 -0.12f,
			 -0.14f,
			 -0.16f,
			 -0.18f
		};

        public static float GetRenderPriority(this GamePriority priority)
        {
            return PRIORITY_INFO[(int)priority];
        }
    }
}
