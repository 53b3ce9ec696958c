/*
 * Magazine part that only overrides AnimationID, returning 4, inheriting everything else.
 */
namespace Paris.Game.Data
{
    public class BerserkerMagazine : MagazinePartInfo
    {
        public override int AnimationID
        {
            get { return 4; }
        }
    }
}
