/*
 * Magazine part that only overrides AnimationID, returning 34, inheriting everything else.
 */
namespace Paris.Game.Data
{
    public class SentinelMagazine : MagazinePartInfo
    {
        public override int AnimationID
        {
            get { return 34; }
        }
    }
}
