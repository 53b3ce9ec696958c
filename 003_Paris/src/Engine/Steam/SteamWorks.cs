/*
 * Wraps a native Steam bridge library in a lazily created singleton that game code uses for
 * lobbies, peer-to-peer packets, friends, achievements, stats, leaderboards and cloud files. Init
 * starts Steam and, on success, launches a background thread. That thread polls connection state,
 * host state, the remote user count and per-player presence, raises the packet events, and pumps
 * Steam callbacks. Uninit stops the thread and shuts Steam down, and Tick keeps retrying Init
 * while it has not succeeded. Most instance wrappers first check that Init succeeded and Steam is
 * running, and otherwise return false, 0, an empty string or null. The thread and callers share
 * presence data under mThreadLock and connection flags through volatile fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Paris.Engine.System.Leaderboards;
using Paris.Engine.System.Achievements;
using System.Threading;
using System.Diagnostics;

namespace Paris.Engine.Steam
{
    public class SteamWorks
    {
        #region DLL Import
        /// <summary>
        /// Tick counts this down by the delta it is given. With a delta in seconds, a failed Init
        /// is retried every 15 seconds.
        /// </summary>
        private const float STEAM_REFRESH_INIT_DELAY = 15.0f;
        /// <summary>
        /// Every import binds to this native library by name. The runtime only loads it on the
        /// first call to any extern, and that call throws DllNotFoundException if the library
        /// cannot be found.
        /// </summary>
        private const string PARIS_STEAM_DLL = "ParisSteam.dll";
        
                #region MultiPlayer
        /// <summary>
        /// Lobby search filters are added through ParisSteamNetworking_AddFindLobbyRule. The reply
        /// is reported through ParisSteamNetworking_GetHasRetrievedLobbyList and read through
        /// GetNumberOfLobbies and the index-based lobby calls.
        /// </summary>
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        public static extern void ParisSteamNetworking_FindSteamLobbies(int i_slotsNeeded); //Find a suitable lobby to join
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        public static extern void ParisSteamNetworking_AddFindLobbyRule(string i_ruleName, int i_iValue, bool i_bFlexible);
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        public static extern void ParisSteamNetworking_AddMatchMakingInfo(string i_ruleName, int i_iValue);
        [DllImport(PARIS_STEAM_DLL, CharSet = CharSet.Auto)]
        public static extern int ParisSteamNetworking_GetNumberOfLobbies();
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        public static extern IntPtr ParisSteamNetworking_GetLobbyNameFromIndex(int i_iLobbyIndex);
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        public static extern void ParisSteamNetworking_JoinSteamLobbyByIndex(int i_iLobbyIndex); //Join a suitable lobby to join
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        public static extern void ParisSteamNetworking_JoinSteamLobby(ulong i_iLobbyID);
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        public static extern void ParisSteamNetworking_CreateSteamLobby(int i_ELobbyType, int i_iMaxNumber); //Create a public lobby
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        public static extern void ParisSteamNetworking_ShowLobbyInviteOverlay();
        /// <summary>
        /// MarshalAs I1 reads the native return value as a single byte. Without it, the default
        /// marshaling would read a four-byte Win32 BOOL.
        /// </summary>
        [DllImport(PARIS_STEAM_DLL, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool ParisSteamNetworking_GetHasRetrievedLobbyList(); //Whether we have received a reply with our lobby list
        [DllImport(PARIS_STEAM_DLL, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool ParisSteamNetworking_GetHasCreatedNewLobby(); //Whether we have created a new lobby
        [DllImport(PARIS_STEAM_DLL, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool ParisSteamNetworking_GetIsJoiningLobby(); //Whether we are joining a lobby
        /// <summary>
        /// The lobby ID comes back as a ulong, which is the type
        /// ParisSteamNetworking_JoinSteamLobby accepts.
        /// </summary>
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        public static extern ulong ParisSteamNetworking_GetLobbyInvite();
        [DllImport(PARIS_STEAM_DLL, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool ParisSteamNetworking_GetHasJoinedLobby();
        /// <summary>
        /// Only the worker thread calls this, and its result reaches callers through IsHost.
        /// </summary>
        [DllImport(PARIS_STEAM_DLL, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool ParisSteamNetworking_IsHost();
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        public static extern void ParisSteamNetworking_SetIsLobbyJoinable(bool i_bLobbyJoinable);
        [DllImport(PARIS_STEAM_DLL, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool ParisSteamNetworking_GetIsLobbyJoinable();
        [DllImport(PARIS_STEAM_DLL, CharSet = CharSet.Auto)]
        public static extern void ParisSteamNetworking_LaunchGame();
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        public static extern void ParisSteamNetworking_InviteUserToLobby(int i_friendID);
        /// <summary>
        /// Only the worker thread calls this, once per loop iteration, and its result reaches
        /// callers through IsConnected.
        /// </summary>
        [DllImport(PARIS_STEAM_DLL, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool ParisSteamNetworking_IsConnected();
        [DllImport(PARIS_STEAM_DLL, CharSet = CharSet.Auto)]
        public static extern int ParisSteamNetworking_GetFirstLocalNetGamerId(); //Return the steam ID of the first player
        /// <summary>
        /// The worker thread truncates this count to a byte and stores it in mRemoteUserCount.
        /// </summary>
        [DllImport(PARIS_STEAM_DLL, CharSet = CharSet.Auto)]
        private static extern int ParisSteamNetworking_GetRemoteUserCount(); //Return the number of player in the lobby
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        public static extern int ParisSteamNetworking_GetUserID(int i_iUser); //Get SteamID from an user index
        /// <summary>
        /// The byte array is passed as a pointer to its data for the duration of the call. The size
        /// argument tells the native side how many bytes to read.
        /// </summary>
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        public static extern int ParisSteamNetworking_SendPacketAll(byte[] i_cpBuffer, int i_iBufferSize); //Send a packet to all users in the lobby
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        public static extern int ParisSteamNetworking_SendPacket(int i_playerID, byte[] i_cpBuffer, int i_iBufferSize); //Send a packet to a specific user
        /// <summary>
        /// The sender's ID is written back through the ref parameter, so the caller must pass a
        /// variable it can read after the call.
        /// </summary>
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        public static extern int ParisSteamNetworking_ReceivePacket(byte[] buffer, int buffersize, ref int steamid); //Receive a packet. return false if no packet stanby
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        public static extern void ParisSteamNetworking_KickPlayer(int i_userID); //Kick a player (you should be host in order to do this)
        [DllImport(PARIS_STEAM_DLL, CharSet = CharSet.Auto)]
        public static extern void ParisSteamNetworking_Disconnect();
        /// <summary>
        /// The worker thread calls this for every user ID registered in mPlayerPresent.
        /// </summary>
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool ParisSteamNetworking_IsPlayerStillInGame(int i_userID);
            #endregion

        #region SteamWorks
        /// <summary>
        /// Called only from Init. Its result decides whether the worker thread is started.
        /// </summary>
        [DllImport(PARIS_STEAM_DLL, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool ParisSteam_Init();
        [DllImport(PARIS_STEAM_DLL, CharSet = CharSet.Auto)]
        private static extern void ParisSteam_Shutdown();
        [DllImport(PARIS_STEAM_DLL, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool ParisSteam_IsSteamRunning();
        /// <summary>
        /// The Username property converts this pointer and caches the result.
        /// </summary>
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ParisSteamFriend_GetPersonaName();
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ParisSteamFriend_GetFriendPersonaName(int i_iFriendID);
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ParisSteamFriend_GetFriendCount();
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ParisSteamFriend_GetFriendID(int i_iFriendIndex);
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ParisSteamFriend_GetFriendStatus(int i_iFriendIndex);
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void ParisSteamFriend_InviteToGameByIndex(int i_iFriendIndex);
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void ParisSteamFriend_ActivateOverlay(int i_overlayType);
        /// <summary>
        /// The AppID property calls this on every read, without caching.
        /// </summary>
        [DllImport(PARIS_STEAM_DLL, CharSet = CharSet.Auto)] 
        private static extern uint ParisSteamUtils_GetAppID();
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool ParisSteamUtils_HasAPP(ulong l_iapID);
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool ParisSteamUtils_OwnsGame();
        /// <summary>
        /// Polled by StatsReady until it first returns true.
        /// </summary>
        [DllImport(PARIS_STEAM_DLL, CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool ParisSteamStats_StatsReady();
        [DllImport(PARIS_STEAM_DLL, CharSet = CharSet.Auto)]
        private static extern void ParisSteamStats_RequestStats();
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool ParisSteamStats_SetAchievement(string l_achievementName);
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool ParisSteamStats_AchievementDone(string l_achievementName);
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ParisSteamStat_GetAchievementDescription(string l_achievementName);
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ParisSteamStat_GetAchievementName(string l_achievementName);
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool ParisSteamStats_AddStatFloat(string i_statName, float i_fIncrement);
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool ParisSteamStats_AddStatInt(string i_statName, int i_iIncrement);
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern float ParisSteamStats_GetStatFloat(string i_statName);
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern int ParisSteamStats_GetStatInt(string i_statName);
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern void ParisSteamStats_StoreStats();
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool ParsiSteamStats_LeaderboardsReady();
        /// <summary>
        /// Sort mode and display type arrive as ints cast from the LeaderboardBase enums. The
        /// native side must use the same numbering as those enums.
        /// </summary>
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern void ParsiSteamStats_FindLeaderboard(int i_leaderboardID, string l_leaderboardName, int i_sortMode, int i_displayType);
        /// <summary>
        /// FindLeaderboard, DownloadScores and PostScore identify a leaderboard by the same integer
        /// ID.
        /// </summary>
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool ParisSteamStats_DownloadScores(int i_leaderboardID, int i_fetchType, int i_minRange, int i_maxRange);
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern void ParisSteamStats_PostScore(int i_leaderboardID, int l_score);
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern int ParisSteamStats_GetScoreCount();
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern int ParisSteamStats_GetScore(int i_iScoreID);
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern int ParisSteamStats_GetScorerRank(int i_iScoreID);
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ParisSteamStats_GetScorerName(int i_iScoreID);
        /// <summary>
        /// Takes an unmanaged buffer and its length. CloudSave and CloudLoad do the copying between
        /// managed arrays and unmanaged memory.
        /// </summary>
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool ParisSteamCS_Write(string i_filename, IntPtr i_data, int l_dataSize);
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern int ParisSteamCS_Read(string i_filename, IntPtr i_data, int l_dataSize);
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern int ParisSteamCS_FileSize(string i_filename);
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool ParisSteamCS_FileExists(string i_filename);
        [DllImport(PARIS_STEAM_DLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ParisSteamUser_GetAccountID();

        /// <summary>
        /// The worker thread pumps this on every loop iteration, whether or not the game is
        /// connected.
        /// </summary>
        [DllImport(PARIS_STEAM_DLL, CharSet = CharSet.Auto)]
        private static extern void ParisSteam_RunCallbacks();
        /// <summary>
        /// DownloadScores casts this enum to int, so the declaration order fixes the values sent:
        /// Global 0, AroundUsers 1, Friends 2. Reordering the members changes what the native side
        /// receives.
        /// </summary>
        public enum FetchType
        {
            Global,
            AroundUsers,
            Friends,
        }
        /// <summary>
        /// Members are numbered from Offline = 0 in declaration order, so the order must not change
        /// if these values are compared with native integers.
        /// </summary>
        public enum PlayerState
        {
            Offline,
            Online,
            Busy,
            Away,
            Snooze,
            LookingToTrade,
            LookingToPlay,
        }
        /// <summary>
        /// Numbered from LobbyInvite = 0 in declaration order, matching the int parameter of
        /// ParisSteamFriend_ActivateOverlay.
        /// </summary>
        public enum OverlayType
        {
            LobbyInvite,
            Achievements,
            Settings,
            Friends,
            Community,
            Players,
            OfficialGameGroup,
        }
        #endregion
        #endregion

        /// <summary>
        /// Reset to STEAM_REFRESH_INIT_DELAY after each attempt, whether or not the attempt
        /// succeeds.
        /// </summary>
        private float m_fInitTimer = STEAM_REFRESH_INIT_DELAY; //Wait n seconds before initializing steam again
        /// <summary>
        /// Both events start with an empty handler, so the worker thread can raise them without a
        /// null check. Handlers run on the worker thread with a null sender.
        /// </summary>
        public event EventHandler ProcessIncommingPackets = delegate { };
        public event EventHandler ProcessOutcommingPackets = delegate { };
        /// <summary>
        /// An empty string means the persona name has not been fetched yet.
        /// </summary>
        private string m_sUsername = "";
        /// <summary>
        /// Once true, this stays true, so StatsReady stops calling the native check.
        /// </summary>
        private bool m_bStatsReady = false;
        private bool m_bInitialized = false;
        private bool m_bOwnsGame = false;
        private Thread m_steamthread;
        /// <summary>
        /// Marked volatile so the worker loop sees the exit request that Uninit sets from another
        /// thread.
        /// </summary>
        private volatile bool m_needExitThread;
        private static NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Guards mPlayerPresent between the worker thread and IsPlayerStillInGame.
        /// </summary>
        private object mThreadLock = new object();

        /// <summary>
        /// These three fields are written only by the worker thread and read by properties on other
        /// threads. volatile keeps those reads current.
        /// </summary>
        private volatile bool mIsConnected;
        private volatile bool mIsHost;
        private volatile byte mRemoteUserCount = 0;

        /// <summary>
        /// Maps a user ID to whether it is still present. IsPlayerStillInGame adds an entry the
        /// first time it is asked about a user, and the worker thread then refreshes the value.
        /// </summary>
        private Dictionary<int, bool> mPlayerPresent = new Dictionary<int, bool>();

        /// <summary>
        /// Marshal.PtrToStringAnsi returns null for a zero pointer, so a missing name comes back as
        /// null, not as an empty string.
        /// </summary>
        public static string ParisSteamNetworking_GetLobbyNameFromIndexString(int i_iLobbyIndex)
        {
            IntPtr ptr = ParisSteamNetworking_GetLobbyNameFromIndex(i_iLobbyIndex);
            return Marshal.PtrToStringAnsi(ptr);
        }
        private static SteamWorks ms_singleton = null;
        private SteamWorks()
        {
            // The constructor registers the instance itself, which is why the Singleton getter can
            // discard the result of new.
            ms_singleton = this;
        }
        public static SteamWorks Singleton
        {
            get
            {
                // Creates the instance on first access; later reads return the same object.
                if (ms_singleton == null)
                {
                    new SteamWorks();
                }
                return ms_singleton;
            }
        }

        public bool OwnsGame
        {
            get { return m_bOwnsGame; }
        }
        /// <summary>
        /// The name is fetched only once, on the first read that finds Steam initialized and
        /// running. Before that, or while Steam is unavailable and nothing is cached, an empty
        /// string is returned.
        /// </summary>
        public string Username
        {
            get
            {
                if (m_bInitialized && ParisSteam_IsSteamRunning())
                {
                    if (m_sUsername == "")
                    {
                        IntPtr p = ParisSteamFriend_GetPersonaName();
                        m_sUsername = Marshal.PtrToStringAnsi(p);
                    }
                }
                return m_sUsername;
            }
        }
        public UInt32 AppID { get { return ParisSteamUtils_GetAppID(); } }
        public bool Initialized { get { return m_bInitialized; } }
        /// <summary>
        /// Polls the native side until stats report ready, then latches the answer. Call
        /// InitAchievements first so that stats have been requested.
        /// </summary>
        public bool StatsReady
        {
            get
            {
                if (!m_bStatsReady)
                {
                    m_bStatsReady = ParisSteamStats_StatsReady();
                }
                return m_bStatsReady;
            }
        }
        public bool IsConnected { get { return mIsConnected; } }
        public bool IsHost { get { return mIsHost; } }
        /// <summary>
        /// Does nothing once initialized. If ParisSteam_Init fails, m_bInitialized stays false, so
        /// Tick tries again later.
        /// </summary>
        public void Init()
        {
            if (!m_bInitialized)
            {
                m_bInitialized = ParisSteam_Init();
                if (m_bInitialized)
                {
                    // The exit flag must be cleared before the thread starts, because an earlier
                    // Uninit left it set to true.
                    m_needExitThread = false;
                    m_steamthread = new Thread(SteamWorkThread);
                    m_steamthread.Name = "SteamWorks";
                    m_steamthread.Start();
                    // Ownership is recorded only after a successful Init, from the native answer
                    // for this fixed app ID.
                    m_bOwnsGame = ParisSteamUtils_HasAPP(218820);
                }
            }
        }
        /// <summary>
        /// m_bInitialized is cleared first so the guarded wrappers stop calling native code.
        /// </summary>
        public void Uninit()
        {
            if (m_bInitialized)
            {
                m_bInitialized = false;
                m_needExitThread = true;
                // Waits up to 100 ms for the loop to see m_needExitThread, and calls Abort if it
                // has not ended by then.
                if (m_steamthread != null && !m_steamthread.Join(100))
                {
                    m_steamthread.Abort();
                }
                m_steamthread = null;
                // Shutdown comes after the thread has been stopped, so the loop no longer pumps
                // callbacks into a library that is shutting down.
                ParisSteam_Shutdown();
            }
        }
        /// <summary>
        /// Only counts down while not initialized. For example, with a delta of 0.5 per call, the
        /// 30th call brings the timer to 0, calls Init and resets the timer to 15.
        /// </summary>
        public void Tick(float i_fDeltaTime)
        {
            if (!Initialized)
            {
                m_fInitTimer -= (float)i_fDeltaTime;
                if (m_fInitTimer <= 0.0f)
                {
                    Init();
                    m_fInitTimer = STEAM_REFRESH_INIT_DELAY;
                }
            }
        }

        /// <summary>
        /// Runs until Uninit sets m_needExitThread. The connection flag is refreshed on every pass.
        /// </summary>
        private void SteamWorkThread()
        {
            Stopwatch timer = Stopwatch.StartNew();
            while (!m_needExitThread)
            {
                mIsConnected = ParisSteamNetworking_IsConnected();
                // The stopwatch throttles the heavier refresh to at most once per 10 ms, and only
                // while connected. Callbacks still run on every pass.
                if (mIsConnected && timer.ElapsedMilliseconds > 10) //Wait a little
                {
                    timer.Restart();
                    mIsHost = mIsConnected && ParisSteamNetworking_IsHost();
                    // The cast keeps only the low 8 bits, so counts above 255 wrap around.
                    mRemoteUserCount = (byte)ParisSteamNetworking_GetRemoteUserCount();
                    bool lockTaken = false;
                    try
                    {
                        // The lockTaken overload makes sure Monitor.Exit in the finally block runs
                        // only if the lock was actually acquired.
                        Monitor.Enter(mThreadLock, ref lockTaken);
                        if (mIsConnected)
                        {
                            // Copying the keys to an array means the loop does not enumerate the
                            // live key collection while values are assigned through the indexer.
                            int[] PlayerKeys = mPlayerPresent.Keys.ToArray();
                            foreach (int user in PlayerKeys)
                                mPlayerPresent[user] = ParisSteamNetworking_IsPlayerStillInGame(user);
                        }
                        else
                        {
                            mPlayerPresent.Clear();
                        }
                    }
                    finally
                    {
                        if (lockTaken)
                            Monitor.Exit(mThreadLock);
                    }
                    // Raised after the lock is released, incoming before outgoing. Handlers that
                    // call IsPlayerStillInGame therefore do not find the map locked by this pass.
                    if (mIsConnected)
                    {
                        ProcessIncommingPackets(null, EventArgs.Empty);
                        ProcessOutcommingPackets(null, EventArgs.Empty);
                    }
                }
                ParisSteam_RunCallbacks();
                // The loop gives up its time slice instead of sleeping, so it polls continuously.
                Thread.Yield();
            }
        }
        /// <summary>
        /// return whether a player is still present in the steam lobby (but may have quit the game)
        /// </summary>
        public bool IsPlayerStillInGame(int userId)
        {
            // Always false while not connected, whatever the map holds.
            if (!IsConnected)
                return false;

            // TryEnter does not wait. If the worker thread holds the lock, the method answers true
            // without consulting the map.
            if (Monitor.TryEnter(mThreadLock))
            {
                bool bIsStillPresent = false;
                // A user's first query registers it as present, so the worker thread starts
                // polling it. Until the next refresh the answer is true.
                if (!mPlayerPresent.ContainsKey(userId))
                {
                    mPlayerPresent.Add(userId, true);
                    bIsStillPresent = true;
                }
                else
                {
                    bIsStillPresent = mPlayerPresent[userId];
                }
                Monitor.Exit(mThreadLock);
                return bIsStillPresent;
            }
            return true;
        }
        /// <summary>
        /// return the number of remote users
        /// </summary>
        public byte GetRemoteUserCount()
        {
            // Returns the count from the worker's last refresh. That refresh only happens while
            // connected, so after a disconnect the last value remains.
            return mRemoteUserCount;
        }

        /// <summary>
        /// Asks the native side for stats and achievements. StatsReady reports when they have
        /// arrived.
        /// </summary>
        public void InitAchievements()
        {

            if (m_bInitialized && ParisSteam_IsSteamRunning())
            {
                ParisSteamStats_RequestStats();
            }
        }

        /// <summary>
        /// Returns false when Steam is unavailable, which looks the same as an achievement that is
        /// not done.
        /// </summary>
        public bool GetAchievementDone(string l_achievementName)
        {
            if (m_bInitialized && ParisSteam_IsSteamRunning())
                return ParisSteamStats_AchievementDone(l_achievementName);
            return false;
        }

        /// <summary>
        /// The native boolean result is discarded. StoreStats is what commits the change to the
        /// server.
        /// </summary>
        public void SetAchievement(string l_achievementName)
        {
            if (m_bInitialized && ParisSteam_IsSteamRunning())
            {
                ParisSteamStats_SetAchievement(l_achievementName);
            }
        }
        /// <summary>
        /// Falls back to an empty string when Steam is unavailable. A zero native pointer comes
        /// back as null.
        /// </summary>
        public string GetAchievementName(string l_achievementName)
        {
            if (m_bInitialized && ParisSteam_IsSteamRunning())
            {
                IntPtr p = ParisSteamStat_GetAchievementName(l_achievementName);
                return Marshal.PtrToStringAnsi(p);
            }
            return "";
        }
        public string GetAchievementDescription(string l_achievementName)
        {

            if (m_bInitialized && ParisSteam_IsSteamRunning())
            {
                IntPtr p = ParisSteamStat_GetAchievementDescription(l_achievementName);
                return Marshal.PtrToStringAnsi(p);
            }
            return "";
        }
        /// <summary>
        /// Prints one console line per achievement known to AchievementManager, looking each one up
        /// by its ID.
        /// </summary>
        public void DebugAchievements()
        {
            if (m_bInitialized && ParisSteam_IsSteamRunning())
            {
                foreach (Achievement l_achievement in AchievementManager.Singleton.Achievements)
                {
                    Console.WriteLine(string.Format("{0}[{1}] Desc:{2} - {3}", l_achievement.Name, SteamWorks.Singleton.GetAchievementName(l_achievement.ID), SteamWorks.Singleton.GetAchievementDescription(l_achievement.ID), SteamWorks.Singleton.GetAchievementDone(l_achievement.ID) ? "Unlocked" : "Locked"));
                }
            }
        }
        /// <summary>
        /// This describes to Steam a batch of local stats updated with SetStat / AddStat calls which should now be committed and pushed to the server side storage.
        /// </summary>
        public void StoreStats()
        {
            if (m_bInitialized && ParisSteam_IsSteamRunning())
            {
                // Commits the changes made through SetAchievement and the Increment stat calls.
                ParisSteamStats_StoreStats();
            }
        }
        /// <summary>
        /// Returns the native result, or false when Steam is unavailable.
        /// </summary>
        public bool IncrementFloatStat(string i_id, float i_fIncrement)
        {
            if (m_bInitialized && ParisSteam_IsSteamRunning())
            {
                return ParisSteamStats_AddStatFloat(i_id, i_fIncrement);
            }
            return false;
        }
        /// <summary>
        /// Returns the native result, or false when Steam is unavailable.
        /// </summary>
        public bool IncrementIntStat(string i_id, int i_iIncrement)
        {
            if (m_bInitialized && ParisSteam_IsSteamRunning())
            {
                return ParisSteamStats_AddStatInt(i_id, i_iIncrement);
            }
            return false;
        }
        //Leaderboards
        public bool LeaderboardsReady()
        {
            if (m_bInitialized && ParisSteam_IsSteamRunning())
            {
                return ParsiSteamStats_LeaderboardsReady();
            }
            return false;
        }
        //Leaderboards
        public void FindLeaderboard(int i_leaderboardID, string i_sLeaderboardName, LeaderboardBase.SortMode i_sortMode, LeaderboardBase.DisplayType i_displayType)
        {
            // Both enums are passed to native code as their integer values.
            if (m_bInitialized && ParisSteam_IsSteamRunning())
            {
                ParsiSteamStats_FindLeaderboard(i_leaderboardID, i_sLeaderboardName, (int)i_sortMode, (int)i_displayType);
            }
        }
        public void DownloadScores(int i_leaderboardID, FetchType i_fetchType, int i_minRange, int i_maxRange)
        {
            if (m_bInitialized && ParisSteam_IsSteamRunning())
            {
                bool success = ParisSteamStats_DownloadScores(i_leaderboardID, (int)i_fetchType, i_minRange, i_maxRange);
                // The code's own comment says a false result means no callback will follow, so the
                // error is logged here instead.
                if (!success) //No cb will be returned
                    log.Error(string.Format("Invalid leaderboard"));
            }
        }
        public void PostScore(int i_leaderboardID, int i_score)
        {
            if (m_bInitialized && ParisSteam_IsSteamRunning())
            {
                ParisSteamStats_PostScore(i_leaderboardID, i_score);
            }
        }
        /// <summary>
        /// Returns 0 when Steam is unavailable, so callers that loop over score indices do no
        /// iterations.
        /// </summary>
        public int GetScoreCount()
        {
            if (m_bInitialized && ParisSteam_IsSteamRunning())
            {
                return ParisSteamStats_GetScoreCount();
            }
            return 0;
        }
        /// <summary>
        /// The fallback of 0 cannot be told apart from a real score of 0.
        /// </summary>
        public int GetScore(int i_iScoreID)
        {
            if (m_bInitialized && ParisSteam_IsSteamRunning())
            {
                return ParisSteamStats_GetScore(i_iScoreID);
            }
            return 0;
        }
        public int GetScorerRank(int i_iScoreID)
        {
            if (m_bInitialized && ParisSteam_IsSteamRunning())
            {
                return ParisSteamStats_GetScorerRank(i_iScoreID);
            }
            return 0;
        }
        /// <summary>
        /// Returns an empty string when Steam is unavailable. A zero native pointer becomes null.
        /// </summary>
        public string GetScorerName(int i_iScoreID)
        {
            if (m_bInitialized && ParisSteam_IsSteamRunning())
            {
                IntPtr pString = ParisSteamStats_GetScorerName(i_iScoreID);
                return Marshal.PtrToStringAnsi(pString);
            }
            return "";
        }

        //CLOUD
        public bool CloudFileExists(string i_sFilename)
        {
            // The && chain short-circuits, so the native existence check is skipped when Steam is
            // not initialized or not running.
            return m_bInitialized && ParisSteam_IsSteamRunning() && ParisSteamCS_FileExists(i_sFilename);
        }
        public int CloudFileSize(string i_sFilename)
        {
            if (m_bInitialized && ParisSteam_IsSteamRunning())
            {
                return ParisSteamCS_FileSize(i_sFilename);
            }
            return 0;
        }
        public bool CloudSave(string i_sFilename, byte[] i_save)
        {
            if (m_bInitialized && ParisSteam_IsSteamRunning())
            {
                // Allocates unmanaged memory of exactly i_save.Length bytes and copies the array
                // into it, because the native write takes a raw pointer. A null array throws at
                // .Length.
                IntPtr buffer = Marshal.AllocHGlobal(i_save.Length);
                Marshal.Copy(i_save, 0, buffer, i_save.Length);
                bool bResult = ParisSteamCS_Write(i_sFilename, buffer, i_save.Length);
                // The buffer is freed right after the native write returns, so the native side
                // must not keep the pointer.
                Marshal.FreeHGlobal(buffer);
                return bResult;
            }
            return false;
        }
        public byte[] CloudLoad(string i_sFilename)
        {
            // The size is read first, and both the array and the unmanaged buffer are created at
            // exactly that size.
            if (CloudFileExists(i_sFilename))
            {
                int i_size = CloudFileSize(i_sFilename);
                byte[] data = new byte[i_size];
                IntPtr buffer = Marshal.AllocHGlobal(i_size);
                int bReadSize = ParisSteamCS_Read(i_sFilename, buffer, i_size);
                // All i_size bytes are copied back, whatever count the read returned.
                Marshal.Copy(buffer, data, 0, i_size);
                Marshal.FreeHGlobal(buffer);
                // A read count of 0 yields null. Otherwise the array holds the file, for example
                // 128 bytes for a 128-byte file.
                return bReadSize == 0 ? null : data;
            }
            return null;
        }
    }
}
