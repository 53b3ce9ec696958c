namespace Paris.Engine.Physic
{
    /// <summary>
    /// Bit tests on the collision and playfield masks: Has needs every bit of the flag, HasSome
    /// any one of them.
    /// </summary>
    public static class MaskExtensions
    {
        public static bool Has(this CollisionMask i_mask, CollisionMask i_flag)
        {
            return (i_mask & i_flag) == i_flag;
        }

        public static bool HasSome(this CollisionMask i_mask, CollisionMask i_flag)
        {
            return (i_mask & i_flag) != 0;
        }

        public static bool Has(this PlayfieldMask i_mask, PlayfieldMask i_flag)
        {
            return (i_mask & i_flag) == i_flag;
        }

        public static bool HasSome(this PlayfieldMask i_mask, PlayfieldMask i_flag)
        {
            return (i_mask & i_flag) != 0;
        }
    }
}
