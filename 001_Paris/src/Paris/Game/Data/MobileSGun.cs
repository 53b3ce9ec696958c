/*
 * Defines the Mobile S Gun burst assault rifle through its constructor. It sets IDs, stats (damage
 * 395, clip size 32, reload 100), three base materials and a six-slot per-part list where only the
 * first three slots name a material.
 */
namespace Paris.Game.Data
{
    public class MobileSGun : GunData
    {
        #region Constructor
        public MobileSGun()
        {
            NameLocID = 1669;
            DescriptionLocID = 1774;
            TriggerType = ShotType.Burst;

            this.GunType = GunType.AssaultRifle;

            //DAMAGE, RANGE, SPRAY, DRAIN, CRIT_CHANCE, CLIP_SIZE, RELOAD, FPS
            Stats = new float[] { 395, 0, 2, 16, 2.2f, 32, 100, 2.9f };

            // Three materials: Adamantite 9, QualitySpring 6 and ImperialAlloy 3.
            MaterialsNeeded = new MaterialRequirement[]
                {
                    new MaterialRequirement(ItemType.Adamantite, 9),
                    new MaterialRequirement(ItemType.QualitySpring, 6),
                    new MaterialRequirement(ItemType.ImperialAlloy, 3),
                };
            // QualitySilicon, QualityGlass and QualityTitanium (2 each) fill slots one to three,
            // and MaterialRequirement.None fills slots four to six, keeping the length at six.
            MaterialNeededByPart = new MaterialRequirement[]
                {
                    new MaterialRequirement( ItemType.QualitySilicon, 2 ),
                    new MaterialRequirement( ItemType.QualityGlass, 2 ),
                    new MaterialRequirement( ItemType.QualityTitanium, 2 ),
                    MaterialRequirement.None,
                    MaterialRequirement.None,
                    MaterialRequirement.None
                };       
        }
        #endregion
    }
}
