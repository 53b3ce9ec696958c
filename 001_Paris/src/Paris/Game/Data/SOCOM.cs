/*
 * Gives a semi-automatic handgun its data through the constructor, leaving element, ammunition
 * upgrades and per-slot materials at the base constructor's values.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Game;

namespace Paris.Game.Data
{
    public class SOCOM : GunData
    {
        public SOCOM()
            : base()
        {
            NameLocID = 1689;
            DescriptionLocID = 1794;
            TriggerType = ShotType.SemiAutomatic;
            GunType = GunType.HandGun;
            // Four requirements totalling 22 units (10 + 6 + 4 + 2).
            MaterialsNeeded = new MaterialRequirement[4]
            {
            new MaterialRequirement(ItemType.QualityAluminum, 10),
            new MaterialRequirement(ItemType.Tungsten, 6),
            new MaterialRequirement(ItemType.Chromium, 4),
            new MaterialRequirement(ItemType.RegularBolt, 2)
            };
            // The second value is written as the int literal 0, which converts implicitly to 0f in
            // this float array.
            Stats = new float[8]
            {
            430f,0,1f,16f,1.2f,12f,95f,1.45f
            };

        }
    }
}
