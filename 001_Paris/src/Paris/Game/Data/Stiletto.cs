
/*
 * Describes a melee weapon entirely through constant KnifeInfo overrides, with a thin attack sound
 * and a MinimumInventoryQty of 1. It defines no recipe, so MaterialsNeeded comes from KnifeInfo.
 */
namespace Paris.Game.Data
{
    public class Stiletto : KnifeInfo
    {
        public override SndID Sound {
            get { return SndID.KnifeAttackThin;}
        }
        public override int NameLocID {
            get { return 1981;}
        }
        public override int DescriptionLocID {
            get { return 1982;}
        }
        public override float RawDamage {
            get { return 260;}
        }
        public override int KnifeAnim {
            get { return 77;}
        }
        public override int MinimumInventoryQty {
            get { return 1;}
        }
    }
}
