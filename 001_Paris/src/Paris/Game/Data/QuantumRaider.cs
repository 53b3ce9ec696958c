/*
 * Holds the data for a burst-fire electrical assault rifle. Every value is assigned after base()
 * runs, so these assignments replace whatever GunData's constructor sets.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Game;

namespace Paris.Game.Data
{
    public class QuantumRaider : GunData
    {
        public QuantumRaider()
            : base()
        {
            NameLocID = 2591;
            DescriptionLocID = 2592;
            TriggerType = ShotType.Burst;
            GunType = GunType.AssaultRifle;
            ELMType = ElementalType.Electrical;
            AmmoUpgrades = new AmmunitionTypeUpgrade[1]
            {
            new AmmunitionTypeUpgrade(AmmunitionType.Homing, 100)
            };
            // Three requirements totalling 25 units: 10 polymer, 10 ceramic and 5 glass.
            MaterialsNeeded = new MaterialRequirement[3]
            {
            new MaterialRequirement(ItemType.QualityPolymer, 10),
            new MaterialRequirement(ItemType.QualityCeramic, 10),
            new MaterialRequirement(ItemType.QualityGlass, 5)
            };
            // Only the last of the six slots is None. The other five each name a different item,
            // so the array holds exactly the six elements its declared size demands.
            MaterialNeededByPart = new MaterialRequirement[6]
            {
            new MaterialRequirement(ItemType.QuantumChip, 2),
            new MaterialRequirement(ItemType.PowerSupply, 1),
            new MaterialRequirement(ItemType.ElectronTank, 1),
            new MaterialRequirement(ItemType.QualityCopper, 2),
            new MaterialRequirement(ItemType.Rubber, 4),
            MaterialRequirement.None
            };

            Stats = new float[8]
            {
            265f,90f,2f,16f,1.5f,24f,95f,3.3f
            };

        }
    }
}
