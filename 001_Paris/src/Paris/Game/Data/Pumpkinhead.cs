
/*
 * Describes a melee weapon through constant KnifeInfo overrides with Incendiary elemental damage.
 * It sets no MaterialsNeeded, so whatever KnifeInfo supplies for that property applies.
 */
namespace Paris.Game.Data
{
    public class Pumpkinhead : KnifeInfo
    {
        public override int NameLocID {
            get { return 1947;}
        }
        public override int DescriptionLocID {
            get { return 1948;}
        }
        public override float RawDamage {
            get { return 310;}
        }
        public override float ELMDamage {
            get { return 165;}
        }
        public override ElementalType ElmType {
            get { return ElementalType.Incendiary;}
        }
        public override int KnifeAnim {
            get { return 106;}
        }
        /// <summary>
        /// The Recruit rank and a Price of 0 are the only availability settings this entry
        /// overrides.
        /// </summary>
        public override Ranks RequiredRank {
            get { return Ranks.Recruit;}
        }
        public override float Price {
            get { return 0;}
        }
    }
}
