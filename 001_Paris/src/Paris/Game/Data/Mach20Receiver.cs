/*
 * Receiver with animation ID 47 and a muzzle offset of (47, 22).
 */
using Microsoft.Xna.Framework;

namespace Paris.Game.Data
{
	public class Mach20Receiver : ReceiverPartInfo
	{
		// Public Methods
		public override int AnimationID { get { return 47; } }
		public override Vector2 MuzzleOffset { get { return new Vector2(47, 22); } }
	}

}
