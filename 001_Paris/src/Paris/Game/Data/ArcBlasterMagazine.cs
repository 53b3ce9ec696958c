/*
 * Magazine part that only overrides AnimationID, returning 51, inheriting everything else.
 */
namespace Paris.Game.Data
{
    public class ArcBlasterMagazine : MagazinePartInfo
    {
        public override int AnimationID
        {
            get { return 51; }
        }
    }
}
