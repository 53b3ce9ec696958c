/*
 * Receiver with animation ID 39 and a muzzle offset of (49, 22).
 */
using Microsoft.Xna.Framework;

namespace Paris.Game.Data
{
	public class JagerReceiver : ReceiverPartInfo
	{
		public override int AnimationID { get { return 39; } }
		public override Vector2 MuzzleOffset { get { return new Vector2(49, 22); } }
	}

}
