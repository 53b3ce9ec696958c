/*
 * Magazine part with AnimationID 13 whose active reload comes from the VeryHard profile's GetInfo
 * on each read.
 */
namespace Paris.Game.Data
{
    public class GrinderMagazine : MagazinePartInfo
    {
        public override int AnimationID
        {
            get { return 13; }
        }

        public override GunPartInfo.ActiveReloadInfo ActiveReload
        {
            get
            {
                return GunPartInfo.ActiveReloadInfo.Profiles.VeryHard.GetInfo();
            }
        }
    }
}
