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
            mComputedStats = new float[8];
            mComputedStats[(int)Stat.AmmTypes] = 0f;
            mComputedStats[(int)Stat.FireRate] = this.Gun.Stats[(int)Stat.FireRate] * this.GetPartRatio(PartStats.ELM);
            mComputedStats[(int)Stat.Power] = 0f;
            mComputedStats[(int)Stat.Precision] = 0f;
            mComputedStats[(int)Stat.Reload] = 0f;
            mComputedStats[(int)Stat.Ergonomy] = 0f;
            mComputedStats[(int)Stat.Accuracy] = this.Gun.Stats[(int)Stat.Accuracy] * this.GetPartRatio(PartStats.ACC);
            mComputedStats[(int)Stat.Weight] = this.Gun.Stats[(int)Stat.Weight] * this.GetPartRatio(PartStats.WT);

            BarrelPartInfo barrel = this.Gun.GunParts.Where(g => g is BarrelPartInfo).FirstOrDefault() as BarrelPartInfo;
            if (barrel != null)
            {
                mComputedStats[(int)Stat.Accuracy] -= barrel.Stats[(int)Stat.Accuracy] * this.GetPartRatio(PartStats.ACC);
            }
        }
	}
}
