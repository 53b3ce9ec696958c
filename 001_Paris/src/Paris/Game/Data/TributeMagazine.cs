/*
 * Magazine part with its own animation that swaps the default active-reload profile for
 * EasyPerfect.
 */
using Paris.AnimationData;

namespace Paris.Game.Data
{
	public class TributeMagazine : MagazinePartInfo
	{
		public override int AnimationID { get { return (int)MagazineAnimList.Magazinetribute; } }
		public override ActiveReloadInfo ActiveReload { get{ return ActiveReloadInfo.Profiles.EasyPerfect.GetInfo(); } }
	}
}
