/*
 * Receiver with animation ID 22 whose default magazine is the STANAGMagazine item looked up
 * through ItemData.
 */
namespace Paris.Game.Data
{
	public class FACommandoReceiver : ReceiverPartInfo
	{
		// Public Methods
		public override int AnimationID { get { return 22; } }

		public override MagazinePartInfo DefaultMagazine { get { return ItemData.GetItemInfo<MagazinePartInfo>(ItemType.STANAGMagazine); } }
	}
}
