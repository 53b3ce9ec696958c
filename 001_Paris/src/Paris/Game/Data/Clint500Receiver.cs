/*
 * Receiver with animation ID 14 whose active reload uses the Hard profile.
 */
namespace Paris.Game.Data
{
	public class Clint500Receiver : ReceiverPartInfo
	{
		// Public Methods
		public override int AnimationID { get { return 14; } }
		public override GunPartInfo.ActiveReloadInfo ActiveReload { get { return GunDataExtensions.GetInfo(GunPartInfo.ActiveReloadInfo.Profiles.Hard); } }
	}
}
