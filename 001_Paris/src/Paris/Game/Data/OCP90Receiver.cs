/*
 * Receiver with animation ID 57, a muzzle offset of (46, 22) as an XNA Vector2, and the VeryHard
 * active-reload profile.
 */
using Microsoft.Xna.Framework;

namespace Paris.Game.Data
{
	public class OCP90Receiver : ReceiverPartInfo
	{
		// Public Methods
		public override int AnimationID { get { return 57; } }
		public override Vector2 MuzzleOffset { get { return new Vector2(46, 22); } }
		public override GunPartInfo.ActiveReloadInfo ActiveReload { get { return GunDataExtensions.GetInfo(GunPartInfo.ActiveReloadInfo.Profiles.VeryHard); } }
	}
}
