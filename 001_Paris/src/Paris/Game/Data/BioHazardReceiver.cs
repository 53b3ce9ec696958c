/*
 * MachinGunReceiverPartInfo subclass with animation ID 8, magazine animation ID 5, and a magazine
 * priority read from the Over priority level.
 */
namespace Paris.Game.Data
{
	public class BioHazardReceiver : MachinGunReceiverPartInfo
	{
		// Public Methods
		public override int AnimationID { get { return 8; } }
		public override int MagazineAnimationID { get { return 5; } }

		public override float MagazinePriority { get { return GunDataExtensions.GetValue(GunPartInfo.GunPartPriority.Over); } }
	}
}
