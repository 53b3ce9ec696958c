/*
 * Receiver with animation ID 69 whose active reload uses the EasyPerfect profile.
 */
namespace Paris.Game.Data
{
	public class SabotageReceiver : ReceiverPartInfo
	{
		// Public Methods
		public override int AnimationID { get { return 69; } }
		public override GunPartInfo.ActiveReloadInfo ActiveReload { get { return GunDataExtensions.GetInfo(GunPartInfo.ActiveReloadInfo.Profiles.EasyPerfect); } }
	}
}
