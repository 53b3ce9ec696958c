/*
 * Receiver part that only overrides the base receiver's animation ID, setting it to 3.
 */
namespace Paris.Game.Data
{

        public class ArmyLeaderReceiver : ReceiverPartInfo
        {
            public override int AnimationID
            {
                get { return 3; }
            }

 
        }
}
