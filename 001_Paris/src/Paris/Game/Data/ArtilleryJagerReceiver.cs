/*
 * Receiver part with animation ID 4 and a fixed muzzle offset of (44, 22), so the base class's
 * cached ComputeMuzzleOffset path is never reached through MuzzleOffset.
 */
using Microsoft.Xna.Framework;

namespace Paris.Game.Data
{

        public class ArtilleryJagerReceiver : ReceiverPartInfo
        {
            public override int AnimationID
            {
                get { return 4; }
            }
            public override Vector2 MuzzleOffset
            {
                get { return new Vector2(44, 22); }
            }

 
        }
}
