/*
 * Receiver with animation ID 67 whose active reload uses the Hard profile.
 */
namespace Paris.Game.Data
{
	public class RevolterReceiver : ReceiverPartInfo
	{
		// Public Methods
		public override int AnimationID { get { return 67; } }
		public override GunPartInfo.ActiveReloadInfo ActiveReload { get { return GunDataExtensions.GetInfo(GunPartInfo.ActiveReloadInfo.Profiles.Hard); } }
	}
}
