/*
 * Tests the engine's Steam-facing code (achievements, stats, leaderboards, multiplayer, in-app
 * purchases) and its packet reader against one Steam session that SteamFixture opens before the
 * "Steam" collection runs and closes after it. Leaderboard tests post scores through the game's
 * own objects, then download the board and read the result back through SteamWorks getters. Packet
 * tests register ProbePacket after the built-in packets, build its bytes by hand with Frame, and
 * pass them to PacketManager.Receive, judging the result by the probe's counters.
 */
using System;
using System.IO;
using Paris.Engine;
using Paris.Engine.Save;
using Paris.Engine.Steam;
using Paris.Engine.System.Leaderboards;
using Paris.Engine.System.Networking;
using Paris.Game.Actor;
using Paris.Game.Data;
using Paris.Game.Mission.MissionTypes;
using Xunit;

namespace Paris.Tests
{
    /// <summary>
    /// Starts Steam once for the platform tests and shuts it down (its worker thread with it) at the end.
    /// </summary>
    public class SteamFixture : IDisposable
    {
        /// <summary>
        /// Runs once for the whole collection; the tests assert Initialized and StatsReady, which
        /// rest on these two calls made before any of them.
        /// </summary>
        public SteamFixture()
        {
            SteamWorks.Singleton.Init();
            SteamWorks.Singleton.InitAchievements();
        }

        public void Dispose()
        {
            SteamWorks.Singleton.Uninit();
        }
    }

    /// <summary>
    /// The name must match the Collection attribute on PlatformTests; through ICollectionFixture,
    /// xunit builds one SteamFixture for the collection and disposes it after the last test.
    /// </summary>
    [CollectionDefinition("Steam")]
    public class SteamCollection : ICollectionFixture<SteamFixture>
    {
    }

    /// <summary>
    /// Tests in one xunit collection run one after another, which the shared singletons below need.
    /// </summary>
    [Collection("Steam")]
    public class PlatformTests
    {
        /// <summary>
        /// A packet type of the tests, added after the engine's and game's packets: it writes an int
        /// and keeps what it reads.
        /// </summary>
        private class ProbePacket : PacketBase
        {
            /// <summary>
            /// Counts only reads that got past the base header, so a rejected packet leaves it
            /// unchanged.
            /// </summary>
            public int ReadCount;
            public int LastValue;

            public override void Write(BinaryWriter i_packetWriter, object i_data)
            {
                // The base part goes first; Read takes the int in the same order, after base.Read.
                base.Write(i_packetWriter, i_data);
                i_packetWriter.Write((int)i_data);
            }

            public override bool Read(BinaryReader i_packetReader)
            {
                // When the base rejects the packet, the value is not read and ReadCount stays put;
                // TruncatedPacketIsNotRead checks for exactly that.
                if (!base.Read(i_packetReader))
                    return false;
                LastValue = i_packetReader.ReadInt32();
                ReadCount++;
                return true;
            }
        }

        [Fact]
        public void SteamStartsButTheGameIsNotOwned()
        {
            Assert.True(SteamWorks.Singleton.Initialized);
            // Steam is running but ownership is false; the multiplayer and DLC tests below depend
            // on this.
            Assert.False(SteamWorks.Singleton.OwnsGame);
        }

        [Fact]
        public void AchievementIsUnlockedThroughSteamWorks()
        {
            Assert.True(SteamWorks.Singleton.StatsReady);
            // Checked before setting, so the later true comes from SetAchievement; the other name
            // must remain unset.
            Assert.False(SteamWorks.Singleton.GetAchievementDone("TEST_ACHIEVEMENT"));

            SteamWorks.Singleton.SetAchievement("TEST_ACHIEVEMENT");

            Assert.True(SteamWorks.Singleton.GetAchievementDone("TEST_ACHIEVEMENT"));
            Assert.False(SteamWorks.Singleton.GetAchievementDone("TEST_OTHER_ACHIEVEMENT"));
        }

        [Fact]
        public void StatIncrementIsStoredThroughSteamWorks()
        {
            StatInt stat = new StatInt("TEST_STAT_INT");
            // Two increments, 3 and 2, each stored, so the saved value should be 3 + 2 = 5.
            stat.Increment(3);
            stat.Store(true);
            stat.Increment(2);
            stat.Store(true);
            SteamWorks.Singleton.StoreStats();

            // Steam took both increments: they are committed to the value, none is left pending.
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryWriter writer = new BinaryWriter(stream);
                stat.Save(writer);
                // Rewinds so the reader starts at the first byte Save wrote: the name, then the
                // value, then the pending count.
                stream.Position = 0;
                BinaryReader reader = new BinaryReader(stream);
                Assert.Equal("TEST_STAT_INT", reader.ReadString());
                Assert.Equal(5, reader.ReadInt32());
                Assert.Equal(0, reader.ReadInt32());
            }
        }

        [Fact]
        public void LeaderboardKeepsTheBestScore()
        {
            Leaderboard board = new Leaderboard(0, "TEST_BOARD_HIGH", LeaderboardBase.SortMode.Descending, LeaderboardBase.DisplayType.Numeric);
            // Each board test uses its own ID (40 to 43), so posts from one test don't land on
            // another's board.
            board.ID = 40;
            board.InitSteam();

            // Descending keeps the higher score: 120 is posted first, and the later 80 leaves it
            // in place.
            board.PostScore(120);
            board.PostScore(80);
            SteamWorks.Singleton.DownloadScores(board.ID, SteamWorks.FetchType.Global, 0, 51);

            Assert.Equal(1, SteamWorks.Singleton.GetScoreCount());
            Assert.Equal(120, SteamWorks.Singleton.GetScore(0));
            // The single entry belongs to the local user, so it ranks first under their Username.
            Assert.Equal(1, SteamWorks.Singleton.GetScorerRank(0));
            Assert.Equal(SteamWorks.Singleton.Username, SteamWorks.Singleton.GetScorerName(0));
        }

        [Fact]
        public void AscendingLeaderboardKeepsTheLowestScore()
        {
            Leaderboard board = new Leaderboard(0, "TEST_BOARD_TIME", LeaderboardBase.SortMode.Ascending, LeaderboardBase.DisplayType.TimeSeconds);
            board.ID = 41;
            board.InitSteam();

            // Ascending keeps the lowest of 90, 75 and 100, which is 75; the range from -25 to 26
            // is taken around the user.
            board.PostScore(90);
            board.PostScore(75);
            board.PostScore(100);
            SteamWorks.Singleton.DownloadScores(board.ID, SteamWorks.FetchType.AroundUsers, -25, 26);

            Assert.Equal(1, SteamWorks.Singleton.GetScoreCount());
            Assert.Equal(75, SteamWorks.Singleton.GetScore(0));
        }

        [Fact]
        public void MissionTimeAttackBoardKeepsTheFastestCompletion()
        {
            // The result is discarded; the next lines rely on the constructor filling Singleton.
            if (LeaderboardManagerBase.Singleton == null)
                new LeaderboardManagerBase();
            var mission = new MissionInfo(LocID.msnGunsNBlades, LocID.None, Level.JungleMaze, "Test", 50f, 0f,
                                          new MissionAssassination(typeof(Patrol), 1, 0, 600f), null, null, null);
            mission.InitLeaderboard();
            // InitLeaderboard adds the mission's board at the end of the list, so the last entry
            // is the board it just made.
            Leaderboard board = (Leaderboard)LeaderboardManagerBase.Singleton.Leaderboards[LeaderboardManagerBase.Singleton.Leaderboards.Count - 1];
            board.ID = 43;
            board.InitSteam();

            // Two runs, the first lasting 30 s and the second 20 s; the board should hold the
            // faster time, 20.
            mission.Reset();
            mission.Tick(30f);
            mission.UpdateLeaderboard();
            mission.Reset();
            mission.Tick(20f);
            mission.UpdateLeaderboard();
            SteamWorks.Singleton.DownloadScores(board.ID, SteamWorks.FetchType.Global, 0, 51);

            Assert.Equal(20, SteamWorks.Singleton.GetScore(0));
        }

        [Fact]
        public void EmptyLeaderboardStopsRefreshing()
        {
            if (LeaderboardManagerBase.Singleton == null)
                new LeaderboardManagerBase();
            Leaderboard board = new Leaderboard(0, "TEST_BOARD_EMPTY", LeaderboardBase.SortMode.Descending, LeaderboardBase.DisplayType.Numeric);
            board.ID = 42;
            board.InitSteam();

            // A refresh of a board with no scores should be over after a single Tick.
            board.Refresh(0, LeaderboardManagerBase.FilterType.Overall);
            board.Tick();

            Assert.False(board.Refreshing);
        }

        [Fact]
        public void MultiplayerIsRefusedBecauseTheGameIsNotOwned()
        {
            NetworkManager network = NetworkManager.Singleton;

            // Hosting, searching and joining are all attempted; with the game not owned, none of
            // them may connect or change GameType.
            network.HostGame(NetworkGameType.Private, 4);
            network.FindGames();
            network.JoinGame((UInt64)1234);

            Assert.False(network.IsConnected);
            Assert.False(network.JoiningGame);
            Assert.NotEqual(NetworkSessionState.Playing, network.CurrentNetState);
            Assert.Equal(NetworkManagerBase.DEFAULT_GAMETYPE, network.GameType);
            Assert.False(network.IsCreateGameReady());
            Assert.False(network.IsJoinGameReady());
        }

        [Fact]
        public void DlcIsNotBoughtEvenWhenMarkedBought()
        {
            // An absolute company folder keeps the test's saves out of the user's home.
            SaveSystemBase.Singleton.Init(Path.Combine(Path.GetTempPath(), "PlatformTests"), "Saves");
            InAppPurchaseManager iap = InAppPurchaseManager.Singleton;
            // Registers every entry in order, so index i in ForceBuy and IsBought means the i-th
            // IAP_INFO entry.
            foreach (var info in IAPData.IAP_INFO)
            {
                iap.AddIAP(info.m_sName, info.m_iapType, info.m_sID);
            }
            for (int i = 0; i < IAPData.IAP_INFO.Length; i++)
            {
                iap.ForceBuy(i);
            }
            // Init runs after every item is marked bought; the asserts expect the Tick that
            // follows to leave none of them bought.
            iap.Init();

            iap.Tick();

            for (int i = 0; i < IAPData.IAP_INFO.Length; i++)
            {
                Assert.False(iap.IsBought(i));
            }
        }

        /// <summary>
        /// Frames one packet of the probe type as PacketManager.Write does: the reliable flag (and
        /// number), the type byte, then the packet's own size-prefixed body and end marker.
        /// </summary>
        private static byte[] Frame(byte i_packetType, ProbePacket i_packet, int i_value, Int16 i_reliableNumber)
        {
            using (MemoryStream stream = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                // The flag is true only for a reliable number of 0 or more; -1 writes false and no
                // number.
                writer.Write(i_reliableNumber >= 0);
                if (i_reliableNumber >= 0)
                    writer.Write(i_reliableNumber);
                writer.Write(i_packetType);
                i_packet.Write(writer, i_value);
                i_packet.WritePacketSize(writer);
                writer.Flush();
                return stream.ToArray();
            }
        }

        private static PacketManager NewPacketManager(ProbePacket i_probe, out byte o_probeType)
        {
            PacketManager packets = new PacketManager();
            packets.Init();
            // Read before AddGamePackets: with N packets registered by Init, the probe becomes
            // type N.
            o_probeType = (byte)packets.PacketReadWriters.Count;
            packets.AddGamePackets(new PacketBase[] { i_probe });
            return packets;
        }

        [Fact]
        public void PacketIsWrittenAndReadBack()
        {
            ProbePacket probe = new ProbePacket();
            byte probeType;
            PacketManager packets = NewPacketManager(probe, out probeType);

            byte[] data = Frame(probeType, probe, 4242, -1);
            // The length passed equals the stream length, so Receive sees the whole frame.
            packets.Receive(new BinaryReader(new MemoryStream(data)), data.Length);

            Assert.Equal(1, probe.ReadCount);
            Assert.Equal(4242, probe.LastValue);
        }

        [Fact]
        public void TruncatedPacketIsNotRead()
        {
            ProbePacket probe = new ProbePacket();
            byte probeType;
            PacketManager packets = NewPacketManager(probe, out probeType);

            byte[] data = Frame(probeType, probe, 7, -1);
            // Cutting the last byte leaves the frame one byte short of what Frame wrote.
            int truncatedLength = data.Length - 1;
            packets.Receive(new BinaryReader(new MemoryStream(data, 0, truncatedLength)), truncatedLength);

            Assert.Equal(0, probe.ReadCount);
        }

        [Fact]
        public void ReliablePacketIsReadOnlyOnce()
        {
            ProbePacket probe = new ProbePacket();
            byte probeType;
            PacketManager packets = NewPacketManager(probe, out probeType);

            // Reliable number 42; the second Receive delivers the same number, and ReadCount of 1
            // shows it was not read again.
            byte[] data = Frame(probeType, probe, 99, 42);
            packets.Receive(new BinaryReader(new MemoryStream(data)), data.Length);
            packets.Receive(new BinaryReader(new MemoryStream(data)), data.Length);

            Assert.Equal(1, probe.ReadCount);
            Assert.Equal(99, probe.LastValue);
        }
    }
}
