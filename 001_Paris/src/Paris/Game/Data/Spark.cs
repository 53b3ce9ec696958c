/*
 * Sets an electrical semi-automatic handgun's data in its constructor; no ammunition upgrade or
 * per-slot materials are assigned here.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Game;

namespace Paris.Game.Data
{
    public class Spark : GunData
    {
        public Spark()
            : base()
        {
            NameLocID = 1690;
            DescriptionLocID = 1795;
            TriggerType = ShotType.SemiAutomatic;
            GunType = GunType.HandGun;
            
            ELMType = ElementalType.Electrical;
            // Four requirements totalling 25 units (12 + 6 + 6 + 1), with a single GunCapacitor.
            MaterialsNeeded = new MaterialRequirement[4]
            {
            new MaterialRequirement(ItemType.Aluminum, 12),
            new MaterialRequirement(ItemType.Lithium, 6),
            new MaterialRequirement(ItemType.Rubber, 6),
            new MaterialRequirement(ItemType.GunCapacitor, 1)
            };

            // Exactly eight values, matching the declared array size.
            Stats = new float[8]
            {
            340f,260f,1f,16f,1.7f,10f,85f,1.3f
            };




        }
    }
}
