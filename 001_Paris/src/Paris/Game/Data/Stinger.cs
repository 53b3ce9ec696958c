/*
 * Fills GunData for an automatic submachine gun with one Pierce ammunition upgrade, assigning each
 * field after the base constructor runs.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Game;

namespace Paris.Game.Data
{
    public class Stinger : GunData
    {
        public Stinger()
            : base()
        {
            NameLocID = 1698;
            DescriptionLocID = 1803;
            TriggerType = ShotType.Automatic;
            GunType = GunType.SubMachineGun;
            AmmoUpgrades = new AmmunitionTypeUpgrade[1]
            {
            new AmmunitionTypeUpgrade(AmmunitionType.Pierce, 100)
            };
            // Four requirements totalling 22 units (10 + 6 + 4 + 2).
            MaterialsNeeded = new MaterialRequirement[4]
            {
            new MaterialRequirement(ItemType.Fiberglass, 10),
            new MaterialRequirement(ItemType.Glass, 6),
            new MaterialRequirement(ItemType.Tungsten,4),
            new MaterialRequirement(ItemType.TitanPlate,2)
            };

            // Exactly eight positional values, as the declared size demands.
            Stats = new float[8]
            {
            215f,0f,1f,14f,2.1f,28f,65f,3.7f
            };



        }
    }
}
