
/*
 * Describes a craftable weapon with a thick attack sound and no elemental override. It is defined
 * by constant KnifeInfo overrides that hold no instance state.
 */
namespace Paris.Game.Data
{
    public class TwinRaider : KnifeInfo
    {
        /// <summary>
        /// The recipe totals 4+3+2+1 = 10 units across four materials. The array is created once
        /// and returned as it is, so every instance shares it.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] { new MaterialRequirement(ItemType.Leather, 4), new MaterialRequirement(ItemType.Brass, 3), new MaterialRequirement(ItemType.LeafSpring, 2), new MaterialRequirement(ItemType.TrackPlate, 1)};

        public override SndID Sound {
            get { return SndID.KnifeAttackThick;}
        }
        public override int NameLocID {
            get { return 2003;}
        }
        public override int DescriptionLocID {
            get { return 2004;}
        }
        public override float RawDamage {
            get { return 465;}
        }
        public override int KnifeAnim {
            get { return 87;}
        }
        public override MaterialRequirement[] MaterialsNeeded {
            get { return m_mats;}
        }
    }
}
