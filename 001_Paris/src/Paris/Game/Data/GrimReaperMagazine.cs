/*
 * Magazine part that only overrides AnimationID, returning 53, inheriting everything else.
 */
namespace Paris.Game.Data
{
    public class GrimReaperMagazine : MagazinePartInfo
    {
        public override int AnimationID
        {
            get { return 53; }
        }
    }
}
