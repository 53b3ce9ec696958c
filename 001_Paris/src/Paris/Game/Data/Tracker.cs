/*
 * Fills GunData for a semi-automatic handgun with one Homing ammunition upgrade, writing its
 * fields after base() runs.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Game;

namespace Paris.Game.Data
{
    public class Tracker : GunData
    {
        public Tracker()
            : base()
        {
            NameLocID = 1706;
            DescriptionLocID = 1811;
            TriggerType = ShotType.SemiAutomatic;
            GunType = GunType.HandGun;
            AmmoUpgrades = new AmmunitionTypeUpgrade[1]
            {
            new AmmunitionTypeUpgrade(AmmunitionType.Homing, 100)
            };
            // Four requirements totalling 20 units (8 + 6 + 5 + 1), with the IronMuzzle needed
            // once.
            MaterialsNeeded = new MaterialRequirement[4]
            {
            new MaterialRequirement(ItemType.StainlessSteel, 8),
            new MaterialRequirement(ItemType.Galena, 6),
            new MaterialRequirement(ItemType.Fiberglass, 5),
            new MaterialRequirement(ItemType.IronMuzzle,1)
            };

            // Eight values in fixed positions, matching the declared size.
            Stats = new float[8]
            {
            450f,0f,1f,16f,1.1f,8f,85f,1f
            };
        }
    }
}
