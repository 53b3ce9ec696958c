/*
 * Defines the Peashooter semi-automatic handgun. The constructor sets IDs, stats with damage 10,
 * crit chance 0 and clip size 1, and four base materials. Three overrides return fixed Peashot
 * sound IDs for reload, out-of-ammo and shooting, with no random choice, unlike the Mew guns.
 */
namespace Paris.Game.Data
{
    public class Peashooter : GunData
    {
        #region Constructor
        public Peashooter()
        {
            NameLocID = 1674;
            DescriptionLocID = 1779;
            TriggerType = ShotType.SemiAutomatic;

            this.GunType = GunType.HandGun;

            //DAMAGE, RANGE, SPRAY, DRAIN, CRIT_CHANCE, CLIP_SIZE, RELOAD, FPS
            Stats = new float[] { 10, 0, 1, 16, 0, 1, 100, 2.5f };

            // Four materials: Steel 8, Aluminum 4, Lithium 2 and Silicon 2.
            MaterialsNeeded = new MaterialRequirement[]
                {
                    new MaterialRequirement(ItemType.Steel, 8),
                    new MaterialRequirement(ItemType.Aluminum, 4),
                    new MaterialRequirement(ItemType.Lithium, 2),
                    new MaterialRequirement(ItemType.Silicon, 2),
                };          
        }
        #endregion

        #region Properties
        /// <summary>
        /// Constant reload sound specific to this gun, replacing the base class choice.
        /// </summary>
        protected override SndID SoundForReload
        {
            get
            {
                return SndID.GunSpecial_Peashot_Reload;
            }
        }

        /// <summary>
        /// Constant out-of-ammo sound for this gun.
        /// </summary>
        protected override SndID SoundForOutOfAmmo
        {
            get
            {
                return SndID.GunSpecial_Peashot_OoA;
            }
        }

        protected override SndID SoundForShoot
        {
            get
            {
                // A single fixed shot ID, so every shot uses the same sound. MewGray and MewOrange
                // instead add a random offset.
                return SndID.GunSpecial_Peashot_Shot;
            }
        }
        #endregion
    }
}
