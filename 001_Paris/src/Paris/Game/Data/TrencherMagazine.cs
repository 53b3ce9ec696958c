/*
 * Magazine part that only overrides AnimationID, returning 47, inheriting everything else.
 */
namespace Paris.Game.Data
{
    public class TrencherMagazine : MagazinePartInfo
    {
        public override int AnimationID
        {
            get { return 47; }
        }
    }
}
