/*
 * MachinGunReceiverPartInfo subclass with fixed animation ID 71 and magazine animation ID 34.
 */
namespace Paris.Game.Data
{
	public class SentinelReceiver : MachinGunReceiverPartInfo
	{
		// Public Methods
		public override int AnimationID { get { return 71; } }
		public override int MagazineAnimationID { get { return 34; } }
	}
}
