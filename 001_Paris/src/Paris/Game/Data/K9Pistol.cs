/*
 * Defines the K9Pistol gun entirely through its constructor, which fills inherited GunData
 * members: localisation IDs, a semi-automatic handgun trigger, the electrical element, an
 * eight-value stats array (damage 320, clip size 8) and a crafting list of four materials.
 */
namespace Paris.Game.Data
{
    public class K9Pistol : GunData
    {
        #region Constructor
        public K9Pistol()
        {
            NameLocID = 1655;
            DescriptionLocID = 1760;
            TriggerType = ShotType.SemiAutomatic;

            ELMType = ElementalType.Electrical;

            //DAMAGE, RANGE, SPRAY, DRAIN, CRIT_CHANCE, CLIP_SIZE, RELOAD, FPS
            Stats = new float[] { 320, 75, 1, 16, 1.5f, 8, 85, 1.25f };

            // Four materials with counts, ending with two BlitzhoundPaw. This constructor sets no
            // MaterialNeededByPart array and no ammo upgrades.
            MaterialsNeeded = new MaterialRequirement[]
                {
                    new MaterialRequirement(ItemType.Polymer, 8),
                    new MaterialRequirement(ItemType.StainlessSteel, 6),
                    new MaterialRequirement(ItemType.Chromium, 2),
                    new MaterialRequirement(ItemType.BlitzhoundPaw, 2)
                };

            this.GunType = GunType.HandGun;
        }
        #endregion
    }
}
