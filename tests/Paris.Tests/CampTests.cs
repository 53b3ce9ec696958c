/*
 * Drives the running game through the camp with keyboard input and checks what each NPC menu does
 * to the save. Each test passes a lambda to RunningGame.Run. Inside it, StartCamp edits the
 * keyboard player's save (usually through Seasoned), sends the game to HQ and waits for an idle
 * player. TalkTo then puts that player beside a named NPC and presses J, and Keys_ taps a string
 * of keys through the menu. Non-public menu state is read through reflection handles cached in
 * static fields. Results are copied out of the lambda into locals and asserted only after Run
 * returns, after first asserting that Run handed back no exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Controller;
using Paris.Engine.Save;
using Paris.Engine.Scene;
using Paris.Engine.System;
using Paris.Game;
using Paris.Game.Actor;
using Paris.Game.Actor.Objects;
using Paris.Game.Data;
using Paris.Game.HUD;
using Paris.Game.HUD.SubMenu;
using Xunit;
using static Paris.Tests.RunningGame;

namespace Paris.Tests
{
    /// <summary>
    /// The camp in the running game: a keyboard player with a save edited in the run (missions
    /// done, money, materials) walks up to each NPC, talks (J) and works its menu with keys.
    /// </summary>
    [Collection("Boot")]
    public class CampTests
    {
        /// <summary>
        /// Cached handle for MKHud's non-public m_currentMenu, read by CurrentMenu from the
        /// player's PersonalHUD. If GetField finds no such field it returns null, and the failure
        /// only shows at the first GetValue call.
        /// </summary>
        private static readonly FieldInfo ms_currentMenu = typeof(MKHud).GetField("m_currentMenu", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Advances the game frame by frame, each by the shared STEP. A zero or negative count
        /// steps nothing. Tests use it to let movement, menus and save edits settle after an
        /// action.
        /// </summary>
        private static void Steps(RunningGame.SteppedGame i_game, int i_iFrames)
        {
            for (int frame = 0; frame < i_iFrames; ++frame)
                i_game.Step(STEP);
        }

        /// <summary>Taps the key (down one frame, up the next) and lets a few frames run.</summary>

        private static Player CampPlayer()
        {
            // Gives a player only while the HQ scene is current and the spawner exists, so callers
            // polling through StepUntil get null during the scene change.
            if (RunningGame.Current() != MissionData.HQ_SCENE || PlayerSpawner.Singleton == null)
                return null;
            // The first non-null entry of Players, or null when every slot is empty.
            return PlayerSpawner.Singleton.Players.FirstOrDefault(p => p != null);
        }

        /// <summary>
        /// The submenu the player's HUD has open, or null when none is. Tests use the null both to
        /// detect that talking opened nothing and that backing out closed the menu. The cast throws
        /// if the field holds another type.
        /// </summary>
        private static HUDSubMenu CurrentMenu(Player i_player)
        {
            return (HUDSubMenu)ms_currentMenu.GetValue(i_player.PersonalHUD);
        }

        /// <summary>
        /// The keyboard player's first slot, edited as a player who has come this far would have
        /// it: every NPC talked to once, the missions that bring the Gunsmith, the Knife expert and
        /// the Cook done; then the camp.
        /// </summary>
        private static Player StartCamp(RunningGame.SteppedGame i_game, Action<SaveGame> i_edit)
        {
            // Waits for the save system to report Ready before the save is bound and edited.
            StepUntil(i_game, () => SaveSystemBase.Singleton.Ready);
            SaveGame save = RunningGame.BindKeyboardSave();
            // Every NPC is marked as already talked to. KickstarterGift clears the ShopKeeper's
            // entry again to get the gift offer.
            for (int i = 0; i < save.NpcTalkedTo.Length; ++i)
                save.NpcTalkedTo[i] = true;
            // The test's own edits run after the defaults above, so they can override them;
            // KickstarterGift, for example, relocks its achievement here.
            i_edit(save);
            save.RequestSave = true;

            // The way back to camp a mission or the character selection takes.
            MissionData.GoToHQ(false);
            // CampPlayer is called inside the condition on every poll, so the check sees the
            // player of the newly loaded HQ scene and not a stale reference.
            StepUntil(i_game, () => CampPlayer() != null && State(CampPlayer()) == "StateIdle");
            // Gives the camp 30 more frames before the first input is sent.
            Steps(i_game, 30);
            return CampPlayer();
        }

        /// <summary>Marks the mission with this title done once, as a mission report would.</summary>
        private static void CompleteMission(SaveGame i_save, int i_iTitle)
        {
            // Scans each rank's mission table and skips ranks whose table is null. Every entry
            // whose Title matches gets a completion count of 1, so a title shared by several
            // entries marks them all, and an unknown title changes nothing. Because the count is
            // set rather than incremented, it stays at 1 however often the method is called.
            for (int rank = 0; rank < (int)Ranks.Count; ++rank)
                if (MissionData.MISSION_INFO[rank] != null)
                    for (int i = 0; i < MissionData.MISSION_INFO[rank].Length; ++i)
                        if (MissionData.MISSION_INFO[rank][i].Title == i_iTitle)
                            i_save.MissionCompletionCount[rank][i] = 1;
        }

        /// <summary>Puts the player by the NPC and talks (J) until a menu is up.</summary>
        private static HUDSubMenu TalkTo(RunningGame.SteppedGame i_game, Player i_player, string i_sNPC)
        {
            // The name must match the NPC object's name in the active scene.
            GameObject2d npc = Scene2d.Active.GetGameObject2dByName(i_sNPC);
            // Moves the player to 4 units left of the NPC on X only and keeps its Y and Z, so it
            // stands beside the NPC without walking there.
            i_player.Position = new Vector3(npc.Position.X - 4, i_player.Position.Y, i_player.Position.Z);
            // Ten frames let the game register the new position before J is pressed.
            Steps(i_game, 10);
            Tap(i_game, Keys.J, 3);
            Steps(i_game, 10);
            // The returned menu is whatever opened after J, or null. RadioOperator's test relies
            // on that null.
            return CurrentMenu(i_player);
        }

        /// <summary>
        /// Reflection handles: the submenu's state machine, read by MenuState, and the context
        /// manager's pending context name, read by the Colonel and Bobby test.
        /// </summary>
        private static readonly FieldInfo ms_menuFsm = typeof(HUDSubMenu).GetField("m_fsm", BindingFlags.Instance | BindingFlags.NonPublic);
        private static readonly FieldInfo ms_nextContext = typeof(ContextManager).GetField("m_sNextContext", BindingFlags.Instance | BindingFlags.NonPublic);

        private static string MenuState(Player i_player)
        {
            HUDSubMenu menu = CurrentMenu(i_player);
            // With no menu open the result is null, and the Colonel test expects exactly that
            // after its last confirm, meaning the menu has closed.
            return menu == null ? null : ((Paris.System.FSM.FSM)ms_menuFsm.GetValue(menu)).CurrentStateName;
        }

        /// <summary>Taps each key of the string in turn (W/A/S/D move, K confirms, L goes back).</summary>
        private static void Keys_(RunningGame.SteppedGame i_game, string i_sKeys)
        {
            // Each character is parsed as the name of a Keys member, so 'S' becomes Keys.S.
            // Enum.Parse is case-sensitive here, so a lowercase letter throws. Each tap passes the
            // same 3 that TalkTo passes for J.
            foreach (char c in i_sKeys)
                Tap(i_game, (Keys)Enum.Parse(typeof(Keys), c.ToString()), 3);
        }

        /// <summary>
        /// A save a player who reached these NPCs would have: the missions that bring the
        /// Gunsmith, the Knife expert and the Cook done, money, 30 of each material, one main and
        /// one side dish.
        /// </summary>
        private static void Seasoned(SaveGame i_save)
        {
            // Completing by title rather than by rank and index lets CompleteMission find the
            // entries wherever they sit in the tables.
            CompleteMission(i_save, 271);
            CompleteMission(i_save, 275);
            CompleteMission(i_save, 307);
            // 100000 is enough for every purchase in these tests. The Kickstarter test checks for
            // exactly 75000 of it being spent.
            i_save.PlayerInventory.Money = 100000;
            // Every material gets 30, except materials that are also dishes. Those are set to 0,
            // so the two set next are the only dishes owned.
            foreach (ItemInfo info in ItemData.ItemInfos.Values)
                if (info is MaterialInfo)
                    i_save.PlayerInventory.ItemQty[(int)info.ItemType] = info is DishInfo ? 0 : 30;
            // One small meat and one papaya: the Cook test orders exactly these and expects both
            // counts back at 0.
            i_save.PlayerInventory.ItemQty[(int)ItemType.SmallMeat] = 1;
            i_save.PlayerInventory.ItemQty[(int)ItemType.Papaya] = 1;
        }

        [Fact]
        public void ColonelAndBobby_TheConfirmedMissionIsStartedByBobbyWithItsLoadingScreen()
        {
            string afterConfirm = null, next = null;
            // Rank and mission start at -2, so the asserts for 0 pass only if the run actually
            // read them from GameInfo.
            int rank = -2, mission = -2;
            bool ready = false;
            // Run returns an exception from inside the lambda. Each test asserts it is null before
            // anything else, so a crash in the game shows as that failure.
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = StartCamp(i_game, Seasoned);
                // Missions, the player's rank, the first mission, its briefing, yes.
                TalkTo(i_game, player, "Colonel");
                // Five confirms follow the path in the comment above. Afterwards the Colonel's
                // menu should be closed, and GameInfo should hold rank 0, mission 0.
                Keys_(i_game, "KKKKK");
                afterConfirm = MenuState(player);
                rank = GameInfo.Singleton.CurrentMissionRank;
                mission = GameInfo.Singleton.CurrentMission;

                // Start mission: the player is readied...
                TalkTo(i_game, player, "Bobby");
                Keys_(i_game, "K");
                // Read straight after the single confirm, before the mission load starts.
                ready = player.IsReadyForMission;
                // ...and the mission's loading starts once everyone (here: the one player) is.
                StepUntil(i_game, () => (string)ms_nextContext.GetValue(ContextManager.Singleton) != "", 600);
                next = (string)ms_nextContext.GetValue(ContextManager.Singleton);
                // The mission scenes are another issue's: back to the camp before it loads.
                MissionData.GoToHQ(false);
                // The run ends with the player idle in the camp again.
                StepUntil(i_game, () => CampPlayer() != null && State(CampPlayer()) == "StateIdle");
            });

            Assert.Null(failure);
            // Null here means no submenu was open after the final confirm.
            Assert.Null(afterConfirm);
            Assert.Equal(0, rank);
            Assert.Equal(0, mission);
            Assert.True(ready);
            // The backslashes are escaped in the literal, and the path must match exactly.
            Assert.Equal("2d\\Level\\Scene2d\\Levels\\jungle\\missions\\GunsNBlades", next);
        }

        [Fact]
        public void ShopKeeper_BuyingASupplyPaysItsPriceAndAddsItToTheInventory()
        {
            float before = 0, after = 0, price = 0;
            int qtyBefore = 0, qtyAfter = 0;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = StartCamp(i_game, Seasoned);
                // Buy, supplies, the first supply, the backpack slot...
                TalkTo(i_game, player, "ShopKeeper");
                // The leading S moves the cursor down once before the four confirms.
                Keys_(i_game, "SKKKK");
                // Reads the selected item from the ShopKeeperMenu's non-public m_buySelection, so
                // the test works whichever supply is listed first. The casts throw if the open
                // menu or the selection has another type.
                ItemType item = ((GameItemSelectionItem)((Paris.Game.Menu.Control.SelectionMenuControl)typeof(ShopKeeperMenu).GetField("m_buySelection", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(CurrentMenu(player))).SelectedItem).ItmType;
                // Price, money and count are sampled before the last confirm, so the comparison
                // covers exactly one purchase.
                price = ItemData.GetItemInfo(item).Price;
                before = player.CurrentSave.PlayerInventory.Money;
                qtyBefore = player.CurrentSave.PlayerInventory.ItemQty[(int)item];
                // ...one of it.
                Keys_(i_game, "K");
                after = player.CurrentSave.PlayerInventory.Money;
                qtyAfter = player.CurrentSave.PlayerInventory.ItemQty[(int)item];
                // Backs out of the menus before the run ends.
                Keys_(i_game, "LLLLL");
            });

            Assert.Null(failure);
            Assert.True(price > 0);
            // Money is a float, so both values are rounded to 2 decimal places before comparing.
            Assert.Equal(before - price, after, 2);
            Assert.Equal(qtyBefore + 1, qtyAfter);
        }

        [Fact]
        public void Gunsmith_CraftingAPartSpendsItsMaterialsAndMoneyAndItCanBeEquipped()
        {
            float before = 0, after = 0;
            int owned = 0;
            ItemType equipped = ItemType.None;
            var matsBefore = new List<int>();
            var matsAfter = new List<int>();
            GunPartInfo part = null;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = StartCamp(i_game, Seasoned);
                // The receiver's info is read before talking, so its price and material list are
                // known up front.
                part = ItemData.GetItemInfo<GunPartInfo>(ItemType.SturmRifleReceiver);
                Inventory inventory = player.CurrentSave.PlayerInventory;
                before = inventory.Money;
                // Material counts are stored in MaterialsNeeded order, so matsBefore[i] and
                // matsAfter[i] refer to the same requirement in the final check.
                foreach (MaterialRequirement mat in part.MaterialsNeeded)
                    matsBefore.Add(inventory.ItemQty[(int)mat.MaterialType]);
                // Weapon, customize, receivers, the third receiver, build it: yes.
                TalkTo(i_game, player, "Gunsmith");
                // KKK reaches the receiver list, SS moves two rows down to the third receiver, and
                // KK builds it and confirms.
                Keys_(i_game, "KKKSSKK");
                after = inventory.Money;
                owned = inventory.ItemQty[(int)ItemType.SturmRifleReceiver];
                foreach (MaterialRequirement mat in part.MaterialsNeeded)
                    matsAfter.Add(inventory.ItemQty[(int)mat.MaterialType]);
                // Owned now: confirm equips it on the gun.
                Keys_(i_game, "K");
                // A second confirm on the part now owned fills the Receiver slot of
                // EquippedWeapon.
                equipped = inventory.EquippedWeapon[(int)WeaponParts.Receiver];
                Keys_(i_game, "LLLLL");
            });

            Assert.Null(failure);
            Assert.Equal(1, owned);
            Assert.Equal(before - part.Price, after, 2);
            // Each material must drop by exactly its Count. For example, with 30 owned and a
            // requirement of 4, the expected value is 26. The two sequences are compared element
            // by element.
            Assert.Equal(part.MaterialsNeeded.Select((m, i) => matsBefore[i] - m.Count), matsAfter);
            Assert.Equal(ItemType.SturmRifleReceiver, equipped);
        }

        [Fact]
        public void KnifeExpert_ForgingAKnifePaysItsFinitePrice()
        {
            float before = 0, after = 0, price = 0;
            int owned = 0;
            List<float> speeds = null;
            Exception failure = RunningGame.Run(i_game =>
            {
                // Every knife's SpeedRatio is collected, so the test checks that all of them are
                // finite, not only the forged one's.
                speeds = ItemData.ItemInfos.Values.OfType<KnifeInfo>().Select(k => k.SpeedRatio).ToList();
                Player player = StartCamp(i_game, Seasoned);
                Inventory inventory = player.CurrentSave.PlayerInventory;
                // RunnerKnife is the knife expected to be forged by KKK. The owned count below
                // confirms it.
                price = ItemData.GetItemInfo(ItemType.RunnerKnife).Price;
                before = inventory.Money;
                // Forge, the first knife (not owned), yes.
                TalkTo(i_game, player, "KnifeExpert");
                Keys_(i_game, "KKK");
                after = inventory.Money;
                owned = inventory.ItemQty[(int)ItemType.RunnerKnife];
                Keys_(i_game, "LLLL");
            });

            Assert.Null(failure);
            // float.IsFinite rejects NaN and both infinities.
            Assert.All(speeds, s => Assert.True(float.IsFinite(s)));
            Assert.True(float.IsFinite(price) && price > 0);
            Assert.Equal(1, owned);
            Assert.Equal(before - price, after, 2);
        }

        [Fact]
        public void Cook_OrderingTheSpecialEatsTheDishesAndGivesTheirHealthForTheNextMission()
        {
            float before = 0, after = 0;
            int extraHealth = 0, meat = -1, papaya = -1;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = StartCamp(i_game, Seasoned);
                Inventory inventory = player.CurrentSave.PlayerInventory;
                before = inventory.Money;
                // Today's special, the meat, papaya on the side, yes.
                TalkTo(i_game, player, "Cook");
                // One key per step named in the comment above, with S moving from the meat to the
                // papaya.
                Keys_(i_game, "KKSKK");
                after = inventory.Money;
                extraHealth = inventory.ExtraHealth;
                meat = inventory.ItemQty[(int)ItemType.SmallMeat];
                papaya = inventory.ItemQty[(int)ItemType.Papaya];
                Keys_(i_game, "LLLL");
            });

            Assert.Null(failure);
            Assert.Equal(0, meat);
            Assert.Equal(0, papaya);
            Assert.Equal(before - ItemData.GetItemInfo(ItemType.SmallMeat).Price - ItemData.GetItemInfo(ItemType.Papaya).Price, after, 2);
            // Extra health is expected to be the sum of both HPBoost values, truncated to int. For
            // example, boosts of 10.5 and 5 give 15.
            Assert.Equal((int)(ItemData.GetItemInfo<MainDishInfo>(ItemType.SmallMeat).HPBoost + ItemData.GetItemInfo<SideDishInfo>(ItemType.Papaya).HPBoost), extraHealth);
        }

        [Fact]
        public void Nurse_BuildingAModAndFittingItIntoASlot()
        {
            int owned = 0;
            ItemType fitted = ItemType.None;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = StartCamp(i_game, Seasoned);
                Inventory inventory = player.CurrentSave.PlayerInventory;
                // Build mods, the second mod, build: yes, fit it: yes, the first slot.
                TalkTo(i_game, player, "Nurse");
                // K opens the mod building, S moves to the second mod, and four confirms build it,
                // accept, fit it and pick the first slot.
                Keys_(i_game, "KSKKKK");
                owned = inventory.ItemQty[(int)ItemType.HoarderMod];
                // Slot 0 is the first slot picked in the fitting step.
                fitted = inventory.Mods[0];
                Keys_(i_game, "LLLL");
            });

            Assert.Null(failure);
            Assert.Equal(1, owned);
            Assert.Equal(ItemType.HoarderMod, fitted);
        }

        [Fact]
        public void Nurse_TheAmmoWarningOfABuiltModNamesItAndYesFitsIt()
        {
            string warning = null;
            ItemType fitted = ItemType.None;
            Exception failure = RunningGame.Run(i_game =>
            {
                // Pierce rounds kept loaded by the pierce mod in the first slot.
                AmmunitionPartInfo pierce = ItemData.ItemInfos.Values.OfType<AmmunitionPartInfo>()
                    .First(a => a.PrimaryAmmoType == AmmunitionType.Pierce && a.SecondaryAmmoType == AmmunitionType.Standard);
                // The pierce part used is the first ammunition part with a pierce primary and a
                // standard secondary; First throws if the data has none. The save edit gives the
                // player the pierce mod fitted in slot 0 and one of those rounds.
                Player player = StartCamp(i_game, s =>
                {
                    Seasoned(s);
                    s.PlayerInventory.ItemQty[(int)ItemType.PierceAmmoMod] = 1;
                    // Slot 0 holds the pierce mod, so fitting the newly built mod there replaces
                    // it, and that is what raises the ammo warning.
                    s.PlayerInventory.Mods[0] = ItemType.PierceAmmoMod;
                    s.PlayerInventory.ItemQty[(int)pierce.ItemType] = 1;
                });
                // Loaded once the player stands in the camp, so the menu checks these rounds.
                player.Invntry.EquippedWeapon[(int)WeaponParts.Ammunition] = pierce.ItemType;
                // Build mods, the second mod, build: yes, fit it: yes, the first slot: the warning.
                HUDSubMenu nurse = TalkTo(i_game, player, "Nurse");
                // The same key path as the plain Nurse test, but with these rounds loaded the last
                // confirm stops at the warning instead of fitting.
                Keys_(i_game, "KSKKKK");
                // Joins the lines of the warning dialog, taken from BluebellMenu's non-public
                // m_warningAmmoDialog and its Dlg's m_sDialog, so the text can be searched for the
                // built mod's name.
                warning = string.Join("", (List<string>)typeof(Paris.Engine.DialogSystem.Dialog).GetField("m_sDialog", BindingFlags.Instance | BindingFlags.NonPublic)
                    .GetValue(((Paris.Game.Menu.Control.DialogControl)typeof(BluebellMenu).GetField("m_warningAmmoDialog", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(nurse)).Dlg));
                // Yes.
                Keys_(i_game, "K");
                // Answering yes to the warning must still fit the built mod into slot 0.
                fitted = player.CurrentSave.PlayerInventory.Mods[0];
                Keys_(i_game, "LLLL");
            });

            Assert.Null(failure);
            Assert.Contains(ItemData.GetItemInfo(ItemType.HoarderMod).Name.ToString(), warning);
            Assert.Equal(ItemType.HoarderMod, fitted);
        }

        [Fact]
        public void FashionDesigner_TheColourPickedIsThePlayersPalette()
        {
            byte before = 0, after = 0;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = StartCamp(i_game, Seasoned);
                before = player.CurrentSave.m_playerPalette;
                // Outfit colours, the next colour (browsing applies it).
                TalkTo(i_game, player, "FashionDesigner");
                // S and K reach the colour list. D browses to the next colour, which should change
                // the save's palette without any confirm.
                Keys_(i_game, "SKD");
                after = player.CurrentSave.m_playerPalette;
                Keys_(i_game, "LLL");
            });

            Assert.Null(failure);
            Assert.NotEqual(before, after);
        }

        [Fact]
        public void Spy_TheCompendiumNamesOnlyTheEnemiesThePlayerHasDefeated()
        {
            string defeatedName = null, otherName = null;
            float defeatedCount = 0;
            // The compendium entry with the lowest HP. OrderBy is stable, so when HP values tie,
            // the earlier entry in the data wins.
            CompendiumInfo weakest = CompendiumData.COMPENDIUM_INFO.OrderBy(info => info.HP).First();
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = StartCamp(i_game, s =>
                {
                    Seasoned(s);
                    // Three of the weakest enemy defeated: the first entry of the list.
                    s.Stats[(int)weakest.Stat].Reset();
                    // Reset and then Increment(3) make the stat read 3 whatever the save held
                    // before. The menu shows this as the defeat count.
                    s.Stats[(int)weakest.Stat].Increment(3);
                });
                // Compendium.
                TalkTo(i_game, player, "Spy");
                Keys_(i_game, "K");
                SpyMenu menu = (SpyMenu)CurrentMenu(player);
                var name = (Paris.Menu.MenuTextControl)typeof(SpyMenu).GetField("m_enemyName", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(menu);
                var count = (Paris.Menu.FloatTextControl)typeof(SpyMenu).GetField("m_enemyDefeatCount", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(menu);
                // The name control shows either an override string or its Text. An empty override
                // means the Text, the real name, is displayed.
                defeatedName = name.OverrideString == "" ? name.Text.ToString() : name.OverrideString;
                defeatedCount = count.Value;
                // The next one, never met.
                Keys_(i_game, "S");
                // For an enemy with no recorded defeats, the override should hold SpyMenu.UNKNOWN
                // instead of a name.
                otherName = name.OverrideString;
                Keys_(i_game, "LL");
            });

            Assert.Null(failure);
            Assert.Equal(weakest.Name.ToString(), defeatedName);
            Assert.Equal(3, defeatedCount);
            Assert.Equal(SpyMenu.UNKNOWN, otherName);
        }

        [Fact]
        public void KickstarterGift_APlayerWithoutTheAchievementCanBuyIt()
        {
            float money = 0;
            LockState achievement = LockState.Locked;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = StartCamp(i_game, s =>
                {
                    Seasoned(s);
                    s.AchievementLockState[(int)AchievementID.KickstarterContributor] = LockState.Locked;
                });
                // The ShopKeeper made the gift NPC; talk, then confirm through to the offer's yes.
                ((NPC)Scene2d.Active.GetGameObject2dByName("ShopKeeper")).Gift = NPC.GiftType.Kickstarter;
                // Making the ShopKeeper the Kickstarter gift NPC and marking it not yet talked to
                // makes the next talk lead to the gift offer.
                player.CurrentSave.NpcTalkedTo[(int)NPC.Types.ShopKeeper] = false;
                TalkTo(i_game, player, "ShopKeeper");
                // Confirms at most ten times and stops as soon as no menu is open, so the loop
                // works however many pages lead to the offer's yes, up to ten.
                for (int i = 0; i < 10 && CurrentMenu(player) != null; ++i)
                    Keys_(i_game, "K");
                money = player.CurrentSave.PlayerInventory.Money;
                achievement = player.CurrentSave.AchievementLockState[(int)AchievementID.KickstarterContributor];
            });

            Assert.Null(failure);
            Assert.Equal(100000 - 75000, money, 2);
            // Any state other than Locked counts as the achievement being granted.
            Assert.NotEqual(LockState.Locked, achievement);
        }

        /// <summary>
        /// Handle for the submenu's GameMenu, used to reach its focus and draw list.
        /// </summary>
        private static readonly FieldInfo ms_gameMenu = typeof(HUDSubMenu).GetField("m_menu", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// The first shown window with a texture drawn after the focused list's own top control
        /// (so over it, greying it), or null.
        /// </summary>
        private static string WindowOverFocus(HUDSubMenu i_menu)
        {
            GameMenu menu = (GameMenu)ms_gameMenu.GetValue(i_menu);
            // Climbs from the focused control to its root ancestor, the list's own top control.
            MenuObject top = menu.Focus;
            while (top.Parent != null)
                top = top.Parent;
            // Scans ObjectList only after that root for the first visible texture control with a
            // non-empty Path. If IndexOf returned -1, Skip(0) would scan the whole list.
            return menu.ObjectList.Skip(menu.ObjectList.IndexOf(top) + 1)
                .OfType<Paris.Engine.Menu.Control.MenuTextureControl>()
                .FirstOrDefault(w => w.Visible && w.Path != "")?.Name;
        }

        [Fact]
        public void NPCMenus_TheCursorIsBesideTheSelectedEntryAndNoWindowIsDrawnOverTheFocusedList()
        {
            bool cursorShown = false;
            float cursorRow = 0, selectedRow = 0;
            var over = new List<string>();
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = StartCamp(i_game, Seasoned);
                // The Colonel's Talk entry, then Missions: the rank list.
                HUDSubMenu colonel = TalkTo(i_game, player, "Colonel");
                // S moves one entry down before the focused list is inspected.
                Keys_(i_game, "S");
                // The cast throws if the focus is not a selection list.
                var list = (Paris.Game.Menu.Control.SelectionMenuControl)((GameMenu)ms_gameMenu.GetValue(colonel)).Focus;
                cursorShown = list.Cursor.Visible;
                // The cursor row subtracts CursorOffset from the cursor's Y. The selected row adds
                // the item's Y to the list's Y. The two must be exactly equal.
                cursorRow = list.Cursor.Position2D.Y - list.CursorOffset.Y;
                selectedRow = list.Position2D.Y + list.SelectedItem.Position2D.Y;
                over.Add(WindowOverFocus(colonel));
                // W moves back up and K confirms, and the overlap check runs again on the menu
                // that results.
                Keys_(i_game, "WK");
                over.Add(WindowOverFocus(colonel));
                Keys_(i_game, "LL");
                // The Shopkeeper's supply box: the backpack list with the weight beside it.
                HUDSubMenu shop = TalkTo(i_game, player, "ShopKeeper");
                // One confirm opens the supply box, where the check runs a third time.
                Keys_(i_game, "K");
                over.Add(WindowOverFocus(shop));
                Keys_(i_game, "LL");
            });

            Assert.Null(failure);
            Assert.True(cursorShown);
            Assert.Equal(selectedRow, cursorRow);
            // One null per check: none of the three menus has a window drawn over its focus.
            Assert.Equal(new string[] { null, null, null }, over);
        }

        [Fact]
        public void RadioOperator_StaysHiddenWhileTheGameIsNotOwned()
        {
            HUDSubMenu menu = null;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = StartCamp(i_game, Seasoned);
                menu = TalkTo(i_game, player, "RadioOperator");
            });

            Assert.Null(failure);
            // Talking to the operator is expected to open no menu at all.
            Assert.Null(menu);
        }

        [Fact]
        public void NPCMenu_TheLThatClosesItDoesNotRollThePlayer()
        {
            var states = new List<string>();
            HUDSubMenu opened = null;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = StartCamp(i_game, Seasoned);
                opened = TalkTo(i_game, player, "Spy");
                // L is held for exactly one frame. It is added before the first Step and removed
                // after it, so only that single press can reach the menu or the player.
                RunningGame.PressedKeys().Add(Keys.L);
                for (int frame = 0; frame < 30; ++frame)
                {
                    i_game.Step(STEP);
                    RunningGame.PressedKeys().Remove(Keys.L);
                    // Each frame records the player's state, with +menu appended while a submenu
                    // is still open, so a roll in any of the 30 frames appears as StateRoll.
                    states.Add(State(player) + (CurrentMenu(player) == null ? "" : "+menu"));
                }
            });

            Assert.Null(failure);
            Assert.IsType<SpyMenu>(opened);
            Assert.Equal("StateIdle", states.Last());
            Assert.DoesNotContain("StateRoll", states);
        }

        [Fact]
        public void ReconPoint_JAtTheCampsEndReadiesThePlayerAndTheHuntingGroundsLoad()
        {
            bool inRange = false, ready = false;
            string hudState = null, playerState = null, scene = null;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = StartCamp(i_game, Seasoned);
                // Past the NPCs to the recon point at the camp's right end.
                PressedKeys().Add(Keys.D);
                // D is held until the HUD reports CanRecon, for at most 600 frames, and is then
                // released.
                StepUntil(i_game, () => player.PersonalHUD.CanRecon, 600);
                PressedKeys().Remove(Keys.D);
                // Waits up to 60 frames for the walk to stop, then checks again that the recon
                // point is still in range from where the player stopped.
                StepUntil(i_game, () => State(player) == "StateIdle", 60);
                inRange = player.PersonalHUD.CanRecon;
                // A single-frame J press readies the player for recon.
                Tap(i_game, Keys.J, 1);
                ready = player.IsReadyForRecon;
                // Up to 1200 frames for the first jungle level to become current with a spawned
                // player, then 60 frames to settle.
                StepUntil(i_game, () => Current() == MissionData.JUNGLE_LEVELS[0] && SpawnedPlayer() != null, 1200);
                Steps(i_game, 60);
                scene = Current();
                // Reads the HUD's state machine through the reflection handle that MissionsTests
                // holds.
                hudState = ((Paris.System.FSM.FSM)MissionsTests.ms_hudFsm.GetValue(Scene2d.Active.HUD)).CurrentStateName;
                playerState = State(SpawnedPlayer());
            });

            Assert.Null(failure);
            Assert.True(inRange);
            Assert.True(ready);
            Assert.Equal(MissionData.JUNGLE_LEVELS[0], scene);
            Assert.Equal("StateHunting", hudState);
            Assert.Equal("StateIdle", playerState);
        }
    }
}
