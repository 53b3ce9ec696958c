/*
 * Magazine part reusing the STANAG magazine animation; everything else is inherited.
 */
using Paris.AnimationData;

namespace Paris.Game.Data
{
	public class SteelAssaultMagazine : MagazinePartInfo
	{
		public override int AnimationID { get { return (int)MagazineAnimList.Magazinestanag; } }
	}
}
