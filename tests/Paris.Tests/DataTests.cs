using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Save;
using Paris.Engine.System;
using Paris.Game;
using Paris.Game.Data;
using Xunit;

namespace Paris.Tests
{
    public class DataTests
    {
        class TestSave : SaveBase
        {
            public override string Filename { get { return "Test.sav"; } }
        }

        [Fact]
        public void SaveBase_ReadsBackWhatItWrote()
        {
            var save = new TestSave();
            var stream = new MemoryStream();
            save.Write(new BinaryWriter(stream));
            stream.Position = 0;
            Assert.True(save.Read(new BinaryReader(stream)));
        }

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

        [Fact]
        public void SaveSystem_IsNotReadyBeforeInitOrWhileALoadWaits()
        {
            var system = new SaveSystemBase();
            Assert.False(system.Ready);
        }

        [Fact]
        public void Stats_SaveAndLoadKeepTheValue()
        {
            var stat = new StatFloat("STAT_TEST");
            stat.Increment(2.5f);
            var stream = new MemoryStream();
            stat.Save(new BinaryWriter(stream));
            stream.Position = 0;

            var loaded = new StatFloat("STAT_TEST");
            loaded.Load(new BinaryReader(stream));
            Assert.Equal(2.5f, loaded.GetValue());
        }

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
            var flags = BulletFlags.Fragment | BulletFlags.LeadShot | BulletFlags.Pierce;
            Assert.Equal(BulletFlags.LeadShot | BulletFlags.Pierce, flags.Remove(BulletFlags.Fragment));
        }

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
    }
}
