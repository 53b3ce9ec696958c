/*
 * MachinGunReceiverPartInfo subclass with animation ID 77, the Hard active-reload profile,
 * magazine animation ID 0, and a magazine priority read from the Over priority level.
 */
namespace Paris.Game.Data
{
	public class SpartanReceiver : MachinGunReceiverPartInfo
	{
		// Public Methods
		public override int AnimationID { get { return 77; } }
		public override GunPartInfo.ActiveReloadInfo ActiveReload { get { return GunDataExtensions.GetInfo(GunPartInfo.ActiveReloadInfo.Profiles.Hard); } }

		public override int MagazineAnimationID { get { return 0; } }

		public override float MagazinePriority { get { return GunDataExtensions.GetValue(GunPartInfo.GunPartPriority.Over); } }
	}
}
