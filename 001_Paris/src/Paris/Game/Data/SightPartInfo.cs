/*
 * Base for sight parts: it fixes the part type to Sight, priority to Under and AvailableStats to
 * 192, and gives a reach of 60 that subclasses may raise. ComputeStats takes shares of the owning
 * gun's stats, so Gun must be set before it runs.
 */
#region using

using System.Linq;

#endregion using

namespace Paris.Game.Data
{
	public abstract class SightPartInfo : GunPartInfo
	{
        private static readonly int m_availableStats = 192;
        public override WeaponParts PartType
        {
            get { return WeaponParts.Sight; }
        }

        public override float Priority
        {
            get { return GunPartInfo.GunPartPriority.Under.GetValue(); }
        }

        public override int AvailableStats
        {
            get { return m_availableStats; }
        }

        public virtual float MaxSightReach { get { return 60.0f; } }

        protected override void ComputeStats()
        {
            // A fresh eight-slot array per call; only ELM, ACC and WT take a share of the gun's
            // stat through GetPartRatio, and the other slots stay zero.
            mComputedStats = new float[8];
            mComputedStats[(int)PartStats.POW] = 0f;
            mComputedStats[(int)PartStats.ELM] = this.Gun.Stats[(int)PartStats.ELM] * this.GetPartRatio(PartStats.ELM);
            mComputedStats[(int)PartStats.RNG] = 0f;
            mComputedStats[(int)PartStats.SPD] = 0f;
            mComputedStats[(int)PartStats.RLD] = 0f;
            mComputedStats[(int)PartStats.CAP] = 0f;
            mComputedStats[(int)PartStats.ACC] = this.Gun.Stats[(int)PartStats.ACC] * this.GetPartRatio(PartStats.ACC);
            mComputedStats[(int)PartStats.WT] = this.Gun.Stats[(int)PartStats.WT] * this.GetPartRatio(PartStats.WT);

            // The first barrel part on the gun loses its own ACC share: gun ACC 50, barrel ACC 20
            // and ratio 0.5 give 25 - 10 = 15; with no barrel the full share stays.
            BarrelPartInfo barrel = this.Gun.GunParts.Where(g => g is BarrelPartInfo).FirstOrDefault() as BarrelPartInfo;
            if (barrel != null)
            {
                mComputedStats[(int)PartStats.ACC] -= barrel.Stats[(int)PartStats.ACC] * this.GetPartRatio(PartStats.ACC);
            }
        }
	}
}
