/*
 * Magazine part returning AnimationID 10 and an ammunition upgrade list giving Fragment and
 * LeadShot -25 each.
 */
namespace Paris.Game.Data
{
    public class FlamethrowerMagazine : MagazinePartInfo
    {
        public override int AnimationID
        {
            get { return 10; }
        }

        public override AmmunitionTypeUpgrade[] AmmTypeUpgrade
        {
            get 
            {
                // A new two-entry array is built on every read, so a caller that edits it changes
                // no shared copy.
                AmmunitionTypeUpgrade[] upgrade = new AmmunitionTypeUpgrade[2];
                upgrade[0] = new AmmunitionTypeUpgrade(AmmunitionType.Fragment, -25);
                upgrade[1] = new AmmunitionTypeUpgrade(AmmunitionType.LeadShot, -25);
                return upgrade; 
            }
        }
    }
}
