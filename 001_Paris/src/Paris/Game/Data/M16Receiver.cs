/*
 * Receiver with animation ID 45, a muzzle offset of (44, 22), and the STANAGMagazine item from
 * ItemData as default magazine.
 */
using Microsoft.Xna.Framework;

namespace Paris.Game.Data
{
	public class M16Receiver : ReceiverPartInfo
	{
		// Public Methods
		public override int AnimationID { get { return 45; } }
		public override Vector2 MuzzleOffset { get { return new Vector2(44, 22); } }

		public override MagazinePartInfo DefaultMagazine { get { return ItemData.GetItemInfo<MagazinePartInfo>(ItemType.STANAGMagazine); } }
	}
}
