/*
 * Defines one data class per melee weapon, each a KnifeInfo subclass whose overridden getters
 * return fixed values: an attack sound, a name and description localisation ID pair, raw and
 * elemental damage, an animation number, and either a crafting material list or, in SideKick, an
 * IAP list with a zero price. No class holds instance state or declares a constructor, so every
 * instance of a given class reports the same values and reading a property has no side effects.
 * Each material list is built once per class by its static field initializer and then handed out
 * by reference on every read. Any member a class does not override falls back to the getter in
 * KnifeInfo.
 */
using Paris;
using Paris.Game;
using Paris.Game.Data;

namespace Paris.Game.Data
{
    #region LaserBlade

    /// <summary>
    /// Pairs the laser attack sound with Incendiary elemental damage. RawDamage 570 and ELMDamage
    /// 790 are kept as separate properties; how they are combined in a hit is decided by KnifeInfo
    /// or its callers, not in this class.
    /// </summary>
    public class LaserBlade : KnifeInfo
    {
        #region Public Properties

        /// <summary>
        /// Overriding Sound replaces KnifeInfo's value. Classes that skip this override, such as
        /// Machete or NavyBlade, use the base getter instead.
        /// </summary>
        public override SndID Sound { get { return SndID.KnifeAttackLaser; } }
        /// <summary>
        /// In every class in this file the description ID is the name ID plus one, here 1911 and
        /// 1912, so the two always travel as a consecutive pair.
        /// </summary>
        public override int NameLocID { get { return 1911; } }
        public override int DescriptionLocID { get { return 1912; } }
        /// <summary>
        /// The integer literal is converted to float by the return; values of this size convert
        /// exactly, so 570 reads back as 570.0f.
        /// </summary>
        public override float RawDamage { get { return 570; } }
        /// <summary>
        /// ELMDamage and ElmType are overridden together: each class here that sets one also sets
        /// the other, so an elemental amount never appears without a matching elemental type.
        /// </summary>
        public override float ELMDamage { get { return 790; } }
        public override ElementalType ElmType { get { return ElementalType.Incendiary; } }
        public override int KnifeAnim { get { return 45; } }
        /// <summary>
        /// Returns the static array itself, not a copy, so every LaserBlade instance and every call
        /// share one array object, and a change to one of its elements would be seen by all of
        /// them.
        /// </summary>
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }



        #endregion

        #region Private Members


        /// <summary>
        /// Each entry pairs an ItemType with a required count; this list asks for 12 items in total
        /// (8 + 2 + 1 + 1). In every list in the file the counts run from largest to smallest and
        /// no ItemType is listed twice.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(Paris.Game.Data.ItemType.QualityTitanium, 8),
            new MaterialRequirement(Paris.Game.Data.ItemType.MoleculePhaser, 2),
            new MaterialRequirement(Paris.Game.Data.ItemType.FusionCore, 1),
            new MaterialRequirement(Paris.Game.Data.ItemType.PowerSupply, 1),
        };

        #endregion
    }
    #endregion

    #region LastDreamer

    /// <summary>
    /// One of four classes here that override RequiredRank, setting it to General. Its RawDamage of
    /// 1500 is the highest in the file, and it has no elemental component of its own.
    /// </summary>
    public class LastDreamer : KnifeInfo
    {
        #region Public Properties

        public override SndID Sound { get { return SndID.KnifeAttackThick; } }
        /// <summary>
        /// Uses a pair from a separate ID range (3983 and 3984) rather than the 1911 to 1972 block
        /// most classes draw from, still keeping description equal to name plus one.
        /// </summary>
        public override int NameLocID { get { return 3983; } }
        public override int DescriptionLocID { get { return 3984; } }
        /// <summary>
        /// Classes without this override get their rank from KnifeInfo; the only four overrides in
        /// the file return General, Colonel, Private and Recruit.
        /// </summary>
        public override Ranks RequiredRank { get { return Ranks.General; } }
        public override float RawDamage { get { return 1500; } }
        /// <summary>
        /// KnifeAnim is returned unchanged to whoever reads it; no two classes in this file share a
        /// value, and this 115 sits outside the 45 to 72 run used by most of the others.
        /// </summary>
        public override int KnifeAnim { get { return 115; } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }



        #endregion

        #region Private Members

        /// <summary>
        /// Needs 35 items in total (15 + 10 + 5 + 5); the two counts of 5 share a place in the
        /// largest-first order.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(Paris.Game.Data.ItemType.QualityTitanium, 15),
            new MaterialRequirement(Paris.Game.Data.ItemType.Titanium, 10),
            new MaterialRequirement(Paris.Game.Data.ItemType.QualityBrass, 5),
            new MaterialRequirement(Paris.Game.Data.ItemType.QualityLeather, 5),
        };
        #endregion
    }
    #endregion

    #region LooperSaw

    /// <summary>
    /// Uses the chainsaw attack sound and deals only raw damage, 1100; neither ELMDamage nor
    /// ElmType is overridden, so both come from KnifeInfo.
    /// </summary>
    public class LooperSaw : KnifeInfo
    {
        #region Public Properties

        public override SndID Sound { get { return SndID.KnifeAttackChainSaw; } }
        public override int NameLocID { get { return 1913; } }
        public override int DescriptionLocID { get { return 1914; } }
        public override float RawDamage { get { return 1100; } }
        public override int KnifeAnim { get { return 46; } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }



        #endregion

        #region Private Members


        /// <summary>
        /// MegaRotor appears in no other list in this file. The four entries add up to 15 items.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(Paris.Game.Data.ItemType.QualityAluminum, 8),
            new MaterialRequirement(Paris.Game.Data.ItemType.BladeTooth, 4),
            new MaterialRequirement(Paris.Game.Data.ItemType.QualityPin, 2),
            new MaterialRequirement(Paris.Game.Data.ItemType.MegaRotor, 1),
        };

        #endregion
    }
    #endregion

    #region Machete

    /// <summary>
    /// No Sound override, so its attack sound is whatever KnifeInfo.Sound returns; the same holds
    /// for every class here that leaves Sound out. Rank and elemental values likewise come from the
    /// base class.
    /// </summary>
    public class Machete : KnifeInfo
    {
        #region Public Properties

        public override int NameLocID { get { return 1915; } }
        public override int DescriptionLocID { get { return 1916; } }
        public override float RawDamage { get { return 705; } }
        public override int KnifeAnim { get { return 47; } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }



        #endregion

        #region Private Members


        /// <summary>
        /// Two entries share the top count of 4 and two share 2, so the largest-first order here is
        /// only non-increasing; 12 items in total.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(Paris.Game.Data.ItemType.QualityWood, 4),
            new MaterialRequirement(Paris.Game.Data.ItemType.LeafSpring, 4),
            new MaterialRequirement(Paris.Game.Data.ItemType.QualityBrass, 2),
            new MaterialRequirement(Paris.Game.Data.ItemType.RegularPin, 2),
        };

        #endregion
    }
    #endregion

    #region MagicWand

    /// <summary>
    /// Incendiary like LaserBlade but with lower figures, 300 raw and 410 elemental, and a
    /// KnifeAnim of 100 that lies outside the 45 to 72 run of most neighbours.
    /// </summary>
    public class MagicWand : KnifeInfo
    {
        #region Public Properties

        public override int NameLocID { get { return 1917; } }
        public override int DescriptionLocID { get { return 1918; } }
        public override float RawDamage { get { return 300; } }
        public override float ELMDamage { get { return 410; } }
        public override ElementalType ElmType { get { return ElementalType.Incendiary; } }
        public override int KnifeAnim { get { return 100; } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }



        #endregion

        #region Private Members


        /// <summary>
        /// RubyEye is shared with OminousSword and Lithium with SnailDrill; counts of 8, 4, 3 and 2
        /// make 17 items.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(Paris.Game.Data.ItemType.QualityBrass, 8),
            new MaterialRequirement(Paris.Game.Data.ItemType.Copper, 4),
            new MaterialRequirement(Paris.Game.Data.ItemType.RubyEye, 3),
            new MaterialRequirement(Paris.Game.Data.ItemType.Lithium, 2),
        };

        #endregion
    }
    #endregion

    #region Meat

    /// <summary>
    /// Uses the thick attack sound with 890 raw damage and no elemental part; unlike most weapons
    /// here its list has three entries rather than four.
    /// </summary>
    public class Meat : KnifeInfo
    {
        #region Public Properties

        public override SndID Sound { get { return SndID.KnifeAttackThick; } }
        public override int NameLocID { get { return 1919; } }
        public override int DescriptionLocID { get { return 1920; } }
        public override float RawDamage { get { return 890; } }
        public override int KnifeAnim { get { return 48; } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }



        #endregion

        #region Private Members


        /// <summary>
        /// 16 items in total (10 + 5 + 1); Bone is also required by SilverSkull, at a count of 2.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(Paris.Game.Data.ItemType.SmallMeat, 10),
            new MaterialRequirement(Paris.Game.Data.ItemType.MediumMeat, 5),
            new MaterialRequirement(Paris.Game.Data.ItemType.Bone, 1),
        };

        #endregion
    }
    #endregion

    #region MunsterBlade

    /// <summary>
    /// Both Munster classes are Incendiary but weight damage oppositely: here raw 555 is a little
    /// over twice the elemental 255, while MunsterSaw has 280 raw against 590 elemental.
    /// </summary>
    public class MunsterBlade : KnifeInfo
    {
        #region Public Properties

        public override int NameLocID { get { return 1921; } }
        public override int DescriptionLocID { get { return 1922; } }
        public override float RawDamage { get { return 555; } }
        public override float ELMDamage { get { return 255; } }
        public override ElementalType ElmType { get { return ElementalType.Incendiary; } }
        public override int KnifeAnim { get { return 49; } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }



        #endregion

        #region Private Members


        /// <summary>
        /// Shares QualityBrass and RubyRod with MunsterSaw, so crafting both weapons needs 8
        /// QualityBrass and 2 RubyRod; this list alone comes to 11 items.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(Paris.Game.Data.ItemType.BladeShard, 4),
            new MaterialRequirement(Paris.Game.Data.ItemType.QualityBrass, 4),
            new MaterialRequirement(Paris.Game.Data.ItemType.RegularPin, 2),
            new MaterialRequirement(Paris.Game.Data.ItemType.RubyRod, 1),
        };

        #endregion
    }
    #endregion

    #region MunsterSaw

    /// <summary>
    /// The elemental figure, 590, is more than twice the raw 280, the reverse of MunsterBlade; no
    /// Sound override, so the base sound is used.
    /// </summary>
    public class MunsterSaw : KnifeInfo
    {
        #region Public Properties

        public override int NameLocID { get { return 1923; } }
        public override int DescriptionLocID { get { return 1924; } }
        public override float RawDamage { get { return 280; } }
        public override float ELMDamage { get { return 590; } }
        public override ElementalType ElmType { get { return ElementalType.Incendiary; } }
        public override int KnifeAnim { get { return 50; } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }



        #endregion

        #region Private Members


        /// <summary>
        /// 10 items in total (4 + 4 + 1 + 1); the two trailing entries share a count of 1, and
        /// TrackPlate is also needed by RaidSaw.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(Paris.Game.Data.ItemType.TrackPlate, 4),
            new MaterialRequirement(Paris.Game.Data.ItemType.QualityBrass, 4),
            new MaterialRequirement(Paris.Game.Data.ItemType.SapphireCore, 1),
            new MaterialRequirement(Paris.Game.Data.ItemType.RubyRod, 1),
        };

        #endregion
    }
    #endregion

    #region NavyBlade

    /// <summary>
    /// Plain raw-damage weapon at 715 with sound, rank and elemental values all taken from
    /// KnifeInfo.
    /// </summary>
    public class NavyBlade : KnifeInfo
    {
        #region Public Properties

        public override int NameLocID { get { return 1925; } }
        public override int DescriptionLocID { get { return 1926; } }
        public override float RawDamage { get { return 715; } }
        public override int KnifeAnim { get { return 51; } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }



        #endregion

        #region Private Members


        /// <summary>
        /// TitanCrankshaft appears only in this list; 14 items in total, and RegularBolt is also
        /// needed by PelicanBlade.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(Paris.Game.Data.ItemType.Steel, 8),
            new MaterialRequirement(Paris.Game.Data.ItemType.Leather, 4),
            new MaterialRequirement(Paris.Game.Data.ItemType.TitanCrankshaft, 1),
            new MaterialRequirement(Paris.Game.Data.ItemType.RegularBolt, 1),
        };

        #endregion
    }
    #endregion

    #region NightSlasher

    /// <summary>
    /// Raw-only weapon at 1020 with the base sound; its ID pair 1927 and 1928 continues the
    /// consecutive run.
    /// </summary>
    public class NightSlasher : KnifeInfo
    {
        #region Public Properties

        public override int NameLocID { get { return 1927; } }
        public override int DescriptionLocID { get { return 1928; } }
        public override float RawDamage { get { return 1020; } }
        public override int KnifeAnim { get { return 52; } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }



        #endregion

        #region Private Members


        /// <summary>
        /// ImperialAlloy, needed once here, is also in RoyalSceptre (2) and Scimitar (1); the list
        /// totals 18 items.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(Paris.Game.Data.ItemType.QualitySteel, 8),
            new MaterialRequirement(Paris.Game.Data.ItemType.Aramid, 5),
            new MaterialRequirement(Paris.Game.Data.ItemType.QualityPin, 4),
            new MaterialRequirement(Paris.Game.Data.ItemType.ImperialAlloy, 1),
        };

        #endregion
    }
    #endregion

    #region OminousSword

    /// <summary>
    /// Uses the 3993 and 3994 ID pair and KnifeAnim 117; its RawDamage of 1225 matches
    /// RoyalSceptre's exactly.
    /// </summary>
    public class OminousSword : KnifeInfo
    {
        #region Public Properties

        public override SndID Sound { get { return SndID.KnifeAttackThick; } }
        public override int NameLocID { get { return 3993; } }
        public override int DescriptionLocID { get { return 3994; } }
        public override float RawDamage { get { return 1225; } }
        public override int KnifeAnim { get { return 117; } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }



        #endregion

        #region Private Members

        /// <summary>
        /// 13 items in total (8 + 2 + 2 + 1); TitaniumBone is also needed by Sai.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(Paris.Game.Data.ItemType.QualitySteel, 8),
            new MaterialRequirement(Paris.Game.Data.ItemType.QualityTitanium, 2),
            new MaterialRequirement(Paris.Game.Data.ItemType.RubyEye, 2),
            new MaterialRequirement(Paris.Game.Data.ItemType.TitaniumBone, 1),
        };

        #endregion
    }
    #endregion

    #region PanzerSplitter

    /// <summary>
    /// Requires Colonel rank and carries the largest recipe in the file by item count.
    /// </summary>
    public class PanzerSplitter : KnifeInfo
    {
        #region Public Properties

        public override SndID Sound { get { return SndID.KnifeAttackThick; } }
        public override int NameLocID { get { return 1929; } }
        public override int DescriptionLocID { get { return 1930; } }
        public override Ranks RequiredRank { get { return Ranks.Colonel; } }
        public override float RawDamage { get { return 1000; } }
        public override int KnifeAnim { get { return 53; } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }



        #endregion

        #region Private Members


        /// <summary>
        /// 50 items in total (20 + 10 + 10 + 10), more than any other list here; three entries tie
        /// at 10.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(Paris.Game.Data.ItemType.Steel, 20),
            new MaterialRequirement(Paris.Game.Data.ItemType.QualitySteel, 10),
            new MaterialRequirement(Paris.Game.Data.ItemType.QualityWood, 10),
            new MaterialRequirement(Paris.Game.Data.ItemType.BladeShard, 10),
        };

        #endregion
    }
    #endregion

    #region PelicanBlade

    /// <summary>
    /// Raw-only weapon at 725 with the base sound and rank.
    /// </summary>
    public class PelicanBlade : KnifeInfo
    {
        #region Public Properties

        public override int NameLocID { get { return 1931; } }
        public override int DescriptionLocID { get { return 1932; } }
        public override float RawDamage { get { return 725; } }
        public override int KnifeAnim { get { return 54; } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }



        #endregion

        #region Private Members


        /// <summary>
        /// DoomsdayPlate is needed once here and twice by RoadWarrior; 14 items in total.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(Paris.Game.Data.ItemType.Steel, 8),
            new MaterialRequirement(Paris.Game.Data.ItemType.QualityWood, 4),
            new MaterialRequirement(Paris.Game.Data.ItemType.DoomsdayPlate, 1),
            new MaterialRequirement(Paris.Game.Data.ItemType.RegularBolt, 1),
        };

        #endregion
    }
    #endregion

    #region Pickaxe

    /// <summary>
    /// Raw-only weapon at 405; every value it does not set comes from KnifeInfo.
    /// </summary>
    public class Pickaxe : KnifeInfo
    {
        #region Public Properties

        public override int NameLocID { get { return 1933; } }
        public override int DescriptionLocID { get { return 1934; } }
        public override float RawDamage { get { return 405; } }
        public override int KnifeAnim { get { return 55; } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }



        #endregion

        #region Private Members


        /// <summary>
        /// A two-entry list of equal counts, 16 items in all; Plunger's list has the same 8 and 8
        /// shape with different types.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(Paris.Game.Data.ItemType.Steel, 8),
            new MaterialRequirement(Paris.Game.Data.ItemType.Wood, 8),
        };

        #endregion
    }
    #endregion

    #region PizzaCutter

    /// <summary>
    /// Uses the thin attack sound with 325 raw damage and no elemental part.
    /// </summary>
    public class PizzaCutter : KnifeInfo
    {
        #region Public Properties

        public override SndID Sound { get { return SndID.KnifeAttackThin; } }
        public override int NameLocID { get { return 1935; } }
        public override int DescriptionLocID { get { return 1936; } }
        public override float RawDamage { get { return 325; } }
        public override int KnifeAnim { get { return 56; } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }



        #endregion

        #region Private Members


        /// <summary>
        /// Two entries, 10 items in total.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(Paris.Game.Data.ItemType.Steel, 6),
            new MaterialRequirement(Paris.Game.Data.ItemType.Polymer, 4),
        };

        #endregion
    }
    #endregion

    #region PlasmaBlade

    /// <summary>
    /// Shares the laser sound with LaserBlade but deals Electrical elemental damage; only this
    /// class and SnailDrill return Electrical.
    /// </summary>
    public class PlasmaBlade : KnifeInfo
    {
        #region Public Properties

        public override SndID Sound { get { return SndID.KnifeAttackLaser; } }
        public override int NameLocID { get { return 1937; } }
        public override int DescriptionLocID { get { return 1938; } }
        public override float RawDamage { get { return 730; } }
        public override float ELMDamage { get { return 575; } }
        public override ElementalType ElmType { get { return ElementalType.Electrical; } }
        public override int KnifeAnim { get { return 57; } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }



        #endregion

        #region Private Members


        /// <summary>
        /// Uses the same four item types as LaserBlade except that FusionCore is replaced by
        /// ElectronTank, and the counts of PowerSupply and MoleculePhaser are swapped; 12 items in
        /// total.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(Paris.Game.Data.ItemType.QualityTitanium, 8),
            new MaterialRequirement(Paris.Game.Data.ItemType.PowerSupply, 2),
            new MaterialRequirement(Paris.Game.Data.ItemType.ElectronTank, 1),
            new MaterialRequirement(Paris.Game.Data.ItemType.MoleculePhaser, 1),
        };

        #endregion
    }
    #endregion

    #region Plunger

    /// <summary>
    /// Cryogenic, with an ELMDamage of 90 that is the smallest elemental figure in the file,
    /// against 345 raw.
    /// </summary>
    public class Plunger : KnifeInfo
    {
        #region Public Properties

        public override SndID Sound { get { return SndID.KnifeAttackThick; } }
        public override int NameLocID { get { return 1939; } }
        public override int DescriptionLocID { get { return 1940; } }
        public override float RawDamage { get { return 345; } }
        public override float ELMDamage { get { return 90; } }
        public override ElementalType ElmType { get { return ElementalType.Cryogenic; } }
        public override int KnifeAnim { get { return 58; } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }



        #endregion

        #region Private Members


        /// <summary>
        /// Two entries of 8 each, 16 items.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(Paris.Game.Data.ItemType.Polymer, 8),
            new MaterialRequirement(Paris.Game.Data.ItemType.Wood, 8),
        };

        #endregion
    }
    #endregion

    #region PocketKnife

    /// <summary>
    /// Raw-only weapon at 600 with the base sound.
    /// </summary>
    public class PocketKnife : KnifeInfo
    {
        #region Public Properties

        public override int NameLocID { get { return 1941; } }
        public override int DescriptionLocID { get { return 1942; } }
        public override float RawDamage { get { return 600; } }
        public override int KnifeAnim { get { return 59; } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }



        #endregion

        #region Private Members


        /// <summary>
        /// 20 items in total (8 + 5 + 4 + 3); RustyPin appears only in this list.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(Paris.Game.Data.ItemType.StainlessSteel, 8),
            new MaterialRequirement(Paris.Game.Data.ItemType.Aluminum, 5),
            new MaterialRequirement(Paris.Game.Data.ItemType.Polymer, 4),
            new MaterialRequirement(Paris.Game.Data.ItemType.RustyPin, 3),
        };

        #endregion
    }
    #endregion

    #region PoisonKnife

    /// <summary>
    /// The only class in the file whose ElmType is Caustic; 380 raw and 240 elemental.
    /// </summary>
    public class PoisonKnife : KnifeInfo
    {
        #region Public Properties

        public override int NameLocID { get { return 1943; } }
        public override int DescriptionLocID { get { return 1944; } }
        public override float RawDamage { get { return 380; } }
        public override float ELMDamage { get { return 240; } }
        public override ElementalType ElmType { get { return ElementalType.Caustic; } }
        public override int KnifeAnim { get { return 60; } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }



        #endregion

        #region Private Members


        /// <summary>
        /// Three entries tie at 4 before the single TitanPlate, which SharkKnife also needs; 13
        /// items in total.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(Paris.Game.Data.ItemType.Fiberglass, 4),
            new MaterialRequirement(Paris.Game.Data.ItemType.SulfuricAcid, 4),
            new MaterialRequirement(Paris.Game.Data.ItemType.Steel, 4),
            new MaterialRequirement(Paris.Game.Data.ItemType.TitanPlate, 1),
        };

        #endregion
    }
    #endregion

    #region Predator

    /// <summary>
    /// Raw-only weapon at 1110; name and description IDs are 1945 and 1946.
    /// </summary>
    public class Predator : KnifeInfo
    {
        #region Public Properties

        public override int NameLocID { get { return 1945; } }
        public override int DescriptionLocID { get { return 1946; } }
        public override float RawDamage { get { return 1110; } }
        public override int KnifeAnim { get { return 61; } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }



        #endregion

        #region Private Members


        /// <summary>
        /// 18 items in total (10 + 6 + 2); QualityBolt appears only in this list.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(Paris.Game.Data.ItemType.QualitySteel, 10),
            new MaterialRequirement(Paris.Game.Data.ItemType.QualityWood, 6),
            new MaterialRequirement(Paris.Game.Data.ItemType.QualityBolt, 2),
        };

        #endregion
    }
    #endregion

    #region RaidSaw

    /// <summary>
    /// Raw-only weapon at 435 with the base sound and rank.
    /// </summary>
    public class RaidSaw : KnifeInfo
    {
        #region Public Properties

        public override int NameLocID { get { return 1949; } }
        public override int DescriptionLocID { get { return 1950; } }
        public override float RawDamage { get { return 435; } }
        public override int KnifeAnim { get { return 62; } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }



        #endregion

        #region Private Members


        /// <summary>
        /// 12 items in total; LeafSpring is shared with Machete and TrackPlate with MunsterSaw.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(Paris.Game.Data.ItemType.Polymer, 6),
            new MaterialRequirement(Paris.Game.Data.ItemType.Steel, 4),
            new MaterialRequirement(Paris.Game.Data.ItemType.LeafSpring, 1),
            new MaterialRequirement(Paris.Game.Data.ItemType.TrackPlate, 1),
        };

        #endregion
    }
    #endregion

    #region ResistanceKnife

    /// <summary>
    /// Sets RequiredRank to Private and adds Cryogenic damage, 110 on top of 250 raw, with the thin
    /// attack sound.
    /// </summary>
    public class ResistanceKnife : KnifeInfo
    {
        #region Public Properties

        public override SndID Sound { get { return SndID.KnifeAttackThin; } }
        public override int NameLocID { get { return 1951; } }
        public override int DescriptionLocID { get { return 1952; } }
        public override Ranks RequiredRank { get { return Ranks.Private; } }
        public override float RawDamage { get { return 250; } }
        public override float ELMDamage { get { return 110; } }
        public override ElementalType ElmType { get { return ElementalType.Cryogenic; } }
        public override int KnifeAnim { get { return 63; } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }



        #endregion

        #region Private Members


        /// <summary>
        /// Two entries, 10 items; BladeShard also appears in MunsterBlade and PanzerSplitter.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(Paris.Game.Data.ItemType.Steel, 8),
            new MaterialRequirement(Paris.Game.Data.ItemType.BladeShard, 2),
        };

        #endregion
    }
    #endregion

    #region RoadWarrior

    /// <summary>
    /// Raw-only weapon at 750, leaving sound and rank to KnifeInfo.
    /// </summary>
    public class RoadWarrior : KnifeInfo
    {
        #region Public Properties

        public override int NameLocID { get { return 1953; } }
        public override int DescriptionLocID { get { return 1954; } }
        public override float RawDamage { get { return 750; } }
        public override int KnifeAnim { get { return 64; } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }



        #endregion

        #region Private Members


        /// <summary>
        /// 18 items in total (8 + 8 + 2), with the two largest counts tied.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(Paris.Game.Data.ItemType.StainlessSteel, 8),
            new MaterialRequirement(Paris.Game.Data.ItemType.QualityAluminum, 8),
            new MaterialRequirement(Paris.Game.Data.ItemType.DoomsdayPlate, 2),
        };

        #endregion
    }
    #endregion

    #region RoyalSceptre

    /// <summary>
    /// Uses the 3979 and 3980 ID pair and KnifeAnim 118; it sets no Sound, so the base sound
    /// applies despite its high 1225 raw damage.
    /// </summary>
    public class RoyalSceptre : KnifeInfo
    {
        #region Public Properties

        public override int NameLocID { get { return 3979; } }
        public override int DescriptionLocID { get { return 3980; } }
        public override float RawDamage { get { return 1225; } }
        public override int KnifeAnim { get { return 118; } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }



        #endregion

        #region Private Members


        /// <summary>
        /// 14 items in total; KinglyStone is shared with Scimitar and ImperialAlloy with
        /// NightSlasher and Scimitar.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(Paris.Game.Data.ItemType.QualityBrass, 6),
            new MaterialRequirement(Paris.Game.Data.ItemType.GoldCoin, 5),
            new MaterialRequirement(Paris.Game.Data.ItemType.ImperialAlloy, 2),
            new MaterialRequirement(Paris.Game.Data.ItemType.KinglyStone, 1),
        };

        #endregion
    }
    #endregion

    #region RunnerKnife

    /// <summary>
    /// Uses the thin attack sound; its RawDamage of 260 is among the lowest here, above only
    /// SnailDrill's 160 and ResistanceKnife's 250.
    /// </summary>
    public class RunnerKnife : KnifeInfo
    {
        #region Public Properties

        public override SndID Sound { get { return SndID.KnifeAttackThin; } }
        public override int NameLocID { get { return 1955; } }
        public override int DescriptionLocID { get { return 1956; } }
        public override float RawDamage { get { return 260; } }
        public override int KnifeAnim { get { return 65; } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }



        #endregion

        #region Private Members


        /// <summary>
        /// Matches the first two entries of NavyBlade's list exactly (8 Steel, 4 Leather) but stops
        /// there, 12 items.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(Paris.Game.Data.ItemType.Steel, 8),
            new MaterialRequirement(Paris.Game.Data.ItemType.Leather, 4),
        };

        #endregion
    }
    #endregion

    #region Sai

    /// <summary>
    /// RawDamage 1250 equals Scimitar's, but this class uses the thin attack sound where Scimitar
    /// uses the thick one.
    /// </summary>
    public class Sai : KnifeInfo
    {
        #region Public Properties

        public override SndID Sound { get { return SndID.KnifeAttackThin; } }
        public override int NameLocID { get { return 1957; } }
        public override int DescriptionLocID { get { return 1958; } }
        public override float RawDamage { get { return 1250; } }
        public override int KnifeAnim { get { return 66; } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }



        #endregion

        #region Private Members


        /// <summary>
        /// 15 items in total (10 + 4 + 1).
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(Paris.Game.Data.ItemType.QualitySteel, 10),
            new MaterialRequirement(Paris.Game.Data.ItemType.QualityLeather, 4),
            new MaterialRequirement(Paris.Game.Data.ItemType.TitaniumBone, 1),
        };

        #endregion
    }
    #endregion

    #region ScanDagger

    /// <summary>
    /// Raw-only weapon at 950 with the base sound.
    /// </summary>
    public class ScanDagger : KnifeInfo
    {
        #region Public Properties

        public override int NameLocID { get { return 1959; } }
        public override int DescriptionLocID { get { return 1960; } }
        public override float RawDamage { get { return 950; } }
        public override int KnifeAnim { get { return 67; } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }



        #endregion

        #region Private Members


        /// <summary>
        /// 14 items in total; QualityGlass appears only in this list, and the last two entries tie
        /// at 2.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(Paris.Game.Data.ItemType.QualitySteel, 6),
            new MaterialRequirement(Paris.Game.Data.ItemType.QualityAluminum, 4),
            new MaterialRequirement(Paris.Game.Data.ItemType.QualityGlass, 2),
            new MaterialRequirement(Paris.Game.Data.ItemType.QualityPin, 2),
        };

        #endregion
    }
    #endregion

    #region Scimitar

    /// <summary>
    /// Thick-sound weapon sharing the 1250 RawDamage of Sai.
    /// </summary>
    public class Scimitar : KnifeInfo
    {
        #region Public Properties

        public override SndID Sound { get { return SndID.KnifeAttackThick; } }
        public override int NameLocID { get { return 1961; } }
        public override int DescriptionLocID { get { return 1962; } }
        public override float RawDamage { get { return 1250; } }
        public override int KnifeAnim { get { return 68; } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }



        #endregion

        #region Private Members


        /// <summary>
        /// 16 items in total; the two single items, ImperialAlloy and KinglyStone, also appear
        /// together in RoyalSceptre.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(Paris.Game.Data.ItemType.QualitySteel, 8),
            new MaterialRequirement(Paris.Game.Data.ItemType.QualityBrass, 6),
            new MaterialRequirement(Paris.Game.Data.ItemType.ImperialAlloy, 1),
            new MaterialRequirement(Paris.Game.Data.ItemType.KinglyStone, 1),
        };

        #endregion
    }
    #endregion

    #region Screwdriver

    /// <summary>
    /// Thin-sound weapon at 420 raw damage.
    /// </summary>
    public class Screwdriver : KnifeInfo
    {
        #region Public Properties

        public override SndID Sound { get { return SndID.KnifeAttackThin; } }
        public override int NameLocID { get { return 1963; } }
        public override int DescriptionLocID { get { return 1964; } }
        public override float RawDamage { get { return 420; } }
        public override int KnifeAnim { get { return 69; } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }



        #endregion

        #region Private Members


        /// <summary>
        /// 14 items in total (6 + 6 + 2); Rubber appears only in this list.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(Paris.Game.Data.ItemType.Steel, 6),
            new MaterialRequirement(Paris.Game.Data.ItemType.Polymer, 6),
            new MaterialRequirement(Paris.Game.Data.ItemType.Rubber, 2),
        };

        #endregion
    }
    #endregion

    #region SharkKnife

    /// <summary>
    /// Cryogenic, 400 raw and 190 elemental, with the base sound.
    /// </summary>
    public class SharkKnife : KnifeInfo
    {
        #region Public Properties

        public override int NameLocID { get { return 1967; } }
        public override int DescriptionLocID { get { return 1968; } }
        public override float RawDamage { get { return 400; } }
        public override float ELMDamage { get { return 190; } }
        public override ElementalType ElmType { get { return ElementalType.Cryogenic; } }
        public override int KnifeAnim { get { return 70; } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }



        #endregion

        #region Private Members


        /// <summary>
        /// 12 items in total (5 + 4 + 2 + 1).
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(Paris.Game.Data.ItemType.StainlessSteel, 5),
            new MaterialRequirement(Paris.Game.Data.ItemType.Leather, 4),
            new MaterialRequirement(Paris.Game.Data.ItemType.Fabric, 2),
            new MaterialRequirement(Paris.Game.Data.ItemType.TitanPlate, 1),
        };

        #endregion
    }
    #endregion

    #region SideKick

    /// <summary>
    /// The only class here without a MaterialsNeeded override, so its material list comes from
    /// KnifeInfo; instead it returns an IAP list and sets Price to zero. It also sets RequiredRank
    /// to Recruit.
    /// </summary>
    public class SideKick : KnifeInfo
    {
        #region Public Properties

        public override int NameLocID { get { return 2619; } }
        public override int DescriptionLocID { get { return 2620; } }
        public override Ranks RequiredRank { get { return Ranks.Recruit; } }
        public override float RawDamage { get { return 390; } }
        public override int KnifeAnim { get { return 102; } }
        /// <summary>
        /// Returns the shared static two-element array by reference; whether one or both IAP values
        /// must be held is decided wherever IAPRequirement is read, not in this class.
        /// </summary>
        public override IAP[] IAPRequirement { get { return m_iapRequirements; } }
        /// <summary>
        /// Price is overridden only in this class; every other class here takes Price from
        /// KnifeInfo.
        /// </summary>
        public override float Price { get { return 0; } }



        #endregion

        #region Private Members

        /// <summary>
        /// Holds IAP.BackerKnife and IAP.BackerKnifeGun; like the material arrays it is built once
        /// and never reassigned, though its elements are not protected from change.
        /// </summary>
        private static readonly IAP[] m_iapRequirements = new IAP[]
        {
            IAP.BackerKnife,
            IAP.BackerKnifeGun
        };
        #endregion
    }

    #endregion

    #region SilverSkull

    /// <summary>
    /// Thick-sound weapon at 960 raw damage with no elemental part.
    /// </summary>
    public class SilverSkull : KnifeInfo
    {
        #region Public Properties

        public override SndID Sound { get { return SndID.KnifeAttackThick; } }
        public override int NameLocID { get { return 1969; } }
        public override int DescriptionLocID { get { return 1970; } }
        public override float RawDamage { get { return 960; } }
        public override int KnifeAnim { get { return 71; } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }



        #endregion

        #region Private Members


        /// <summary>
        /// WickedIdol appears only in this list; 17 items in total (8 + 6 + 2 + 1).
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(Paris.Game.Data.ItemType.StainlessSteel, 8),
            new MaterialRequirement(Paris.Game.Data.ItemType.QualityAluminum, 6),
            new MaterialRequirement(Paris.Game.Data.ItemType.Bone, 2),
            new MaterialRequirement(Paris.Game.Data.ItemType.WickedIdol, 1),
        };

        #endregion
    }
    #endregion

    #region SnailDrill

    /// <summary>
    /// Uses the drill attack sound and Electrical damage; its RawDamage of 160 is the lowest in the
    /// file, with the elemental 280 making up the larger share.
    /// </summary>
    public class SnailDrill : KnifeInfo
    {
        #region Public Properties

        public override SndID Sound { get { return SndID.KnifeAttackDrill; } }
        public override int NameLocID { get { return 1971; } }
        public override int DescriptionLocID { get { return 1972; } }
        public override float RawDamage { get { return 160; } }
        public override float ELMDamage { get { return 280; } }
        public override ElementalType ElmType { get { return ElementalType.Electrical; } }
        public override int KnifeAnim { get { return 72; } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }



        #endregion

        #region Private Members


        /// <summary>
        /// 14 items in total (8 + 4 + 2); Lithium is shared with MagicWand.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(Paris.Game.Data.ItemType.Brass, 8),
            new MaterialRequirement(Paris.Game.Data.ItemType.Polymer, 4),
            new MaterialRequirement(Paris.Game.Data.ItemType.Lithium, 2),
        };

        #endregion
    }
    #endregion
}
