/*
 * Magazine part that overrides only its animation; every other value is inherited.
 */
using Paris.AnimationData;

namespace Paris.Game.Data
{
	// King Cobra magazine
	public class KingCobraMagazine : MagazinePartInfo
	{
		public override int AnimationID { get { return (int)MagazineAnimList.Magazinekingcobra; } }
	}
}
