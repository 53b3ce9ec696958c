/*
 * Receiver part that only overrides the base receiver's animation ID, setting it to 101.
 */
namespace Paris.Game.Data
{

        public class AbsoluteZeroReceiver : ReceiverPartInfo
        {

            public override int AnimationID
            {
                get { return 101; }
            }
        }
}
