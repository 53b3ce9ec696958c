/*
 * Receiver with animation ID 43, a muzzle offset of (43, 22) as an XNA Vector2, and the Easy
 * active-reload profile.
 */
using Microsoft.Xna.Framework;

namespace Paris.Game.Data
{
	public class KleinP8Receiver : ReceiverPartInfo
	{
		// Public Methods
		public override int AnimationID { get { return 43; } }
		public override Vector2 MuzzleOffset { get { return new Vector2(43, 22); } }
		public override GunPartInfo.ActiveReloadInfo ActiveReload { get { return GunDataExtensions.GetInfo(GunPartInfo.ActiveReloadInfo.Profiles.Easy); } }
	}

}
