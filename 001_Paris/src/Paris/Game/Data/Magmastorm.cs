/*
 * Defines the Magmastorm incendiary burst assault rifle through its constructor. Besides IDs,
 * stats (damage 160, range 160, clip size 18) and both crafting lists, it sets the inherited rank
 * field to Captain.
 */
namespace Paris.Game.Data
{
    public class Magmastorm : GunData
    {
        #region Constructor
        public Magmastorm()
        {
            NameLocID = 1663;
            DescriptionLocID = 1768;
            TriggerType = ShotType.Burst;

            this.GunType = GunType.AssaultRifle;

            ELMType = ElementalType.Incendiary;

            // Writes the inherited mRank field directly instead of overriding RequiredRank, which
            // KickMaster does.
            mRank = Ranks.Captain;

            //DAMAGE, RANGE, SPRAY, DRAIN, CRIT_CHANCE, CLIP_SIZE, RELOAD, FPS
            Stats = new float[] { 160, 160, 2, 16, 1.9f, 18, 80, 3.3f };

            MaterialsNeeded = new MaterialRequirement[]
                {
                    new MaterialRequirement(ItemType.Steel, 20),
                    new MaterialRequirement(ItemType.Ceramic, 4),
                    new MaterialRequirement(ItemType.RegularPin, 4),
                };
            // Slots four and six hold MaterialRequirement.None. Afterburner (2), RubyRod,
            // GunIgniter and Rubber (4) fill slots one, two, three and five.
            MaterialNeededByPart = new MaterialRequirement[]
                {
                    new MaterialRequirement( ItemType.Afterburner, 2 ),
                    new MaterialRequirement( ItemType.RubyRod, 1 ),
                    new MaterialRequirement( ItemType.GunIgniter, 1 ),
                    MaterialRequirement.None,
                    new MaterialRequirement( ItemType.Rubber, 4 ),
                    MaterialRequirement.None
                };              
        }
        #endregion
    }
}
