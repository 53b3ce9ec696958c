/*
 * Magazine part with its own animation that replaces the default active-reload profile with Easy.
 */
using Paris.AnimationData;

namespace Paris.Game.Data
{
	// Kickmaster
	public class KickMasterMagazine : MagazinePartInfo
	{
		public override int AnimationID { get { return (int)MagazineAnimList.Magazinekickmaster; } }
		public override ActiveReloadInfo ActiveReload { get{ return ActiveReloadInfo.Profiles.Easy.GetInfo(); } }
	}
}
