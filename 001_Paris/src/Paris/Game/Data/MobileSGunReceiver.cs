/*
 * ReceiverPartInfo subclass that only overrides its animation ID, returning 55.
 */
namespace Paris.Game.Data
{
	public class MobileSGunReceiver : ReceiverPartInfo
	{
		// Public Methods
		public override int AnimationID { get { return 55; } }
	}
}
