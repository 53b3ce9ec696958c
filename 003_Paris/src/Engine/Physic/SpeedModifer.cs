namespace Paris.Engine.Physic
{
    /// <summary>
    /// A struct to determine collision behavior.
    /// </summary>
    public struct SpeedModifer
    {
        public bool Solid; //Is the collision solid? Blocks other entities?
        public float AddUp;
        public float AddDown;
        public float AddLeft;
        public float AddRight;
        public float MultUp;
        public float MultDown;
        public float MultLeft;
        public float MultRight;

        /// <summary>
        /// Stop is solid and multiplies speed by 0 in every direction, which halts movement.
        /// </summary>
        public static SpeedModifer Stop;
        public static SpeedModifer Pass;

        /// <summary>
        /// Initiate the struct to the given values.
        /// </summary>
        /// <param name="au">Amount to add on upward speed.</param>
        /// <param name="ad">Amount to add on downward speed.</param>
        /// <param name="al">Amount to add on leftward speed.</param>
        /// <param name="ar">Amount to add on rightward speed.</param>
        /// <param name="mu">Amount to multiply on upward speed.</param>
        /// <param name="md">Amount to multiply on downward speed.</param>
        /// <param name="ml">Amount to multiply on leftward speed.</param>
        /// <param name="mr">Amount to multiply on rightward speed.</param>
        /// <param name="solid">If false, entities can pass through each other.</param>
        public SpeedModifer(float au = 0f, float ad = 0f, float al = 0f, float ar = 0f, float mu = 1f, float md = 1f, float ml = 1f, float mr = 1f, bool solid = true)
        {
            // Each direction left out keeps its speed unchanged: add 0, multiply by 1.
            AddUp = au;
            AddDown = ad;
            AddLeft = al;
            AddRight = ar;
            MultUp = mu;
            MultDown = md;
            MultLeft = ml;
            MultRight = mr;
            Solid = solid;
        }

        /// <summary>
        /// Runs before SpeedModifer is first used. Stop is therefore ready when CollisionMaskData
        /// builds its table from it.
        /// </summary>
        static SpeedModifer()
        {
            float mu = 0f, md = 0f, ml = 0f, mr = 0f;
            Stop = new SpeedModifer(au: 0f, ad: 0f, al: 0f, ar: 0f, mu: mu, md: md, ml: ml, mr: mr, solid: true);
            Pass = new SpeedModifer();
        }
    }
}
