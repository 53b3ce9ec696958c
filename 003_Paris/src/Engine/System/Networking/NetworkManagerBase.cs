using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;

namespace Paris.Engine.System.Networking
{
    using Graphics;

    public class NetworkManagerBase : IDisposable
    {
        #region Enums
        public const string SERVER_TRIBUTE_ONLY = "TRIBUTE_ONLY";
        public const string SERVER_VERSION = "SERVER_VERSION";
        #endregion
        #region Constants
        public const NetworkGameType DEFAULT_GAMETYPE = NetworkGameType.Public;

        public const float DELAY_KICK_PLAYER = 8.0f;
        #endregion

        protected PacketManager m_packetManager;

        /// <summary>
        ///    The current state of the game network session.
        /// </summary>
        protected NetworkSessionState m_gameState;

        /// <summary>
        ///    The type of the session this instance hosts.
        /// </summary>
        protected NetworkGameType m_gameType = DEFAULT_GAMETYPE;

        /// <summary>
        ///    The platform's network manager (Steam), created and initialized on first access.
        /// </summary>
        public static NetworkManagerBase Singleton
        { get { return NetworkManager.Singleton; } }

        public PacketManager PacketMan
        { get { return m_packetManager; } }

        public virtual int AccountID
        { get { return 0; } }

        protected StringBuilder m_sBytesSent = new StringBuilder(64);
        protected StringBuilder m_sBytesReceived = new StringBuilder(64);

        #region  Frame
        /// <summary>
        ///    How many frames has the client side been running this match.
        /// </summary>
        protected int m_frameCount;
        public int FramesCounter
        {
            get { return m_frameCount; }
            set { m_frameCount = value; }
        }
        #endregion

        /// <summary>
        ///    The collection of visible lobby groups.
        /// </summary>
        protected Dictionary<string, object> m_LobbyList = new Dictionary<string, object>();
        public Dictionary<string, object> LobbyList
        {
            get { return m_LobbyList; }
        }

        /// <summary>
        ///    The collection of accessible friends from our friends list.
        /// </summary>
        protected List<string> m_availableFriends = new List<string>();
        public List<string> AvailableFriends
        {
            get { return m_availableFriends; }
        }
        
        public virtual bool SupportsFriendsLists { get { return false; } }

        /// <summary>
        ///    Temporary variable to add delay between multiple async calls to the Friends list.
        /// </summary>
        protected bool m_bRefreshingFriendsList;
        public bool RefresingFriendList
        {
            get { return m_bRefreshingFriendsList; }
        }
        #region Networking Members

        private byte m_currentSender;
        public byte CurrentSender
        {
            get
            {
                return m_currentSender;
            }
            protected set
            {
                m_currentSender = value;
                if (m_currentSender != byte.MaxValue)
                {
                    // Setting a real sender clears that slot's time since the last update;
                    // byte.MaxValue means no sender and is never used as an index. Senders 4 and
                    // up would overflow the four-slot array.
                    m_lastPlayerUpdate[m_currentSender] = 0.0f;
                }
            }
        }
        private float[] m_lastPlayerUpdate = new float[4];

        /// <summary>
        ///  Count of the number of possible local player slots
        ///  This allows xbox to only have 2 when playing splitscreen
        /// </summary>
        /// <returns>The max local players.</returns>
        protected static int m_maxLocalPlayers = 4;
        public static int MaxLocalGamers
        {
            get { return m_maxLocalPlayers; }
            // Any value above 2 becomes 4, so the only results are 4 or a value of 2 or less; 3 is
            // stored as 4.
            set { m_maxLocalPlayers = (value > 2 ? 4 : value); }
        }

        /// <summary>
        ///    A string that dictates what the initial menu entry will be.
        /// </summary>
        protected static string ms_entryOnConnect = "";
        public static string EntryOnConnect
        {
            set { ms_entryOnConnect = value; }
        }
        #endregion
        #region Properties
        /// <summary>
        ///    The current state of the user's network session.
        /// </summary>
        public NetworkSessionState CurrentNetState
        {
            get { return m_gameState; }
            set { m_gameState = value; }
        }

        public NetworkGameType GameType
        {
            get { return m_gameType; }
        }

        public virtual bool ShouldUpdateNetwork
        { get { return false; } }

        /// <summary>
        ///    The accessor for the network connection to determine if this
        ///    client is the host, or 'server' in some formal talk.
        /// </summary>
        public virtual bool IsHost
        { get { return true; } }

        public bool ImNotAlone
        { get { return PlayerManager.Singleton.Players.Count > 1; } }

        public virtual bool AllowPlayersToJoin
        { get { return true; } set { } }

        /// <summary>
        ///    The accessor for the network connection to determine if this
        ///    is possible.
        /// </summary>
        public virtual bool CanConnect
        { get { return true; } }

        /// <summary>
        ///    The accessor for the network connection to determine if this
        ///    client is currently connected to a host.
        /// </summary>
        public virtual bool IsConnected
        { get { return false; } }

        /// <summary>
        ///    The current NetworkId of the Local Gamer
        /// </summary>
        public virtual int FirstLocalNetGamerId
        { get { return 0; } }

        /// <summary>
        ///    Whether the user has already attempted to join a room.
        ///
        ///    Used to both prevent late-comers from jumping into a
        ///    session, and also to disallow re-posting a join order
        ///    on the network.
        /// </summary>
        protected bool m_bIsJoining;
        public bool JoiningGame
        {
            get { return m_bIsJoining; }
        }

        /// <summary>
        ///    Whether this network client has completed the initialization
        ///    function ^|^.
        /// </summary>
        protected bool m_bInitialized;
        #endregion

        #region Constructors
        /// <summary>
        ///    The base network interface class that abstracts away the
        ///    platform-dependent nature of the networking code.
        /// </summary>
        public NetworkManagerBase()
        {
            
        }
        #endregion

        #region IDisposable
        protected bool mIsDisposed = false;

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) disposes the packet manager and then calls Disconnect, which resets
            // packets on that same manager, so PacketManager has to tolerate ResetAllPackets after
            // Dispose.
            Dispose(true);
            // Suppress finalizer to prevent destructor being called when we're already done  
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The flag guards against a second Dispose disposing the packet manager twice.
                if (!mIsDisposed)
                {
                    // Dispose-only, i.e. non-finalizable logic

                    mIsDisposed = true;
                    m_packetManager.Dispose();
                    Disconnect();
                } // if
            }
        }
        #endregion

        #region Initialization and Disconnection
        /// <summary>
        /// Initializes the network manager
        /// </summary>
        protected void Init()
        {
            // Init runs only once; later calls keep the existing packet manager. Disconnect,
            // SendPackets and Dispose all use m_packetManager, so they throw if Init has not been
            // called.
            if (m_bInitialized == false)
            {
                m_packetManager = new PacketManager();
                m_packetManager.Init();

                // mark that we've done the initial function call.
                m_bInitialized = true;
            }
        }

        /// <summary>
        ///    Host this network instance as a game server.
        /// </summary>
        public virtual void HostGame(NetworkGameType i_gameType, int i_iMaxPlayers)
        {
        }
        /// <summary>
        ///    A hook for multiplayer networking enabled objects to override
        ///    to initiate searching games (friends/public).
        /// </summary>
        public virtual void FindGames()
        {
        }

        /// <summary>
        ///    Connect this network instance to the server, as a client.
        /// </summary>
        public virtual void JoinGame(object i_availableNetSession)
        {
            // The old session is dropped before m_bIsJoining is set and net ids are reset, so no
            // packets from the previous game remain queued.
            Disconnect();
            m_bIsJoining = true;
            PlayerManager.Singleton.ResetNetIDs();
            
            // Walks backwards because RemovePlayer(i) shifts the later entries down; walking
            // forwards would skip a player after each removal.
            for (int i = PlayerManager.Singleton.Players.Count - 1; i >= 0; i--)
            {
                if (!PlayerManager.Singleton.IsHost(PlayerManager.Singleton.Players[i]))
                    PlayerManager.Singleton.RemovePlayer(i);
            }
            
        }

        /// <summary>
        ///    Force the network session to drop this network connection/game.
        /// </summary>
        public virtual void Disconnect()
        {
            PlayerManager.Singleton.Synched = false;
            m_packetManager.ResetAllPackets();
        }

        /// <summary>
        ///    Adds a rule to the current network session's matching system
        ///    to enable users to search for specific types of games, or modes. 
        /// </summary>
        /// <param name="i_sRuleName">Name of the rule for this filter.</param>
        /// <param name="i_value">The value of the filter.</param>
        /// <param name="i_bFlexible">True to signal that the matching rule is flexible.</param>
        public virtual void AddRule(string i_sRuleName, int i_value, bool i_bFlexible)
        {
        }
        /// <summary>
        ///    Replace or refresh the matchmaking info on this network manager.
        /// </summary>
        /// <param name="i_sRuleName"></param>
        /// <param name="i_value"></param>
        public virtual void AddMatchmakingInfo(string i_sRuleName, int i_value)
        {
        }

        /// <summary>
        ///    A function that is platform-specific. In XBL, this displays
        ///    the standard lobby 'invite friends' window. On desktop, this
        ///    function will do something completely different, likely.
        /// </summary>
        public virtual void ShowLobbyInviteWindow()
        {
        }

        /// <summary>
        ///    Cause the friends list to refresh, blowing away any contents with new content.
        ///    This function does Nothing if the platform does not support Friends Lists!
        /// </summary>
        public virtual void RefreshFriendList()
        {
            if (SupportsFriendsLists)
            {
                m_availableFriends.Clear();
            }
        }
        #endregion
        #region Updating and Sending/Receiving data
        /// <summary>
        ///    Send all outbound data that has not yet been sent to remote client(s).
        /// </summary>
        protected virtual void SendPackets()
        {
            // attempt to re-send the oldest packet if not everyone has received it yet
            ReliablePacket oldestPacketRequiringResend = m_packetManager.GetOldestReliablePacketNotEveryoneReceived();

            // Only one packet is resent per call, the oldest one that some player still lacks, and
            // only once its ShouldResend reports it is due.
            if (oldestPacketRequiringResend != null && oldestPacketRequiringResend.ShouldResend)
            {
                // write to the byte array exactly once
                // this prevents this method from having to do platform-specific memory ops
                // and also to keep this method from reserializing the packet for each user
                byte[] buffer = oldestPacketRequiringResend.MemStream.ToArray();
                // The length comes from the writer position rather than the array length; the two
                // can differ, so only the bytes written so far are sent.
                int bufferLength = (int)oldestPacketRequiringResend.Writer.BaseStream.Position;

                // PlayerReceived is indexed by net id, so each index is cast to a byte player id;
                // players who already acknowledged are skipped.
                for (int i = 0; i < oldestPacketRequiringResend.PlayerReceived.Length; i++)
                {
                    if (!oldestPacketRequiringResend.PlayerReceived[i])
                    {
                        SendPacketTo((byte)i, buffer, bufferLength);                        
                    }
                }
                
                // Send is called once after the loop, whatever the number of players the packet
                // went to.
                oldestPacketRequiringResend.Send();
            }
            
            // The outgoing packet is reset on every call, whether or not anything was resent.
            m_packetManager.ResetPacket();
        }

        /// <summary>
        ///    Send data to a certain target user on the network connection.
        ///    Platform-specific functionality.
        /// </summary>
        /// <param name="i_playerNetID">The remote user index</param>
        protected virtual void SendPacketTo(byte i_playerNetID, 
            byte[] i_buffer, int i_packetSize)
        {
        }

        /// <summary>
        ///    Return true if succesfully connected to a valid-patching slot.
        ///    Return false if no slots available for this user account.
        /// </summary>
        public virtual bool TryAutoConnect()
        {
            return false;
        }

        /// <summary>
        ///    Abstract platform-specific packet receiving.
        ///    This receives any and all data sent to the network connection.
        /// </summary>
        public virtual void ReceivePackets()
        {
        }

        /// <summary>
        ///    Should return true if the network connection has a valid connection to the remotely
        ///    connected person with the given netplayer ID (forced as a byte because of platform compatibility).
        ///    Return false if disconnected or otherwise unreachable.
        /// </summary>
        public virtual bool IsPlayerStillInGame(int i_userID)
        {
            return false;
        }

        /// <summary>
        ///    Tick the network communicator.
        /// </summary>
        public virtual void Tick(float i_fDeltaTime)
        {
            ++m_frameCount;
            // The frame count wraps to 0 after 3000, so it counts 0 to 3000 and is only good for
            // comparing nearby frames.
            if (m_frameCount > 3000)
                m_frameCount = 0;
            PacketMan.Tick(i_fDeltaTime);
            
            if (!Context.ContextManager.Singleton.Loading)
            {
                // Auto-connect is tried every tick except while content is loading.
                TryAutoConnect();
            }
        }

        /// <summary>
        ///    Platform-independant player quit function
        ///    Host-Only
        /// </summary>
        /// <param name="i_playerID"></param>
        public virtual void KickPlayer(byte i_playerID, bool i_bSendOverNetwork)
        {
            // The packet manager drops the player before the player list does. The same i_playerID
            // is passed both as an id here and as a list index to RemovePlayer.
            PacketMan.KickPlayer(i_playerID);
            PlayerManager.Singleton.RemovePlayer(i_playerID);
            if (i_bSendOverNetwork &&
                i_playerID != byte.MaxValue)
            {
                // Sent as reliable (true) so that every client gets the removal.
                PacketMan.Write((byte)PacketType.KickPlayer, i_playerID, true);
            }
        }

        public virtual void InviteFriend(int i_iFriendIndex)
        {
        }

        public virtual byte GetRemoteUserCount()
        {
            return 0;
        }

        public virtual int GetRemoteUserID(int i_iUser)
        {
            return 0;
        }

        /// <summary>
        ///    Initiate the loading and launch-ready phase of the game.
        /// </summary>
        protected virtual void LaunchGame()
        {
        }

        /// <summary>
        ///    Query the network connection for updated local network IDs.
        /// </summary>
        public virtual void UpdateLocalNetworkIDs()
        {
            
        }

        public virtual int GetLocalUserID()
        {
            return 0;
        }
        #endregion
        #region Rendering and Functionality
        /// <summary>
        ///    Base implementation calls the renderer's debug rendering
        ///    routines.
        /// </summary>
        public virtual void RenderDebug()
        {
            if (IsConnected)
            {
                PacketMan.RenderDebug();
                
                Graphics.Renderer.Singleton.DrawText(new Vector2(0, 0),
                    string.Format("Players: {0}", PlayerManager.Singleton.Players.Count));
            }
            
        }
        #endregion
        #region Utility
        #endregion
        #region Synching Functions
        /// <summary>
        ///    Synchronous check to see if the network connection
        ///    has successfully initialized all functions to host/create.
        /// </summary>
        public virtual bool IsCreateGameReady()
        {
            return true;
        }
        /// <summary>
        ///    Synchronous check to see if the network connection
        ///    has successfully initialized all functions to request
        ///    connection and a list of servers to join.
        /// </summary>
        public virtual bool IsLobbyListReady()
        {
            return true;
        }
        /// <summary>
        ///    Synchronous check to see if the network connection
        ///    has successfully initialized all functions for a player
        ///    to join a room.
        /// </summary>
        public virtual bool IsJoinGameReady()
        {
            return true;
        }
        #endregion
    }
}
