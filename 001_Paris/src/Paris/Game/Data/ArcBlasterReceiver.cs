/*
 * Machine-gun receiver that sets its receiver animation ID to 102 and its magazine animation ID to
 * 51, and keeps every other inherited default.
 */
namespace Paris.Game.Data
{

        public class ArcBlasterReceiver : MachinGunReceiverPartInfo
        {
     
            public override int AnimationID
            {
                    get { return 102; }
            }
            public override int MagazineAnimationID
            {
                get { return 51; }
            }
  
        }
}
