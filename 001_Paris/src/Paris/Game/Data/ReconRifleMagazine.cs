/*
 * Magazine part with its own animation that swaps the default active-reload profile for Easy.
 */
using Paris.AnimationData;

namespace Paris.Game.Data
{
	public class ReconRifleMagazine : MagazinePartInfo
	{
		public override int AnimationID { get { return (int)MagazineAnimList.Magazinereconrifle; } }
		public override ActiveReloadInfo ActiveReload { get{ return ActiveReloadInfo.Profiles.Easy.GetInfo(); } }
	}
}
