/*
 * Magazine part that only overrides AnimationID, returning 6, inheriting everything else.
 */
namespace Paris.Game.Data
{
    public class BulldozerMagazine : MagazinePartInfo
    {
        public override int AnimationID
        {
            get { return 6; }
        }
    }
}
