/*
 * Magazine part that overrides only its animation; every other value is inherited.
 */
using Paris.AnimationData;

namespace Paris.Game.Data
{
	// quantum raider
	public class QuantumRaiderMagazine : MagazinePartInfo
	{
		public override int AnimationID { get { return (int)MagazineAnimList.Magazinequantumraider; } }
	}
}
