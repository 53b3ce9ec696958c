/*
 * Magazine part that only overrides AnimationID, returning 3, inheriting everything else.
 */
namespace Paris.Game.Data
{
    public class AvalancheMagazine : MagazinePartInfo
    {
        public override int AnimationID
        {
            get { return 3; }
        }
    }
}
