/*
 * Defines the Pulsar electrical automatic submachine gun through its constructor. It sets IDs,
 * stats (damage 165, range 105, clip size 20), three base materials and a six-slot per-part list
 * where only the first three slots name a material.
 */
namespace Paris.Game.Data
{
    public class Pulsar : GunData
    {
        #region Constructor
        public Pulsar()
        {
            NameLocID = 1676;
            DescriptionLocID = 1781;
            TriggerType = ShotType.Automatic;

            this.GunType = GunType.SubMachineGun;

            ELMType = ElementalType.Electrical;

            //DAMAGE, RANGE, SPRAY, DRAIN, CRIT_CHANCE, CLIP_SIZE, RELOAD, FPS
            Stats = new float[] { 165, 105, 1, 16, 1.5f, 20, 80, 3f };

            // Three materials: Titanium 9, QualityCopper 6 and Lithium 3.
            MaterialsNeeded = new MaterialRequirement[]
                {
                    new MaterialRequirement(ItemType.Titanium, 9),
                    new MaterialRequirement(ItemType.QualityCopper, 6),
                    new MaterialRequirement(ItemType.Lithium, 3),
                };
            // FuelCell 2, GunCapacitor 1 and QualityAluminum 2 fill slots one to three.
            // MaterialRequirement.None fills slots four to six so the list keeps six positions.
            MaterialNeededByPart = new MaterialRequirement[]
                {
                    new MaterialRequirement( ItemType.FuelCell, 2 ),
                    new MaterialRequirement( ItemType.GunCapacitor, 1 ),
                    new MaterialRequirement( ItemType.QualityAluminum, 2 ),
                    MaterialRequirement.None,
                    MaterialRequirement.None,
                    MaterialRequirement.None
                }; 
        }
        #endregion
    }
}
