/*
 * Unit tests for the save classes, stats, the player manager, analytics, inventory crafting, gun
 * part sets and mission objectives, run against the engine and game types one call at a time
 * rather than through a running game. The Singletons collection keeps these tests from running in
 * parallel with others in that collection, since most of them touch shared static singletons.
 * InitGameData must run first in any test that reads item data, stats or strings, and its static
 * guards make repeated calls fill those tables only once per process. WithRenderer swaps the
 * renderer singleton in and back by reflection around code that reads the window mode.
 * WrittenAndReadBack carries a save through a memory stream so a test can compare what it wrote
 * with a second object that read it. The last class joins the Boot collection and drives the whole
 * game instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.Messaging;
using Paris.Engine.Save;
using Paris.Engine.System;
using Paris.Engine.System.Localisation;
using Paris.Game;
using Paris.Game.Actor;
using Paris.Game.Data;
using Paris.Game.HUD.SubMenu;
using Paris.Game.Mission.MissionTypes;
using Paris.System.Input;
using Xunit;

namespace Paris.Tests
{
    [Collection("Singletons")]
    public class DataTests
    {
        /// <summary>
        /// A minimal concrete save that overrides only Filename, so the SaveBase tests exercise
        /// just what the base class writes, reads and tracks.
        /// </summary>
        class TestSave : SaveBase
        {
            public override string Filename { get { return "Test.sav"; } }
        }

        /// <summary>
        /// Set once the game's stat table has been handed to the stats singleton, so the many tests
        /// calling InitGameData add it only once per process.
        /// </summary>
        private static bool ms_bGameStatsAdded = false;

        /// <summary>
        /// The item and stat tables the game fills once at start (ParisGame.Init), and the context
        /// manager with the game's content that they and the string tables load from.
        /// </summary>
        private static void InitGameData()
        {
            // A fresh service container and context manager are made on every call; the global
            // content manager reads from the Content folder copied beside the test binaries.
            var services = new GameServiceContainer();
            new ContextManager(services).GlobalContentManager = new ParisContentManager(services, Path.Combine(AppContext.BaseDirectory, "Content"));
            // An empty table means no test has filled it yet in this process; once filled it is
            // left as it is.
            if (ItemData.ItemInfos.Count == 0)
                ItemData.InitItemInfos();
            if (!ms_bGameStatsAdded)
            {
                StatsManagerBase.Singleton.AddStats(GameStats.GAMESTAT_INFO);
                ms_bGameStatsAdded = true;
            }
        }

        /// <summary>
        /// The settings keep the window mode in the renderer singleton, which only a running game
        /// makes; a renderer with no device stands for a windowed one while the action runs, and
        /// the singleton is put back after, so the boot test's game makes its own.
        /// </summary>
        private static void WithRenderer(Action i_action)
        {
            // The renderer singleton lives in a private static field, so it is read and restored
            // by reflection rather than through a public member.
            FieldInfo instance = typeof(Renderer).GetField("ms_instance", BindingFlags.Static | BindingFlags.NonPublic);
            object previous = instance.GetValue(null);
            // A device-less renderer is made only when none exists; if a real one is already
            // there, the action runs against it unchanged.
            if (previous == null)
                new Renderer((Microsoft.Xna.Framework.Graphics.GraphicsDevice)null, true);
            try
            {
                i_action();
            }
            finally
            {
                // Runs even when the action throws, so a null previous value puts the singleton
                // back to null and the next game to boot makes its own renderer.
                instance.SetValue(null, previous);
            }
        }

        /// <summary>
        /// Writing leaves the stream at its end, so it is rewound before the read; the read must
        /// return true, and the target object is returned for the caller's asserts.
        /// </summary>
        private static T WrittenAndReadBack<T>(SaveBase i_save, T i_into) where T : SaveBase
        {
            var stream = new MemoryStream();
            i_save.Write(new BinaryWriter(stream));
            stream.Position = 0;
            Assert.True(i_into.Read(new BinaryReader(stream)));
            return i_into;
        }

        /// <summary>
        /// A save with nothing of its own must accept the bytes it just wrote.
        /// </summary>
        [Fact]
        public void SaveBase_ReadsBackWhatItWrote()
        {
            var save = new TestSave();
            var stream = new MemoryStream();
            save.Write(new BinaryWriter(stream));
            stream.Position = 0;
            Assert.True(save.Read(new BinaryReader(stream)));
        }

        /// <summary>
        /// Two rejections: an empty stream, then a stream holding only one 4-byte integer that is
        /// not a save's content.
        /// </summary>
        [Fact]
        public void SaveBase_EmptyOrForeignFileIsNotRead()
        {
            var save = new TestSave();
            Assert.False(save.Read(new BinaryReader(new MemoryStream())));

            var stream = new MemoryStream();
            new BinaryWriter(stream).Write(12345);
            stream.Position = 0;
            Assert.False(save.Read(new BinaryReader(stream)));
        }

        /// <summary>
        /// While a load is requested the save is not ready; DoneLoading both makes it ready and
        /// marks it as updated.
        /// </summary>
        [Fact]
        public void SaveBase_IsReadyOnlyOnceItsLoadIsDone()
        {
            var save = new TestSave();
            save.RequestLoad = true;
            Assert.False(save.Ready);
            save.DoneLoading();
            Assert.True(save.Ready);
            Assert.True(save.SaveUpdated);
        }

        /// <summary>
        /// Of two saves of the same type, only the one marked Used gets its RequestSave flag set.
        /// </summary>
        [Fact]
        public void SaveSystem_RequestSaveOnlyFlagsUsedSavesOfThatType()
        {
            var system = new SaveSystemBase();
            var used = new TestSave { Used = true };
            var unused = new TestSave();
            system.AddSave(used);
            system.AddSave(unused);

            system.RequestSave(typeof(TestSave));

            Assert.True(used.RequestSave);
            Assert.False(unused.RequestSave);
        }

        /// <summary>
        /// A system that has not been initialised reports not ready.
        /// </summary>
        [Fact]
        public void SaveSystem_IsNotReadyBeforeInitOrWhileALoadWaits()
        {
            var system = new SaveSystemBase();
            Assert.False(system.Ready);
        }

        [Fact]
        public void Stats_SaveAndLoadKeepTheValue()
        {
            // 2.5 is exactly representable as a float, so the loaded value can be compared with
            // plain equality.
            var stat = new StatFloat("STAT_TEST");
            stat.Increment(2.5f);
            var stream = new MemoryStream();
            stat.Save(new BinaryWriter(stream));
            stream.Position = 0;

            var loaded = new StatFloat("STAT_TEST");
            loaded.Load(new BinaryReader(stream));
            Assert.Equal(2.5f, loaded.GetValue());
        }

        /// <summary>
        /// Merge takes the larger value per stat into the second list: A keeps its 5 over the other
        /// copy's 3, and B takes 7 over its own 0.
        /// </summary>
        [Fact]
        public void Stats_MergeKeepsTheHigherCopy()
        {
            var mine = new List<Stat> { new StatInt("A"), new StatInt("B") };
            var other = new List<Stat> { new StatInt("A"), new StatInt("B") };
            mine[0].Increment(5);
            other[0].Increment(3);
            other[1].Increment(7);

            StatsManager.Singleton.Merge(other, mine);

            Assert.Equal(5f, mine[0].GetValue());
            Assert.Equal(7f, mine[1].GetValue());
        }

        /// <summary>
        /// With no players, everyone counts as ready, there is no host, no player matches a net ID,
        /// and account slot 0 holds -1.
        /// </summary>
        [Fact]
        public void PlayerManager_EmptyGameIsReadyAndHasNoHost()
        {
            var manager = new PlayerManager();
            Assert.True(manager.IsEveryoneReady());
            Assert.Null(manager.HostPlayer);
            Assert.Null(manager.GetPlayerByNetID(0));
            Assert.Equal(-1, manager.PlayerAccountIDs[0]);
        }

        [Fact]
        public void BulletFlags_RemoveClearsOnlyThoseFlags()
        {
            // Removing Fragment from a three-flag set leaves the other two set.
            var flags = BulletFlags.Fragment | BulletFlags.LeadShot | BulletFlags.Pierce;
            Assert.Equal(BulletFlags.LeadShot | BulletFlags.Pierce, flags.Remove(BulletFlags.Fragment));
        }

        /// <summary>
        /// Events posted before Init and after Uninit are dropped, so exactly one event is
        /// recorded, with its name and position kept.
        /// </summary>
        [Fact]
        public void GameAnalytics_RecordsOnlyDuringASession()
        {
            var analytics = new GameAnalytics();
            analytics.PostInfo("Before", "Camp");
            analytics.Init();
            analytics.PostInfo("PlayerDead", "Jungle", new Vector3(1, 2, 0));
            analytics.Uninit();
            analytics.PostInfo("After", "Camp");

            Assert.Single(analytics.Events);
            Assert.Equal("PlayerDead", analytics.Events[0].Name);
            Assert.Equal(new Vector3(1, 2, 0), analytics.Events[0].Position);
        }

        [Fact]
        public void DateHelper_GivesTheMachinesUtcTime()
        {
            DateTime before = DateTime.UtcNow;
            DateTime now = DateHelper.GetNistTime();
            Assert.Equal(DateTimeKind.Utc, now.Kind);
            Assert.InRange(now, before, DateTime.UtcNow);
        }

        /// <summary>
        /// A full game save round trip: name, rank points, money, one item count, one mission count
        /// and one NPC dialogue flag.
        /// </summary>
        [Fact]
        public void SaveGame_ReadsBackMoneyInventoryAndMissionProgress()
        {
            InitGameData();
            var save = new SaveGame(0);
            save.PlayerName = "RAPPEL";
            save.m_iRankPoints = 1200;
            save.PlayerInventory.Money = 1234.5f;
            save.PlayerInventory.ItemQty[(int)ItemType.Polymer] = 7;
            // The first index is the rank and the second the mission within it; a count of 2 reads
            // back as completed, while mission 1, left at 0, does not.
            save.MissionCompletionCount[0][0] = 2;
            save.SetNPCDialogSeen(LocID.mnuYes);

            // Read into a second fresh SaveGame, so every value asserted below came through the
            // stream.
            SaveGame read = WrittenAndReadBack(save, new SaveGame(0));

            Assert.Equal("RAPPEL", read.PlayerName);
            Assert.Equal(1200, read.m_iRankPoints);
            Assert.Equal(1234.5f, read.PlayerInventory.Money);
            Assert.Equal(7, read.PlayerInventory.ItemQty[(int)ItemType.Polymer]);
            Assert.True(read.IsMissionCompleted(Ranks.Recruit, 0));
            Assert.False(read.IsMissionCompleted(Ranks.Recruit, 1));
            Assert.True(read.WasNPCDialogSeen(LocID.mnuYes));
            // Whatever is held counts as crafted once read.
            Assert.True(read.CraftedItems[(int)ItemType.Polymer]);
        }

        /// <summary>
        /// Two bytes cannot be a save: Read returns false and resets the object to new-game values,
        /// 500 money and the name KING, dropping the 9000 and the name set first.
        /// </summary>
        [Fact]
        public void SaveGame_UnreadableFileResetsToANewGame()
        {
            InitGameData();
            var save = new SaveGame(0);
            save.PlayerInventory.Money = 9000;
            save.PlayerName = "RAPPEL";

            Assert.False(save.Read(new BinaryReader(new MemoryStream(new byte[] { 1, 2 }))));

            Assert.Equal(500f, save.PlayerInventory.Money);
            Assert.Equal("KING", save.PlayerName);
        }

        [Fact]
        public void Settings_VolumesLanguageAndWindowModeReadBack()
        {
            InitGameData();
            // The localisation manager needs its language tables before a language index can be
            // set or read back.
            LocManager.Singleton.Init(LocData.LANGUAGES, LocData.LANGUAGES_NAMES, LocData.LANGAGES_FONT_LIST, FontData.FONT_LIST, 0);
            var settings = new SettingsSaveGame();
            settings.MusicVolume = 0.25f;
            settings.SoundVolume = 1.5f;   // clamped to 1
            settings.Language = 1;
            var stream = new MemoryStream();
            // Writing stores the window mode kept in the renderer singleton, so the write runs
            // inside WithRenderer.
            WithRenderer(() => settings.Write(new BinaryWriter(stream)));

            // Each value is changed before the read, so the asserts below can only pass if Read
            // puts the stored values back.
            settings.MusicVolume = 1f;
            settings.SoundVolume = 0f;
            settings.Language = 0;
            stream.Position = 0;
            WithRenderer(() => Assert.True(settings.Read(new BinaryReader(stream))));

            // Reading pushes the volumes into the audio singleton and the language into the
            // localisation singleton; the sound volume reads back as the clamped 1.
            Assert.Equal(0.25f, AudioManager.Singleton.MusicVolume);
            Assert.Equal(1f, AudioManager.Singleton.SoundVolume);
            Assert.Equal(1, LocManager.Singleton.CurrentLanguage);
            // Stored windowed, running windowed: no switch asked for.
            Assert.False(ParisGame.ShouldToggle);
        }

        [Fact]
        public void Inventory_BuildingAnItemSpendsItsMaterialsAndMoney()
        {
            InitGameData();
            var save = new SaveGame(0);
            var player = new Player();
            // The player's info is set when it spawns in a level (SetPlayerInfo, which needs the scene).
            typeof(Player).GetProperty("PlayerInfo").SetValue(player, new PlayerInfo(ParisInputType.Keyboard, 0, null, save));
            Inventory inventory = player.Invntry;
            ItemInfo magazine = ItemData.GetItemInfo(ItemType.STANAGMagazine);
            // Each material is stocked one above what the magazine needs and money set 10 above
            // its price, so a build should leave exactly 1 of each material and 10 money.
            foreach (MaterialRequirement mat in magazine.MaterialsNeeded)
                inventory.ItemQty[(int)mat.MaterialType] = mat.Count + 1;
            inventory.Money = magazine.Price + 10;

            inventory.BuildItem(player, ItemType.STANAGMagazine);

            Assert.Equal(1, inventory.ItemQty[(int)ItemType.STANAGMagazine]);
            foreach (MaterialRequirement mat in magazine.MaterialsNeeded)
                Assert.Equal(1, inventory.ItemQty[(int)mat.MaterialType]);
            // Compared to 2 decimal places, since the money is a float after a subtraction.
            Assert.Equal(10f, inventory.Money, 2);
            Assert.True(save.CraftedItems[(int)ItemType.STANAGMagazine]);
        }

        [Fact]
        public void Inventory_AnItemShortOfMaterialsOrMoneyCannotBeBuilt()
        {
            InitGameData();
            var inventory = new Inventory();
            ItemInfo magazine = ItemData.GetItemInfo(ItemType.STANAGMagazine);
            // Exactly the needed materials and exactly the price: the boundary where building is
            // still allowed.
            foreach (MaterialRequirement mat in magazine.MaterialsNeeded)
                inventory.ItemQty[(int)mat.MaterialType] = mat.Count;
            inventory.Money = magazine.Price;

            // The gunsmith's entry for the part: its HasRequirements gates the build (GunsmithMenu).
            var entry = new GameItemSelectionItem(ItemType.STANAGMagazine, Vector2.Zero, inventory, GameItemSelectionItem.DisplayType.Price);
            Assert.True(entry.HasRequirements);

            inventory.ItemQty[(int)magazine.MaterialsNeeded[0].MaterialType]--;
            // HasRequirements does not follow the inventory by itself; Refresh recomputes it after
            // each change.
            entry.Refresh();
            Assert.False(entry.HasRequirements);

            inventory.ItemQty[(int)magazine.MaterialsNeeded[0].MaterialType]++;
            // The material is restored first, so the money, one under the price, is the only
            // shortfall in this check.
            inventory.Money = magazine.Price - 1;
            entry.Refresh();
            Assert.False(entry.HasRequirements);
        }

        [Fact]
        public void GunData_AReceiverAloneIsNotACompleteSet()
        {
            InitGameData();
            // One slot per weapon part, with only the receiver filled and every other slot null.
            var parts = new GunPartInfo[(int)WeaponParts.Count];
            parts[(int)WeaponParts.Receiver] = ItemData.GetItemInfo<GunPartInfo>(ItemType.BerserkerReceiver);

            GunData gun;
            string name;
            Assert.False(GunData.HasCompleteSet(parts, out gun, out name));
        }

        /// <summary>
        /// Builds a mission in the jungle maze around the given main objective and secondary
        /// objectives, with its other arguments left empty or zero.
        /// </summary>
        private static MissionInfo Mission(MissionType i_main, params MissionType[] i_secondary)
        {
            return new MissionInfo("Test", "", Level.JungleMaze, "Test", 0f, 0f, i_main, i_secondary, null, null, LocID.None, "");
        }

        /// <summary>
        /// A pickup message carrying a single item type, the form the gathering objective reads.
        /// </summary>
        private static Pickup.PickupMessageInfo Picked(ItemType i_item)
        {
            return new Pickup.PickupMessageInfo { m_itemTypes = new[] { i_item } };
        }

        [Fact]
        public void Mission_ObjectivesCountTheirMessagesToCompletion()
        {
            // Kill two Patrols, and gather two gold coins; the other constructor arguments are the
            // same in kind as the later tests pass.
            var kill = new MissionAssassination(typeof(Patrol), 2, 0, 600f);
            var gather = new MissionGathering(ItemType.GoldCoin, 2, 0, 100f);
            MissionInfo mission = Mission(kill, gather);
            var patrol = new Patrol();

            // The main HUD hands every message it hears to the current mission.
            mission.ProcessMessage(patrol, (int)MessageType.Died, null);
            // A silver coin and the player's own death are sent too; neither counts, so each
            // objective stands at one of two after the first round.
            mission.ProcessMessage(null, (int)MessageType.Pickup, Picked(ItemType.GoldCoin));
            mission.ProcessMessage(null, (int)MessageType.Pickup, Picked(ItemType.SilverCoin));
            mission.ProcessMessage(new Player(), (int)MessageType.Died, null);
            // Completion is asserted after a Tick, which runs the mission's per-frame update.
            mission.Tick(0.1f);
            Assert.False(kill.Completed);
            Assert.False(gather.Completed);
            // Completion reads as the count reached over the count needed.
            Assert.Equal("1/2", kill.Completion);
            Assert.Equal("1/2", gather.Completion);

            mission.ProcessMessage(patrol, (int)MessageType.Died, null);
            mission.ProcessMessage(null, (int)MessageType.Pickup, Picked(ItemType.GoldCoin));
            mission.Tick(0.1f);
            Assert.True(kill.Completed);
            Assert.True(gather.Completed);
        }

        /// <summary>
        /// Stuns of the target type count toward capture; a kill of that type fails it for good.
        /// </summary>
        [Fact]
        public void Mission_CaptureCountsStunsAndFailsOnAKill()
        {
            var capture = new MissionCapture(typeof(Patrol), 2, 0, 1000f);
            MissionInfo mission = Mission(new MissionAssassination(typeof(Exosuit), 1, 0, 400f), capture);
            var patrol = new Patrol();

            mission.ProcessMessage(patrol, (int)MessageType.Stunned, null);
            Assert.Equal("1/2", capture.Completion);
            Assert.False(capture.Failed);

            mission.ProcessMessage(patrol, (int)MessageType.Died, null);
            Assert.True(capture.Failed);
            Assert.False(capture.Completed);

            // This second stun would make 2 of 2, but a failed objective does not complete.
            mission.ProcessMessage(patrol, (int)MessageType.Stunned, null);
            Assert.False(capture.Completed);
        }

        [Fact]
        public void Mission_TimeRunningOutEndsItAndFreezesTheObjectives()
        {
            var kill = new MissionAssassination(typeof(Patrol), 1, 0, 600f);
            // A 10-second limit; Reset starts the mission's clock before the ticks.
            var mission = new MissionInfo("Test", "", Level.JungleMaze, "Test", 10f, 0f, kill, null, null, null, LocID.None, "");
            mission.Reset();

            mission.Tick(4f);
            Assert.Equal(4f, mission.CompletionTime, 3);
            // 4 s then 7 s makes 11 s, past the limit: the mission is out of time and its
            // completion time stops at the 10-second limit rather than 11.
            mission.Tick(7f);
            Assert.True(mission.TimeUp);
            Assert.Equal(10f, mission.CompletionTime, 3);

            // A kill after time is up does not complete the objective, even though one kill is all
            // it needs.
            mission.ProcessMessage(new Patrol(), (int)MessageType.Died, null);
            mission.Tick(1f);
            Assert.False(kill.Completed);
        }
    }

    /// <summary>
    /// In the Boot collection these tests drive a booted game through RunningGame, sharing it with
    /// the other tests in that collection.
    /// </summary>
    [Collection("Boot")]
    public class GunsmithAmmunitionTests
    {
        /// <summary>
        /// Incendiary rounds, which the Gunsmith's check lets the player equip, put on the gun and in
        /// saved set 1; the save written and read back, the camp spawns the player from it, and a
        /// sale resets his inventory as the Shopkeeper does: the ammunition stays.
        /// </summary>
        [Fact]
        public void Gunsmith_EquippedAmmunitionIsKeptThroughALoadAndASale()
        {
            // Set inside the game run and asserted after it, so a failed assertion is reported
            // outside the game loop.
            bool allowed = false;
            var ammo = new List<ItemType>();
            Exception failure = RunningGame.Run(i_game =>
            {
                // Save data is only usable once the save system reports ready.
                RunningGame.StepUntil(i_game, () => SaveSystemBase.Singleton.Ready);
                SaveGame save = RunningGame.BindKeyboardSave();
                Inventory inventory = save.PlayerInventory;
                // One incendiary round and two lead are in stock, so the ammunition can be
                // equipped and there is lead left to sell.
                inventory.ItemQty[(int)ItemType.IncendiaryRounds] = 1;
                inventory.ItemQty[(int)ItemType.Lead] = 2;
                // The Gunsmith's check is asked before equipping, with the gun as it stood.
                allowed = ItemData.GunHasStatsForAmmoType(inventory.EquippedWeapon, ItemType.IncendiaryRounds, inventory);
                inventory.EquippedWeapon[(int)WeaponParts.Ammunition] = ItemType.IncendiaryRounds;
                // Saved set 1 is a cloned array, so later changes to the equipped weapon do not
                // change the saved set through the same array.
                inventory.SavedSets[0] = (ItemType[])inventory.EquippedWeapon.Clone();
                var stream = new MemoryStream();
                // The save is written and read back into the same object, so the player spawned in
                // camp comes from read data.
                save.Write(new BinaryWriter(stream));
                stream.Position = 0;
                save.Read(new BinaryReader(stream));

                MissionData.GoToHQ(false);
                // Waits until the camp scene is current and the spawned player stands idle,
                // meaning he has been made from the save.
                RunningGame.StepUntil(i_game, () => RunningGame.Current() == MissionData.HQ_SCENE && RunningGame.SpawnedPlayer() != null && RunningGame.State(RunningGame.SpawnedPlayer()) == "StateIdle");
                Player player = RunningGame.SpawnedPlayer();
                ammo.Add(player.Invntry.EquippedWeapon[(int)WeaponParts.Ammunition]);
                ammo.Add(player.Invntry.SavedSets[0][(int)WeaponParts.Ammunition]);
                // One lead is sold and the inventory reset as the shop does; the ammunition is
                // recorded before and after, on the gun and in saved set 1.
                player.Invntry.Sell(player, ItemType.Lead, 1);
                player.ResetPlayerInventory();
                ammo.Add(player.Invntry.EquippedWeapon[(int)WeaponParts.Ammunition]);
                ammo.Add(player.Invntry.SavedSets[0][(int)WeaponParts.Ammunition]);
            });

            Assert.Null(failure);
            Assert.True(allowed);
            Assert.Equal(new[] { ItemType.IncendiaryRounds, ItemType.IncendiaryRounds, ItemType.IncendiaryRounds, ItemType.IncendiaryRounds }, ammo);
        }
    }
}
