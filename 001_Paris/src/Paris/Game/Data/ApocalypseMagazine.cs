/*
 * Magazine part that only overrides AnimationID, returning 1, inheriting everything else.
 */
namespace Paris.Game.Data
{
    public class ApocalypseMagazine : MagazinePartInfo
    {
        public override int AnimationID
        {
            get { return 1; }
        }
    }
}
