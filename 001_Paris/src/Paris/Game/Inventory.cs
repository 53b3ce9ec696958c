/*
 * Keeps one player's money, owned items, lock states, gun and knife loadouts, quick-use items and
 * mod effects, and carries them through crafting, selling, cooking, mission use, saves and network
 * sync. Item counts and lock states live in arrays indexed by casting an ItemType, while a gun is
 * a six-entry array whose last entry is the ammunition part, and saved sets repeat that layout.
 * Validate repairs every choice against ItemData and the owned counts. Mod and food effects are
 * counted lazily in a per-effect cache that ResetModFX marks stale whenever mods or the food skill
 * change. Write and Read must handle the same fields in the same order, as must WritePacket and
 * ReadPacket, and RevertMission restores what the last BackupInventory stored.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Messaging;
using Paris.Engine.Save;
using Paris.Engine.Scene;
using Paris.Engine.System.Achievements;
using Paris.Engine.System.Localisation;
using Paris.Game;
using Paris.Game.Actor;
using Paris.Game.Data;

namespace Paris.Game {
    /// <summary>
    /// Every per-item array here is sized by (int)ItemType.Count and indexed by an ItemType cast to
    /// int, so a value at or above Count has to be rejected before it is used as an index, which
    /// Validate and ReadPacketItem both do.
    /// </summary>
    [Serializable]
    public class Inventory {

        /// <summary>
        /// Write and Read loop over these counts, so changing one changes the binary save layout
        /// and saves written with the old value would no longer read back in step.
        /// </summary>
        public const int MAX_MOD_SLOTS = 2;
        public const int MAX_EQUIPPED_ITEM = 2;
        public const int MAX_SAVE_SETS = 15;
        public const ItemType DEFAULT_KNIFE = ItemType.Stiletto;

        /// <summary>
        /// Default gun layouts, one entry per weapon slot: index 5 holds the ammunition part that
        /// Validate casts to AmmunitionPartInfo, and the other indices hold gun parts or None.
        /// Validate, Sell and SetDefaultLoadout copy single entries back from these arrays, so a
        /// slot that fails a check falls back to the default part at the same index.
        /// </summary>
        public static readonly ItemType[] DEFAULT_GUN = { ItemType.Bolt45Receiver, ItemType.None, ItemType.None , ItemType.None, ItemType.None, ItemType.SoftPointRounds };
        public static readonly ItemType[] DEFAULT_GUN_BOT = { ItemType.RaygunReceiver, ItemType.None, ItemType.None, ItemType.None, ItemType.None, ItemType.ElectricRounds };
        /// <summary>
        /// Built once by the ordinary constructor, so it starts in the Reset state; the object
        /// itself can still be changed, and any change is seen through this field everywhere.
        /// </summary>
        public static readonly Inventory EMPTYINVENTORY = new Inventory();

        /// <summary>
        /// One quick-use slot: which supply item it holds and how many of the owned ItemQty count
        /// are loaded into it. Validate keeps QTY no higher than the owned count and the item's
        /// MaxEquippedCount, and a slot whose QTY reaches zero in Validate, UseEquippedItem or
        /// DropEquippedItem is set back to None.
        /// </summary>
        [Serializable]
        public class EquippedItemInfo {
            private int m_iQty = 0;
            private ItemType m_itemType = ItemType.None;

            public int QTY {
                get {
                    return m_iQty;
                }
                set {
                    m_iQty = value;
                }
            }

            public ItemType ItmType {
                get {
                    return m_itemType;
                }
                set {
                    m_itemType = value;
                }
            }
        }
        
        /// <summary>
        /// Snapshot of ItemQty filled by BackupInventory and copied back by RevertMission; it
        /// starts as all zeros, so reverting before any backup sets every count to 0.
        /// </summary>
        private int[] m_itemQtyBackup = new int[(int)ItemType.Count];
        private float m_fMoney = 0;

        /// <summary>
        /// Setting a negative amount stores 0, so subtracting a price larger than the balance
        /// leaves Money at 0 rather than below it; Read and Merge write the field directly and
        /// bypass this clamp.
        /// </summary>
        public float Money {
            get { return m_fMoney; }
            set { m_fMoney = Math.Max(value, 0); }
        }
        /// <summary>
        /// Both lock arrays hold one LockState per ItemType: Reset locks an item when its
        /// RequiredRank is not 0, BuildItem moves ItemInventoryState to Unlocked on the first
        /// build, and Write and Read store each state as a single byte.
        /// </summary>
        public LockState[] ItemLockState { get; set; }
        public LockState[] ItemInventoryState { get; private set; }
        /// <summary>
        /// Owned count per ItemType and the figure that every equip check compares against;
        /// Validate clamps each entry between the item's MinimumInventoryQty and
        /// MaximumInventoryQty.
        /// </summary>
        public int[] ItemQty { get; set; }
        public ItemType[] Mods { get; set; }
        /// <summary>
        /// Food skill from the last successful Cook roll, or ModFX.Count after Reset; HasModFX
        /// reports it directly and GetModFXCount adds one copy for it, so it stacks with the same
        /// effect coming from mods.
        /// </summary>
        public ModFX FoodSkill { get; set; }
        public int ExtraHealth {
            get { return m_iExtraHealth; }
            set { m_iExtraHealth = value; }
        }
        /// <summary>
        /// Read by GetPartStats and GetModFXCount; the constructor starts it at
        /// ProficiencyType.Count, which matches none of their checks.
        /// </summary>
        public ProficiencyType EquippedProficiency { get; set; }
        public EquippedItemInfo[] EquippedItems { get; private set; }
        [XmlIgnore]
        internal bool IsIgnoringRequirement {
            get { return false; }
            set { m_IgnoringRequirement = value; }
        }
        /// <summary>
        /// Six slots laid out like DEFAULT_GUN; GetPartStats builds the gun's stats from this array
        /// and ItemData.CalculateAmmunitionTypes rates ammunition against it.
        /// </summary>
        public ItemType[] EquippedWeapon { get; set; }
        /// <summary>
        /// MAX_SAVE_SETS loadouts of six slots each; a set whose slot 0 is None is treated as empty
        /// and Validate skips it.
        /// </summary>
        public ItemType[][] SavedSets { get; set; }
        public ItemType EquippedMeleeWeapon { get; set; }
        public BodyArmorType BodyArmor { get; set; }

        /// <summary>
        /// Pairs with m_itemQtyBackup. Its elements are separate objects filled field by field, so
        /// later changes to EquippedItems do not reach the snapshot.
        /// </summary>
        private EquippedItemInfo[] m_equippedItemsBackup = new EquippedItemInfo[MAX_EQUIPPED_ITEM];
        private bool m_IgnoringRequirement = false;
        private int m_iExtraHealth = 0;

        /// <summary>
        /// Allocates every array and slot object before giving them starting values. m_modfxs is a
        /// field initializer, so it already exists when the loop below fills it even though it is
        /// declared further down.
        /// </summary>
        public Inventory() {
            EquippedItems = new EquippedItemInfo[MAX_EQUIPPED_ITEM];

            EquippedProficiency = ProficiencyType.Count;

            ItemInventoryState = new LockState[(int)ItemType.Count];

            BodyArmor = BodyArmorType.TypeIC;

            EquippedMeleeWeapon = ItemType.Stiletto;

            SavedSets = new ItemType[MAX_SAVE_SETS][];
            EquippedWeapon = new ItemType[6];
            Mods = new ItemType[2];

            ItemQty = new int[(int)ItemType.Count];
            ItemLockState = new LockState[(int)ItemType.Count];

            for (int i = 0; i < MAX_EQUIPPED_ITEM; ++i) {
                EquippedItems[i] = new EquippedItemInfo();
                m_equippedItemsBackup[i] = new EquippedItemInfo();
            }
            for (int i = 0; i < MAX_SAVE_SETS; ++i) SavedSets[i] = new ItemType[6];
            for (int i = 0; i < m_modfxs.Length; ++i) {
                m_modfxs[i] = new ModFXInfo();
            }
            
            // Reset must come last because it writes into ItemLockState, ItemQty, SavedSets, Mods
            // and the slot objects, all of which are created above.
            Reset();
        }
        /// <summary>
        /// Returns to a new-game state: no food skill, starting counts and locks from ItemData,
        /// TypeIC armour, 500 money, empty saved sets and mod slots, the King default gun with a
        /// Stiletto, and empty quick-use slots. Only ItemInfos entries with a non-null value are
        /// touched, so other item types keep their previous count and lock state.
        /// </summary>
        public void Reset() {
            FoodSkill = ModFX.Count;
            ResetModFX();
            
            foreach(var kp in ItemData.ItemInfos.Where(x => x.Value != null)) {
                ItemLockState[(int)kp.Key] = kp.Value.RequiredRank == 0 ? LockState.Unlocked : LockState.Locked;
                ItemQty[(int)kp.Key] = kp.Value.MinimumInventoryQty;
                ItemInventoryState[(int)kp.Key] = ItemQty[(int)kp.Key] <= 0 ? LockState.Unlocked : LockState.Unlocked;
            }
            BodyArmor = BodyArmorType.TypeIC;
            m_fMoney = 500;

            for (int i = 0; i < MAX_SAVE_SETS; ++i) {
                for (int j = 0; j < 6; ++j) SavedSets[i][j] = ItemType.None;
            }
            for (int i = 0; i < MAX_MOD_SLOTS; ++i) Mods[i] = ItemType.None;

            // Uses the non-bot layout whatever the player type; SetDefaultLoadout can be called
            // again with the right PlayerType.
            SetDefaultLoadout(PlayerType.King);

            for (int j = 0; j < MAX_EQUIPPED_ITEM; ++j) {
                EquippedItems[j].ItmType = ItemType.None;
                EquippedItems[j].QTY = 0;
            }
        }

        /// <summary>
        /// Overwrites all six weapon slots with the player type's default and sets the melee weapon
        /// to the Stiletto; PlayerBot gets DEFAULT_GUN_BOT and every other type DEFAULT_GUN.
        /// Ownership is not checked here.
        /// </summary>
        public void SetDefaultLoadout(PlayerType playerType) {
            var defLoadout = playerType == PlayerType.PlayerBot ? DEFAULT_GUN_BOT : DEFAULT_GUN;
            for (int i = 0; i < 6; ++i) {
                EquippedWeapon[i] = defLoadout[i];
            }
            EquippedMeleeWeapon = ItemType.Stiletto;
        }
        /// <summary>
        /// Marks every cached effect entry stale so the next GetModFXCount or HasModFX recomputes
        /// it. It has to follow any change to Mods, FoodSkill or EquippedProficiency, or counts
        /// from the old setup keep being returned.
        /// </summary>
        public void ResetModFX() {
            foreach(var fx in m_modfxs) {
                fx.Loaded = false;
            }
        }
        /// <summary>
        /// Repairs the inventory against ItemData and what the player owns. Counts are fixed first
        /// because every later equip check reads ItemQty; then timed unlocks, the gun, melee
        /// weapon, mods, quick-use slots and saved sets are corrected, and the purchase notices are
        /// sent last. The effect cache is cleared along the way.
        /// </summary>
        public void Validate(Player i_player) {
            bool bOldKnife = false, bOldGun = false;

            for (int i = 0; i < (int)ItemType.Count; ++i) {
                ItemInfo itemInfo = ItemData.GetItemInfo((ItemType)i);
                // Items tied to in-app purchases are owned, with a count of 1, when any listed
                // purchase is bought or when the player already holds one and the item has a
                // price; otherwise the count becomes 0. For example, a priced item held at 2 with
                // no purchase stays owned but its count becomes 1.
                if(itemInfo.IAPRequirement != null) {
                    var bHasItem = false;
                    foreach (var j in itemInfo.IAPRequirement) if (InAppPurchaseManager.Singleton.IsBought((int)j)) bHasItem = true;
                    if (ItemQty[i] > 0 && itemInfo.Price > 0) bHasItem = true;
                    // An item that becomes owned here while its count was 0 or lower was granted
                    // by a purchase, so the knife or gun notice is flagged for the end of
                    // Validate.
                    if (Convert.ToInt32(bHasItem) != 0 && ItemQty[i] <= 0) {
                        if (itemInfo is KnifeInfo) bOldKnife = true;
                        if (itemInfo is GunPartInfo) bOldGun = true;
                    }
                    ItemQty[i] = Convert.ToInt32(bHasItem);
                }
                ItemQty[i] = ParisMath.Clamp(ItemQty[i], itemInfo.MinimumInventoryQty, itemInfo.MaximumInventoryQty);
            }

            // Timed unlocks compare month and day only, so they match on that date in any year; an
            // item is granted only while its count is still 0, and the player is told through an
            // UnlockMessage.
            var calDate = DateHelper.GetNistTime();

            foreach (ItemData.TimedUnlocks timedUnlock in ItemData.TIMED_UNLOCKS) {
                if (ItemQty[(int)timedUnlock.Item] == 0) {
                    if (timedUnlock.Month == calDate.Month && timedUnlock.Day == calDate.Day) {
                        ItemQty[(int)timedUnlock.Item] = 1;
                        MessageSystem.Singleton.SendMessage(null, (int)MessageID.UnlockMessage, new UnlockMessage(i_player.PlayerNetID, null, LocUtils.GetText(timedUnlock.UnlockTitle), string.Format(LocUtils.GetText(timedUnlock.UnlockMessage), ItemData.GetItemInfo(timedUnlock.Item).Name)), false);
                    }
                }
            }
            // Each weapon slot must hold an in-range ItemType that is owned and whose info is a
            // GunPartInfo; any slot failing a test gets the default part at that index for the bot
            // or non-bot layout.
            var defLoadout = i_player.Type == PlayerType.PlayerBot ? DEFAULT_GUN_BOT : DEFAULT_GUN;
            for (int i = 0; i < 6; ++i) {
                if (!(EquippedWeapon[i] < ItemType.Count && ItemQty[(int)EquippedWeapon[i]] > 0 && ItemData.GetItemInfo(EquippedWeapon[i]) is GunPartInfo)) {
                    EquippedWeapon[i] = defLoadout[i];
                }
            }
            // The ratings are computed after the slot repair above, so they describe the corrected
            // gun; the cast below expects slot 5 to hold an AmmunitionPartInfo at this point.
            var ammunitionTypes = ItemData.CalculateAmmunitionTypes(EquippedWeapon, this);
            var ammoPart = (AmmunitionPartInfo)ItemData.GetItemInfo(EquippedWeapon[5]);
            var ammoPrim = ammoPart.PrimaryAmmoType;
            var ammoSec = ammoPart.SecondaryAmmoType;
            // The ammo part is kept only if each ammo type it uses rates at least 100 for this
            // gun. Standard means that type is not used.
            if (((ammoPrim == AmmunitionType.Standard) || (ammunitionTypes[(int)ammoPrim] >= 100)) && ((ammoSec == AmmunitionType.Standard) || (ammunitionTypes[(int)ammoSec] >= 100))) {
            } else EquippedWeapon[5] = defLoadout[5];
            // The melee weapon and the mod slots fall back when their item is out of range or no
            // longer owned: the knife to the Stiletto, each mod slot to None.
            if (!(EquippedMeleeWeapon < ItemType.Count && ItemQty[(int)EquippedMeleeWeapon] > 0)) EquippedMeleeWeapon = ItemType.Stiletto;
            for (int i = 0; i < MAX_MOD_SLOTS; ++i) {
                if (!(Mods[i] < ItemType.Count && ItemQty[(int)Mods[i]] > 0)) Mods[i] = ItemType.None;
            }

            // Mods may have changed above, so cached effect counts are dropped.
            ResetModFX();

            // A slot with no quantity is cleared; an owned one is capped at the smaller of the
            // owned count and MaxEquippedCount. For example QTY 5 with 3 owned and a cap of 4
            // becomes 3, and with 0 owned the slot is cleared.
            for (int i = 0; i < MAX_EQUIPPED_ITEM; ++i) {
                if (!(EquippedItems[i].ItmType < ItemType.Count && EquippedItems[i].QTY > 0)) {
                    EquippedItems[i].ItmType = ItemType.None;
                    EquippedItems[i].QTY = 0;
                } else {
                    SupplyItemInfo itemInfo = ItemData.GetItemInfo<SupplyItemInfo>(EquippedItems[i].ItmType);
                    if (EquippedItems[i].QTY > ItemQty[(int)EquippedItems[i].ItmType] || EquippedItems[i].QTY > itemInfo.MaxEquippedCount) {
                        EquippedItems[i].QTY = Math.Min(ItemQty[(int)EquippedItems[i].ItmType], itemInfo.MaxEquippedCount);
                        if (EquippedItems[i].QTY == 0) EquippedItems[i].ItmType = ItemType.None;
                    }
                }
            }

            // Saved sets get the same part and ammunition checks as the equipped gun, with the
            // same player-type defaults; a set with None in slot 0 is skipped as empty.
            for (int j = 0; j < MAX_SAVE_SETS; ++j) {
                if (SavedSets[j][0] == ItemType.None) {
                } else {
                    for (int i = 0; i < 6; ++i) {
                        if (!(SavedSets[j][i] < ItemType.Count && ItemQty[(int)SavedSets[j][i]] > 0 && ItemData.GetItemInfo(SavedSets[j][i]) is GunPartInfo)) {
                            SavedSets[j][i] = defLoadout[i];
                        }
                    }
                    ammunitionTypes = ItemData.CalculateAmmunitionTypes(SavedSets[j], this);
                    ammoPart = (AmmunitionPartInfo)ItemData.GetItemInfo(SavedSets[j][5]);
                    ammoPrim = ammoPart.PrimaryAmmoType;
                    ammoSec = ammoPart.SecondaryAmmoType;
                    if (((ammoPrim == AmmunitionType.Standard) || (ammunitionTypes[(int)ammoPrim] >= 100)) && ((ammoSec == AmmunitionType.Standard) || (ammunitionTypes[(int)ammoSec] >= 100))) {
                    } else SavedSets[j][5] = defLoadout[5];
                }
            }

            // Each notice is sent at most once, however many knives or gun parts were granted in
            // the loop above.
            if (bOldGun) {
                MessageSystem.Singleton.SendMessage(null, (int)MessageID.UnlockMessage, new UnlockMessage(i_player.PlayerNetID, null, LocUtils.GetText(LocID.mnuDLCUnlocked), LocUtils.GetText(LocID.mnuGunDLCInfo)), false);
            }
            if (bOldKnife) {
                MessageSystem.Singleton.SendMessage(null, (int)MessageID.UnlockMessage, new UnlockMessage(i_player.PlayerNetID, null, LocUtils.GetText(LocID.mnuDLCUnlocked), LocUtils.GetText(LocID.mnuKnifeDLCInfo)), false);
            }
        }

        /// <summary>
        /// Crafts one item: plays the coin sound, charges the price and listed materials unless
        /// requirements are ignored, adds one to ItemQty, records stats and achievements, then
        /// unlocks any proficiency whose condition now holds. Money and material counts stop at 0
        /// instead of going negative.
        /// </summary>
        public void BuildItem(Player i_player, ItemType i_itemType) {
            ItemInfo itemInfo = ItemData.GetItemInfo(i_itemType);
            AudioManager.Singleton.PlaySound((int)SndID.Coins);
            if (!IsIgnoringRequirement) {
                Money -= itemInfo.Price;
                if (Money < 0) Money = 0;

                // Each material entry with a positive Count takes that many from its ItemQty
                // entry, so 3 owned and 5 needed leaves 0; entries with Count 0 or below are
                // skipped.
                if (itemInfo.MaterialsNeeded != null) {
                    for (int i = 0; i < itemInfo.MaterialsNeeded.Length; ++i) {
                        if (itemInfo.MaterialsNeeded[i].Count > 0) {
                            int iIdx = (int)itemInfo.MaterialsNeeded[i].MaterialType;
                            ItemQty[iIdx] -= itemInfo.MaterialsNeeded[i].Count;
                            if (ItemQty[iIdx] < 0) ItemQty[iIdx] = 0;
                        }
                    }
                }
            }

            // The inventory state moves to Unlocked only on the first build, while the count is
            // still 0 and the state is Locked.
            if (ItemQty[(int)i_itemType] == 0 && ItemInventoryState[(int)i_itemType] == LockState.Locked) ItemInventoryState[(int)i_itemType] = LockState.Unlocked;

            ItemQty[(int)i_itemType] += 1;
            IncrementBuildStats(i_player, i_itemType);

            // Every proficiency still Locked in the save is tested again after the count and stats
            // update; those that now report Unlocked are stored in the save and announced, and
            // ones already unlocked send no second message.
            for (int i = 0; i < (int)ProficiencyType.Count; ++i) {
                if (i_player.CurrentSave.ProficiencyLockState[i] == LockState.Locked && ProficienciesData.IsProficiencyUnlocked(i_player, (ProficiencyType)i) == LockState.Unlocked) {
                    i_player.CurrentSave.ProficiencyLockState[i] = LockState.Unlocked;
                    MessageSystem.Singleton.SendMessage(null, (int)MessageID.UnlockMessage, new UnlockMessage(i_player.PlayerNetID, null, (int)LocID.mnuUnlockProficiency, (int)ProficienciesData.GetInfo((ProficiencyType)i).Name), false);
                }
            }

            GameAnalytics.Singleton.PostInfo("Build:" + i_itemType.ToString(), "Camp");
        }
        /// <summary>
        /// Marks the item as crafted in the save and raises one category counter chosen by the
        /// item's info type; the else-if chain stops at the first matching type, so its order
        /// matters if one info class derives from another. Gun parts are further split by GunType,
        /// and elemental knives and gun parts add to an elemental stat as well. Achievements are
        /// then checked against the updated save.
        /// </summary>
        private void IncrementBuildStats(Player i_player, ItemType i_itemType) {
            // Increment Craftsmanship
            ItemInfo itemInfo = ItemData.GetItemInfo(i_itemType);

            i_player.CurrentSave.CraftedItems[(int)i_itemType] = true;

            if (itemInfo is KnifeInfo) {
                KnifeInfo knifeInfo = (KnifeInfo)itemInfo;

                StatsManager.Singleton.IncrementStat(i_player.CurrentSave, (int)GameStatsID.KnivesCrafted, 1);
                // A knife counts as elemental only when it has an element other than
                // ElementalType.Count and a non-zero elemental damage; gun parts below use the
                // same two tests with their ELM stat.
                if ((knifeInfo.ElmType != ElementalType.Count) && (knifeInfo.ELMDamage != 0.0f)) StatsManager.Singleton.IncrementStat(i_player.CurrentSave, (int)GameStatsID.ElementalKnivesCrafted, 1);
            } else if (itemInfo is AmmunitionPartInfo) {
                StatsManager.Singleton.IncrementStat(i_player.CurrentSave, (int)GameStatsID.AmmunitionCrafted, 1);
            } else if (itemInfo is BannerInfo) {
                StatsManager.Singleton.IncrementStat(i_player.CurrentSave, (int)GameStatsID.BannersCrafted, 1);
            } else if (itemInfo is OrnamentInfo) {
                StatsManager.Singleton.IncrementStat(i_player.CurrentSave, (int)GameStatsID.OrnamentsCrafted, 1);
            } else if (itemInfo is GunPartInfo) {
                GunPartInfo gunPartInfo = (GunPartInfo)itemInfo;

                switch (gunPartInfo.GunType) {
                    case GunType.AssaultRifle:
                        StatsManager.Singleton.IncrementStat(i_player.CurrentSave, (int)GameStatsID.AssaultRiflesCrafted, 1);
                        break;
                    case GunType.HandGun:
                        StatsManager.Singleton.IncrementStat(i_player.CurrentSave, (int)GameStatsID.HandgunPartsCrafted, 1);
                        break;
                    case GunType.MachineGun:
                        StatsManager.Singleton.IncrementStat(i_player.CurrentSave, (int)GameStatsID.MachineGunPartsCrafted, 1);
                        break;
                    case GunType.Magnum:
                        StatsManager.Singleton.IncrementStat(i_player.CurrentSave, (int)GameStatsID.MagnumPartsCrafted, 1);
                        break;
                    case GunType.Shotgun:
                        StatsManager.Singleton.IncrementStat(i_player.CurrentSave, (int)GameStatsID.ShotgunPartsCrafted, 1);
                        break;
                    case GunType.Sniper:
                        StatsManager.Singleton.IncrementStat(i_player.CurrentSave, (int)GameStatsID.SniperPartsCrafted, 1);
                        break;
                    case GunType.SubMachineGun:
                        StatsManager.Singleton.IncrementStat(i_player.CurrentSave, (int)GameStatsID.SmgPartsCrafted, 1);
                        break;
                    default:
                        break;
                }
                if (gunPartInfo.ELMType != ElementalType.Count && gunPartInfo.Stats[(int)PartStats.ELM] != 0) StatsManager.Singleton.IncrementStat(i_player.CurrentSave, (int)GameStatsID.ElementalGunPartsCrafted, 1);
            } else if (itemInfo is ModInfo) {
                StatsManager.Singleton.IncrementStat(i_player.CurrentSave, (int)GameStatsID.BioModsCrafted, 1);
            }

            // Each achievement unlocks once its progression reaches the requirement; the checks
            // run on every build, so UnlockAchievement can be called again after the requirement
            // is already met.
            if (AchievementsData.GetCraftsmanshipProgression(i_player.CurrentSave) >= AchievementsData.ACHIEVEMENTINFO[(int)AchievementID.Craftsmanship].m_iRequirement) AchievementManager.Singleton.UnlockAchievement((int)AchievementID.Craftsmanship, (int)i_player.PlayerNetID);
            if (AchievementsData.GetDecoratorProgression(i_player.CurrentSave) >= AchievementsData.ACHIEVEMENTINFO[(int)AchievementID.Decorator].m_iRequirement) AchievementManager.Singleton.UnlockAchievement((int)AchievementID.Decorator, (int)i_player.PlayerNetID);
            if (AchievementsData.GetBionicMercProgression(i_player.CurrentSave) >= AchievementsData.ACHIEVEMENTINFO[(int)AchievementID.BionicMerc].m_iRequirement) AchievementManager.Singleton.UnlockAchievement((int)AchievementID.BionicMerc, (int)i_player.PlayerNetID);
        }

        /// <summary>
        /// Removes i_qty of an item, pays SellPrice per unit, then unequips whatever the lower
        /// count no longer covers. For example, selling 3 at a SellPrice of 25 adds 75 to Money and
        /// to the MoneyCollected stat, whose running total decides the Millionaire achievement.
        /// </summary>
        public void Sell(Player i_player, ItemType i_itemType, int i_qty) {
            ItemInfo itemInfo = ItemData.GetItemInfo(i_itemType);
            ItemQty[(int)i_itemType] -= i_qty;

            var newMoney = i_qty * itemInfo.SellPrice;
            Money += newMoney;

            float totalFundsEarned = StatsManager.Singleton.IncrementStat(i_player.CurrentSave, (int)GameStatsID.MoneyCollected, newMoney);
            if( totalFundsEarned >= AchievementsData.ACHIEVEMENTINFO[(int)AchievementID.Millionaire].m_iRequirement ) AchievementManager.Singleton.UnlockAchievement((int)AchievementID.Millionaire, (int)i_player.PlayerNetID );

            // The unequip rule depends on the item's info type: knives and gun or ammunition parts
            // are touched only once the count reaches 0, while supply items and mods are trimmed
            // to the remaining count.
            var defLoadout = i_player.Type == PlayerType.PlayerBot ? DEFAULT_GUN_BOT : DEFAULT_GUN;
            if (itemInfo is KnifeInfo) {
                if (ItemQty[(int)i_itemType] <= 0) {
                    if (EquippedMeleeWeapon == i_itemType) EquippedMeleeWeapon = ItemType.Stiletto;
                }
            }
            else if (itemInfo is GunPartInfo || itemInfo is AmmunitionPartInfo) {
                if (ItemQty[(int)i_itemType] <= 0) {
                    // Every equipped and saved slot holding the sold part gets the default part at
                    // that slot index for the bot or non-bot layout.
                    for (int i = 0; i < EquippedWeapon.Length; ++i) {
                        if (EquippedWeapon[i] == i_itemType) {
                            EquippedWeapon[i] = defLoadout[i];
                        }
                    }
                    for (int i = 0; i < MAX_SAVE_SETS; ++i) {
                        for (int j = 0; j < 6; ++j) {
                            if (SavedSets[i][j] == i_itemType) {
                                SavedSets[i][j] = defLoadout[j];
                            }
                        }
                    }
                }
            }
            else if (itemInfo is SupplyItemInfo) {
                // Sums what all quick-use slots hold of this item, then removes the excess over
                // the owned count from the first slots onward. With slots of 3 and 2 and 1 left
                // owned, the excess of 4 clears the first slot, leaving 1 to remove, and the
                // second slot drops to 1.
                int totalEquipped = 0;
                for (int i = 0; i < EquippedItems.Length; i++) {
                    if (i_itemType == EquippedItems[i].ItmType) {
                        totalEquipped += EquippedItems[i].QTY;
                    }
                }

                int totalToReduce = totalEquipped - ItemQty[(int)i_itemType];
                for (int i = 0; i < EquippedItems.Length && totalToReduce > 0; i++) {
                    if (i_itemType == EquippedItems[i].ItmType) {
                        if ((EquippedItems[i].QTY - totalToReduce) <= 0) {
                            totalToReduce -= EquippedItems[i].QTY;
                            EquippedItems[i].ItmType = ItemType.None;
                        } else {
                            EquippedItems[i].QTY -= totalToReduce;
                            totalToReduce = 0;
                        }
                    }
                }
            }
            else if (itemInfo is ModInfo) {
                // Mod slots holding the sold mod are counted in order, and the n-th such slot is
                // cleared when fewer than n remain. With the same mod in both slots and 1 left,
                // the first slot stays and the second becomes None.
                int totalItemVirtual = 1;
                for (int i = 0; i < MAX_MOD_SLOTS; i++) {
                    if (Mods[i] == i_itemType) {
                        if (ItemQty[(int)i_itemType] < totalItemVirtual)
                            Mods[i] = ItemType.None;
                        totalItemVirtual++;
                    }
                }
            }

        }

        /// <summary>
        /// Eats a main dish and an optional side dish. Unless the player ignores requirements it
        /// charges both prices and uses one of each, then adds their HP boosts and food skill
        /// chances. A successful roll picks one of the main dish's food skills to replace
        /// FoodSkill, and the boost becomes ExtraHealth before weapon and armour are refreshed.
        /// </summary>
        public void Cook(Player i_player, ItemType i_mainDish, ItemType i_sideDish) {
            MainDishInfo mainDishInfo = ItemData.GetItemInfo<MainDishInfo>(i_mainDish);

            if (!i_player.IsIgnoringRequirement) {
                AudioManager.Singleton.PlaySound((int)SndID.Coins);
                Money -= mainDishInfo.Price;
                ItemQty[(int)i_mainDish] -= 1;
            }

            float hpBoost = mainDishInfo.HPBoost;
            float foodSkillChance = mainDishInfo.FoodSkillChance;

            if (i_sideDish != ItemType.None) {
                SideDishInfo sideDishInfo = ItemData.GetItemInfo<SideDishInfo>(i_sideDish);
                if (!i_player.IsIgnoringRequirement) {
                    ItemQty[(int)i_sideDish] -= 1;
                    Money -= sideDishInfo.Price;
                }

                hpBoost += sideDishInfo.HPBoost;
                foodSkillChance += sideDishInfo.FoodSkillChance;
            }

            if (mainDishInfo.FoodSkills != null && mainDishInfo.FoodSkills.Length != 0) { //Check for food skill
                // The roll is compared with the combined chance, so a main chance of 20 plus a
                // side chance of 10 succeeds on any roll up to 30; only the main dish's skill list
                // is used for the pick.
                float fRoll = ParisMath.GetRandom(0, 100);
                if (fRoll <= foodSkillChance) { //Pass the probability of having a food skill
                    // Weighted pick: each skill's Chance is added to a running total until the
                    // total reaches fBias, and if it never does the last skill is chosen. With
                    // chances 100, 100 and 55 and a bias of 150, the walk passes skill 0 at a
                    // total of 100 and stops at skill 1 at 200.
                    byte fBias = (byte)ParisMath.GetRandom(0, 255);
                    int i = 0;
                    int chance = mainDishInfo.FoodSkills[i].Chance;
                    while (fBias > chance && i + 1 < mainDishInfo.FoodSkills.Length) {
                        i++;
                        chance += mainDishInfo.FoodSkills[i].Chance;
                    }

                    FoodSkill = mainDishInfo.FoodSkills[i].FoodSkill;
                    // The new food skill changes effect counts, so the cache is cleared; the
                    // effect is also recorded in the save's AppliedModFX.
                    ResetModFX();
                    i_player.CurrentSave.AppliedModFX[(int)FoodSkill] = true;

                    MessageSystem.Singleton.SendMessage(i_player, (int)MessageID.UnlockMessage, new UnlockMessage(i_player.PlayerNetID, null, string.Format(LocManager.Singleton.GetString((int)LocID.FoodDebuff), ModData.Name(FoodSkill)), ""), false);

                    if( AchievementsData.GetFoodieProgression(i_player.CurrentSave) == AchievementsData.FOODIE_SKILLS.Length ) AchievementManager.Singleton.UnlockAchievement((int)AchievementID.Foodie, (int)i_player.PlayerNetID );
                }
            }
            // The cast truncates, so boosts of 12.5 and 3.25 give 15. ExtraHealth is replaced
            // rather than added to, so the previous meal's bonus does not carry over.
            ExtraHealth = (int)hpBoost;

            // Weapon and armour are refreshed after FoodSkill and ExtraHealth are set, so the
            // refresh sees this meal's changes.
            i_player.UpdateWeapon(true);
            i_player.UpdateArmor();
        }

        /// <summary>
        /// Restores item counts and quick-use slots from the last BackupInventory; money, the gun,
        /// mods and saved sets are not part of the snapshot and keep their current values.
        /// </summary>
        public void RevertMission() {
            for (int i = 0; i < (int)ItemType.Count; ++i) {
                ItemQty[i] = m_itemQtyBackup[i];
            }
            for (int i = 0; i < MAX_EQUIPPED_ITEM; ++i) {
                EquippedItems[i].ItmType = m_equippedItemsBackup[i].ItmType;
                EquippedItems[i].QTY = m_equippedItemsBackup[i].QTY;
            }
        }

        public void BackupInventory() {
            for (int i = 0; i < (int)ItemType.Count; ++i) {
                m_itemQtyBackup[i] = ItemQty[i];
            }
            for (int i = 0; i < MAX_EQUIPPED_ITEM; ++i) {
                m_equippedItemsBackup[i].ItmType = EquippedItems[i].ItmType;
                m_equippedItemsBackup[i].QTY = EquippedItems[i].QTY;
            }
        }

        /// <summary>
        /// Uses one item from a quick-use slot and reports whether anything was used. Only a local
        /// player with a valid slot index and a non-empty slot can use it, and a first aid item is
        /// refused with nothing consumed when HP is already full. When decrementing, the owned
        /// count and the slot count both drop by one, and an emptied slot becomes None.
        /// </summary>
        public bool UseEquippedItem(Player i_player, int i_iItem, bool i_bDecrement) {
            if (Scene2d.Active.TypeOfLevel == Scene2d.LevelType.HQ) i_bDecrement = false; // If it's Camp then always skip Decrement
            if (i_iItem >= 0 && i_iItem < MAX_EQUIPPED_ITEM && i_player.PlayerInfo != null && i_player.PlayerInfo.IsLocalPlayer) {
                if (EquippedItems[i_iItem].ItmType != ItemType.None && EquippedItems[i_iItem].QTY > 0) {
                    ItemInfo itemInfo = ItemData.GetItemInfo(EquippedItems[i_iItem].ItmType);
                    if (itemInfo is FirstAid) {
                        if (i_player.HP < i_player.MaxHP) {
                            FirstAid firstAid = (FirstAid)itemInfo;
                            i_player.UsedFirstAid = true;
                            i_player.HealPlayer(firstAid.RegenValue, true);
                        } else return false;
                    }

                    if (i_bDecrement) {
                        ItemQty[(int)EquippedItems[i_iItem].ItmType] -= 1;
                        EquippedItems[i_iItem].QTY -= 1;

                        if (EquippedItems[i_iItem].QTY <= 0) {
                            EquippedItems[i_iItem].ItmType = ItemType.None;
                        }
                    }

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Drops one item from a quick-use slot as a pickup near the player. Counts change only
        /// after the pooled spawn returns an object, so a failed spawn returns false and the item
        /// is kept; a dropped riot shield carries the player's current shield HP.
        /// </summary>
        public bool DropEquippedItem(Player i_player, int i_iItem) {
            if (i_iItem < MAX_EQUIPPED_ITEM) {
                if (EquippedItems[i_iItem].ItmType != ItemType.None && EquippedItems[i_iItem].QTY > 0) {
                    Pickup item = (Pickup)GameObjectPoolManager.Singleton.SpawnObject("Pickup\\Pickup", i_player.Position + Pickup.PICKUP_DROP_OFFSET, true, true);
                    if (item != null) {
                        item.SetItem(new ItemType[] { EquippedItems[i_iItem].ItmType });
                        if (EquippedItems[i_iItem].ItmType == ItemType.RiotShieldItem) item.HP = i_player.RiotShieldHP;

                        ItemQty[(int)EquippedItems[i_iItem].ItmType] -= 1;
                        EquippedItems[i_iItem].QTY -= 1;
                        if (EquippedItems[i_iItem].QTY <= 0) {
                            EquippedItems[i_iItem].ItmType = ItemType.None;
                        }

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Reward multiplier of 1 plus the cumulative Poor and Moneymaker values, kept between 0
        /// and 5. If Moneymaker were worth 0.25 per copy with two copies active and no Poor effect,
        /// the result would be 1.5.
        /// </summary>
        public float GetRewardRatioValue() {
            float fValue = 1.0f;
            fValue += GetModFXCumulativeValue(ModFX.Poor);
            fValue += GetModFXCumulativeValue(ModFX.Moneymaker);

            return ParisMath.Clamp(fValue, 0.0f, 5.0f);
        }

        /// <summary>
        /// Sum of the general defence effects, Frail included, kept between -5 and 1.
        /// </summary>
        public float GetRawResistance() {
            float fValue = 0;
            fValue += GetModFXCumulativeValue(ModFX.DefenseUp);
            fValue += GetModFXCumulativeValue(ModFX.DefenseDown);
            fValue += GetModFXCumulativeValue(ModFX.Frail);

            return ParisMath.Clamp(fValue, -5.0f, 1.0f);
        }

        /// <summary>
        /// Starts from the equipped gun's raw part stats and a multiplier of 1 per stat; mod
        /// effects and most proficiencies add to those multipliers, which are applied at the end.
        /// For example a POW of 10 with 0.2 from AttackUp and 0.1 from BruteForce gives 10 × 1.3 =
        /// 13. At most one proficiency branch applies.
        /// </summary>
        public float[] GetPartStats() {
            float[] partStats = ItemData.CalculatePartsStats(EquippedWeapon);
            float[] valueModifier = new float[(int)PartStats.Count];
            for (int i = 0; i < (int)PartStats.Count; i++) valueModifier[i] = 1.0f;

            valueModifier[(int)PartStats.POW] += GetModFXCumulativeValue(ModFX.AttackUp);
            valueModifier[(int)PartStats.POW] += GetModFXCumulativeValue(ModFX.AttackDown);
            valueModifier[(int)PartStats.POW] += GetModFXCumulativeValue(ModFX.Weakling);
            valueModifier[(int)PartStats.ELM] += GetModFXCumulativeValue(ModFX.ElementalUp);
            valueModifier[(int)PartStats.ELM] += GetModFXCumulativeValue(ModFX.ElementalDown);
            if (HasModFX(ModFX.LethalWeapon)) {
                valueModifier[(int)PartStats.POW] += ModData.Value(ModFX.LethalWeapon);
            }
            if (EquippedProficiency == ProficiencyType.BruteForce) {
                valueModifier[(int)PartStats.POW] += ProficienciesData.GetValue(ProficiencyType.BruteForce);
            } else if (EquippedProficiency == ProficiencyType.Chemistry) {
                valueModifier[(int)PartStats.ELM] += ProficienciesData.GetValue(ProficiencyType.Chemistry);
            } else if (EquippedProficiency == ProficiencyType.GunFu) {
                valueModifier[(int)PartStats.POW] += ProficienciesData.GetValue(ProficiencyType.GunFu);
            } else if (EquippedProficiency == ProficiencyType.Sniping && partStats[(int)PartStats.ACC] + ProficienciesData.GetValue(ProficiencyType.Sniping) < 4) {
                partStats[(int)PartStats.ACC] += ProficienciesData.GetValue(ProficiencyType.Sniping);
            } else if (EquippedProficiency == ProficiencyType.Speedloading) {
                valueModifier[(int)PartStats.RLD] += ProficienciesData.GetValue(ProficiencyType.Speedloading);
            } else if (EquippedProficiency == ProficiencyType.TriggerMastery) {
                partStats[(int)PartStats.SPD] += ProficienciesData.GetValue(ProficiencyType.TriggerMastery);
            }

            for (int i = 0; i < (int)PartStats.Count; i++) partStats[i] *= valueModifier[i];

            return partStats;
        }
        /// <summary>
        /// Fills a fresh array with one resistance per element: each element sums its own effects,
        /// the DefenseUp and DefenseDown total is then added to every element, and each result is
        /// kept between -5 and 1. Frail, which GetRawResistance counts, is not part of this total.
        /// </summary>
        public void GetElementalResistance(out float[] elementalResistance) {
            elementalResistance = new float[(int)ElementalType.Count];
            for (int i = 0; i < elementalResistance.Length; i++) elementalResistance[i] = 0.0f;

            elementalResistance[(int)ElementalType.Caustic] += GetModFXCumulativeValue(ModFX.Antiacid);
            elementalResistance[(int)ElementalType.Caustic] += GetModFXCumulativeValue(ModFX.AcidSurge);
            elementalResistance[(int)ElementalType.Caustic] += GetModFXCumulativeValue(ModFX.AcidCancel);
            elementalResistance[(int)ElementalType.Caustic] += GetModFXCumulativeValue(ModFX.Sterilize);
            elementalResistance[(int)ElementalType.Caustic] += GetModFXCumulativeValue(ModFX.Heartburn);
            elementalResistance[(int)ElementalType.Cryogenic] += GetModFXCumulativeValue(ModFX.Antifreeze);
            elementalResistance[(int)ElementalType.Cryogenic] += GetModFXCumulativeValue(ModFX.ColdCancel);
            elementalResistance[(int)ElementalType.Cryogenic] += GetModFXCumulativeValue(ModFX.Chilly);
            elementalResistance[(int)ElementalType.Cryogenic] += GetModFXCumulativeValue(ModFX.LukeWarm);
            elementalResistance[(int)ElementalType.Electrical] += GetModFXCumulativeValue(ModFX.Electrician);
            elementalResistance[(int)ElementalType.Electrical] += GetModFXCumulativeValue(ModFX.LightningRod);
            elementalResistance[(int)ElementalType.Electrical] += GetModFXCumulativeValue(ModFX.ElectricCancel);
            elementalResistance[(int)ElementalType.Electrical] += GetModFXCumulativeValue(ModFX.Coating);
            elementalResistance[(int)ElementalType.Incendiary] += GetModFXCumulativeValue(ModFX.FireCancel);
            elementalResistance[(int)ElementalType.Incendiary] += GetModFXCumulativeValue(ModFX.Fireproof);
            elementalResistance[(int)ElementalType.Incendiary] += GetModFXCumulativeValue(ModFX.FireSurge);
            elementalResistance[(int)ElementalType.Incendiary] += GetModFXCumulativeValue(ModFX.Refresh);
            elementalResistance[(int)ElementalType.Incendiary] += GetModFXCumulativeValue(ModFX.Flammable);

            var rawResist = GetModFXCumulativeValue(ModFX.DefenseUp);
            rawResist += GetModFXCumulativeValue(ModFX.DefenseDown);
            if( rawResist != 0 ) for (int i = 0; i < (int)ElementalType.Count; i++) elementalResistance[i] += rawResist;

            for (int i = 0; i < elementalResistance.Length; i++) elementalResistance[i] = ParisMath.Clamp(elementalResistance[i], -5.0f, 1.0f);
        }

        /// <summary>
        /// Cache entry for one effect: Loaded says Count and Active are current, Count is how many
        /// copies are active, and Active is Count greater than 0.
        /// </summary>
        private class ModFXInfo {
            public bool Loaded = false;
            public bool Active = false;
            public int Count = 0;
        }
        /// <summary>
        /// One entry per ModFX, created in the constructor; entries are reused and only flagged
        /// stale by ResetModFX.
        /// </summary>
        private ModFXInfo[] m_modfxs = new ModFXInfo[(int)ModFX.Count];
        /// <summary>
        /// Counts copies of an effect on the first request after a reset: each matching Skills
        /// entry of each equipped mod, each matching side effect, and one more when it is the
        /// current food skill. The same mod in both slots counts twice.
        /// </summary>
        public int GetModFXCount(ModFX fx) {
            var mod = m_modfxs[(int)fx];
            if (!mod.Loaded) {
                int i = 0;
                // With the Medicine proficiency, the first side effect met while walking the mods
                // is skipped; the flag is cleared after that first entry whether or not it matches
                // fx, so if that entry is a different effect, Medicine cancels nothing for fx.
                var sideeffect = EquippedProficiency == ProficiencyType.Medicine;
                foreach (var mid in Mods.Where(x => x != ItemType.None)) {
                    var modInfo = ModData.GetModInfo(mid);
                    i += modInfo.Skills.Count(x => x == fx);
                    foreach(var fxSE in modInfo.SideEffects) {
                        if (!sideeffect && fxSE == fx) i++;
                        sideeffect = false;
                    }
                }
                if ((FoodSkill == fx)) i++;
                mod.Count = i;
                mod.Active = mod.Count > 0;
                
                mod.Loaded = true;
            }
            return m_modfxs[(int)fx].Count;
        }
        /// <summary>
        /// The food skill answers true without touching the cache; other effects read Active,
        /// loading the entry first when it is stale.
        /// </summary>
        public bool HasModFX(ModFX fx) {
            if (FoodSkill == fx) return true;
            var mod = m_modfxs[(int)fx];

            if (!mod.Loaded) {
                GetModFXCount(fx);
            }
            return mod.Active;
        }
        /// <summary>
        /// Total strength of an effect is its copy count times the per-copy value from ModData, so
        /// two copies worth 0.1 each give 0.2.
        /// </summary>
        public float GetModFXCumulativeValue(ModFX fx) {
            return GetModFXCount(fx) * ModData.Value(fx);
        }

        /// <summary>
        /// Save layout in order: money as a float, armour as a byte, the item count, then per item
        /// its quantity and both lock states as bytes, the six weapon slots, the melee weapon,
        /// mods, quick-use slots as quantity then type, every saved set, the food skill and the
        /// proficiency. Read must consume the same fields in the same order.
        /// </summary>
        public void Write(BinaryWriter i_writer) {
            i_writer.Write(m_fMoney);
            i_writer.Write((byte)BodyArmor);
            // The length prefix lets Read accept a save written with a different number of item
            // types.
            i_writer.Write(ItemQty.Length);
            for (int j = 0; j < ItemQty.Length; ++j) {
                i_writer.Write(ItemQty[j]);
                i_writer.Write((byte)ItemLockState[j]);
                i_writer.Write((byte)ItemInventoryState[j]);
            }
            for (int i = 0; i < 6; ++i) i_writer.Write((int)EquippedWeapon[i]);
            i_writer.Write((int)EquippedMeleeWeapon);
            for (int i = 0; i < MAX_MOD_SLOTS; ++i) i_writer.Write((int)Mods[i]);
            for (int i = 0; i < MAX_EQUIPPED_ITEM; ++i) {
                i_writer.Write((int)EquippedItems[i].QTY);
                i_writer.Write((int)EquippedItems[i].ItmType);
            }
            for (int i = 0; i < MAX_SAVE_SETS; ++i) {
                for (int j = 0; j < 6; ++j) i_writer.Write((int)SavedSets[i][j]);
            }
            i_writer.Write((int)FoodSkill);
            i_writer.Write((int)EquippedProficiency);
        }
        /// <summary>
        /// Reads the layout Write produces, with i_version selecting older formats: version 7 or
        /// below has no ItemInventoryState byte, and version 3 or below has no proficiency, which
        /// then keeps its current value. Stored enum values are cast without range checks; Validate
        /// is what replaces out-of-range or unowned choices.
        /// </summary>
        public void Read(BinaryReader i_reader, int i_version) {
            m_fMoney = i_reader.ReadSingle();
            BodyArmor = (BodyArmorType)i_reader.ReadByte();
            int length = i_reader.ReadInt32();
            // The stored item count may differ from (int)ItemType.Count. Extra entries are still
            // consumed so the stream stays aligned, and missing ones keep their current values.
            for (int j = 0; j < length; ++j) {
                if (j < ItemQty.Length) {
                    ItemQty[j] = i_reader.ReadInt32();
                    if (ItemQty[j] < 0) ItemQty[j] = 0;
                    ItemLockState[j] = (LockState)i_reader.ReadByte();
                    if (i_version > 7) ItemInventoryState[j] = (LockState)i_reader.ReadByte();
                } else {
                    i_reader.ReadInt32();
                    i_reader.ReadByte();
                    if( i_version > 7 ) i_reader.ReadByte();
                }
            }
            for (int i = 0; i < 6; ++i) EquippedWeapon[i] = (ItemType)i_reader.ReadInt32();
            EquippedMeleeWeapon = (ItemType)i_reader.ReadInt32();
            for (int i = 0; i < MAX_MOD_SLOTS; ++i) Mods[i] = (ItemType)i_reader.ReadInt32();
            // Mods were just replaced, so the effect cache is cleared before anything reads it.
            ResetModFX();
            for (int i = 0; i < MAX_EQUIPPED_ITEM; ++i) {
                EquippedItems[i].QTY = i_reader.ReadInt32();
                EquippedItems[i].ItmType = (ItemType)i_reader.ReadInt32();
            }
            for (int i = 0; i < MAX_SAVE_SETS; ++i) {
                for (int j = 0; j < 6; ++j) SavedSets[i][j] = (ItemType)i_reader.ReadInt32();
            }
            FoodSkill = (ModFX)i_reader.ReadInt32();
            if (i_version > 3) EquippedProficiency = (ProficiencyType)i_reader.ReadInt32();
        }
        /// <summary>
        /// Overwrites this inventory with a cloud copy field by field. Array.Copy uses the source
        /// lengths, so each destination array must be at least as long as the cloud's; the item
        /// backup is left as it was.
        /// </summary>
        public void Merge(Inventory fromCloud) {
            m_fMoney = fromCloud.m_fMoney;
            BodyArmor = fromCloud.BodyArmor;
            Array.Copy(fromCloud.ItemQty, ItemQty, fromCloud.ItemQty.Length);
            Array.Copy(fromCloud.ItemLockState, ItemLockState, fromCloud.ItemLockState.Length);
            Array.Copy(fromCloud.ItemInventoryState, ItemInventoryState, fromCloud.ItemInventoryState.Length);
            Array.Copy(fromCloud.EquippedWeapon, EquippedWeapon, fromCloud.EquippedWeapon.Length);
            EquippedMeleeWeapon = fromCloud.EquippedMeleeWeapon;
            Array.Copy(fromCloud.Mods, Mods, fromCloud.Mods.Length);
            ResetModFX();
            for (int i = 0; i < EquippedItems.Length; ++i) {
                EquippedItems[i].QTY = fromCloud.EquippedItems[i].QTY;
                EquippedItems[i].ItmType = fromCloud.EquippedItems[i].ItmType;
            }
            // SavedSets is an array of arrays, so this copies row references: afterwards both
            // inventories share the same saved-set rows, and editing a row through one changes it
            // in the other.
            Array.Copy(fromCloud.SavedSets, SavedSets, fromCloud.SavedSets.Length);
            FoodSkill = fromCloud.FoodSkill;
            EquippedProficiency = fromCloud.EquippedProficiency;
        }
        /// <summary>
        /// Network form of the loadout: the six weapon slots, only the first three saved sets, the
        /// melee weapon and the mods, each as an int. ReadPacket reads the same sequence, so the
        /// two must change together.
        /// </summary>
        public void WritePacket(BinaryWriter i_writer) {
            for (int i = 0; i < 6; ++i) {
                i_writer.Write((int)EquippedWeapon[i]);
            }
            for( int j = 0; j < 3; ++j ) {
                for (int i = 0; i < 6; ++i) {
                    i_writer.Write((int)SavedSets[j][i]);
                }
            }
            i_writer.Write((int)EquippedMeleeWeapon);
            for (int i = 0; i < MAX_MOD_SLOTS; ++i) {
                i_writer.Write((int)Mods[i]);
            }
        }
        /// <summary>
        /// Applies a received loadout, keeping the current value for any entry that is invalid for
        /// its slot. Weapon slot 0, the ammunition slot and the melee weapon cannot become None,
        /// while weapon slots 1 to 4, saved-set slots and mods can. Ownership is not checked here;
        /// the cache is cleared and a local validate message is sent afterwards.
        /// </summary>
        public void ReadPacket(BinaryReader i_reader) {
            for (int i = 0; i < 6; ++i) {
                if (i == 5) EquippedWeapon[i] = ReadPacketItem<AmmunitionPartInfo>(i_reader, EquippedWeapon[i], false);
                else EquippedWeapon[i] = ReadPacketItem<GunPartInfo>(i_reader, EquippedWeapon[i], i != 0);
            }
            for (int j = 0; j < 3; ++j) {
                for (int i = 0; i < 6; ++i) {
                    if (i == 5) SavedSets[j][i] = ReadPacketItem<AmmunitionPartInfo>(i_reader, SavedSets[j][i], true);
                    else SavedSets[j][i] = ReadPacketItem<GunPartInfo>(i_reader, SavedSets[j][i], true);
                }
            }
            EquippedMeleeWeapon = ReadPacketItem<KnifeInfo>(i_reader, EquippedMeleeWeapon, false);
            for (int i = 0; i < MAX_MOD_SLOTS; ++i) {
                Mods[i] = ReadPacketItem<ModInfo>(i_reader, Mods[i], true);
            }
            ResetModFX();
            MessageSystem.Singleton.SendMessage(null, (int)MessageType.Local_Inventory_Validate, null, false);
        }
        /// <summary>
        /// Always consumes one int. None is accepted only when allowed, otherwise the current item
        /// stays; a value outside 0 to Count, or one whose ItemInfo is not a T, also keeps the
        /// current item. For example a knife id received for a mod slot leaves the mod unchanged.
        /// </summary>
        private static ItemType ReadPacketItem<T>(BinaryReader i_reader, ItemType i_current, bool i_allowNone) where T : class {
            var itemType = (ItemType)i_reader.ReadInt32();
            if (itemType == ItemType.None) return i_allowNone ? itemType : i_current;
            if (itemType < 0 || itemType >= ItemType.Count || !(ItemData.GetItemInfo(itemType) is T)) return i_current;
            return itemType;
        }
    }
}
