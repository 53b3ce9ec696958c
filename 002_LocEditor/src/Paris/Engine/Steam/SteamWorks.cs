/*
 * Wraps a native Steam bridge library through P/Invoke and exposes it as one lazily created
 * singleton, plus nested static classes for friends, utilities, networking and the local user.
 * Nearly every wrapper takes the shared mThreadLock before calling native code, so the game thread
 * and a background worker thread do not enter the library at once. Init installs a native log
 * callback, initializes the library and, on success, starts the worker, which polls connection
 * state, refreshes player presence, raises the packet events and pumps native callbacks in a loop.
 * Tick retries Init on a countdown while initialization has not succeeded, and Uninit stops the
 * worker and shuts the library down. Most stats, leaderboard and cloud methods return false, 0, ""
 * or null unless the library is initialized and Steam reports running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Diagnostics;
using NLog;
using Syriren.Engine.Steam;

namespace Paris.Engine.Steam
{
    /// <summary>
    /// Wrapper for the Steam API. This wrapper is thread-safe
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    public class SteamWorks
    {
        /// <summary>
        /// Static NLog logger shared by the whole class; it receives init failures, leaderboard
        /// errors and every message forwarded from the native side through SteamLog.
        /// </summary>
        static NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Returns the singleton instance.
        /// </summary>
        public static SteamWorks Singleton
        {
            get
            {
                // Creating the instance does not call Init, so native-backed members stay inert
                // (or return defaults) until Init or Tick has initialized the library.
                if (ms_singleton == null)
                {
                    // The private constructor assigns ms_singleton itself, so the result of this
                    // new expression does not need to be stored here.
                    new SteamWorks();
                }
                return ms_singleton;
            }
        }

        /// <summary>
        /// Is a copy of the game owned by this user ?
        /// </summary>
        public bool OwnsGame
        {
            // m_bOwnsGame is only assigned during a successful Init, so this reads false before
            // then or if initialization never succeeds.
            get { return m_bOwnsGame; }
        }

        /// <summary>
        /// Get the username (announced by Steam)
        /// </summary>
        public string Username
        {
            get
            {
                lock (mThreadLock)
                {
                    // The persona name is fetched only while the cached value is the empty string.
                    // Once a name has been stored it is returned without asking native code again.
                    // If the native pointer is IntPtr.Zero, PtrToStringAnsi yields null, the cache
                    // becomes null, and this branch no longer matches on later reads.
                    if (Initialized && ParisSteam_IsSteamRunning() && m_sUsername == "")
                    {
                        IntPtr str = ParisSteamFriend_GetPersonaName();
                        m_sUsername = Marshal.PtrToStringAnsi(str);
                    }
                    return m_sUsername;
                }
            }
        }

        /// <summary>
        /// Get the game Steam appID
        /// </summary>
        public uint AppID
        {
            // Unlike IsRunning, this getter calls native code without checking Initialized first.
            get { lock (mThreadLock) { return ParisSteamUtils_GetAppID(); } }
        }


        /// <summary>
        /// Is the Steam plugin initialized ?
        /// </summary>
        public bool Initialized
        {
            // Backed by a volatile field, so the worker thread and callers outside the lock see a
            // change made by Init or Uninit without synchronizing.
            get { return mInitialized; }
            private set { mInitialized = value; }
        }

        /// <summary>
        /// Is Steam currently running ?
        /// </summary>
        public bool IsRunning
        {
            // The && short-circuits, so ParisSteam_IsSteamRunning is only called once the library
            // has been initialized.
            get { lock (mThreadLock) { return Initialized && ParisSteam_IsSteamRunning(); } }
        }

        /// <summary>
        /// Are the Steam stats loaded and ready ?
        /// </summary>
        public bool StatsReady
        {
            get 
            { 
                lock (mThreadLock)
                {
                    // The ready flag latches. While it is false, each read polls native code; once
                    // native code reports true, the cached true is returned without another native
                    // call. Before Init it stays false, and no native call is made.
                    if (Initialized && !m_bStatsReady)
                    {
                        m_bStatsReady = ParisSteamStats_StatsReady();
                    }
                    return m_bStatsReady;
                }
            }
        }



        #region Networking Interfaces
        /// <summary>
        /// Is a multiplayer session active ?
        /// </summary>
        public bool IsConnected
        {
            // A snapshot written by the worker thread on each loop pass and read here without the
            // lock, so it can lag the native state by one loop of roughly 10 ms plus work time.
            get { return mIsConnected; }
        }

        /// <summary>
        /// is client in the process of joining a Multiplayer session ?
        /// </summary>
        public bool IsJoiningLobby
        {
            // Networking.JoinLobby sets this to true right away, and the worker thread overwrites
            // it with the native value on its next pass.
            get { return mIsJoiningLobby; }
            internal set { mIsJoiningLobby = value; }
        }

        /// <summary>
        /// Am I the Multiplayer session host ?
        /// </summary>
        public bool IsHost
        {
            // Refreshed only during the worker's packet pass, which runs only while connected, so
            // after a disconnect this keeps the last value it had.
            get { return mIsHost; }
        }

        /// <summary>
        /// Raised on the Steam thread to process incoming packets.
        /// </summary>
        public event EventHandler ProcessIncommingPackets = delegate { };

        /// <summary>
        /// Raised on the Steam thread to process outgoing packets.
        /// </summary>
        public event EventHandler ProcessOutcommingPackets = delegate { };
        #endregion

        #region DLL Imports
        /// <summary>
        /// Native code receives only a raw function pointer, so the managed delegate behind it must
        /// stay referenced for as long as the pointer is registered; Init keeps it in
        /// m_LogCallback.
        /// </summary>
        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamUtils_SetLogCallback", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void ParisSteamUtils_SetLogCallback(IntPtr cb);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamNetworking_FindSteamLobbies", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void ParisSteamNetworking_FindSteamLobbies(int i_slotsNeeded);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamNetworking_AddFindLobbyRule", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern void ParisSteamNetworking_AddFindLobbyRule(string i_ruleName, int i_iValue, bool i_bFlexible);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamNetworking_AddMatchMakingInfo", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern void ParisSteamNetworking_AddMatchMakingInfo(string i_ruleName, int i_iValue);

        /// <summary>
        /// Imports that omit CallingConvention use the platform default. Every import declared this
        /// way in this class takes no arguments.
        /// </summary>
        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamNetworking_GetNumberOfLobbies", CharSet = CharSet.Auto)]
        private static extern int ParisSteamNetworking_GetNumberOfLobbies();

        /// <summary>
        /// Public imports such as this one can be called directly from outside the class and do not
        /// take mThreadLock; callers that use them bypass the serialization the wrappers provide.
        /// </summary>
        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamNetworking_LobbyCreateResult", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ParisSteamNetworking_LobbyCreateResult();

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamNetworking_GetLobbyNameFromIndex", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern int ParisSteamNetworking_GetLobbyNameFromIndex(int i_iLobbyIndex);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamNetworking_JoinSteamLobbyByIndex", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void ParisSteamNetworking_JoinSteamLobbyByIndex(int i_iLobbyIndex);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamNetworking_JoinSteamLobby", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void ParisSteamNetworking_JoinSteamLobby(ulong i_iLobbyID);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamNetworking_CreateSteamLobby", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void ParisSteamNetworking_CreateSteamLobby(int i_ELobbyType, int i_iMaxNumber);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamNetworking_ShowLobbyInviteOverlay", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void ParisSteamNetworking_ShowLobbyInviteOverlay();

        /// <summary>
        /// The MarshalAs I1 return reads a one-byte native bool; without it, .NET would marshal
        /// bool as a four-byte Win32 BOOL.
        /// </summary>
        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamNetworking_GetHasRetrievedLobbyList", CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool ParisSteamNetworking_GetHasRetrievedLobbyList();

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamNetworking_GetHasCreatedNewLobby", CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool ParisSteamNetworking_GetHasCreatedNewLobby();

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamNetworking_IsCreatingLobby", CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool ParisSteamNetworking_IsCreatingLobby();

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamNetworking_GetIsJoiningLobby", CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool ParisSteamNetworking_GetIsJoiningLobby();

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamNetworking_GetLobbyInvite", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern ulong ParisSteamNetworking_GetLobbyInvite();

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamNetworking_GetHasJoinedLobby", CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool ParisSteamNetworking_GetHasJoinedLobby();

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamNetworking_IsHost", CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool ParisSteamNetworking_IsHost();

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamNetworking_SetIsLobbyJoinable", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void ParisSteamNetworking_SetIsLobbyJoinable(bool i_bLobbyJoinable);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamNetworking_GetIsLobbyJoinable", CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool ParisSteamNetworking_GetIsLobbyJoinable();

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamNetworking_LaunchGame", CharSet = CharSet.Auto)]
        private static extern void ParisSteamNetworking_LaunchGame();

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamNetworking_InviteUserToLobby", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void ParisSteamNetworking_InviteUserToLobby(int i_friendID);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamNetworking_IsConnected", CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool ParisSteamNetworking_IsConnected();

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamNetworking_GetFirstLocalNetGamerId", CharSet = CharSet.Auto)]
        private static extern int ParisSteamNetworking_GetFirstLocalNetGamerId();

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamNetworking_GetRemoteUserCount", CharSet = CharSet.Auto)]
        private static extern int ParisSteamNetworking_GetRemoteUserCount();

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamNetworking_GetUserID", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern ulong ParisSteamNetworking_GetUserID(int i_iUser);

        /// <summary>
        /// The byte count is passed separately from the array, so callers must keep it within the
        /// array's length. The wrapper in Networking discards the int this returns.
        /// </summary>
        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamNetworking_SendPacketAll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern int ParisSteamNetworking_SendPacketAll(byte[] i_cpBuffer, int i_iBufferSize);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamNetworking_SendPacket", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern int ParisSteamNetworking_SendPacket(ulong i_playerID, byte[] i_cpBuffer, int i_iBufferSize);

        /// <summary>
        /// steamid is passed by reference so the native side can write a value back into the
        /// caller's variable.
        /// </summary>
        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamNetworking_ReceivePacket", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern int ParisSteamNetworking_ReceivePacket(byte[] buffer, int buffersize, ref ulong steamid);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamNetworking_KickPlayer", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void ParisSteamNetworking_KickPlayer(ulong i_userID);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamNetworking_Disconnect", CharSet = CharSet.Auto)]
        private static extern void ParisSteamNetworking_Disconnect();

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamNetworking_IsPlayerStillInGame", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool ParisSteamNetworking_IsPlayerStillInGame(ulong i_userID);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteam_Init", CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool ParisSteam_Init();

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteam_Shutdown", CharSet = CharSet.Auto)]
        private static extern void ParisSteam_Shutdown();

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteam_IsSteamRunning", CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool ParisSteam_IsSteamRunning();

        /// <summary>
        /// Returns a pointer to a native string; the wrappers copy it into a managed string with
        /// PtrToStringAnsi and never free the native memory.
        /// </summary>
        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamFriend_GetPersonaName", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ParisSteamFriend_GetPersonaName();

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamFriend_GetFriendPersonaName", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ParisSteamFriend_GetFriendPersonaName(int i_iFriendID);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamFriend_GetFriendCount", CallingConvention = CallingConvention.Cdecl)]
        private static extern int ParisSteamFriend_GetFriendCount();

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamFriend_GetFriendID", CallingConvention = CallingConvention.Cdecl)]
        private static extern int ParisSteamFriend_GetFriendID(int i_iFriendIndex);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamFriend_GetFriendStatus", CallingConvention = CallingConvention.Cdecl)]
        private static extern int ParisSteamFriend_GetFriendStatus(int i_iFriendIndex);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamFriend_InviteToGameByIndex", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ParisSteamFriend_InviteToGameByIndex(int i_iFriendIndex);


        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamFriend_ActivateOverlay", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ParisSteamFriend_ActivateOverlay(int i_overlayType);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamUtils_GetAppID", CharSet = CharSet.Auto)]
        private static extern uint ParisSteamUtils_GetAppID();

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamUtils_HasAPP", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool ParisSteamUtils_HasAPP(ulong l_iapID);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamUtils_OwnsGame", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool ParisSteamUtils_OwnsGame();

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamStats_StatsReady", CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool ParisSteamStats_StatsReady();

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamStats_RequestStats", CharSet = CharSet.Auto)]
        private static extern void ParisSteamStats_RequestStats();

        /// <summary>
        /// With no CharSet given, string arguments use the DllImport default of ANSI marshalling.
        /// </summary>
        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamStats_SetAchievement", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool ParisSteamStats_SetAchievement(string l_achievementName);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamStats_AchievementDone", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool ParisSteamStats_AchievementDone(string l_achievementName);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamStat_GetAchievementDescription", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ParisSteamStat_GetAchievementDescription(string l_achievementName);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamStat_GetAchievementName", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ParisSteamStat_GetAchievementName(string l_achievementName);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamStats_AddStatFloat", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool ParisSteamStats_AddStatFloat(string i_statName, float i_fIncrement);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamStats_AddStatInt", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool ParisSteamStats_AddStatInt(string i_statName, int i_iIncrement);


        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamStats_GetStatFloat", CallingConvention = CallingConvention.Cdecl)]
        private static extern float ParisSteamStats_GetStatFloat(string i_statName);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamStats_GetStatInt", CallingConvention = CallingConvention.Cdecl)]
        private static extern int ParisSteamStats_GetStatInt(string i_statName);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamStats_StoreStats", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ParisSteamStats_StoreStats();

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParsiSteamStats_LeaderboardsReady", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool ParsiSteamStats_LeaderboardsReady();

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParsiSteamStats_FindLeaderboard", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ParsiSteamStats_FindLeaderboard(int i_leaderboardID, string l_leaderboardName, int i_sortMode, int i_displayType);

        /// <summary>
        /// The fetch type arrives as the int value of the FetchType enum, and a false return is
        /// logged as an invalid leaderboard by DownloadScores.
        /// </summary>
        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamStats_DownloadScores", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool ParisSteamStats_DownloadScores(int i_leaderboardID, int i_fetchType, int i_minRange, int i_maxRange);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamStats_PostScore", CallingConvention = CallingConvention.Cdecl)]
        private static extern void ParisSteamStats_PostScore(int i_leaderboardID, int l_score);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamStats_GetScoreCount", CallingConvention = CallingConvention.Cdecl)]
        private static extern int ParisSteamStats_GetScoreCount();

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamStats_GetScore", CallingConvention = CallingConvention.Cdecl)]
        private static extern int ParisSteamStats_GetScore(int i_iScoreID);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamStats_GetScorerRank", CallingConvention = CallingConvention.Cdecl)]
        private static extern int ParisSteamStats_GetScorerRank(int i_iScoreID);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamStats_GetScorerName", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ParisSteamStats_GetScorerName(int i_iScoreID);


        /// <summary>
        /// Takes an unmanaged buffer rather than a managed array; CloudSave allocates that buffer,
        /// copies the bytes into it and frees it after the call.
        /// </summary>
        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamCS_Write", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool ParisSteamCS_Write(string i_filename, IntPtr i_data, int l_dataSize);


        /// <summary>
        /// Returns a count of bytes; CloudLoad treats a count of 0 as failure.
        /// </summary>
        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamCS_Read", CallingConvention = CallingConvention.Cdecl)]
        private static extern int ParisSteamCS_Read(string i_filename, IntPtr i_data, int l_dataSize);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamCS_FileSize", CallingConvention = CallingConvention.Cdecl)]
        private static extern int ParisSteamCS_FileSize(string i_filename);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamCS_FileExists", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool ParisSteamCS_FileExists(string i_filename);


        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamCS_FileShare", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ParisSteamCS_FileShare(string i_filename);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamCS_GetFileShareResult", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ParisSteamCS_GetFileShareResult();



        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamCS_PublishWorkshopFile", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ParisSteamCS_PublishWorkshopFile(string pchFile, string pchPreviewFile, uint nConsumerAppId,
            string pchTitle, string pchDescription, int eVisibility, string tag, int eWorkshopFileType);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamCS_UpdatePublishedFile", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ParisSteamCS_UpdatePublishedFile(UInt64 publishId, string pchFile, string pchPreviewFile,
            string pchTitle, string pchDescription, int eVisibility);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamCS_GetPublishResult", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ParisSteamCS_GetPublishResult();

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamCS_GetPublishedFileID", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt64 ParisSteamCS_GetPublishedFileID();

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamCS_RequireWorkshopAgreement", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool ParisSteamCS_RequireWorkshopAgreement();

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamCS_QuerySubscribedUGC", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ParisSteamCS_QuerySubscribedUGC(int i_page, string i_tag);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamCS_QueryMyUGC", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ParisSteamCS_QueryMyUGC(int i_page, string i_tag);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamCS_IsQueryingUGC", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool ParisSteamCS_IsQueryingUGC();

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamCS_HasMorePages", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool ParisSteamCS_HasMorePages();

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamCS_GetUGCQueryCount", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ParisSteamCS_GetUGCQueryCount();

        /// <summary>
        /// Fills a SteamUGCDetails_t laid out at the given unmanaged address; GetUGCDetail passes
        /// m_ugcDetailsPtr, which is sized for exactly that struct.
        /// </summary>
        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamCS_GetUGCDetails", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ParisSteamCS_GetUGCDetails(int i_index, IntPtr i_ugcInfo);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamCS_UGCRead", CallingConvention = CallingConvention.Cdecl)]
        private static extern int ParisSteamCS_UGCRead(UInt64 i_handle, IntPtr i_data, int l_dataSize);


        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamUser_GetAccountID", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt64 ParisSteamUser_GetAccountID();

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamUser_GetAvailableVoice", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ParisSteamUser_GetAvailableVoice();

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamUser_StartVoiceRecording", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ParisSteamUser_StartVoiceRecording();

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamUser_StopVoiceRecording", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ParisSteamUser_StopVoiceRecording();

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamUser_GetVoice", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ParisSteamUser_GetVoice(byte[] i_cpBuffer, int i_iBufferSize);

        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteamUser_DecompressVoice", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ParisSteamUser_DecompressVoice(byte[] i_cpBuffer, int i_iBufferSize, byte[] i_destBuffer, int i_iDestBufferSize);



        /// <summary>
        /// Pumped by the worker thread once per loop pass while it holds mThreadLock.
        /// </summary>
        [DllImport(PARIS_STEAM_DLL, EntryPoint = "ParisSteam_RunCallbacks", CharSet = CharSet.Auto)]
        private static extern void ParisSteam_RunCallbacks();

        #endregion

        #region structs
        /// <summary>
        /// Unmanaged block for one SteamUGCDetails_t. It is IntPtr.Zero until a successful Init
        /// allocates it with Marshal.SizeOf of the struct, and every GetUGCDetail call reuses the
        /// same block.
        /// </summary>
        public static IntPtr m_ugcDetailsPtr = IntPtr.Zero;

        /// <summary>
        /// Character capacities of the inline string buffers in SteamUGCDetails_t. With ByValTStr,
        /// each buffer reserves its last slot for the terminator, so a title holds at most 128
        /// characters.
        /// </summary>
        private const int k_cchPublishedDocumentTitleMax = 129;
        private const int k_cchPublishedDocumentDescriptionMax = 8000;
        private const int k_cchTagListMax = 1025;
        private const int k_cchFilenameMax = 260;
        private const int k_cchPublishedFileURLMax = 256;

        /// <summary>
        /// Sequential layout must match the native struct field for field. Reordering, adding or
        /// retyping a field shifts every later offset and corrupts what PtrToStructure reads. The
        /// ByValTStr strings are inline fixed-size character arrays, not pointers, so each constant
        /// above also sets how many bytes that field occupies.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SteamUGCDetails_t
        {
            public ulong m_nPublishedFileId;
            /// <summary>
            /// Enum fields marshal as their underlying integer type, so that type must match the
            /// width of the native field.
            /// </summary>
            public EResult m_eResult;
            public EWorkshopFileType m_eFileType;
            public uint m_nCreatorAppID;
            public uint m_nConsumerAppID;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)SteamWorks.k_cchPublishedDocumentTitleMax)]
            public string m_rgchTitle; // record 129
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)SteamWorks.k_cchPublishedDocumentDescriptionMax)]
            public string m_rgchDescription; // 8000 records for the description
            public ulong m_ulSteamIDOwner;
            public uint m_rtimeCreated;
            public uint m_rtimeUpdated;
            public uint m_rtimeAddedToUserList;
            public ERemoteStoragePublishedFileVisibility m_eVisibility;
            /// <summary>
            /// The MarshalAs I1 attribute keeps this bool one byte wide inside the struct; the
            /// default struct marshalling of bool is four bytes and would move every later field.
            /// </summary>
            [MarshalAs(UnmanagedType.I1)]
            public bool m_bBanned;
            [MarshalAs(UnmanagedType.I1)]
            public bool m_bAcceptedForUse;
            [MarshalAs(UnmanagedType.I1)]
            public bool m_bTagsTruncated;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)SteamWorks.k_cchTagListMax)]
            public string m_rgchTags; // 1025
            public ulong m_hFile;
            public ulong m_hPreviewFile;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)SteamWorks.k_cchFilenameMax)]
            public string m_pchFileName; // 260
            public int m_nFileSize;
            public int m_nPreviewFileSize;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (int)SteamWorks.k_cchPublishedFileURLMax)]
            public string m_rgchURL; // 256
            public uint m_unVotesUp;
            public uint m_unVotesDown;
            public float m_flScore;
        }

        #endregion

        const Int32 STEAM_API_DLL_SIZE = 142528;
        private readonly string STEAM_API_DLL_VERSION = "02.30.48.16";

        /// <summary>
        /// The integer values must match the native status numbering, since Friends.GetStatus casts
        /// the native int directly. An int with no named member still passes through the cast
        /// unchanged.
        /// </summary>
        public enum PlayerState
        {
            Offline = 0,
            Online = 1,
            Busy = 2,
            Away = 3,
            Snooze = 4,
            LookingToTrade = 5,
            LookingToPlay = 6
        }
        /// <summary>
        /// Shared library name used by every DllImport in this class. The library is resolved on
        /// the first native call; if it cannot be loaded, that call throws, and Init's catch
        /// handles it for the first call Init makes.
        /// </summary>
        public const string PARIS_STEAM_DLL = "ParisSteam.dll";
        /// <summary>
        /// Countdown start for Tick's retry of Init, in the same unit as the delta that Tick
        /// receives.
        /// </summary>
        const float STEAM_REFRESH_INIT_DELAY = 15;
        /// <summary>
        /// These static helpers lock on Singleton.mThreadLock, which creates the instance if
        /// needed, but they do not check Initialized before calling native code.
        /// </summary>
        public static class Friends
        {
            /// <summary>
            /// Number of friends
            /// </summary>
            public static int Count
            {
                get
                {
                    lock (Singleton.mThreadLock) { return ParisSteamFriend_GetFriendCount(); }
                }
            }

            public static PlayerState GetStatus(int id)
            {
                // Casts the raw native status straight to PlayerState without range checking.
                lock (Singleton.mThreadLock) { return (PlayerState)ParisSteamFriend_GetFriendStatus(id); }
            }

            public static string GetPersonnalName(int id)
            {
                lock (Singleton.mThreadLock)
                {
                    // A zero pointer gives null rather than an empty string after PtrToStringAnsi.
                    IntPtr str = ParisSteamFriend_GetFriendPersonaName(id);
                    return Marshal.PtrToStringAnsi(str);
                }
            }

            public static void ActivateOverlay(OverlayType overlay)
            {
                // Passes the enum's int value, so the OverlayType numbering must match what the
                // native side expects.
                lock (Singleton.mThreadLock) { ParisSteamFriend_ActivateOverlay((int)overlay); }
            }
        }

        public static class Utils
        {
            public static bool HasApp(ulong id)
            {
                lock (Singleton.mThreadLock)
                {
                    // Ownership check for an arbitrary app ID, forwarded without checking
                    // Initialized.
                    return ParisSteamUtils_HasAPP(id);
                }
            }

            /// <summary>
            /// Is the application ID of the current application
            /// </summary>
            public static uint AppID
            {
                // Same native call as the instance AppID property, reachable without holding an
                // instance reference.
                get { lock (Singleton.mThreadLock) { return ParisSteamUtils_GetAppID(); } }
            }
        }

        /// <summary>
        /// Thin lock-wrapped forwarders to the native networking functions. None of them checks
        /// Initialized; connection state itself is tracked by the worker thread in the instance
        /// fields.
        /// </summary>
        public static class Networking
        {
            public static void Disconnect()
            {
                lock (Singleton.mThreadLock) { ParisSteamNetworking_Disconnect(); }
            }

            public static bool IsLobbyJoinable
            {
                get
                {
                    lock (Singleton.mThreadLock) { return ParisSteamNetworking_GetIsLobbyJoinable(); }
                }
                set
                {
                    // The setter forwards the new value under the same lock as the getter, so a
                    // read cannot interleave with a write.
                    lock (Singleton.mThreadLock) { ParisSteamNetworking_SetIsLobbyJoinable(value); }
                }
            }

            public static UInt64 GetLobbyInvite()
            {
                lock (Singleton.mThreadLock) { return ParisSteamNetworking_GetLobbyInvite(); }
            }

            public static void ShowLobbyInviteOverlay()
            {
                lock (Singleton.mThreadLock) { ParisSteamNetworking_ShowLobbyInviteOverlay(); }
            }

            public static void LaunchGame()
            {
                lock (Singleton.mThreadLock)
                {
                    // Both calls sit inside one lock, so the worker thread cannot run a pass
                    // between launching and starting voice recording.
                    ParisSteamNetworking_LaunchGame();
                    ParisSteamUser_StartVoiceRecording();
                }
            }
            public static void FindLobbies(int count)
            {
                lock (Singleton.mThreadLock) { ParisSteamNetworking_FindSteamLobbies(count); }
            }

            /// <summary>
            /// The argument is boxed. A boxed UInt64 is treated as a lobby ID; anything else is
            /// unboxed as int and used as an index into the retrieved lobby list. For example,
            /// JoinLobby(3) joins index 3. Unboxing a boxed long or uint to int throws
            /// InvalidCastException, and by then IsJoiningLobby has already been set to true; it
            /// stays true until the worker's next pass overwrites it.
            /// </summary>
            public static void JoinLobby(object availableNetSessionIndex)
            {
                lock (Singleton.mThreadLock)
                {
                    // Marks joining immediately so callers see the flag before the worker thread's
                    // next poll of the native state.
                    Singleton.IsJoiningLobby = true;
                    //Can return a steam ID or an index
                    if (availableNetSessionIndex is UInt64)
                    {
                        ParisSteamNetworking_JoinSteamLobby((UInt64)availableNetSessionIndex);
                    }
                    else
                    {
                        int availableNetSessionIndexInt = (int)availableNetSessionIndex;
                        ParisSteamNetworking_JoinSteamLobbyByIndex(availableNetSessionIndexInt);
                    }
                }
            }

            public static void InviteUserToLobby(int friendIndex)
            {
                lock (Singleton.mThreadLock) { ParisSteamNetworking_InviteUserToLobby(friendIndex); }
            }

            public static int ReceivePacket(byte[] buffer, int buffersize, ref UInt64 steamid)
            {
                // Returns the native int unchanged, and the sender's ID is written back through
                // steamid.
                lock (Singleton.mThreadLock) { return ParisSteamNetworking_ReceivePacket(buffer, buffersize, ref steamid); }
            }

            public static void SendPacketAll(byte[] buffer, int size)
            {
                // The native return value is dropped, so this caller cannot tell whether the send
                // succeeded.
                lock (Singleton.mThreadLock) { ParisSteamNetworking_SendPacketAll(buffer, size); }
            }
            public static void SendPacket(UInt64 user, byte[] buffer, int size)
            {
                lock (Singleton.mThreadLock) { ParisSteamNetworking_SendPacket(user, buffer, size); }
            }

            public static void KickPlayer(UInt64 accountID)
            {
                // The ID goes to the native kick call as is, with no check against mPlayerPresent.
                lock (Singleton.mThreadLock) { ParisSteamNetworking_KickPlayer(accountID); }
            }

            public static UInt64 GetUserID(int user)
            {
                // Maps a user slot number to the 64-bit ID that the send and kick calls take.
                lock (Singleton.mThreadLock) { return ParisSteamNetworking_GetUserID(user); }
            }

            public static bool IsCreatingLobby
            {
                get
                {
                    // Polls the native creation flag each read; nothing here caches it.
                    lock (Singleton.mThreadLock) { return ParisSteamNetworking_IsCreatingLobby(); }
                }
            }

            public static bool HasRetrievedLobbyList
            {
                get
                {
                    lock (Singleton.mThreadLock) { return ParisSteamNetworking_GetHasRetrievedLobbyList(); }
                }
            }

            public static int NumberOfLobbies
            {
                get
                {
                    // The count is read from native code on each access rather than being cached.
                    lock (Singleton.mThreadLock) { return ParisSteamNetworking_GetNumberOfLobbies(); }
                }
            }

            public static int GetHostIDFromIndex(int index)
            {
                // Returns the int that ParisSteamNetworking_GetLobbyNameFromIndex gives for that
                // index, unchanged.
                lock (Singleton.mThreadLock) { return ParisSteamNetworking_GetLobbyNameFromIndex(index); }
            }
        }

        public static class User
        {
            /// <summary>
            /// Returns the local Steam account identifier.
            /// </summary>
            public static UInt64 AccountID
            {
                get
                {
                    // Forwarded under the lock without an Initialized check.
                    lock (Singleton.mThreadLock) { return ParisSteamUser_GetAccountID(); }
                }
            }
        }

        /// <summary>
        /// Cast to int for DownloadScores, so declaration order fixes the values: Global is 0,
        /// AroundUsers is 1 and Friends is 2.
        /// </summary>
        public enum FetchType
        {
            Global,
            AroundUsers,
            Friends
        }

        /// <summary>
        /// Declared Cdecl so native code can call it through the pointer from
        /// GetFunctionPointerForDelegate, and the message arrives as a native string that is
        /// marshalled to a managed string.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void LogCallback(int level, string message);

        /// <summary>
        /// Sent to native code as its int value by Friends.ActivateOverlay, so these numbers must
        /// stay aligned with the native side.
        /// </summary>
        public enum OverlayType
        {
            LobbyInvite = 0,
            Achievements = 1,
            Settings = 2,
            Friends = 3,
            Community = 4,
            Players = 5,
            OfficialGameGroup = 6
        };

        /// <summary>
        /// True if the singleton is initialized (If the DLL was successfully loaded)
        /// </summary>
        private volatile bool mInitialized = false;

        /// <summary>
        /// Is a multiplayer session active ?
        /// </summary>
        private volatile bool mIsConnected;
        /// <summary>
        /// Has the client already sent his join request ?
        /// </summary>
        private volatile bool mIsJoiningLobby;
        /// <summary>
        /// Is the current user the host ?
        /// </summary>
        private volatile bool mIsHost;
        /// <summary>
        /// Number of remote users (excluding the host)
        /// </summary>
        private volatile byte mRemoteUserCount;

        /// <summary>
        /// Are the stats loaded ?
        /// </summary>
        private bool m_bStatsReady;

        /// <summary>
        /// Does the user own the game ?
        /// </summary>
        private bool m_bOwnsGame;

        /// <summary>
        /// When we failed to init steam, we retry 
        /// </summary>
        private float m_fInitTimer = STEAM_REFRESH_INIT_DELAY;
        /// <summary>
        /// Username received by the system
        /// </summary>
        private string m_sUsername = "";

        /// <summary>
        /// Set by the private constructor and read by Singleton; nothing else in the class assigns
        /// it.
        /// </summary>
        private static SteamWorks ms_singleton = null;

        /// <summary>
        /// Volatile so the worker loop sees the request without taking the lock; Uninit sets it to
        /// true to end SteamWorkThread.
        /// </summary>
        private volatile bool m_needExitThread = false;

        //Should we fetch UGC
        private bool m_bFetchingUGCLanguageFiles = true;
        /// <summary>
        /// Page number passed to the subscribed-content query in FetchLanguageFiles; it starts at
        /// 1.
        /// </summary>
        private int m_ugcPage = 1;
        /// <summary>
        /// Mutex locking all thread calls. 
        /// </summary>
        private object mThreadLock = new Object();
        /// <summary>
        /// Worker thread handle, null until a successful Init and reset to null by Uninit.
        /// </summary>
        private Thread m_steamthread = null;

        /// <summary>
        /// Presence map keyed by user ID. IsPlayerStillInGame adds entries as true, and the
        /// worker's packet pass overwrites their values with the native answer. It is touched only
        /// while mThreadLock is held.
        /// </summary>
        private Dictionary<UInt64, bool> mPlayerPresent = new Dictionary<ulong, bool>();

        /// <summary>
        /// Keeps the log delegate reachable so the garbage collector does not reclaim it while
        /// native code still holds its function pointer.
        /// </summary>
        private LogCallback m_LogCallback;

        #region init
        /// <summary>
        /// Private, so instances come only from Singleton; it makes no native call.
        /// </summary>
        private SteamWorks()
        {
            Initialized = false;
            ms_singleton = this;
        }

        /// <summary>
        /// The Initialized check sits outside the lock, and only a call made while uninitialized
        /// does work. A false return from ParisSteam_Init is logged, and any exception, such as a
        /// library that fails to load, is caught, so Initialized stays false and Tick can retry
        /// later.
        /// </summary>
        public void Init()
        {
            if (!Initialized)
            {
                try
                {
                    lock (mThreadLock)
                    {
                        // The callback is installed before ParisSteam_Init so that messages
                        // emitted during native initialization already reach NLog.
                        m_LogCallback = new LogCallback(SteamLog);
                        ParisSteamUtils_SetLogCallback(Marshal.GetFunctionPointerForDelegate(m_LogCallback));
                        // Everything below depends on this result; the worker thread, the UGC
                        // buffer and the ownership flag are set up only when initialization
                        // succeeded.
                        Initialized = ParisSteam_Init();
                        if (Initialized)
                        {
                            log.Debug("Starting steamworks thread...");
                            m_steamthread = new Thread(new ThreadStart(SteamWorkThread));
                            // A background thread does not keep the process alive, so an exit
                            // without Uninit is not blocked by this loop.
                            m_steamthread.IsBackground = true;
                            m_steamthread.Name = "SteamWorks";
                            m_steamthread.Start();

                            // Each successful Init allocates a fresh unmanaged buffer and stores
                            // it in the static pointer.
                            m_ugcDetailsPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SteamUGCDetails_t)));
                            // Starts the localization content query while still inside Init's
                            // lock.
                            FetchLanguageFiles();

                            m_bOwnsGame = true;
                            // The true seed only feeds the &&, so ownership ends up equal to the
                            // native HasAPP result for this fixed ID.
                            m_bOwnsGame = m_bOwnsGame && ParisSteamUtils_HasAPP(218820ul);
                        }
                        else
                        {
                            log.Error("Failed to initialize Steam");
                        }
                    }

                }
                catch (Exception e)
                {
                    // Guarantees the flag is false after a failure even if ParisSteam_Init had
                    // already returned true before something later threw.
                    Initialized = false;
                    log.Error("Failed to initialize Steam. " + e.Message);
                }
            }
        }

        /// <summary>
        /// Queries subscribed user-generated content tagged "Localization" for the current page and
        /// marks the fetch as in progress. It runs without its own lock and relies on Init holding
        /// mThreadLock.
        /// </summary>
        private void FetchLanguageFiles()
        {
            ParisSteamCS_QuerySubscribedUGC(m_ugcPage, "Localization");
            m_bFetchingUGCLanguageFiles = true;
        }

        /// <summary>
        /// Runs without mThreadLock. It has native code fill the shared buffer, then returns a
        /// managed copy made by PtrToStructure, so the result is independent of later calls that
        /// reuse the buffer. Before a successful Init the buffer pointer is IntPtr.Zero.
        /// </summary>
        public SteamUGCDetails_t GetUGCDetail(int i_index)
        {
            ParisSteamCS_GetUGCDetails(i_index, m_ugcDetailsPtr);
            return (SteamUGCDetails_t)Marshal.PtrToStructure(m_ugcDetailsPtr, typeof(SteamUGCDetails_t));
        }

        private void UpdateFetchLanguages()
        {

        }

        /// <summary>
        /// Called from native code through m_LogCallback. Null or empty messages are ignored,
        /// levels 0 to 4 map to Debug, Info, Warn, Error and Fatal, and any other level is dropped
        /// without logging. For example, level 2 with "x" logs the warning "ParisSteam : x".
        /// </summary>
        private void SteamLog(int level, string msg)
        {
            if (string.IsNullOrEmpty(msg))
                return;

            msg = "ParisSteam : " + msg;

            // match on log level
            switch (level)
            {
                case 0:
                    log.Debug(msg);
                    break;
                case 1:
                    log.Info(msg);
                    break;
                case 2:
                    log.Warn(msg);
                    break;
                case 3:
                    log.Error(msg);
                    break;
                case 4:
                    log.Fatal(msg);
                    break;
            }
        }

        /// <summary>
        /// Clears Initialized first so the instance methods stop calling native code. It signals
        /// the worker, waits up to 100 ms for it, then aborts it. The log callback is removed
        /// before ParisSteam_Shutdown so native code no longer calls into managed code during or
        /// after shutdown. It does nothing if the library was never initialized.
        /// </summary>
        public void Uninit()
        {
            if (Initialized)
            {
                Initialized = false;

                m_needExitThread = true;
                if (m_steamthread != null)
                {
                    // The worker sleeps 10 ms per pass and checks the flag at the top of its loop,
                    // so it normally exits within this wait unless it is blocked in native code or
                    // waiting for the lock.
                    if (!(m_steamthread.Join(100)))
                    {
                        m_steamthread.Abort();
                    }
                }
                m_steamthread = null;

                //Remove the C++ logging callback
                ParisSteamUtils_SetLogCallback(IntPtr.Zero);

                ParisSteam_Shutdown();
            }
        }

        /// <summary>
        /// Does nothing once initialized. Otherwise it counts down and retries Init when the timer
        /// reaches zero, resetting the timer whether or not Init succeeded. For example, with a
        /// delay of 15 and a delta of 0.5, Init runs on every 30th call.
        /// </summary>
        public void Tick(float i_fDeltaTime)
        {
            if (!Initialized)
            {
                m_fInitTimer -= (float)i_fDeltaTime;
                if (m_fInitTimer <= 0)
                {
                    Init();
                    m_fInitTimer = STEAM_REFRESH_INIT_DELAY;
                    
                }
            }
        }


        #endregion

        /// <summary>
        /// Runs on the worker thread started by Init. Each pass takes mThreadLock, refreshes
        /// connection state, runs a packet pass at most once per 10 ms of stopwatch time while
        /// connected, pumps native callbacks, then sleeps outside the lock so other threads can get
        /// in.
        /// </summary>
        private void SteamWorkThread()
        {
            Stopwatch l_packetTime = Stopwatch.StartNew();
            while (!m_needExitThread)
            {
                lock (mThreadLock)
                {
                    UpdateFetchLanguages();
                    // These volatile snapshots are what IsConnected and IsJoiningLobby return to
                    // callers that do not take the lock.
                    mIsConnected = ParisSteamNetworking_IsConnected();
                    mIsJoiningLobby = ParisSteamNetworking_GetIsJoiningLobby();

                    // The stopwatch throttles the packet pass to times when more than 10 ms have
                    // elapsed since the last one, independent of how long each loop pass takes.
                    if (mIsConnected && l_packetTime.ElapsedMilliseconds > 10)
                    {
                        l_packetTime.Restart();
                        mIsHost = mIsConnected && ParisSteamNetworking_IsHost();
                        // In the default unchecked context the cast keeps only the low 8 bits, so
                        // a native count of 300 would be stored as 44.
                        mRemoteUserCount = (byte)ParisSteamNetworking_GetRemoteUserCount();

                        //Networking
                        if (mIsConnected)
                        {
                            // Refresh the presence of known players
                            foreach (var key in mPlayerPresent.Keys.ToArray())
                            {
                                // Copying the keys first lets the loop assign values without
                                // enumerating the live key collection of the dictionary being
                                // updated.
                                mPlayerPresent[key] = ParisSteamNetworking_IsPlayerStillInGame(key);
                            }
                        }
                        else
                        {
                            mPlayerPresent.Clear();
                        }

                      
                        if (mIsConnected)
                        {
                            // Handlers run on this worker thread while mThreadLock is held, with a
                            // null sender. Monitor is reentrant, so handlers may call the
                            // lock-taking wrappers, but other threads block until they return.
                            if (ProcessIncommingPackets != null)
                                ProcessIncommingPackets(null,EventArgs.Empty);
                            if (ProcessOutcommingPackets != null)
                                ProcessOutcommingPackets(null,EventArgs.Empty);
                        }
                        
                    }
                    // Pumped on every pass, connected or not, so native callbacks keep flowing
                    // while no session is active.
                    ParisSteam_RunCallbacks();

                }
                // Sleeping after the lock is released gives other threads a window to acquire
                // mThreadLock between passes.
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Returns false at once when no session is active. Otherwise it tries the lock without
        /// blocking, and if the worker holds it, returns true rather than waiting. The first query
        /// for an ID registers it as present and returns true; after the next packet pass, queries
        /// return the native answer the worker stored.
        /// </summary>
        public bool IsPlayerStillInGame(UInt64 userId)
        {
            if (!IsConnected)
            {
                return false; // Early out
            }
            if (Monitor.TryEnter(mThreadLock))
            {
                bool l_isPlayerStillInGame = false;
                if (!mPlayerPresent.ContainsKey(userId))
                {
                    mPlayerPresent.Add(userId, true); // Assume they are until told otherwise by the packet thread
                    l_isPlayerStillInGame = true;
                }
                else
                {
                    l_isPlayerStillInGame = mPlayerPresent[userId];
                }
                Monitor.Exit(mThreadLock);
                return l_isPlayerStillInGame;
            }
            else
            {
                return true;
            }
        }

        //Can be inaccurate
        public byte GetRemoteUserCount()
        {
            // Reads the volatile byte without the lock, so the value is the one from the last
            // packet pass.
            return mRemoteUserCount;
        }

        /// <summary>
        /// Issues the native stats request only when initialized and Steam is running; StatsReady
        /// then polls until the native side reports the stats loaded.
        /// </summary>
        public void InitAchievements()
        {
            lock (mThreadLock)
            {
                if (Initialized && ParisSteam_IsSteamRunning())
                {
                    ParisSteamStats_RequestStats();
                }
            }
        }

        public bool GetAchievementDone(String l_achievementName)
        {
            lock (mThreadLock)
            {
                if (Initialized && ParisSteam_IsSteamRunning())
                {
                    // Returns the native completion flag; without an initialized library and
                    // running Steam, the answer is false rather than an error.
                    return ParisSteamStats_AchievementDone(l_achievementName);
                }
                return false;
            }
        }

        public void SetAchievement(String l_achievementName)
        {
            lock (mThreadLock)
            {
                if (Initialized && ParisSteam_IsSteamRunning())
                {
                    // The native success result is discarded, and nothing here writes the change
                    // out; StoreStats is a separate call.
                    ParisSteamStats_SetAchievement(l_achievementName);
                }
            }
        }

        public string GetAchievementName(String l_achievementName)
        {
            lock (mThreadLock)
            {
                if (Initialized && ParisSteam_IsSteamRunning())
                {
                    var l_ptr = ParisSteamStat_GetAchievementName(l_achievementName);
                    // Returns "" when Steam is unavailable, but null when native code hands back a
                    // zero pointer.
                    return Marshal.PtrToStringAnsi(l_ptr);
                }
                return "";
            }
        }

        public string GetAchievementDescription(String l_achievementName)
        {
            lock (mThreadLock)
            {
                if (Initialized && ParisSteam_IsSteamRunning())
                {
                    var ptr = ParisSteamStat_GetAchievementDescription(l_achievementName);
                    return Marshal.PtrToStringAnsi(ptr);
                }
                return "";
            }
        }

        public void DebugAchievements()
        {
        }

        public void StoreStats()
        {
            lock (mThreadLock)
            {
                if (Initialized && ParisSteam_IsSteamRunning())
                {
                    // Forwards the store request only when the library is initialized and Steam is
                    // running.
                    ParisSteamStats_StoreStats();
                }
            }
        }


        public bool IncrementFloatStat(string i_id, float i_fIncrement)
        {
            lock (mThreadLock)
            {
                if (Initialized && ParisSteam_IsSteamRunning())
                {
                    // Returns the native success flag, or false when Steam is unavailable, so
                    // false alone does not distinguish a rejected stat from Steam not running.
                    return ParisSteamStats_AddStatFloat(i_id, i_fIncrement);
                }
                return false;
            }
        }

        public bool IncrementIntStat(string i_id, int i_iIncrement)
        {
            lock (mThreadLock)
            {
                if (Initialized && ParisSteam_IsSteamRunning())
                {
                    return ParisSteamStats_AddStatInt(i_id, i_iIncrement);
                }
                return false;
            }
        }

        public bool LeaderboardsReady()
        {
            lock (mThreadLock)
            {
                if (Initialized && ParisSteam_IsSteamRunning())
                {
                    // The native call is made only when initialized and running; otherwise this
                    // reports false.
                    return ParsiSteamStats_LeaderboardsReady();
                }
                return false;
            }
        }

        public void DownloadScores(int i_leaderboardID, FetchType i_fetchType, int i_minRange, int i_maxRange)
        {
            lock (mThreadLock)
            {
                if (Initialized && ParisSteam_IsSteamRunning())
                {
                    // FetchType is passed as its int value, and the range bounds go through
                    // unchanged.
                    bool l_success = ParisSteamStats_DownloadScores(i_leaderboardID, (int)i_fetchType, i_minRange, i_maxRange);
                    if (!l_success)
                    {
                        log.Error("Invalid leaderboard");
                    }
                }
            }
        }

        public void PostScore(int i_leaderboardID, int i_score)
        {
            lock (mThreadLock)
            {
                if (Initialized && ParisSteam_IsSteamRunning())
                {
                    // The score is posted with no result returned to the caller.
                    ParisSteamStats_PostScore(i_leaderboardID, i_score);
                }
            }
        }

        public int GetScoreCount()
        {
            lock (mThreadLock)
            {
                if (Initialized && ParisSteam_IsSteamRunning())
                {
                    // Returns 0 when Steam is unavailable, which looks the same as an empty
                    // result.
                    return ParisSteamStats_GetScoreCount();
                }
                return 0;
            }
        }

        public int GetScore(int i_iScoreID)
        {
            lock (mThreadLock)
            {
                if (Initialized && ParisSteam_IsSteamRunning())
                {
                    // Scores are read by index; when Steam is unavailable the answer is 0 for any
                    // index.
                    return ParisSteamStats_GetScore(i_iScoreID);
                }
                return 0;
            }
        }

        public int GetScorerRank(int i_iScoreID)
        {
            lock (mThreadLock)
            {
                if (Initialized && ParisSteam_IsSteamRunning())
                {
                    // Like GetScore, this falls back to 0 when unavailable.
                    return ParisSteamStats_GetScorerRank(i_iScoreID);
                }
                return 0;
            }
        }

        public string GetScorerName(int i_iScoreID)
        {
            lock (mThreadLock)
            {
                if (Initialized && ParisSteam_IsSteamRunning())
                {
                    // A zero native pointer yields null here, while an unavailable Steam yields
                    // "".
                    IntPtr str = ParisSteamStats_GetScorerName(i_iScoreID);
                    return Marshal.PtrToStringAnsi(str);
                }
                return "";
            }
        }

        public bool CloudFileExists(string i_sFilename)
        {
            lock (mThreadLock)
            {
                if (Initialized && ParisSteam_IsSteamRunning())
                {
                    // The Initialized and running checks here are also what CloudLoad relies on
                    // before it reads a file.
                    return ParisSteamCS_FileExists(i_sFilename);
                }
                return false;
            }
        }

        public int CloudFileSize(string i_sFilename)
        {
            lock (mThreadLock)
            {
                if (Initialized && ParisSteam_IsSteamRunning())
                {
                    // A missing library or Steam not running reports size 0.
                    return ParisSteamCS_FileSize(i_sFilename);
                }
                return 0;
            }
        }

        /// <summary>
        /// Copies the managed bytes into a temporary unmanaged buffer of the same length, hands it
        /// to native code and frees it once the write returns. For example, a 1024-byte save
        /// allocates and frees 1024 bytes. A null array throws at its Length before anything is
        /// allocated.
        /// </summary>
        public bool CloudSave(string i_sFilename, byte[] i_save)
        {
            lock (mThreadLock)
            {
                if (Initialized && ParisSteam_IsSteamRunning())
                {
                    IntPtr data = Marshal.AllocHGlobal(i_save.Length);
                    Marshal.Copy(i_save, 0, data, i_save.Length);
                    bool ret = ParisSteamCS_Write(i_sFilename, data, i_save.Length);
                    Marshal.FreeHGlobal(data);
                    return ret;
                }
                return false;
            }
        }

        /// <summary>
        /// CloudFileExists and CloudFileSize take mThreadLock again inside this lock; Monitor is
        /// reentrant, so this nesting does not deadlock. Their checks also cover the Initialized
        /// and running conditions. It returns null when the file is missing, when Steam is
        /// unavailable, or when the native read reports 0 bytes.
        /// </summary>
        public byte[] CloudLoad(string i_sFilename)
        {
            lock (mThreadLock)
            {
                if (CloudFileExists(i_sFilename))
                {
                    int s = CloudFileSize(i_sFilename);
                    // The managed array and the unmanaged buffer are both sized from the reported
                    // file size, so a reported size of 0 gives empty buffers.
                    byte[] data = new byte[s];
                    IntPtr ptr = Marshal.AllocHGlobal(s);
                    int l_iBytesRead = ParisSteamCS_Read(i_sFilename, ptr, s);
                    Marshal.Copy(ptr, data, 0, s);
                    Marshal.FreeHGlobal(ptr);
                    // Only a read count of exactly 0 is treated as failure; any other count
                    // returns the full s-byte array.
                    return (l_iBytesRead == 0) ? null : data;
                }
                return null;
            }
        }
    };
}
