/*
 * Receiver with animation ID 21 that reports itself as double-barrelled.
 */
namespace Paris.Game.Data
{
	public class DunaliReceiver : ReceiverPartInfo
	{
		// Public Methods
		public override int AnimationID { get { return 21; } }

		public override bool DoubleBarrel { get { return true; } }
	}
}
