/*
 * Magazine part with its own animation that replaces the default active-reload profile with
 * EasyPerfect.
 */
using Paris.AnimationData;

namespace Paris.Game.Data
{
	public class SabotageMagazine : MagazinePartInfo
	{
		public override int AnimationID { get { return (int)MagazineAnimList.Magazinesabotage; } }
		public override ActiveReloadInfo ActiveReload { get{ return ActiveReloadInfo.Profiles.EasyPerfect.GetInfo(); } }
	}
}
