/*
 * MachinGunReceiverPartInfo subclass that only overrides its animation ID, returning 63.
 */
namespace Paris.Game.Data
{
	public class PythonReceiver : MachinGunReceiverPartInfo
	{
		// Public Methods
		public override int AnimationID { get { return 63; } }
	}
}
