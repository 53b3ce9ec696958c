/*
 * MachinGunReceiverPartInfo subclass with animation ID 54, magazine animation ID 24 and the
 * HardPerfect active-reload profile.
 */
namespace Paris.Game.Data
{
	public class MinigunReceiver : MachinGunReceiverPartInfo
	{
		// Public Methods
		public override int AnimationID { get { return 54; } }
		public override int MagazineAnimationID { get { return 24; } }
		public override GunPartInfo.ActiveReloadInfo ActiveReload { get { return GunDataExtensions.GetInfo(GunPartInfo.ActiveReloadInfo.Profiles.HardPerfect); } }
	}
}
