/*
 * MachinGunReceiverPartInfo subclass with animation ID 33, magazine animation ID 13 and the
 * VeryHard active-reload profile.
 */
namespace Paris.Game.Data
{
	public class GrinderReceiver : MachinGunReceiverPartInfo
	{
		// Public Methods
		public override int AnimationID { get { return 33; } }
		public override int MagazineAnimationID { get { return 13; } }
		public override GunPartInfo.ActiveReloadInfo ActiveReload { get { return GunDataExtensions.GetInfo(GunPartInfo.ActiveReloadInfo.Profiles.VeryHard); } }
	}
}
