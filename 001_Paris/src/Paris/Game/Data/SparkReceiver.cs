/*
 * Receiver with animation ID 76 whose active reload uses the Easy profile.
 */
namespace Paris.Game.Data
{
	public class SparkReceiver : ReceiverPartInfo
	{
		// Public Methods
		public override int AnimationID { get { return 76; } }
		public override GunPartInfo.ActiveReloadInfo ActiveReload { get { return GunDataExtensions.GetInfo(GunPartInfo.ActiveReloadInfo.Profiles.Easy); } }
	}
}
