namespace Paris.Game.Data
{
	/// <summary>
	/// Base class for every magazine part.
	/// </summary>
	public abstract class MagazinePartInfo : GunPartInfo
	{
		/// <summary>
		/// Bit mask with one bit per PartStats value that magazines expose: HC, RS, RL and WT.
		/// </summary>
		private static readonly int m_availableStats = (
			(1 << (int)PartStats.HC) |
			(1 << (int)PartStats.RS) |
			(1 << (int)PartStats.RL) |
			(1 << (int)PartStats.WT) );

		public override WeaponParts PartType { get { return WeaponParts.Magazine; } }
		public override float Priority { get { return GunPartPriority.Under.GetValue(); } }
		public override int AvailableStats { get { return m_availableStats; } }

		public virtual ActiveReloadInfo ActiveReload { get{ return ActiveReloadInfo.Profiles.Default.GetInfo(); } }

		protected override void ComputeStats ()
		{
			mComputedStats = new float[(int)PartStats.Count];
			mComputedStats[(int)PartStats.HC] = 0;
			mComputedStats[(int)PartStats.EHC] = 0;
			mComputedStats[(int)PartStats.RHD] = 0;
			mComputedStats[(int)PartStats.WS] = 0;
			// For example, a rank index of 2 and a gun RL of 20 give RS = -0.3 + 0.6 = 0.3.
			mComputedStats[(int)PartStats.RS] = (((int)RequiredRank) + 1) * -0.1f + Gun.Stats[(int)PartStats.RL] * 0.03f;
			mComputedStats[(int)PartStats.RL] = Gun.Stats[(int)PartStats.RL];
			mComputedStats[(int)PartStats.MD] = 0;
			// Gun.Stats must already be filled before this runs.
			mComputedStats[(int)PartStats.WT] = Gun.Stats[(int)PartStats.WT] * GetPartRatio( PartStats.WT );
		}
	}
}
