/*
 * Defines the Patrol Rifle, a burst assault rifle. Its constructor sets IDs, stats (damage 210,
 * drain 8, clip size 12) and three base materials, and sets no element, upgrades or per-part list.
 */
namespace Paris.Game.Data
{
    public class PatrolRifle : GunData
    {
        #region Constructor
        public PatrolRifle()
        {
            NameLocID = 1672;
            DescriptionLocID = 1777;
            TriggerType = ShotType.Burst;

            this.GunType = GunType.AssaultRifle;

            //DAMAGE, RANGE, SPRAY, DRAIN, CRIT_CHANCE, CLIP_SIZE, RELOAD, FPS
            Stats = new float[] { 210, 0, 2, 8, 1.9f, 12, 80, 4.5f };

            // Three materials: Aluminum 12, Steel 4 and RustyPin 4.
            MaterialsNeeded = new MaterialRequirement[]
                {
                    new MaterialRequirement(ItemType.Aluminum, 12),
                    new MaterialRequirement(ItemType.Steel, 4),
                    new MaterialRequirement(ItemType.RustyPin, 4),
                };
        }
        #endregion
    }
}
