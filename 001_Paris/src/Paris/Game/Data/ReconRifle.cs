/*
 * Fills GunData for a semi-automatic sniper with a single Pierce ammunition upgrade, all in the
 * constructor after base().
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Game;

namespace Paris.Game.Data
{
    public class ReconRifle : GunData
    {
        public ReconRifle()
            : base()
        {
            NameLocID = 1680;
            DescriptionLocID = 1785;
            TriggerType = ShotType.SemiAutomatic;
            GunType = GunType.Sniper;
            AmmoUpgrades = new AmmunitionTypeUpgrade[1]
            {
            new AmmunitionTypeUpgrade(AmmunitionType.Pierce, 100)
            };
            // 30 units across four types (10 + 10 + 5 + 5). No per-slot list is set, so
            // MaterialNeededByPart keeps the base constructor's value.
            MaterialsNeeded = new MaterialRequirement[4]
            {
            new MaterialRequirement(ItemType.Aluminum, 10),
            new MaterialRequirement( ItemType.Brass, 10 ),
            new MaterialRequirement(ItemType.Glass, 5),
            new MaterialRequirement(ItemType.Lead, 5)
            };
            Stats = new float[8]
            {
            450f,0f,3f,16f,3.2f,7f,90f,7.6f
            };
        }
    }
}
