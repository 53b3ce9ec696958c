/*
 * Runs the game's network session on top of SteamWorks: hosting, finding and joining lobbies,
 * friend invites, matchmaking values and packet transport. Outgoing data written through
 * m_packetManager is copied by SendPackets into Packet objects, checked for its trailing marker
 * and put on m_SendQueue. SendPacketsToSteam drains that queue on the SteamWorks outgoing event,
 * zlib-compressing each payload into m_packetBufferRaw. ReceivePacketsFromSteam runs on the
 * incoming event, decompresses one packet into a new Packet and puts it on m_ReadQueue, which Tick
 * empties through ReceivePackets and DecodePacket.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

using NLog;

using Microsoft.Xna.Framework;

using Paris.Engine;
using Paris.Engine.System;
using Paris.Engine.Context;

using Paris.Engine.Save;
using Paris.Engine.Steam;

using Ionic.Zlib;


namespace Paris.Engine.System.Networking
{
    /// <summary>
    /// Steam-backed network layer: outgoing packets are queued by the game thread and drained on
    /// the Steam send event, incoming ones are queued on the Steam receive event and all decoded
    /// on each game tick.
    /// </summary>
    public class NetworkManager : NetworkManagerBase
    {
        #region private delegates

        /// <summary>
        /// Maps each row of the displayed friend list to the friend index SteamWorks uses, because
        /// offline friends are left out when the list is built.
        /// </summary>
        private List< Int32 > m_friendIndexList = new List< Int32 >();
        /// <summary>
        /// Matchmaking values requested before this client is a connected host; Tick pushes them
        /// once it is, then clears them.
        /// </summary>
        private Dictionary<string, Int32> m_matchmakingInfo = new Dictionary<string, Int32>();

        /// <summary>
        /// Fixed 16000-byte scratch buffers. The MemoryStream wrapped around the first cannot grow,
        /// so compressed output must fit in it; decompressed incoming data lands in the second.
        /// </summary>
        private Byte[] m_packetBufferRaw = new Byte[16000];
        private Byte[] m_packetBufferRawUncompressed = new Byte[16000];

        /// <summary>
        /// Outgoing packets wait here until the SteamWorks outgoing event; incoming ones wait in
        /// m_ReadQueue until ReceivePackets runs.
        /// </summary>
        private ConcurrentQueue<Packet> m_SendQueue = new ConcurrentQueue<Packet>();
        private ConcurrentQueue<Packet> m_ReadQueue = new ConcurrentQueue<Packet>();

        private object m_AllocationLock = new object();
        private SortedList<int, Queue<Packet>> mPacketsPool = new SortedList<int, Queue<Packet>>();

        protected static NetworkManager ms_singleton = null;
        #endregion

        private static Logger log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Lobby to join once the game can connect. It is set through ConnectLobby or from a
        /// boot-time invite, and TryAutoConnect clears it after joining.
        /// </summary>
        private static UInt64 ms_connectToLobby = 0;
        #region constructors
        /// <summary>
        /// Private, so instances come only from Singleton; the two handlers subscribed here are
        /// removed again in Dispose.
        /// </summary>
        private NetworkManager()
        {
            SteamWorks.Singleton.ProcessIncommingPackets += ReceivePacketsFromSteam;
            SteamWorks.Singleton.ProcessOutcommingPackets += SendPacketsToSteam;
        }
        #endregion
        #region destructors
        protected override void Dispose(bool disposing)
        {
            // The handlers are unsubscribed, and base.Dispose called, only on an explicit dispose
            // that has not already happened.
            if (disposing && !mIsDisposed)
            {
                SteamWorks.Singleton.ProcessIncommingPackets -= ReceivePacketsFromSteam;
                SteamWorks.Singleton.ProcessOutcommingPackets -= SendPacketsToSteam;

                base.Dispose(disposing); // Call base class.
            }
        }
        #endregion
        #region accessors

        public static NetworkManager Singleton
        {
            get
            {
                // Init runs once, right after construction, on first access.
                if (ms_singleton == null)
                {
                    ms_singleton = new NetworkManager();
                    ms_singleton.Init();
                }
                return ms_singleton;
            }
        }

        public static UInt64 ConnectLobby
        {
            set { ms_connectToLobby = value; }
        }

        #endregion
        #region properties
        public override bool CanConnect
        {
            get { return SteamWorks.ParisSteam_IsSteamRunning(); }
        }

        public override bool SupportsFriendsLists
        {
            get { return true; }
        }

        /// <summary>
        /// While playing, only the host updates the network state; in any other state the base rule
        /// decides.
        /// </summary>
        public override bool ShouldUpdateNetwork
        {
            get
            {
                if (NetworkManager.Singleton.CurrentNetState == NetworkSessionState.Playing)
                {
                    return IsHost;
                }
                else
                {
                    return base.ShouldUpdateNetwork;
                }
            }
        }


        public override bool IsHost
        {
            get
            {
                // With no session, or with SteamWorks not initialized, the local game counts as
                // host, so offline play takes the host path.
                if (!IsConnected || !SteamWorks.Singleton.Initialized)
                    return true;

                return SteamWorks.Singleton.IsHost;
            }
        }

        public override bool IsConnected
        {
            get
            {
                return SteamWorks.Singleton.IsConnected;
            }
        }

        public override Int32 AccountID
        {
            get
            {
                return SteamWorks.Singleton.Initialized ? SteamWorks.ParisSteamUser_GetAccountID() : 0;
            }
        }


        public override Int32 FirstLocalNetGamerId
        {
            get
            {
                if (IsConnected)
                {
                    return SteamWorks.ParisSteamNetworking_GetFirstLocalNetGamerId();
                }
                else
                {
                    return base.FirstLocalNetGamerId;
                }
            }
        }

        public override Boolean AllowPlayersToJoin
        {
            get
            {
                return SteamWorks.ParisSteamNetworking_GetIsLobbyJoinable();
            }
            set
            {
                SteamWorks.ParisSteamNetworking_SetIsLobbyJoinable(value);
            }
        }
        #endregion
        #region public methods

        /// <summary>
        /// Always returns false. A pending lobby id is joined when the game is owned and CanConnect
        /// holds; otherwise a boot-time invite is stored for a later call. Example: invite 123
        /// found on the first call is stored, then joined and cleared on a later call once
        /// SteamWorks is running.
        /// </summary>
        public override bool TryAutoConnect()
        {
            base.TryAutoConnect();
            if (SteamWorks.Singleton.Initialized)
            {
                if (SteamWorks.Singleton.OwnsGame)
                {
                    if (ms_connectToLobby != 0 && CanConnect)
                    {
                        JoinGame(ms_connectToLobby);
                        ms_connectToLobby = 0;
                    }
                    else
                    {
                        UInt64 lobbyInvite = SteamWorks.ParisSteamNetworking_GetLobbyInvite();
                        // Did the player receive a lobby invite on boot ?
                        if (lobbyInvite != 0)
                        {
                            ms_connectToLobby = lobbyInvite;
                        }
                    }
                }
            }
            return false;
        }

        public override void ShowLobbyInviteWindow()
        {
            base.ShowLobbyInviteWindow();
            SteamWorks.ParisSteamNetworking_ShowLobbyInviteOverlay();
        }

        /// <summary>
        /// A connected host pushes the value to the lobby at once. Otherwise only the first value
        /// for each rule name is kept for Tick to push later, and later values for that name are
        /// ignored.
        /// </summary>
        public override void AddMatchmakingInfo(string i_sRuleName, Int32 i_value)
        {
            base.AddMatchmakingInfo(i_sRuleName, i_value);
            if (IsConnected && IsHost)
            {
                SteamWorks.ParisSteamNetworking_AddMatchMakingInfo(i_sRuleName, i_value);
                return;
            }

            if (!m_matchmakingInfo.ContainsKey(i_sRuleName))
            {
                m_matchmakingInfo.Add(i_sRuleName, i_value);
            }
        }

        public override void AddRule(string i_sRuleName, Int32 i_value, bool i_bFlexible)
        {
            base.AddRule(i_sRuleName, i_value, i_bFlexible);
            SteamWorks.ParisSteamNetworking_AddFindLobbyRule(i_sRuleName, i_value, i_bFlexible);
        }

        public override void HostGame(NetworkGameType i_gameType, Int32 i_iMaxPlayers)
        {
            if (SteamWorks.Singleton.OwnsGame)
            {
                // The lobby size is capped at four, matching the four player slots checked in
                // GetPlayerNetIDFromAccountID and ReliablePacket.
                var maxPlayers = Math.Min(i_iMaxPlayers, 4);
                m_gameType = i_gameType;
                SteamWorks.ParisSteamNetworking_CreateSteamLobby((byte)i_gameType, maxPlayers);
                // LaunchGame only switches to Playing once the connection is up; until then Tick
                // calls it again on each connected tick.
                LaunchGame();
            }
        }

        protected override void LaunchGame()
        {
            if (IsConnected && SteamWorks.Singleton.OwnsGame)
            {
                CurrentNetState = NetworkSessionState.Playing;
                SteamWorks.ParisSteamNetworking_LaunchGame();
            }
        }

        public override void FindGames()
        {
            if (SteamWorks.Singleton.Initialized)
            {
                if (SteamWorks.Singleton.OwnsGame)
                {
                    SteamWorks.ParisSteamNetworking_FindSteamLobbies(1);
                }
            }
        }

        public override void JoinGame(Object i_availableNetSessionIndex)
        {
            if (SteamWorks.Singleton.OwnsGame)
            {
                base.JoinGame(i_availableNetSessionIndex);

                // A UInt64 is taken as a lobby id, as passed from TryAutoConnect. Anything else
                // must be a boxed Int32 lobby index, such as the values stored in LobbyList, or
                // the unboxing cast throws.
                if (i_availableNetSessionIndex is UInt64 )
                {
                    SteamWorks.ParisSteamNetworking_JoinSteamLobby((UInt64)i_availableNetSessionIndex);
                }
                else
                {
                    Int32 index = (Int32)i_availableNetSessionIndex;
                    SteamWorks.ParisSteamNetworking_JoinSteamLobbyByIndex(index);
                }
            }
        }

        public override void Disconnect()
        {
            // The state becomes Ended even when no session exists.
            CurrentNetState = NetworkSessionState.Ended;

            if (IsConnected)
            {
                SteamWorks.ParisSteamNetworking_Disconnect();
            }
        }

        public override void RefreshFriendList()
        {
            base.RefreshFriendList();

            m_friendIndexList.Clear();

            Int32 friendsCount = SteamWorks.ParisSteamFriend_GetFriendCount();
            // Only friends in one of four online-like states are listed, and m_friendIndexList
            // keeps each listed row's SteamWorks index. Example: friend 0 offline and friend 1
            // online gives display row 0 mapped to index 1.
            for (int i = 0; i < friendsCount; i++)
            {
                SteamWorks.PlayerState friendState = (SteamWorks.PlayerState)SteamWorks.ParisSteamFriend_GetFriendStatus(i);

                switch (friendState)
                {
                    case SteamWorks.PlayerState.Online:
                    case SteamWorks.PlayerState.Away:
                    case SteamWorks.PlayerState.Snooze:
                    case SteamWorks.PlayerState.LookingToPlay:
                        IntPtr ipName = SteamWorks.ParisSteamFriend_GetFriendPersonaName(i);
                        m_availableFriends.Add(Marshal.PtrToStringAnsi(ipName));
                        m_friendIndexList.Add(i);
                        break;
                }
            }

            m_bRefreshingFriendsList = false;
        }

        public override void InviteFriend( Int32 i_iFriendIndex )
        {
            base.InviteFriend( i_iFriendIndex );
            // A row past the end of the last refreshed list is ignored.
            if (i_iFriendIndex < m_friendIndexList.Count)
            {
                SteamWorks.ParisSteamNetworking_InviteUserToLobby( m_friendIndexList[i_iFriendIndex] );
            }
        }

        protected override void SendPackets()
        {
            // Position is the number of bytes written into PacketToSend; a size of 0 or 1 sends
            // nothing.
            int packetSize = (int)m_packetManager.PacketToSend.Position;
            // First send basic packet, containing ongoing actions, msgs and updates
            if (packetSize > 1)
            {
                var packet = AllocatePacket(packetSize);
                m_packetManager.PacketToSend.Seek(0, SeekOrigin.Begin);
                // The copied bytes must end with the trailing marker, or EnqueueOngoingPacket
                // drops the packet.
                m_packetManager.PacketToSend.Read(packet.Payload, 0, packetSize);
                EnqueueOngoingPacket(packet);

                if (packetSize > 1100)
                {
                    log.Debug("PacketSize large " + packetSize);
                }
            }

            // Used means data was written after the reliable header. The packet is queued, and
            // Send then starts its resend timer.
            if (m_packetManager.CurrentReliablePacket.Used)
            {
                packetSize = (int)m_packetManager.CurrentReliablePacket.MemStream.Position;
                // Effectively send the packet
                var packet = AllocatePacket(packetSize);
                m_packetManager.CurrentReliablePacket.MemStream.Seek(0, SeekOrigin.Begin);
                m_packetManager.CurrentReliablePacket.MemStream.Read(packet.Payload, 0, packetSize);
                EnqueueOngoingPacket(packet);

                m_packetManager.CurrentReliablePacket.Send();

                if (packetSize > 1100)
                {
                    log.Debug(" Reliable PacketSize large " + packetSize);
                }
            }

            base.SendPackets();
        }

        protected override void SendPacketTo( Byte i_playerNetID, Byte[] i_buffer, int i_packetSize)
        {
            base.SendPacketTo(i_playerNetID, i_buffer, i_packetSize);
            // PlayerAccountIDs is indexed by net id, and -1 marks an empty slot, which gets
            // nothing. The caller's buffer is queued as is, not copied, so it must stay unchanged
            // until the outgoing event compresses it.
            Int32 accountID = PlayerManager.Singleton.PlayerAccountIDs[i_playerNetID];
            if (accountID != -1)
            {
                EnqueueOngoingPacket(new Packet{AccountID = accountID, Payload = i_buffer, Size = i_packetSize});
            }
        }

        /// <summary>
        /// Maps a sender's account id to a net id from 0 to 3. It returns 255 when players are not
        /// synched or no slot matches.
        /// </summary>
        private Byte GetPlayerNetIDFromAccountID(Int32 i_accountID)
        {
            // Player might not be synched, right on the lobby creation
            if (PlayerManager.Singleton.Synched)
            {
                for (int i = 0; i < 4; ++i)
                {
                    if (PlayerManager.Singleton.PlayerAccountIDs[i] == i_accountID)
                    {
                        return (Byte)i;
                    }
                }
            }
            return 255;
        }

        /// <summary>
        /// Receive every queued packet from readqueue and decode them
        /// </summary>
        public override void ReceivePackets()
        {
            base.ReceivePackets();
            int maxPacketSize = 0;
            // Read all queued packets so the queue does not grow behind the game state
            while (!m_ReadQueue.IsEmpty)
            {
                Packet packet;
                if (m_ReadQueue.TryDequeue(out packet))
                {
                    // DecodePacket logs and swallows decode errors, so one bad packet does not
                    // stop the rest of the queue.
                    DecodePacket(packet);
                    if (maxPacketSize < packet.Size)
                        maxPacketSize = packet.Size;
                }
            }
        }

        /// <summary>
        /// Only when the game is owned. While joining, it waits for the join attempt to finish and
        /// switches to ms_entryOnConnect if the join connected. Otherwise, while connected, it
        /// pushes deferred matchmaking values as host, launches the game if needed, refreshes
        /// network ids, then sends before receiving.
        /// </summary>
        public override void Tick(float i_fDeltaTime)
        {
            if (SteamWorks.Singleton.OwnsGame)
            {
                base.Tick(i_fDeltaTime);
                if (m_bIsJoining == true)
                {
                    if (!SteamWorks.ParisSteamNetworking_GetIsJoiningLobby()) // Check is lobby entered failed or not
                    {
                        if (IsConnected)
                        {
                            ContextManager.Singleton.SwitchToContext(NetworkManagerBase.ms_entryOnConnect,
                                                    1.0f, Color.Black);
                        }
                        m_bIsJoining = false;
                    }
                }
                else
                {
                    if (IsConnected)
                    {
                        if (SteamWorks.Singleton.IsHost && m_matchmakingInfo.Count > 0)
                        {
                            foreach (KeyValuePair<string, Int32> matchmakingInfo in m_matchmakingInfo)
                            {
                                // IsConnected and IsHost now hold, so AddMatchmakingInfo pushes
                                // straight to the lobby and returns before touching
                                // m_matchmakingInfo, which is being enumerated here.
                                AddMatchmakingInfo(matchmakingInfo.Key, matchmakingInfo.Value);
                            }

                            m_matchmakingInfo.Clear();
                        }
                        if (CurrentNetState != NetworkSessionState.Playing)
                        {
                            LaunchGame();
                        }
                        UpdateLocalNetworkIDs();

                        SendPackets();
                        ReceivePackets();
                    }
                }
            }
        }

        private void EnqueueOngoingPacket(Packet packet)
        {
            // The last four bytes of the payload must read as 0xDEADBEEF, or the packet is logged
            // and dropped; Size must therefore be at least 4.
            var footer = BitConverter.ToUInt32(packet.Payload, packet.Size - 4);
            if (footer != 0xDEADBEEF)
            {
                log.Error("Sending an invalid packet! Payload has {0} bytes allocated, use {1} bytes and magic number is {2:X8}, packet will not be sent", packet.Payload.Length, packet.Size, footer);
                Recycle(packet);
                return;
            }
            m_SendQueue.Enqueue(packet);
        }

        /// <summary>
        /// Empties the whole queue on each SteamWorks outgoing event.
        /// </summary>
        private void SendPacketsToSteam(object sender, EventArgs e)
        {
            while (!m_SendQueue.IsEmpty)
            {
                Packet packet;
                if (m_SendQueue.TryDequeue(out packet))
                {
                    int actualPacketSize = 0;
                    using (MemoryStream stream = new MemoryStream(m_packetBufferRaw, true))
                    {
                        // Compress with zlib compression
                        using (ZlibStream compressStream = new ZlibStream(stream, Ionic.Zlib.CompressionMode.Compress, true))
                        {
                            compressStream.Write(packet.Payload, 0, packet.Size);
                            compressStream.Close();
                            actualPacketSize = (int)stream.Position;

                            // An AccountID below zero, the AllocatePacket default, sends to
                            // everyone; otherwise the packet goes only to that account.
                            if (packet.AccountID < 0)
                                SteamWorks.ParisSteamNetworking_SendPacketAll(m_packetBufferRaw, actualPacketSize);
                            else
                                SteamWorks.ParisSteamNetworking_SendPacket(packet.AccountID, m_packetBufferRaw, actualPacketSize);
                        }
                    }

                    Recycle(packet);
                }
            }
        }

        /// <summary>
        /// Handles one packet per event: the received bytes are decompressed, copied into a Packet
        /// of exactly that size and tagged with the sender's account id.
        /// </summary>
        private void ReceivePacketsFromSteam(object sender, EventArgs e)
        {
            Int32 accountID = -1;
            int packetSize = SteamWorks.ParisSteamNetworking_ReceivePacket(m_packetBufferRaw, m_packetBufferRaw.Length, ref accountID);
            // A size of 0 means nothing was received.
            if (packetSize != 0)
            {
                Packet packet;
                using (MemoryStream stream = new MemoryStream(m_packetBufferRaw, false))
                {
                    // Uncompress packet
                    using (ZlibStream uncompressStream = new ZlibStream(stream, Ionic.Zlib.CompressionMode.Decompress, true))
                    {
                        // One Read fills at most 16000 bytes, and its return value, not the buffer
                        // length, sets the packet size.
                        int totalUncompressedSize = uncompressStream.Read(m_packetBufferRawUncompressed, 0, m_packetBufferRawUncompressed.Length);
                        packet = AllocatePacket(totalUncompressedSize);
                        Array.Copy(m_packetBufferRawUncompressed, packet.Payload, totalUncompressedSize);
                    }
                }
                packet.AccountID = accountID;
                m_ReadQueue.Enqueue(packet);
            }
        }

        /// <summary>
        /// CurrentSender is set before m_packetManager reads the data, so the data is attributed to
        /// the right player. Exceptions are logged and swallowed, and the packet is recycled either
        /// way.
        /// </summary>
        private void DecodePacket(Packet packet)
        {
            using (var stream = new MemoryStream(packet.Payload, 0, packet.Size, false))
            using (BinaryReader binaryReader = new BinaryReader(stream))
            {
                try
                {
                    CurrentSender = GetPlayerNetIDFromAccountID(packet.AccountID);
                    m_packetManager.Receive(binaryReader, packet.Size);
                }
                catch (Exception e)
                { log.Error("An error occured while reading packets : {0}\nStacktrace:\n{1}", e.Message, e.StackTrace); }
                finally
                {
                    Recycle(packet);
                }
            }
        }

        public override void KickPlayer(Byte i_playerID, bool i_bSendOverNetwork)
        {
            base.KickPlayer(i_playerID, i_bSendOverNetwork);

            // Maybe disconnection before kick, this player does not exist anymore
            Int32 accountID = PlayerManager.Singleton.PlayerAccountIDs[i_playerID];

            // Only a slot that still holds an account is kicked through SteamWorks.
            if (accountID != -1)
            {
                SteamWorks.ParisSteamNetworking_KickPlayer(accountID);
            }
        }

        #endregion
        #region private methods
        /// <summary>
        /// Size can be smaller than Payload.Length when a caller's buffer is queued directly, so
        /// anything reading a Packet must use Size.
        /// </summary>
        private class Packet
        {
            public Int32 AccountID;
            public Int32 Size;
            public Byte[] Payload;
        }

        private Packet AllocatePacket(int size)
        {
            // AccountID -1 means broadcast when sending, and it stays so on received packets until
            // the sender's id is set.
            return new Packet { AccountID = -1, Size = size, Payload = new byte[size] };
        }

        private void Recycle(Packet packet)
        {
        }

        /// <summary>
        /// Returns the first remote user id not held as PlayerNetID by any player, or 255 when
        /// every id is taken.
        /// </summary>
        private Int32 FindUnassignedNetworkID()
        {
            Int32 remoteUsersCount = GetRemoteUserCount();
            for (int i = 0; i < remoteUsersCount; ++i)
            {
                Int32 remoteUserID = GetRemoteUserID(i);
                Boolean isAlreadyUsed = false;
                foreach (PlayerInfo player in PlayerManager.Singleton.Players)
                {
                    if (player.PlayerNetID == remoteUserID)
                    {
                        isAlreadyUsed = true;
                    }
                }

                if (!isAlreadyUsed)
                    return remoteUserID;
            }
            return 255;
        }
        #endregion
        #region external methods
        public override Int32 GetLocalUserID()
        {
            // Returns 255 when SteamWorks is not initialized.
            return SteamWorks.Singleton.Initialized ? SteamWorks.ParisSteamUser_GetAccountID() : 255;
        }

        public override Byte GetRemoteUserCount()
        {
            return SteamWorks.Singleton.GetRemoteUserCount();
        }

        public override Int32 GetRemoteUserID(Int32 i_iUser)
        {
            return SteamWorks.ParisSteamNetworking_GetUserID(i_iUser);
        }

        public override Boolean IsPlayerStillInGame(Int32 i_iUserID)
        {
            return SteamWorks.Singleton.IsPlayerStillInGame(i_iUserID);
        }

        public override bool IsCreateGameReady()
        {
            return SteamWorks.ParisSteamNetworking_GetHasCreatedNewLobby();
        }

        /// <summary>
        /// LobbyList is rebuilt each time the list is reported ready.
        /// </summary>
        public override bool IsLobbyListReady()
        {
            if (SteamWorks.ParisSteamNetworking_GetHasRetrievedLobbyList())
            {
                FillLobbyList();
                return true;
            }
            return false;
        }

        public override bool IsJoinGameReady()
        {
            return SteamWorks.ParisSteamNetworking_GetHasJoinedLobby();
        }

        private void FillLobbyList()
        {
            Int32 lobbies = SteamWorks.ParisSteamNetworking_GetNumberOfLobbies();
            string username = SteamWorks.Singleton.Username;
            LobbyList.Clear();
            for (int i = 0; i < lobbies; ++i)
            {
                string sessionName = SteamWorks.ParisSteamNetworking_GetLobbyNameFromIndexString(i);
                // Lobbies with an empty name, or named after the local user, are skipped, and a
                // duplicate name keeps its first index. Example: names A, A, me give only A mapped
                // to 0.
                if (sessionName.Length > 0 && sessionName != username)
                {
                    if (!LobbyList.ContainsKey(sessionName))
                    {
                        LobbyList.Add(sessionName, i);
                    }
                }
            }
        }

        public override void RenderDebug()
        {
            base.RenderDebug();
        }
        #endregion
    }
}
