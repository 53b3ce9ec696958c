/*
 * Shared base for magazine parts that fixes the part type, Under priority, the exposed-stat mask
 * and the default active-reload profile. ComputeStats fills the stats from the owning Gun, and
 * leaves every stat but reload, capacity and weight at zero.
 */
namespace Paris.Game.Data
{
	public abstract class MagazinePartInfo : GunPartInfo
	{
		/// <summary>
		/// Bit mask with one bit per PartStats value that magazines expose: POW, RLD, CAP and WT.
		/// </summary>
		private static readonly int m_availableStats = (
			(1 << (int)PartStats.POW) |
			(1 << (int)PartStats.RLD) |
			(1 << (int)PartStats.CAP) |
			(1 << (int)PartStats.WT) );

		public override WeaponParts PartType { get { return WeaponParts.Magazine; } }
		public override float Priority { get { return GunPartPriority.Under.GetValue(); } }
		public override int AvailableStats { get { return m_availableStats; } }

		/// <summary>
		/// Subclasses override this to choose another profile, such as Easy or EasyPerfect.
		/// </summary>
		public virtual ActiveReloadInfo ActiveReload { get{ return ActiveReloadInfo.Profiles.Default.GetInfo(); } }

		protected override void ComputeStats ()
		{
			mComputedStats = new float[(int)PartStats.Count];
			mComputedStats[(int)PartStats.POW] = 0;
			mComputedStats[(int)PartStats.ELM] = 0;
			mComputedStats[(int)PartStats.RNG] = 0;
			mComputedStats[(int)PartStats.SPD] = 0;
			// Reads Gun.Stats, so Gun must be set first; a higher rank lowers reload and more gun
			// capacity raises it: rank value 2 with CAP 20 gives 3 * -0.1 + 20 * 0.03 = 0.3.
			mComputedStats[(int)PartStats.RLD] = (((int)RequiredRank) + 1) * -0.1f + Gun.Stats[(int)PartStats.CAP] * 0.03f;
			mComputedStats[(int)PartStats.CAP] = Gun.Stats[(int)PartStats.CAP];
			mComputedStats[(int)PartStats.ACC] = 0;
			// Weight is the gun's weight scaled by the part ratio that GetPartRatio returns for
			// WT.
			mComputedStats[(int)PartStats.WT] = Gun.Stats[(int)PartStats.WT] * GetPartRatio( PartStats.WT );
		}
	}
}
