using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Paris.Engine.Context;
using Paris.System.Utilities;
using Paris.Engine.System.Localisation;
using Microsoft.Xna.Framework;
using Paris.Game.Data;
using Paris.Game;

namespace Paris.Game.Data
{
    /// <summary>
    /// Contains data regarding weapon attachments, and weapons
    /// </summary>
    public static class ItemData
    {
        public const string PRICE_FORMAT = "${0:0.00}"; // How we should display prices ($14.99 or $15.00)
        public const int MAX_REQUIREMENT_MATS = 4; // The maximum number of required materials
        public const string NA_STRING = "--"; // N/A for weapon stats
        private const float SPEEDRATIO_RANGE_LIGHTER = 0.3f;
        private const float SPEEDRATIO_RANGE_HEAVIER = 0.6f;

        /// <summary>
        /// Filled once by InitItemInfos and keyed by ItemType; every GetItemInfo lookup assumes
        /// that call has already run.
        /// </summary>
        private static Dictionary<ItemType, ItemInfo> msItemInfo = new Dictionary<ItemType, ItemInfo>();

        /// <summary>
        /// An item that gets unlocked on a given date
        /// </summary>
        public struct TimedUnlocks
        {
            public int Month;
            public int Day;
            public ItemType Item;
            public LocID UnlockTitle;
            public LocID UnlockMessage;

            public TimedUnlocks(ItemType i_item, int i_month, int i_day, LocID i_unlockTitle, LocID i_unlockMessage)
            {
                Item = i_item;
                Month = i_month;
                Day = i_day;
                UnlockTitle = i_unlockTitle;
                UnlockMessage = i_unlockMessage;
            }
        }

        /// <summary>
        /// Month and Day are calendar values, so 10/31 and 12/25 name the dates on which each knife
        /// unlocks.
        /// </summary>
        public static readonly TimedUnlocks[] TIMED_UNLOCKS = {
            new TimedUnlocks(ItemType.Pumpkinhead, 10, 31, LocID.mnuUnlockedKnife, LocID.mnuUnlockedKnifeInfo),
            new TimedUnlocks(ItemType.ChrismasTree, 12, 25, LocID.mnuUnlockedKnife, LocID.mnuUnlockedKnifeInfo),
        };

        /// <summary>
        /// Index tables are read by casting an enum to int, so each array's order must match its
        /// enum's member order.
        /// </summary>
        public static readonly int[] GUNRANGE_LOC_ID = { 69, 70, 71, 186 }; // Close, Medium, Long, Extended
        public static readonly int[] GUNRANGEABBR_LOC_ID = { 3519, 3520, 3521, 3522 }; // S, M, L, E
        public static readonly int[] AMMUNITIONTYPE_LOC_ID = { 73, 74, 75, 76, 77, 78, 79 }; // Standard, Pierce, Bounce, Fragment, Large, LeadShot, Homing
        public static readonly int[] ELEMENT_SND_ID = { 55, 53, 52, 54 }; // Element sounds
        public static readonly int[] ELEMENT_LOC_ID = { 80, 82, 83, 84 }; // Fire, Cryo, Shock, Caustic
        public static readonly int[] ELEMENTNAME_LOC_ID = { 1222, 1223, 1224, 1225 }; // Fire, Cryo, Shock, Caustic
        public static readonly int[] ELEMENTABBRV_LOC_ID = { 81, 85, 86, 87 }; // Fire, Cryo, Shock, Caustic
        /// <summary>
        /// Characters 913 to 916 are used as element symbols, one per element in the same order as
        /// the other element tables.
        /// </summary>
        public static readonly string[] ELEMENT_SYMBOL = { Convert.ToChar(913).ToString(), Convert.ToChar(914).ToString(), Convert.ToChar(915).ToString(), Convert.ToChar(916).ToString() };
        public static readonly int[] GUNTYPE_LOC_ID = { 1215, 1216, 1217, 1218, 1219, 1220, 1221 }; // Rifle, CSMP, SnakeRifle, RoyalRifle, Bow, HandBomber, Shotgun
        public static readonly int[] GUNNAME_LOC_ID = { 1226, 1227, 1228, 1230, 1231, 1229, 1232 }; // Assault Rifle, CSMP, Snake Rifle, Royal Rifle, Bow, Grenadier, Shotgun
        public static readonly int[] STATS_LOC_ID = { 51, 52, 53, 54, 56, 57, 58, 59 }; // Damage, Elemental Dmg, Range, Speed, Mag Size, Clip, Accuracy, Weight
        public static readonly int[] STATS_DESC_LOC_ID = { 89, 90, 91, 92, 93, 94, 95, 96 }; // Damage, Elemental Dmg, Range, Speed, Mag Size, Clip, Accuracy, Weight
        public static readonly LocID[] WEAPON_PARTS_LOC_ID = {
            LocID.mnuReceiver, LocID.mnuBarrel, LocID.mnuMagazine, LocID.mnuSight, LocID.mnuStock, LocID.mnuAmmunition
        }; // Receiver, Barrel, Magazine, Sight, Stock, Attachment
        public static readonly int[] WEAPON_PARTS_ABBREV_LOC_ID = { 99, 39, 100, 36, 37, 101 }; // Receiver, Barrel, Magazine, Sight, Stock, Attachment
        public static readonly int[] EQUIPTYPE_LOC_ID = { 17, 2059, 2041, 2049, 2045, 2037, 2053, 2051, 2035, 2055 }; // Bows, HandGrenadier, CollapsingStockAmmoPlus, SilencerSemglass, ExtendBullets, TraditionalShotgun, SmallClip, FlashSight, ShortRangeScope, ClassicUltralight

        private static readonly int[] DPS_NAME_LOC_ID = { 1233, 1234, 1235, 1236, 1237, 1238, 1239 }; // F, D, C, B, A, S, UR
        /// <summary>
        /// Entry i is the lower bound for rank i, so F and D share 2500 and nothing ranks D. The
        /// int.MaxValue entry stops the walk at UR.
        /// </summary>
        private static readonly int[] DPS_NAME_REQUIREMENTS = { 2500, 2500, 4500, 5500, 6500, 7500, int.MaxValue }; // End range for D, C, B, A, S, UR

        public static readonly Color DEFAULT_DMG_COLOR = new Color( 255, 255, 255, 255 );
        public static readonly Color CRITICAL_DMG_COLOR = new Color( 255, 0, 0, 255 );
        public static readonly Color MISSED_DMG_COLOR = new Color( 127, 127, 127, 255 );
        /// <summary>
        /// The order here is Fire, Ice, Caustic, Lightning, which differs from the Fire, Cryo,
        /// Shock, Caustic order of the element tables above.
        /// </summary>
        public static readonly Color[] ELMDMG_COLOR = {
			new Color (255, 129, 0, 255), // Fire
			new Color (64, 218, 255, 255), // Ice
			new Color (151, 255, 0, 255), // Caustic
			new Color (251, 255, 0, 255), // Lightning
		};

        /// <summary>
        /// A dictionary containing all item information that exists in game
        /// </summary>
        public static Dictionary<ItemType, ItemInfo> ItemInfos
        {
            get { return msItemInfo; }
        }

        /// <summary>
        /// Gets the weapon part text Loc ID based on its weapon part type
        /// </summary>
        /// <param name="wpn">The weapon part</param>
        /// <returns>String of the weapon part type</returns>
        public static LocID GetWeaponPartName(this WeaponParts wpn)
        {
            // Any value from WeaponParts.Count upward falls back to the floor mod label instead of
            // indexing past the table.
            return (wpn < WeaponParts.Count) ? WEAPON_PARTS_LOC_ID[(int)wpn] : LocID.mnuModTypeFloor;
        }

        /// <summary>
        /// True if bigger number is better
        /// </summary>
        /// <param name="i_stat">stat type</param>
        /// <returns>true or false</returns>
        public static bool StatBiggerIsBetter(PartStats i_stat)
        {
            // Clip and weight count as better when lower, and any unlisted stat also returns
            // false.
            switch (i_stat)
            {
                case PartStats.POW:
                case PartStats.ELM:
                case PartStats.RNG:
                case PartStats.SPD:
                case PartStats.CAP:
                case PartStats.ACC:
                    return true;
                case PartStats.RLD:
                case PartStats.WT:
                default:
                    return false;
            }
        }

        /// <summary>
        /// Checks a gun build item array to see if all the stats are enough for an ammo type
        /// Takes the types sent over and counts each items ammo types and checks to see if it meets the 100% requirement
        /// </summary>
        /// <param name="i_gun">an array of ItemTypes of gun guns</param>
        /// <param name="i_ammoItemType">the int value of our ammo type</param>
        /// <param name="i_inventory">an Inventory of the player's snapshot of items</param>
        /// <returns>bool</returns>
        public static bool GunHasStatsForAmmoType(ItemType[] i_gun, ItemType i_ammoItemType, Inventory i_inventory)
        {
            // Standard never needs coverage. Each special type the ammo uses must reach a combined
            // value of at least 100 from equipped mods and gun parts.
            AmmunitionPartInfo currentAmmo = ItemData.GetItemInfo<AmmunitionPartInfo>(i_ammoItemType);

            var ammTypeStats = ItemData.CalculateAmmunitionTypes(i_gun, i_inventory);
            AmmunitionType primary = currentAmmo.PrimaryAmmoType;
            AmmunitionType secondary = currentAmmo.SecondaryAmmoType;

            if (primary != AmmunitionType.Standard && ammTypeStats[(int)primary] < 100f)
            {
                return false;
            }

            if (secondary != AmmunitionType.Standard && ammTypeStats[(int)secondary] < 100f)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Passes an array of ALL guns the player has
        /// Takes the value of all ammo types found in the ammo upgrade items and calculates us a percentage
        /// based on how many total ammo types there are
        /// </summary>
        /// <param name="i_items">array of ItemTypes</param>
        /// <param name="inventory">an inventory of the player's snapshot of items</param>
        /// <returns>int stat array</returns>
        public static int[] CalculateAmmunitionTypes(ItemType[] i_items, Inventory inventory)
        {
            // There are seven slots, one per AmmunitionType. ModFX.Count fills slot 0 only so the
            // indices line up and is never read.
            int[] ret = new int[7];
            ModFX[] ammoEquips = new ModFX[] { ModFX.Count, ModFX.EquipPierce, ModFX.EquipBounce, ModFX.EquipFragment, ModFX.EquipLarge, ModFX.EquipLeadShot, ModFX.EquipHoming };
            for (int i = 0; i < ret.Length; i++)
            {
                ret[i] = 0;
                // When inventory is null, only the gun parts' upgrade values count.
                if (inventory != null && i != (int)AmmunitionType.Standard) // Standard does not have an equip; and inventory might be null
                    ret[i] += (int)inventory.GetModFXCumulativeValue(ammoEquips[i]);
            }

            // Add the ammunition type upgrades of the gun parts
            foreach (GunPartInfo part in ItemInfos.Where(x => (x.Value is GunPartInfo) && i_items.Contains(x.Key)).Select(x => x.Value as GunPartInfo).Where(x => x.AmmTypeUpgrade != null))
            {
                for (int i = 0; i < part.AmmTypeUpgrade.Length; ++i)
                {
                    ret[(int)part.AmmTypeUpgrade[i].AmmunitionType] += part.AmmTypeUpgrade[i].UpgradeValue;
                }
            }

            return ret;
        }

        /// <summary>
        /// Gets the elemental type of the item array given
        /// </summary>
        /// <param name="i_items">The items array, or entire gun</param>
        /// <returns>ElementalType</returns>
        public static ElementalType GetElementalType(ItemType[] i_items)
        {
            ElementalType ret;
            // Returns the element of the first matching ammunition part in dictionary order.
            // ElementalType.Count means the parts carry no element.
            foreach (AmmunitionPartInfo dt in ItemInfos.Where(x => (x.Value is AmmunitionPartInfo) && i_items.Contains(x.Key)).Select(x => x.Value as AmmunitionPartInfo))
            {
                ret = dt.ELMType;
                return ret;
            }

            ret = ElementalType.Count;
            return ret;
        }

        /// <summary>
        /// Returns the gun's name based on stats or elemental type
        /// </summary>
        /// <param name="i_items">An array of all weapon parts</param>
        /// <returns>Return the name of the gun</returns>
        public static string GetGunName(ItemType[] i_items)
        {
            string gunName = string.Empty;

            ElementalType gunElement = ItemData.GetElementalType(i_items);

            // Get receiver to find gun type
            ReceiverPartInfo receiver = ItemData.GetItemInfo<ReceiverPartInfo>(i_items[0]);
            // Check to see if gun is unique
            string outName;
            if (GunData.HasCompleteSet(i_items.Select(i => ItemData.GetItemInfo<GunPartInfo>(i)).ToArray(), out outName))
            {
                gunName = outName;
            }
            else
            {
                // If it's not unique, generate name
                if (gunElement != ElementalType.Count)
                    gunName += (LocManager.Singleton.GetString(ELEMENTNAME_LOC_ID[(int)gunElement])) + " ";

                gunName += LocManager.Singleton.GetString(GUNNAME_LOC_ID[(int)receiver.GunType]);

                float realDPS = CalculateDPS(i_items);

                // Get the effective "DPS" using for scoring the gun
                int rank = 0;
                // The walk climbs while DPS is strictly above the next bound, so exactly 4500
                // stays at rank 2 and 4501 reaches rank 3.
                while (rank < DPS_NAME_REQUIREMENTS.Length - 1 && realDPS > DPS_NAME_REQUIREMENTS[rank + 1])
                {
                    rank++;
                }

                gunName = gunName + "-" + LocManager.Singleton.GetString(DPS_NAME_LOC_ID[rank]);
            }

            return gunName;
        }

        /// <summary>
        /// Calculate Damage Per Second of the given weapon parts
        /// </summary>
        /// <param name="i_items">List of weapon parts</param>
        /// <returns>A float value representing the weapon's DPS</returns>
        private static float CalculateDPS(ItemType[] i_items)
        {
            var stats = CalculatePartsStats(i_items);
            var receiver = ItemData.GetItemInfo<ReceiverPartInfo>(i_items[0]);
            return stats.GetDPS(receiver.TriggerType);
        }

        /// <summary>
        /// Calculates the weapon's damage for every element type based on its primary + secondary element parts
        /// </summary>
        /// <param name="i_items">List of weapon parts</param>
        /// <returns>Damage for each element</returns>
        public static float[] CalculateElementalDmg(ItemType[] i_items)
        {
            // Unlike CalculatePartsStats, every element accumulates separately here, and a part
            // listed twice is counted twice.
            float[] returnVal = new float[(int)ElementalType.Count];
            for (int i = 0; i < (int)ElementalType.Count; ++i)
                returnVal[i] = 0.0f;

            for (int i = 0; i < i_items.Length; ++i)
            {
                if (i_items[i] == ItemType.None)
                    continue;

                GunPartInfo partInfo = ItemData.GetItemInfo<GunPartInfo>(i_items[i]);
                if (partInfo != null && partInfo.ELMType != ElementalType.Count)
                {
                    returnVal[(int)partInfo.ELMType] += partInfo.Stats[(int)PartStats.ELM];
                }
            }

            return returnVal;
        }


        /// <summary>
        /// Calculate the stats of the given weapon parts
        /// </summary>
        /// <param name="i_items">List of weapon parts</param>
        /// <returns>The calculated StatArray</returns>
        public static float[] CalculatePartsStats(ItemType[] i_items)
        {
            float[] returnVal = new float[(int)PartStats.Count];
            for (int i = 0; i < returnVal.Length; ++i)
            {
                returnVal[i] = 0.0f;
            }

            ElementalType elementType = GetElementalType(i_items);

            // Compute firearm base stat
            foreach (GunPartInfo part in ItemInfos.Where(x => (x.Value is GunPartInfo) && i_items.Contains(x.Key)).Select(x => x.Value as GunPartInfo))
            {
                // Speed
                if (part.ImplementsStat(PartStats.SPD))
                    returnVal[(int)PartStats.SPD] += part.Stats[(int)PartStats.SPD];

                // Power
                if (part.ImplementsStat(PartStats.POW))
                    returnVal[(int)PartStats.POW] += part.Stats[(int)PartStats.POW];

                // Accuracy
                if (part.ImplementsStat(PartStats.ACC))
                    returnVal[(int)PartStats.ACC] += part.Stats[(int)PartStats.ACC];

                // Elemental Damage
                if (elementType != ElementalType.Count && part.ELMType == elementType && part.ImplementsStat(PartStats.ELM))
                    returnVal[(int)PartStats.ELM] += part.Stats[(int)PartStats.ELM];

                // Weight
                if (part.ImplementsStat(PartStats.WT))
                    returnVal[(int)PartStats.WT] += part.Stats[(int)PartStats.WT];

                // Ammunition Capacity, Clip, Range
                if (part is ReceiverPartInfo)
                {
                    // The receiver fills MAG and RNG only while they are still zero, so a magazine
                    // or barrel read earlier is not overwritten. Clip always adds.
                    if (returnVal[(int)PartStats.CAP] == 0.0f)
                        returnVal[(int)PartStats.CAP] = part.Stats[(int)PartStats.CAP];
                    returnVal[(int)PartStats.RLD] += part.Stats[(int)PartStats.RLD];
                    if (returnVal[(int)PartStats.RNG] == 0.0f)
                        returnVal[(int)PartStats.RNG] = part.Stats[(int)PartStats.RNG];
                }
                else if (part is MagazinePartInfo)
                {
                    returnVal[(int)PartStats.CAP] = part.Stats[(int)PartStats.CAP];
                    returnVal[(int)PartStats.RLD] += part.Stats[(int)PartStats.RLD];
                }
                else if (part is BarrelPartInfo)
                {
                    returnVal[(int)PartStats.RNG] = part.Stats[(int)PartStats.RNG];
                }

            }

            // With a magazine fitted, power is scaled by the receiver's default capacity over the
            // average of total and default capacity. For example, power 100, default 30 and MAG 60
            // give ceil(3000/45) = 67.
            MagazinePartInfo mag = ItemData.GetItemInfo<MagazinePartInfo>(i_items[(int)WeaponParts.Magazine]);
            if (mag != null && i_items[(int)WeaponParts.Receiver] != ItemType.None)
            {
                float default_capacity = ItemData.GetItemInfo<ReceiverPartInfo>(i_items[(int)WeaponParts.Receiver]).DefaultCapacity;
                float total_capacity = returnVal[(int)PartStats.CAP];
                float total_power = returnVal[(int)PartStats.POW];
                returnVal[(int)PartStats.POW] = (float)Math.Ceiling((total_power * default_capacity) / ((total_capacity + default_capacity) / 2.0f));
            }
            // Power never drops below 1, including when no part supplies it.
            returnVal[(int)PartStats.POW] = Math.Max(returnVal[(int)PartStats.POW], 1);

            // Hard cap on all stats
            returnVal[(int)PartStats.ACC] = Math.Min(returnVal[(int)PartStats.ACC], 100);

            return returnVal;
        }

        /// <summary>
        /// Calculate weight for List of mods
        /// </summary>
        /// <param name="i_mods">List of mods</param>
        /// <returns>Total Weight</returns>
        public static float CalculateModWeight(ItemType[] i_mods)
        {
            var weight = 0.0f;

            foreach (var modInfo in i_mods.Select(x => ModData.GetModInfo(x)).Where(x => x != null))
            {
                weight += modInfo.Weight;
            }

            return weight;
        }

        /// <summary>
        /// Calculate the total weight of the inventory
        /// </summary>
        /// <param name="i_equippedItems">Equipped consumable items</param>
        /// <returns>Total weight</returns>
        public static float CalculateEquippedItemsWeight(Inventory.EquippedItemInfo[] i_equippedItems)
        {
            var totalWeight = 0.0f;

            for (int i = 0; i < i_equippedItems.Length; ++i)
            {
                if (i_equippedItems[i].ItmType != ItemType.None)
                {
                    // Per-item weight is multiplied by the equipped quantity. None slots are
                    // skipped because their info is null.
                    totalWeight += ItemData.GetItemInfo(i_equippedItems[i].ItmType).Weight * i_equippedItems[i].QTY;
                }
            }

            return totalWeight;
        }

        /// <summary>
        /// Get the item info of a given item type
        /// </summary>
        /// <param name="itemType">Item type</param>
        /// <returns>Item info</returns>
        public static ItemInfo GetItemInfo(this ItemType itemType)
        {
            // Values from Count upward return null. Any other type with no entry throws
            // KeyNotFoundException.
            if ((int)itemType >= (int)ItemType.Count)
                return null;

            return msItemInfo[itemType];
        }

        /// <summary>
        /// Get the item info of a given item type in the given type
        /// </summary>
        /// <param name="itemType">Item type</param>
        /// <returns>Item info</returns>
        public static T GetItemInfo<T>(this ItemType itemType) where T : ItemInfo
        {
            if ((int)itemType >= (int)ItemType.Count)
                return null;

            return msItemInfo[itemType] as T;
        }

        /// <summary>
        /// Get the item info of a given item type string name in the given type
        /// </summary>
        /// <param name="itemTypeName">Item type string name</param>
        /// <returns>Item info</returns>
        public static T GetItemInfo<T>(string itemTypeName) where T : ItemInfo
        {
            ItemType itmType;
            // The name must match an ItemType member. An unparsed name yields null rather than
            // throwing.
            if (Enum.TryParse(itemTypeName, out itmType))
                return GetItemInfo<T>(itmType);
            else
                return null;
        }

        /// <summary>
        /// Initializes the item information
        /// </summary>
        public static void InitItemInfos()
        {
            // wrap typeof functions
            IEnumerable<ItemInfo> itemInfos = ContextManager.GetAssemblyList()
                .SelectMany(x => x.GetTypes())
                .Where(x => x.IsSubclassOf(typeof(ItemInfo)) && !x.IsAbstract && x != typeof(RemovedItemInfo))
                .Select(x => Activator.CreateInstance(x) as ItemInfo);

            foreach (ItemInfo itemInfo in itemInfos)
            {
                msItemInfo.Add(itemInfo.ItemType, itemInfo);
            }

            // Add removed items
            foreach (ItemType itmType in Enum.GetValues(typeof(ItemType)).OfType<ItemType>().Where(x => x.ToString().Contains("Removed")))
            {
                msItemInfo.Add(itmType, new RemovedItemInfo()); // We should not serialize the removed item info, it should already exist when loaded
            }

            // None maps to null, so lookups on None return null instead of throwing. This must run
            // only once, since a second Add of None throws.
            msItemInfo.Add(ItemType.None, null);

            // Must run after the dictionary is filled, because it reads every knife's weight.
            SetKnifeSpeeds();
        }

        /// <summary>
        /// Sets each knife's SpeedRatio linearly from its weight relative to RoadWarrior. The
        /// lightest knife gets 1.3, RoadWarrior gets 1.0 and the heaviest gets 0.4.
        /// </summary>
        private static void SetKnifeSpeeds()
        {
            var mk = ItemData.GetItemInfo<KnifeInfo>(ItemType.RoadWarrior); // MK default knife
            float maxWeight = mk.Weight;
            float minWeight = mk.Weight;

            for (int i = 0; i < (int)ItemType.Count; i++)
            {
                ItemInfo itmInfo = ItemData.GetItemInfo((ItemType)i);

                if (itmInfo is KnifeInfo)
                {
                    if (itmInfo.Weight > maxWeight) maxWeight = itmInfo.Weight;
                    if (itmInfo.Weight < minWeight) minWeight = itmInfo.Weight;
                }
            }

            // If no knife is lighter or heavier than RoadWarrior, the matching distance is 0.
            // RoadWarrior's own wDiff of 0 then gives 0/0 = NaN.
            var minDist = Math.Abs(minWeight - mk.Weight);
            var maxDist = maxWeight - mk.Weight;

            for (int i = 0; i < (int)ItemType.Count; i++)
            {
                ItemInfo itmInfo = ItemData.GetItemInfo((ItemType)i);
                if (itmInfo is KnifeInfo)
                {
                    KnifeInfo knifeInfo = itmInfo as KnifeInfo;

                    float wDiff = knifeInfo.Weight - mk.Weight;

                    float speedRatio = 1.0f;
                    // wDiff is negative here, so subtracting raises the ratio. A knife halfway to
                    // the lightest gets 1 + 0.5 * 0.3 = 1.15.
                    if (wDiff < 0) speedRatio -= ((wDiff / minDist) * SPEEDRATIO_RANGE_LIGHTER);
                    else speedRatio -= ((wDiff / maxDist) * SPEEDRATIO_RANGE_HEAVIER);

                    knifeInfo.SpeedRatio = speedRatio;
                }
            }
        }
    }
}
