/*
 * Defines the OCP90 automatic submachine gun through its constructor. It sets IDs, stats (damage
 * 360, clip size 50, reload 95), three quality-grade base materials and a six-slot per-part list.
 */
namespace Paris.Game.Data
{
    public class OCP90 : GunData
    {
        #region Constructor
        public OCP90()
        {
            NameLocID = 1671;
            DescriptionLocID = 1776;
            TriggerType = ShotType.Automatic;

            this.GunType = GunType.SubMachineGun;

            //DAMAGE, RANGE, SPRAY, DRAIN, CRIT_CHANCE, CLIP_SIZE, RELOAD, FPS
            Stats = new float[] { 360, 0, 1, 15, 2.2f, 50, 95, 2.6f };

            // Three materials: QualityPolymer 16, QualitySteel 8 and QualitySpring 4.
            MaterialsNeeded = new MaterialRequirement[]
                {
                    new MaterialRequirement(ItemType.QualityPolymer, 16),
                    new MaterialRequirement(ItemType.QualitySteel, 8),
                    new MaterialRequirement(ItemType.QualitySpring, 4),
                };
            // IneffableOrgan and Chromium fill slots one and two, slot three is
            // MaterialRequirement.None, QualityBolt and QualityAramid fill slots four and five,
            // and slot six is None.
            MaterialNeededByPart = new MaterialRequirement[]
                {
                    new MaterialRequirement( ItemType.IneffableOrgan, 1 ),
                    new MaterialRequirement( ItemType.Chromium, 4 ),
                    MaterialRequirement.None,
                    new MaterialRequirement( ItemType.QualityBolt, 2 ),
                    new MaterialRequirement( ItemType.QualityAramid, 2 ),
                    MaterialRequirement.None
                };       
        }
        #endregion
    }
}
