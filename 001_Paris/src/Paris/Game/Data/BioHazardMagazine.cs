/*
 * Magazine part that only overrides AnimationID, returning 5, inheriting everything else.
 */
namespace Paris.Game.Data
{
    public class BioHazardMagazine : MagazinePartInfo
    {
        public override int AnimationID
        {
            get { return 5; }
        }
    }
}
