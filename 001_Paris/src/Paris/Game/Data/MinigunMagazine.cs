/*
 * Magazine part with AnimationID 24 whose active reload comes from the HardPerfect profile's
 * GetInfo on each read.
 */
namespace Paris.Game.Data
{
    public class MinigunMagazine : MagazinePartInfo
    {
        public override int AnimationID
        {
            get { return 24; }
        }

        public override GunPartInfo.ActiveReloadInfo ActiveReload
        {
            get
            {
                return GunPartInfo.ActiveReloadInfo.Profiles.HardPerfect.GetInfo();
            }
        }
    }
}
