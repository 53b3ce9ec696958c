namespace Paris.Engine.Physic
{
    /// <summary>
    /// Bit operations on the collision and playfield masks: Has needs every bit of the flag,
    /// HasSome any one of them; Add and Remove return the mask with the flag's bits set or
    /// cleared.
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

        public static CollisionMask Add(this CollisionMask i_mask, CollisionMask i_flag)
        {
            return i_mask | i_flag;
        }

        public static CollisionMask Remove(this CollisionMask i_mask, CollisionMask i_flag)
        {
            return i_mask & ~i_flag;
        }

        public static bool Has(this PlayfieldMask i_mask, PlayfieldMask i_flag)
        {
            return (i_mask & i_flag) == i_flag;
        }

        public static bool HasSome(this PlayfieldMask i_mask, PlayfieldMask i_flag)
        {
            return (i_mask & i_flag) != 0;
        }

        public static PlayfieldMask Add(this PlayfieldMask i_mask, PlayfieldMask i_flag)
        {
            return i_mask | i_flag;
        }

        public static PlayfieldMask Remove(this PlayfieldMask i_mask, PlayfieldMask i_flag)
        {
            return i_mask & ~i_flag;
        }
    }
}
