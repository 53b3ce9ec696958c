/*
 * Holds static lookup tables for tile animation and tile placement, which C# builds once before
 * the class is first used. Two arrays of TileLayer.TileAnimInfo give the animated-tile entries for
 * two tile sets, and ANIMATIONS gathers them so other code can pick a set by integer index. A
 * nested MinecraftInfo struct pairs a tile ID with a 3x3 byte grid and two integers, and
 * MINECRAFT_TILEINFO lists eight such records. No logic runs here, so the order and position of
 * each entry are what readers depend on.
 */
using Paris.Engine.Graphics.Playfield;

namespace Paris.Game.Data
{
    /// <summary>
    /// Every member is static readonly. Readonly only fixes the array references, not their
    /// elements, so a write into any of these arrays changes the shared table for every reader for
    /// the rest of the run.
    /// </summary>
    public static class TileLayerAnimationSettings
    {
        /// <summary>
        /// Each entry passes a float and two ints to the TileAnimInfo constructor. Here every float
        /// is 0.2f, every last argument is 8, and the middle value climbs by 75 from 3086 to 3611
        /// (3086, 3161, 3236, and so on). Entries are kept in the order written, so inserting one
        /// shifts the index of every entry after it.
        /// </summary>
        public static readonly TileLayer.TileAnimInfo[] CITY_ANIM_INFO = new[]{
            new TileLayer.TileAnimInfo(0.2f, 3086, 8),
            new TileLayer.TileAnimInfo(0.2f, 3161, 8),
            new TileLayer.TileAnimInfo(0.2f, 3236, 8),
            new TileLayer.TileAnimInfo(0.2f, 3311, 8),
            new TileLayer.TileAnimInfo(0.2f, 3386, 8),
            new TileLayer.TileAnimInfo(0.2f, 3461, 8),
            new TileLayer.TileAnimInfo(0.2f, 3536, 8),
            new TileLayer.TileAnimInfo(0.2f, 3611, 8)};

        /// <summary>
        /// Every entry uses 0.1f. Some entries pass a fourth int and the rest pass only three
        /// arguments, so those depend on whatever the constructor gives when that argument is left
        /// out. Several argument sets appear more than once, such as (0.1f, 5925, 8), (0.1f, 10987,
        /// 8, 2) and (0.1f, 9638, 16, 2), so code that maps these entries to tiles should not
        /// assume each start value is unique. Many neighbouring start values differ by 128 or 256,
        /// for example 4773, 4901, 5157.
        /// </summary>
        public static readonly TileLayer.TileAnimInfo[] MERCKINGS_ANIM_INFO = new[]{
            new TileLayer.TileAnimInfo(0.1f, 4773, 8),
            new TileLayer.TileAnimInfo(0.1f, 4901, 8),
            new TileLayer.TileAnimInfo(0.1f, 5157, 8),
            new TileLayer.TileAnimInfo(0.1f, 5285, 8),
            new TileLayer.TileAnimInfo(0.1f, 5541, 8),
            new TileLayer.TileAnimInfo(0.1f, 5669, 8),
            new TileLayer.TileAnimInfo(0.1f, 5925, 8),
            new TileLayer.TileAnimInfo(0.1f, 6053, 8),
            new TileLayer.TileAnimInfo(0.1f, 6309, 8),
            new TileLayer.TileAnimInfo(0.1f, 6437, 8),
            new TileLayer.TileAnimInfo(0.1f, 6693, 8),
            new TileLayer.TileAnimInfo(0.1f, 6949, 8),
            new TileLayer.TileAnimInfo(0.1f, 8102, 16, 2),
            new TileLayer.TileAnimInfo(0.1f, 8230, 16, 2),
            new TileLayer.TileAnimInfo(0.1f, 5925, 8),
            new TileLayer.TileAnimInfo(0.1f, 6053, 8),
            new TileLayer.TileAnimInfo(0.1f, 6181, 8),
            new TileLayer.TileAnimInfo(0.1f, 7205, 8),
            new TileLayer.TileAnimInfo(0.1f, 7333, 8),
            new TileLayer.TileAnimInfo(0.1f, 7589, 8),
            new TileLayer.TileAnimInfo(0.1f, 7845, 8),
            new TileLayer.TileAnimInfo(0.1f, 8487, 24, 3),
            new TileLayer.TileAnimInfo(0.1f, 8615, 24, 3),
            new TileLayer.TileAnimInfo(0.1f, 5038, 8),
            new TileLayer.TileAnimInfo(0.1f, 5294, 8),
            new TileLayer.TileAnimInfo(0.1f, 5550, 8),
            new TileLayer.TileAnimInfo(0.1f, 5806, 8),
            new TileLayer.TileAnimInfo(0.1f, 6062, 8),
            new TileLayer.TileAnimInfo(0.1f, 6318, 8),
            new TileLayer.TileAnimInfo(0.1f, 6574, 8),
            new TileLayer.TileAnimInfo(0.1f, 6830, 8),
            new TileLayer.TileAnimInfo(0.1f, 7086, 8),
            new TileLayer.TileAnimInfo(0.1f, 7342, 8),
            new TileLayer.TileAnimInfo(0.1f, 7470, 8),
            new TileLayer.TileAnimInfo(0.1f, 7726, 8),
            new TileLayer.TileAnimInfo(0.1f, 7854, 8),
            new TileLayer.TileAnimInfo(0.1f, 9510, 16, 2),
            new TileLayer.TileAnimInfo(0.1f, 9638, 16, 2),
            new TileLayer.TileAnimInfo(0.1f, 10740, 12, 3),
            new TileLayer.TileAnimInfo(0.1f, 10868, 12, 3),
            new TileLayer.TileAnimInfo(0.1f, 10996, 12, 3),
            new TileLayer.TileAnimInfo(0.1f, 10987, 8, 2),
            new TileLayer.TileAnimInfo(0.1f, 10347, 8, 2),
            new TileLayer.TileAnimInfo(0.1f, 10475, 8, 2),
            new TileLayer.TileAnimInfo(0.1f, 10603, 8, 2),
            new TileLayer.TileAnimInfo(0.1f, 10731, 8, 2),
            new TileLayer.TileAnimInfo(0.1f, 10987, 8, 2),
            new TileLayer.TileAnimInfo(0.1f, 4791, 8),
            new TileLayer.TileAnimInfo(0.1f, 4919, 8),
            new TileLayer.TileAnimInfo(0.1f, 5175, 8),
            new TileLayer.TileAnimInfo(0.1f, 5303, 8),
            new TileLayer.TileAnimInfo(0.1f, 5559, 8),
            new TileLayer.TileAnimInfo(0.1f, 5687, 8),
            new TileLayer.TileAnimInfo(0.1f, 5943, 8),
            new TileLayer.TileAnimInfo(0.1f, 6071, 8),
            new TileLayer.TileAnimInfo(0.1f, 6327, 8),
            new TileLayer.TileAnimInfo(0.1f, 6455, 8),
            new TileLayer.TileAnimInfo(0.1f, 6711, 8),
            new TileLayer.TileAnimInfo(0.1f, 8120, 16, 2),
            new TileLayer.TileAnimInfo(0.1f, 8248, 16, 2),
            new TileLayer.TileAnimInfo(0.1f, 8871, 24, 3),
            new TileLayer.TileAnimInfo(0.1f, 8999, 24, 3),
            new TileLayer.TileAnimInfo(0.1f, 9255, 24, 3),
            new TileLayer.TileAnimInfo(0.1f, 9383, 24, 3),
            new TileLayer.TileAnimInfo(0.1f, 8512, 8),
            new TileLayer.TileAnimInfo(0.1f, 8768, 8),
            new TileLayer.TileAnimInfo(0.1f, 9024, 8),
            new TileLayer.TileAnimInfo(0.1f, 9152, 8),
            new TileLayer.TileAnimInfo(0.1f, 9408, 8),
            new TileLayer.TileAnimInfo(0.1f, 5943, 8),
            new TileLayer.TileAnimInfo(0.1f, 6071, 8),
            new TileLayer.TileAnimInfo(0.1f, 6199, 8),
            new TileLayer.TileAnimInfo(0.1f, 9528, 16, 2),
            new TileLayer.TileAnimInfo(0.1f, 9656, 16, 2),
            new TileLayer.TileAnimInfo(0.1f, 7223, 8),
            new TileLayer.TileAnimInfo(0.1f, 7351, 8),
            new TileLayer.TileAnimInfo(0.1f, 7607, 8),
            new TileLayer.TileAnimInfo(0.1f, 7863, 8),
            new TileLayer.TileAnimInfo(0.1f, 5056, 8),
            new TileLayer.TileAnimInfo(0.1f, 5312, 8),
            new TileLayer.TileAnimInfo(0.1f, 5568, 8),
            new TileLayer.TileAnimInfo(0.1f, 5824, 8),
            new TileLayer.TileAnimInfo(0.1f, 6080, 8),
            new TileLayer.TileAnimInfo(0.1f, 6336, 8),
            new TileLayer.TileAnimInfo(0.1f, 6592, 8),
            new TileLayer.TileAnimInfo(0.1f, 6848, 8),
            new TileLayer.TileAnimInfo(0.1f, 7104, 8),
            new TileLayer.TileAnimInfo(0.1f, 7360, 8),
            new TileLayer.TileAnimInfo(0.1f, 7488, 8),
            new TileLayer.TileAnimInfo(0.1f, 7744, 8),
            new TileLayer.TileAnimInfo(0.1f, 7872, 8),
            new TileLayer.TileAnimInfo(0.1f, 3239, 8, 2),
            new TileLayer.TileAnimInfo(0.1f, 3248, 8),
            new TileLayer.TileAnimInfo(0.1f, 2991, 4),
            new TileLayer.TileAnimInfo(0.1f, 2996, 4),
            new TileLayer.TileAnimInfo(0.1f, 4944, 8),
            new TileLayer.TileAnimInfo(0.1f, 2755, 16, 2),
            new TileLayer.TileAnimInfo(0.1f, 2883, 16, 2),
            new TileLayer.TileAnimInfo(0.1f, 9986, 6),
            new TileLayer.TileAnimInfo(0.1f, 10114, 6),
            new TileLayer.TileAnimInfo(0.1f, 9866, 14),
            new TileLayer.TileAnimInfo(0.1f, 9994, 14),
            new TileLayer.TileAnimInfo(0.1f, 10122, 14),
            new TileLayer.TileAnimInfo(0.1f, 3270, 8, 2),
            new TileLayer.TileAnimInfo(0.1f, 3398, 8, 2),
            new TileLayer.TileAnimInfo(0.1f, 3526, 8, 2),
            new TileLayer.TileAnimInfo(0.1f, 3407, 12, 3),
            new TileLayer.TileAnimInfo(0.1f, 3535, 12, 3),
            new TileLayer.TileAnimInfo(0.1f, 2647, 24, 3),
            new TileLayer.TileAnimInfo(0.1f, 2775, 24, 3),
            new TileLayer.TileAnimInfo(0.1f, 2903, 24, 3),
            new TileLayer.TileAnimInfo(0.1f, 3031, 24, 3),
            new TileLayer.TileAnimInfo(0.1f, 3159, 24, 3),
            new TileLayer.TileAnimInfo(0.1f, 2252, 16, 2),
            new TileLayer.TileAnimInfo(0.1f, 2380, 16, 2),
            new TileLayer.TileAnimInfo(0.1f, 2020, 28, 4),
            new TileLayer.TileAnimInfo(0.1f, 2148, 28, 4),
            new TileLayer.TileAnimInfo(0.1f, 2276, 28, 4),
            new TileLayer.TileAnimInfo(0.1f, 2404, 28, 4),
            new TileLayer.TileAnimInfo(0.1f, 2672, 16, 2),
            new TileLayer.TileAnimInfo(0.1f, 2800, 16, 2),
            new TileLayer.TileAnimInfo(0.1f, 2928, 16, 2),
            new TileLayer.TileAnimInfo(0.1f, 888, 8, 2),
            new TileLayer.TileAnimInfo(0.1f, 1016, 8, 2),
            new TileLayer.TileAnimInfo(0.1f, 7756, 8),
            new TileLayer.TileAnimInfo(0.1f, 7765, 8),
            new TileLayer.TileAnimInfo(0.1f, 8015, 16, 2),
            new TileLayer.TileAnimInfo(0.1f, 8268, 24, 3),
            new TileLayer.TileAnimInfo(0.1f, 8396, 24, 3),
            new TileLayer.TileAnimInfo(0.1f, 8524, 24, 3),
            new TileLayer.TileAnimInfo(0.1f, 8780, 24, 3),
            new TileLayer.TileAnimInfo(0.1f, 8908, 24, 3),
            new TileLayer.TileAnimInfo(0.1f, 9036, 24, 3),
            new TileLayer.TileAnimInfo(0.1f, 9164, 24, 3),
            new TileLayer.TileAnimInfo(0.1f, 9420, 24, 3),
            new TileLayer.TileAnimInfo(0.1f, 9548, 24, 3),
            new TileLayer.TileAnimInfo(0.1f, 9676, 24, 3),
            new TileLayer.TileAnimInfo(0.1f, 9804, 24, 3),
            new TileLayer.TileAnimInfo(0.1f, 10798, 8),
            new TileLayer.TileAnimInfo(0.1f, 10926, 8),
            new TileLayer.TileAnimInfo(0.1f, 11054, 8),
            new TileLayer.TileAnimInfo(0.1f, 11311, 16, 2),
            new TileLayer.TileAnimInfo(0.1f, 11328, 5),
            new TileLayer.TileAnimInfo(0.1f, 10807, 8),
            new TileLayer.TileAnimInfo(0.1f, 10816, 8),
            new TileLayer.TileAnimInfo(0.1f, 11072, 8),
            new TileLayer.TileAnimInfo(0.1f, 11247, 8),
            new TileLayer.TileAnimInfo(0.1f, 11375, 4),
            new TileLayer.TileAnimInfo(0.1f, 11503, 8),
            new TileLayer.TileAnimInfo(0.1f, 11631, 8),
            new TileLayer.TileAnimInfo(0.1f, 11759, 8),
            new TileLayer.TileAnimInfo(0.1f, 11256, 8),
            new TileLayer.TileAnimInfo(0.1f, 11384, 4),
            new TileLayer.TileAnimInfo(0.1f, 11512, 8),
            new TileLayer.TileAnimInfo(0.1f, 11640, 8),
            new TileLayer.TileAnimInfo(0.1f, 11768, 8),
            new TileLayer.TileAnimInfo(0.1f, 11695, 8),
            new TileLayer.TileAnimInfo(0.1f, 11823, 8),
            new TileLayer.TileAnimInfo(0.1f, 11951, 8),
            new TileLayer.TileAnimInfo(0.1f, 12079, 8),
            new TileLayer.TileAnimInfo(0.1f, 12207, 8),
            new TileLayer.TileAnimInfo(0.1f, 12335, 8),
            new TileLayer.TileAnimInfo(0.1f, 12463, 8),
            new TileLayer.TileAnimInfo(0.1f, 11704, 16, 2),
            new TileLayer.TileAnimInfo(0.1f, 11960, 16, 2),
            new TileLayer.TileAnimInfo(0.1f, 12216, 16, 2),
            new TileLayer.TileAnimInfo(0.1f, 12472, 16, 2),
            new TileLayer.TileAnimInfo(0.1f, 9638, 16, 2),
            new TileLayer.TileAnimInfo(0.1f, 9880, 48, 6),
            new TileLayer.TileAnimInfo(0.1f, 10008, 48, 6),
            new TileLayer.TileAnimInfo(0.1f, 9656, 16, 2),
            new TileLayer.TileAnimInfo(0.1f, 10264, 48, 6),
            new TileLayer.TileAnimInfo(0.1f, 10392, 48, 6),
            new TileLayer.TileAnimInfo(0.1f, 11489, 4),
            new TileLayer.TileAnimInfo(0.1f, 11494, 4),
            new TileLayer.TileAnimInfo(0.1f, 11745, 4),
            new TileLayer.TileAnimInfo(0.1f, 11750, 4),
            new TileLayer.TileAnimInfo(0.1f, 13544, 24, 3),
            new TileLayer.TileAnimInfo(0.1f, 13672, 24, 3),
            new TileLayer.TileAnimInfo(0.1f, 13918, 8),
            new TileLayer.TileAnimInfo(0.1f, 13927, 8),
            new TileLayer.TileAnimInfo(0.1f, 13936, 16),
            new TileLayer.TileAnimInfo(0.1f, 14210, 6),
            new TileLayer.TileAnimInfo(0.1f, 14338, 6),
        };

        /// <summary>
        /// C# runs static field initializers in textual order, so this field must stay below the
        /// two arrays it names. If it were moved above them, it would capture two null references.
        /// Index 0 selects the CITY table and index 1 the MERCKINGS table, so inserting or
        /// reordering entries changes which set an existing index picks. The outer array holds the
        /// same array objects rather than copies, so a change made through either path is seen
        /// through both.
        /// </summary>
        public static readonly TileLayer.TileAnimInfo[][] ANIMATIONS = new[]{
            CITY_ANIM_INFO,
            MERCKINGS_ANIM_INFO,
        };

        /// <summary>
        /// As a value type, a copy of this struct copies the TileRequirements reference, so every
        /// copy shares the same grid arrays. A default or parameterless instance has a null
        /// TileRequirements and all ints at zero, so code that reads an unset value must handle the
        /// null.
        /// </summary>
        public struct MinecraftInfo
        {
            /// <summary>
            /// Some IDs in the table below differ by exactly 128, for example 130, 258, 386, 514
            /// and 388, 516 is absent but 515 and 133, 134 appear. Each ID is stored as an int and
            /// never checked here.
            /// </summary>
            public int TileID;
            /// <summary>
            /// In every shown entry this is three rows of three bytes, using only the values 0, 1
            /// and 255. Because the array is jagged, the type does not enforce row length, so
            /// indexing up to [2][2] relies on each table row being written with three bytes.
            /// </summary>
            public byte[][] TileRequirements;
            /// <summary>
            /// Set to -1 in every entry of MINECRAFT_TILEINFO.
            /// </summary>
            public int TileFrequencyX;
            /// <summary>
            /// Set to 1 only for the entries with TileID 258 and 386, and to -1 in all the others.
            /// </summary>
            public int TileFrequencyY;

            /// <summary>
            /// The parameters come in the same order as the fields: ID, grid, X value, Y value. The
            /// table below passes them positionally, so swapping the two ints here would silently
            /// swap them in every entry.
            /// </summary>
            public MinecraftInfo(int i_tileID, byte[][] i_tileReq, int i_tileFreqX, int i_tileFreqY)
            {
                TileID = i_tileID;
                // Stores the caller's grid reference as given, without copying it, so later edits
                // to that array show through this struct and through every copy of it.
                TileRequirements = i_tileReq;
                TileFrequencyX = i_tileFreqX;
                TileFrequencyY = i_tileFreqY;
            }
        }

        /// <summary>
        /// Holds eight records. The outer index of each grid follows the order in which its rows
        /// are written, so the first listed row is index 0. The entries for 258 and 386 have
        /// identical grids and identical frequencies and differ only in TileID. Each entry builds
        /// its own byte arrays even where the contents match, so editing one grid leaves the others
        /// unchanged.
        /// </summary>
        public static readonly MinecraftInfo[] MINECRAFT_TILEINFO = new[]{
            new MinecraftInfo(130, new[]{
                new byte[]{  0,  0,255},
                new byte[]{  0,  1,  1},
                new byte[]{255,255,255},
            }, -1, -1),
            new MinecraftInfo(258, new[]{
                new byte[]{255,  1,255},
                new byte[]{  0,  1,  1},
                new byte[]{255,  1,255},
            }, -1, 1),
            new MinecraftInfo(386, new[]{
                new byte[]{255,  1,255},
                new byte[]{  0,  1,  1},
                new byte[]{255,  1,255},
            }, -1, 1),
            new MinecraftInfo(514, new[]{
                new byte[]{255,255,255},
                new byte[]{  0,  1,  1},
                new byte[]{255,  0,255},
            }, -1, -1),
            new MinecraftInfo(134,  new[]{
                new byte[]{  0,  1,  1},
                new byte[]{  1,  1,  1},
                new byte[]{255,  1,255},
            }, -1, -1),
            new MinecraftInfo(388,  new[]{
                new byte[]{255,  1,255},
                new byte[]{  1,  1,  1},
                new byte[]{255,  1,255},
            }, -1, -1),
            new MinecraftInfo(133,  new[]{
                new byte[]{255,  0,255},
                new byte[]{  1,  1,  1},
                new byte[]{255,255,255},
            }, -1, -1),
            new MinecraftInfo(515,  new[]{
                new byte[]{255,  1,255},
                new byte[]{  1,  1,  1},
                new byte[]{255,  0,255},
            }, -1, -1),
        };
    }
}
