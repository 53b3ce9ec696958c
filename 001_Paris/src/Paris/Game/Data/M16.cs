/*
 * Defines the M16 burst-fire assault rifle. The constructor sets its IDs, an eight-value stats
 * array (damage 375, clip size 20, drain 12), three base materials and a six-slot per-part list
 * with two empty slots.
 */
namespace Paris.Game.Data
{
    public class M16 : GunData
    {
        #region Constructor
        public M16()
        {
            NameLocID = 1659;
            DescriptionLocID = 1764;
            // Burst trigger, the same setting the other assault rifles here use.
            TriggerType = ShotType.Burst;
            this.GunType = GunType.AssaultRifle;

            //DAMAGE, RANGE, SPRAY, DRAIN, CRIT_CHANCE, CLIP_SIZE, RELOAD, FPS
            Stats = new float[] { 375, 0, 2, 12, 1.6f, 20, 85, 3.2f };

            MaterialsNeeded = new MaterialRequirement[]
                {
                    new MaterialRequirement(ItemType.Titanium, 16),
                    new MaterialRequirement(ItemType.Polymer, 8),
                    new MaterialRequirement(ItemType.Steel, 8),
                };
            // MaterialRequirement.None occupies the third and sixth slots. Entries are positional,
            // so RegularBolt sits in the fourth slot, not the third, and removing a None would
            // shift later parts.
            MaterialNeededByPart = new MaterialRequirement[]
                {
                    new MaterialRequirement( ItemType.RegularSpring, 2 ),
                    new MaterialRequirement( ItemType.Chromium, 4 ),
                    MaterialRequirement.None,
                    new MaterialRequirement( ItemType.RegularBolt, 2 ),
                    new MaterialRequirement( ItemType.Rubber, 4 ),
                    MaterialRequirement.None
                };
        }
        #endregion
    }
}
