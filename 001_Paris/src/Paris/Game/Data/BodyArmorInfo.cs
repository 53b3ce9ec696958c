/*
 * Defines body armor tiers. BodyArmorInfo requires each tier to give HP and a price, and defaults
 * the name to localization ID 160 and the crafting materials to null. BodyArmorData.ARMORINFO
 * holds one instance per tier in a fixed order, so an index into it selects a tier. In the tiers
 * defined here, each step up adds 4 HP, from 80 for ArmorTypeIC to 100 for ArmorTypeIIB. The price
 * rises alongside, and each purchasable tier lists two materials.
 */
using System;

namespace Paris.Game.Data
{
    #region Inner Data Structure - BodyArmorInfo

    public abstract class BodyArmorInfo
    {
        public abstract int HP { get; }
        public abstract float Price { get; }

        public virtual int NameLocID { get { return 160; } }
        /// <summary>
        /// Null by default, so a tier that does not override this has no material list; ArmorTypeIC
        /// is one such tier. Callers must check for null before iterating.
        /// </summary>
        public virtual MaterialRequirement[] MaterialsNeeded { get { return null; } }
    }

    #endregion Inner Data Structure - BodyArmorInfo

    #region Static Data

    /// <summary>
    /// The array order matters: ARMORINFO[0] is ArmorTypeIC and ARMORINFO[19] is ArmorTypeV. Within
    /// each of the five numerals the order runs C, B, A, then the plain numeral, so index 4k + 3
    /// holds the plain-numeral grade of numeral k + 1. For example, index 7 is ArmorTypeII.
    /// </summary>
    public static class BodyArmorData
    {
        /// <summary>
        /// Array that contains information on all the built-in body armor types in the game
        /// </summary>
        public static readonly BodyArmorInfo[] ARMORINFO = new BodyArmorInfo[]
        {
            new ArmorTypeIC(),
            new ArmorTypeIB(),
            new ArmorTypeIA(),
            new ArmorTypeI(),
            new ArmorTypeIIC(),
            new ArmorTypeIIB(),
            new ArmorTypeIIA(),
            new ArmorTypeII(),
            new ArmorTypeIIIC(),
            new ArmorTypeIIIB(),
            new ArmorTypeIIIA(),
            new ArmorTypeIII(),
            new ArmorTypeIVC(),
            new ArmorTypeIVB(),
            new ArmorTypeIVA(),
            new ArmorTypeIV(),
            new ArmorTypeVC(),
            new ArmorTypeVB(),
            new ArmorTypeVA(),
            new ArmorTypeV(),
        };
    }

    #endregion Static Data

    #region Normal Data

    #region Type 1

    public class ArmorTypeIC : BodyArmorInfo
    {
        /// <summary>
        /// Returns the same ID as the base default, so removing this override would not change the
        /// name.
        /// </summary>
        public override int NameLocID { get { return 160; } }
        public override int HP { get { return 80; } }
        public override float Price { get { return 0; /* Default items can't be sold */ } }
    }

    public class ArmorTypeIB : BodyArmorInfo
    {
        /// <summary>
        /// Static per class, so every instance of this tier shares one requirement list.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(ItemType.Fabric, 8),
            new MaterialRequirement(ItemType.RustyPin, 2),
        };

        public override int NameLocID { get { return 161; } }
        public override int HP { get { return 84; } }
        /// <summary>
        /// Price climbs by 50 per step from IB to I (149.95, 199.95, 249.95), then by 100 per step
        /// from ArmorTypeIIC (349.95 to 449.95).
        /// </summary>
        public override float Price { get { return 149.95f; } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
    }

    public class ArmorTypeIA : BodyArmorInfo
    {
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(ItemType.Fabric, 6),
            new MaterialRequirement(ItemType.Leather, 4),
        };

        public override int NameLocID { get { return 162; } }
        public override int HP { get { return 88; } }
        public override float Price { get { return 199.95f; } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
    }

    public class ArmorTypeI : BodyArmorInfo
    {
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(ItemType.Leather, 8),
            new MaterialRequirement(ItemType.Polymer, 4),
        };

        public override int NameLocID { get { return 163; } }
        public override int HP { get { return 92; } }
        public override float Price { get { return 249.95f; } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
    }

    #endregion Type 1

    #region Type 2

    public class ArmorTypeIIC : BodyArmorInfo
    {
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(ItemType.Polymer, 8),
            new MaterialRequirement(ItemType.TrackPlate, 2),
        };

        public override int NameLocID { get { return 164; } }
        public override int HP { get { return 96; } }
        public override float Price { get { return 349.95f; } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
    }

    public class ArmorTypeIIB : BodyArmorInfo
    {
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(ItemType.Polymer, 6),
            new MaterialRequirement(ItemType.Rubber, 4),
        };

        public override int NameLocID { get { return 165; } }
        public override int HP { get { return 100; } }
        public override float Price { get { return 449.95f; } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
    }
    #endregion Type 2
    #endregion Normal Data
}
