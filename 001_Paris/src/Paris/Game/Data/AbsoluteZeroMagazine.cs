/*
 * Magazine part that overrides only its animation; everything else is inherited.
 */
using Paris.AnimationData;

namespace Paris.Game.Data
{
	public class AbsoluteZeroMagazine : MagazinePartInfo
	{
		public override int AnimationID { get { return (int)MagazineAnimList.Magazineabsolutezero; } }
	}
}
