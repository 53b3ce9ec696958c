/*
 * Defines the MewOrange, a semi-automatic shotgun built from pelt, meat and QualityLead. The
 * constructor sets stats (damage 900, clip size 4) and a LeadShot upgrade. The same three sound
 * overrides as MewGray return fixed cat reload and out-of-ammo IDs and a randomly offset cat shot
 * ID.
 */
namespace Paris.Game.Data
{
    public class MewOrange : GunData
    {
        #region Constructor
        public MewOrange()
        {
            NameLocID = 1667;
            DescriptionLocID = 1772;
            TriggerType = ShotType.SemiAutomatic;

            this.GunType = GunType.Shotgun;

            //DAMAGE, RANGE, SPRAY, DRAIN, CRIT_CHANCE, CLIP_SIZE, RELOAD, FPS
            Stats = new float[] { 900, 0, 0, 16, 1.5f, 4, 100, 3.2f };

            MaterialsNeeded = new MaterialRequirement[]
                {
                    new MaterialRequirement(ItemType.Pelt, 8),
                    new MaterialRequirement(ItemType.SmallMeat, 6),
                    new MaterialRequirement(ItemType.QualityLead, 4),
                    new MaterialRequirement(ItemType.MediumMeat, 3),
                };
            // Length-one upgrade array, LeadShot at 100. It is assigned after the materials, but
            // it is still inside the constructor.
            AmmoUpgrades = new AmmunitionTypeUpgrade[] 
            { 
                new AmmunitionTypeUpgrade(AmmunitionType.LeadShot, 100)
            };
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns the same constant cat reload ID that MewGray uses.
        /// </summary>
        protected override SndID SoundForReload
        {
            get
            {
                return SndID.GunSpecial_Cat_Reload;
            }
        }

        /// <summary>
        /// Constant cat out-of-ammo ID, shared with MewGray.
        /// </summary>
        protected override SndID SoundForOutOfAmmo
        {
            get
            {
                return SndID.GunSpecial_Cat_OoA;
            }
        }

        protected override SndID SoundForShoot
        {
            get
            {
                // A fresh random value is drawn on each read of SoundForShoot.
                int rand = ParisMath.GetRandom(0, 1);
                // Offset arithmetic on the enum: Shot01's value plus the random number, cast back
                // to SndID. An offset of 1 yields the entry numbered one past Shot01.
                return (SndID)(SndID.GunSpecial_Cat_Shot01 + rand);
            }
        }
        #endregion
    }
}
