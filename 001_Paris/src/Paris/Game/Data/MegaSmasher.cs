/*
 * Defines the Mega Smasher caustic burst assault rifle. The constructor sets IDs, stats (damage
 * 360, range 100, clip size 39), a single base material and a six-slot per-part list in which two
 * items repeat across slots.
 */
namespace Paris.Game.Data
{
    public class MegaSmasher : GunData
    {
        #region Constructor
        public MegaSmasher()
        {
            NameLocID = 2615;
            DescriptionLocID = 2616;

            TriggerType = ShotType.Burst;
            this.GunType = GunType.AssaultRifle;
            ELMType = ElementalType.Caustic;

            //DAMAGE, RANGE, SPRAY, DRAIN, CRIT_CHANCE, CLIP_SIZE, RELOAD, FPS
            Stats = new float[] { 360, 100, 2, 16, 2.1f, 39, 100, 2.8f };

            // One base material: 24 Adamantite.
            MaterialsNeeded = new MaterialRequirement[]
                {
                    new MaterialRequirement(ItemType.Adamantite, 24)
                };
            // Entries are positional, so the repeated items are separate slots rather than merged
            // requirements: IneffableOrgan is in slots one (2) and two (1), and TaintedBlood is in
            // slots three and five. Slot six is MaterialRequirement.None.
            MaterialNeededByPart = new MaterialRequirement[]
                {
                    new MaterialRequirement( ItemType.IneffableOrgan, 2 ),
                    new MaterialRequirement( ItemType.IneffableOrgan, 1 ),
                    new MaterialRequirement( ItemType.TaintedBlood, 1 ),
                    new MaterialRequirement( ItemType.VoltaicNeuron, 1 ),
                    new MaterialRequirement( ItemType.TaintedBlood, 1 ),
                    MaterialRequirement.None
                };   
        }
        #endregion
    }
}
