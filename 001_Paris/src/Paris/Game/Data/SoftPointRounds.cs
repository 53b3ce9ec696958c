/*
 * Defines a basic ammunition part with 100 at stat index 0 and 1 at index 7. Each read of Stats
 * hands out a fresh copy, and the minimum inventory quantity is 1.
 */
namespace Paris.Game.Data
{
    public class SoftPointRounds : AmmunitionPartInfo
    {
        private static readonly float[] m_stats = new float[] { 100, 0, 0, 0, 0, 0, 0, 1 };

        public override int NameLocID { get { return 1047; } }
        public override int DescriptionLocID { get { return 1048; } }
        public override float[] Stats { get { return (float[])m_stats.Clone(); } }
        public override int MinimumInventoryQty { get { return 1; } }
    }
}
