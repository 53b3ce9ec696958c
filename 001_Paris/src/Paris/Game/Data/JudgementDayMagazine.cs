/*
 * Magazine part that only overrides AnimationID, returning 54, inheriting everything else.
 */
namespace Paris.Game.Data
{
    public class JudgementDayMagazine : MagazinePartInfo
    {
        public override int AnimationID
        {
            get { return 54; }
        }
    }
}
