/*
 * Receiver with animation ID 11, a minimum inventory quantity of 1, and the Easy active-reload
 * profile.
 */
namespace Paris.Game.Data
{
	public class Bolt45Receiver : ReceiverPartInfo
	{
		// Public Methods
		public override int AnimationID { get { return 11; } }
		public override int MinimumInventoryQty { get { return 1; } }
		public override GunPartInfo.ActiveReloadInfo ActiveReload { get { return GunDataExtensions.GetInfo(GunPartInfo.ActiveReloadInfo.Profiles.Easy); } }
	}
}
