/*
 * Holds two lookup tables that the static constructor builds once: a collision mask and a speed
 * modifier for each tile index, with 28 entries in each array. An index refers to the same tile in
 * both arrays, so a new tile must be inserted at the same position in both, or the lookups fall
 * out of step. Exactly the entries whose mask carries MODIFY_SPEED (9, 10, 11 and 16) get a
 * modifier other than SpeedModifer.Stop.
 */
namespace Paris.Engine.Physic
{
    public static class CollisionMaskData
    {
        public static readonly PlayfieldMask[] TILECOLLISION_MASK;
        /// <summary>
        /// Every entry other than 9, 10, 11 and 16 is SpeedModifer.Stop, which has all add and
        /// multiply factors at zero and Solid set to true.
        /// </summary>
        public static readonly SpeedModifer[] TILE_SPEED_MODIFIERS;

        static CollisionMaskData() //Fill all member arrays with data.
        {
            // Entries 4 to 7, 12 to 15 and 17 to 23 are NONE. Entries 25 to 27 all carry LIQUID,
            // combined with SLUDGE at 26 and with LAVA at 27.
            TILECOLLISION_MASK = new PlayfieldMask[]
            {
                PlayfieldMask.PHYSICALS, PlayfieldMask.PLAYER, PlayfieldMask.AI,
                PlayfieldMask.PLAYER | PlayfieldMask.AI | PlayfieldMask.BULLET | PlayfieldMask.BULLETKILL,
                PlayfieldMask.NONE, PlayfieldMask.NONE, PlayfieldMask.NONE, PlayfieldMask.NONE,
                PlayfieldMask.PLAYER | PlayfieldMask.AI | PlayfieldMask.FALLTHRU,
                PlayfieldMask.PLAYER | PlayfieldMask.AI | PlayfieldMask.MODIFY_SPEED,
                PlayfieldMask.PLAYER | PlayfieldMask.AI | PlayfieldMask.BULLET | PlayfieldMask.MODIFY_SPEED,
                PlayfieldMask.PLAYER | PlayfieldMask.AI | PlayfieldMask.BULLET | PlayfieldMask.MODIFY_SPEED,
                PlayfieldMask.NONE, PlayfieldMask.NONE, PlayfieldMask.NONE, PlayfieldMask.NONE,
                PlayfieldMask.PLAYER | PlayfieldMask.AI | PlayfieldMask.BULLET | PlayfieldMask.MODIFY_SPEED,
                PlayfieldMask.NONE, PlayfieldMask.NONE, PlayfieldMask.NONE, PlayfieldMask.NONE, PlayfieldMask.NONE, PlayfieldMask.NONE, PlayfieldMask.NONE,
                PlayfieldMask.PLAYER | PlayfieldMask.AI | PlayfieldMask.BULLET | PlayfieldMask.HALF_TILE,
                PlayfieldMask.LIQUID, PlayfieldMask.LIQUID | PlayfieldMask.SLUDGE, PlayfieldMask.LIQUID | PlayfieldMask.LAVA
            };

            // Tile 9 is not solid, keeps upward speed, scales downward speed by 0.125 and sideways
            // speed by 0.8. Tiles 10 and 11 stop vertical motion and add -60 or +60 to sideways
            // speed. Entry 16 reverses downward speed.
            TILE_SPEED_MODIFIERS = new SpeedModifer[]
            {
                SpeedModifer.Stop, SpeedModifer.Stop, SpeedModifer.Stop, SpeedModifer.Stop, SpeedModifer.Stop, SpeedModifer.Stop,
                SpeedModifer.Stop, SpeedModifer.Stop, SpeedModifer.Stop,
                new SpeedModifer(mu: 1f, md: 0.125f, ml: 0.8f, mr: 0.8f, solid: false),
                new SpeedModifer(al: -60f, ar: -60f, mu: 0f, md: 0f),
                new SpeedModifer(ar: 60f, al: 60f, mu: 0f, md: 0f),
                SpeedModifer.Stop, SpeedModifer.Stop, SpeedModifer.Stop, SpeedModifer.Stop,
                new SpeedModifer(mu: 1f, md: -1f),
                SpeedModifer.Stop, SpeedModifer.Stop, SpeedModifer.Stop, SpeedModifer.Stop, SpeedModifer.Stop, SpeedModifer.Stop,
                SpeedModifer.Stop, SpeedModifer.Stop, SpeedModifer.Stop, SpeedModifer.Stop, SpeedModifer.Stop
            };
        }
    }
}
