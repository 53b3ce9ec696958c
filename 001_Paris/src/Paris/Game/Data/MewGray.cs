/*
 * Defines the MewGray burst assault rifle with meat and pelt crafting materials. It overrides
 * three GunData sound properties: reload and out-of-ammo return fixed cat sound IDs, and shoot
 * picks a cat shot sound through a random offset.
 */
namespace Paris.Game.Data
{
    public class MewGray : GunData
    {
        #region Constructor
        public MewGray()
        {
            NameLocID = 1666;
            DescriptionLocID = 1771;
            TriggerType = ShotType.Burst;

            this.GunType = GunType.AssaultRifle;

            //DAMAGE, RANGE, SPRAY, DRAIN, CRIT_CHANCE, CLIP_SIZE, RELOAD, FPS
            Stats = new float[] { 245, 0, 0, 14, 1.1f, 12, 100, 3.2f };

            MaterialsNeeded = new MaterialRequirement[]
                {
                    new MaterialRequirement(ItemType.Pelt, 8),
                    new MaterialRequirement(ItemType.SmallMeat, 6),
                    new MaterialRequirement(ItemType.QualityAluminum, 4),
                    new MaterialRequirement(ItemType.MediumMeat, 3),
                };
        }
        #endregion

        #region Properties

        /// <summary>
        /// Constant cat reload sound, replacing the base class's reload sound for this gun.
        /// </summary>
        protected override SndID SoundForReload
        {
            get
            {
                return SndID.GunSpecial_Cat_Reload;
            }
        }

        protected override SndID SoundForOutOfAmmo
        {
            get
            {
                return SndID.GunSpecial_Cat_OoA;
            }
        }

        /// <summary>
        /// Reading this property consumes a random number on every access, so the result can differ
        /// between reads.
        /// </summary>
        protected override SndID SoundForShoot
        {
            get
            {
                int rand = ParisMath.GetRandom(0, 1);
                // The random value is added to the underlying enum value of GunSpecial_Cat_Shot01
                // and cast back. An offset of 0 gives Shot01 and an offset of 1 gives the entry
                // numbered one past it.
                return (SndID)(SndID.GunSpecial_Cat_Shot01 + rand);
            }
        }
        #endregion
    }
}
