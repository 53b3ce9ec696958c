/*
 * Machine-gun receiver that sets both its receiver animation ID and its magazine animation ID to
 * 1, and keeps every other inherited default.
 */
namespace Paris.Game.Data
{

        public class ApocalypseReceiver : MachinGunReceiverPartInfo
        {
     
            public override int AnimationID
            {
                    get { return 1; }
            }
            public override int MagazineAnimationID
            {
                get { return 1; }
            }
  
        }
}
