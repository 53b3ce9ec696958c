/*
 * Sets a semi-automatic sniper's data in the constructor, including two ammunition upgrades and a
 * six-slot material list.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Game;

namespace Paris.Game.Data
{
    public class Sabotage : GunData
    {
        public Sabotage()
            : base()
        {
            NameLocID = 1683;
            DescriptionLocID = 1788;
            TriggerType = ShotType.SemiAutomatic;
            GunType = GunType.Sniper;
            // Two upgrade entries, Large then Pierce, both with the same value of 100. The array
            // size 2 must match the number of entries listed.
            AmmoUpgrades = new AmmunitionTypeUpgrade[2]
            {
            new AmmunitionTypeUpgrade(AmmunitionType.Large, 100),
            new AmmunitionTypeUpgrade(AmmunitionType.Pierce, 100)
            };
            // Three requirements totalling 30 units (15 + 10 + 5).
            MaterialsNeeded = new MaterialRequirement[3]
            {
            new MaterialRequirement(ItemType.Titanium, 15),
            new MaterialRequirement(ItemType.Steel, 10),
            new MaterialRequirement(ItemType.Polymer, 5)
            };
            // Five slots each name a different item and the sixth is None, so the array keeps all
            // six positions.
            MaterialNeededByPart = new MaterialRequirement[6]
            {
            new MaterialRequirement(ItemType.DoomsdayPlate, 2),
            new MaterialRequirement(ItemType.Chromium, 4),
            new MaterialRequirement(ItemType.RegularSpring, 2),
            new MaterialRequirement(ItemType.Glass, 4),
            new MaterialRequirement(ItemType.Rubber, 4),
            MaterialRequirement.None
            };
            Stats = new float[8]
            {
            730f,0f,3f,16f,2.6f,10f,100f,10f
            };

        }
    }
}
