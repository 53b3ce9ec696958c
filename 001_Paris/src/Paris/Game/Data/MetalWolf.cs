/*
 * Defines the Metal Wolf incendiary burst assault rifle through its constructor. It sets IDs,
 * stats (damage 365, range 100, clip size 36), three base materials and a six-slot per-part list
 * with two empty slots.
 */
namespace Paris.Game.Data
{
    public class MetalWolf : GunData
    {
        #region Constructor
        public MetalWolf()
        {
            NameLocID = 1665;
            DescriptionLocID = 1770;
            TriggerType = ShotType.Burst;

            this.GunType = GunType.AssaultRifle;

            ELMType = ElementalType.Incendiary;

            //DAMAGE, RANGE, SPRAY, DRAIN, CRIT_CHANCE, CLIP_SIZE, RELOAD, FPS
            Stats = new float[] { 365, 100, 2, 15, 2.3f, 36, 90, 3f };

            // Three materials: QualityTitanium 16, Titanium 4 and Adamantite 4.
            MaterialsNeeded = new MaterialRequirement[]
                {
                    new MaterialRequirement(ItemType.QualityTitanium, 16),
                    new MaterialRequirement(ItemType.Titanium, 4),
                    new MaterialRequirement(ItemType.Adamantite, 4),
                };
            // TitaniumBone appears in slots three and five as separate positional entries. Slots
            // four and six hold MaterialRequirement.None.
            MaterialNeededByPart = new MaterialRequirement[]
                {
                    new MaterialRequirement( ItemType.FusionCore, 2 ),
                    new MaterialRequirement( ItemType.MoleculePhaser, 1 ),
                    new MaterialRequirement( ItemType.TitaniumBone, 1 ),
                    MaterialRequirement.None,
                    new MaterialRequirement( ItemType.TitaniumBone, 1 ),
                    MaterialRequirement.None
                };       
        }
        #endregion
    }
}
