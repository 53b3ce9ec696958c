/*
 * Assigns the data of a cryogenic semi-automatic handgun to the inherited GunData fields; the
 * constructor is the whole of the type's behavior.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Game;

namespace Paris.Game.Data
{
    public class Regulator : GunData
    {
        public Regulator()
            : base()
        {
            NameLocID = 3945;
            DescriptionLocID = 3946;
            TriggerType = ShotType.SemiAutomatic;

            GunType = GunType.HandGun;
            ELMType = ElementalType.Cryogenic;
            AmmoUpgrades = new AmmunitionTypeUpgrade[1]
            {
            new AmmunitionTypeUpgrade(AmmunitionType.Pierce, 100)
            };
            // 22 units across three types: 12 quality aluminum, 6 nitrogen and 4 fiberglass.
            MaterialsNeeded = new MaterialRequirement[3]
            {
            new MaterialRequirement(ItemType.QualityAluminum, 12),
            new MaterialRequirement(ItemType.Nitrogen, 6),
            new MaterialRequirement(ItemType.Fiberglass, 4)
            };
            // Only the first two of six slots hold a requirement. The four None entries pad the
            // array to its declared length of six, which the compiler enforces.
            MaterialNeededByPart = new MaterialRequirement[6]
            {
            new MaterialRequirement(ItemType.Silicon, 4),
            new MaterialRequirement(ItemType.Tungsten, 2),
            MaterialRequirement.None,
            MaterialRequirement.None,
            MaterialRequirement.None,
            MaterialRequirement.None
            };

            Stats = new float[8]
            {
            420f,190f,1f,16f,1.4f,8f,85f,1.6f
            };


        }
    }
}
