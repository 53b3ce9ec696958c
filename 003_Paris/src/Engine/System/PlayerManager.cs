using System;
using System.Collections.Generic;
using System.IO;
using Paris.Engine.Save;
using Paris.Engine.System.Networking;
using Paris.System.Input;
using Paris.Engine.Controller;

namespace Paris.Engine.System
{
    /// <summary>
    /// The players in the game, local and remote: their slots, net ids, the ids of their
    /// accounts and objects, and whether each one is ready.
    /// </summary>
    public class PlayerManager
    {
        public const int MAX_PLAYERS = 4;
        /// <summary>
        /// The net id of a player who has none (offline or not yet synched).
        /// </summary>
        public const byte INVALID_ID = 255;

        /// <summary>
        /// The save class created for network players (set by the game).
        /// </summary>
        public static Type SaveGameType = typeof(PlayerSave);
        /// <summary>
        /// The controller classes created for local and network players (set by the game).
        /// </summary>
        public static Type LocalControllerType;
        public static Type NetworkControllerType;

        static PlayerManager ms_singleton = null;

        List<PlayerInfo> m_players = new List<PlayerInfo>();
        Guid[] m_playerGUIDs = new Guid[MAX_PLAYERS];
        Int32[] m_playerAccountIDs = new Int32[MAX_PLAYERS];
        List<byte> m_readyPlayers = new List<byte>();
        bool m_bSynched = true;

        public PlayerManager()
        {
            ResetNetIDs();
        }

        public static PlayerManager Singleton
        {
            get
            {
                if (ms_singleton == null)
                    ms_singleton = new PlayerManager();
                return ms_singleton;
            }
        }

        public List<PlayerInfo> Players
        {
            get { return m_players; }
        }

        /// <summary>
        /// The object id of each net player's character, by net id.
        /// </summary>
        public Guid[] PlayerGUIDs
        {
            get { return m_playerGUIDs; }
        }

        /// <summary>
        /// The account of each net player, by net id; -1 for none.
        /// </summary>
        public Int32[] PlayerAccountIDs
        {
            get { return m_playerAccountIDs; }
        }

        /// <summary>
        /// True when the net ids are known: always offline, and online once the host's list came in.
        /// </summary>
        public bool Synched
        {
            get { return m_bSynched; }
            set { m_bSynched = value; }
        }

        /// <summary>
        /// The first local player: the one whose save holds the game's progress on this machine.
        /// </summary>
        public PlayerInfo HostPlayer
        {
            get
            {
                foreach (PlayerInfo player in m_players)
                {
                    if (player.IsLocalPlayer)
                        return player;
                }
                return null;
            }
        }

        /// <summary>
        /// Adds a player for this input in the first free slot; network players get a save of
        /// SaveGameType to receive theirs in, local players get theirs at character selection.
        /// </summary>
        public PlayerInfo AddPlayer(ParisInputType i_inputType)
        {
            if (m_players.Count >= MAX_PLAYERS)
                return null;

            byte playerID = 0;
            while (GetPlayerByID(playerID) != null)
                playerID++;

            bool bNetwork = i_inputType == ParisInputType.Network;
            BaseController controller = (BaseController)Activator.CreateInstance(bNetwork ? NetworkControllerType : LocalControllerType);
            controller.SetController(i_inputType);
            PlayerSave save = bNetwork ? (PlayerSave)Activator.CreateInstance(SaveGameType, (int)playerID) : null;

            PlayerInfo player = new PlayerInfo(i_inputType, playerID, controller, save);
            // Offline a local player's net id is its slot; online the session hands them out.
            // Left at INVALID_ID, the spawner would take the player for a mid-game join.
            if (!bNetwork && !NetworkManagerBase.Singleton.IsConnected)
                player.PlayerNetID = playerID;
            m_players.Add(player);
            m_players.Sort((a, b) => a.PlayerID.CompareTo(b.PlayerID));
            return player;
        }

        PlayerInfo GetPlayerByID(int i_playerID)
        {
            foreach (PlayerInfo player in m_players)
            {
                if (player.PlayerID == i_playerID)
                    return player;
            }
            return null;
        }

        /// <summary>
        /// Removes the player with this id; its save is released.
        /// </summary>
        public void RemovePlayer(int i_playerID)
        {
            PlayerInfo player = GetPlayerByID(i_playerID);
            if (player == null)
                return;
            m_readyPlayers.Remove(player.PlayerNetID);
            m_players.Remove(player);
            player.Dispose();
        }

        public void ResetPlayers()
        {
            foreach (PlayerInfo player in m_players)
                player.Dispose();
            m_players.Clear();
            m_readyPlayers.Clear();
        }

        public PlayerInfo GetPlayerByNetID(int i_playerNetID)
        {
            foreach (PlayerInfo player in m_players)
            {
                if (player.PlayerNetID == i_playerNetID)
                    return player;
            }
            return null;
        }

        public bool IsIDAlreadyInGame(byte i_playerNetID)
        {
            return GetPlayerByNetID(i_playerNetID) != null;
        }

        public int GetLocalPlayerCount()
        {
            int iCount = 0;
            foreach (PlayerInfo player in m_players)
            {
                if (player.IsLocalPlayer)
                    iCount++;
            }
            return iCount;
        }

        /// <summary>
        /// True for this machine's first local player.
        /// </summary>
        public bool IsHost(PlayerInfo i_player)
        {
            return i_player != null && i_player == HostPlayer;
        }

        /// <summary>
        /// True for this machine's first local player when this machine hosts the game (or plays offline).
        /// </summary>
        public bool IsLocalHost(PlayerInfo i_player)
        {
            return IsHost(i_player) && (!NetworkManager.Singleton.IsConnected || NetworkManager.Singleton.IsHost);
        }

        public void MarkPlayerReady(byte i_playerNetID)
        {
            if (!m_readyPlayers.Contains(i_playerNetID))
                m_readyPlayers.Add(i_playerNetID);
        }

        public void ResetReady()
        {
            m_readyPlayers.Clear();
        }

        public bool IsEveryoneReady()
        {
            foreach (PlayerInfo player in m_players)
            {
                if (!m_readyPlayers.Contains(player.PlayerNetID))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Clears every net id: players lose theirs and the slots their accounts and object ids.
        /// </summary>
        public void ResetNetIDs()
        {
            foreach (PlayerInfo player in m_players)
                player.PlayerNetID = INVALID_ID;
            for (int i = 0; i < MAX_PLAYERS; i++)
            {
                m_playerAccountIDs[i] = -1;
                m_playerGUIDs[i] = Guid.NewGuid();
            }
            m_readyPlayers.Clear();
        }

        /// <summary>
        /// Writes every net slot: its id, account and object id. ReadPacket reads one slot.
        /// </summary>
        public void WritePacket(BinaryWriter i_writer)
        {
            for (int i = 0; i < MAX_PLAYERS; i++)
            {
                i_writer.Write((byte)i);
                i_writer.Write(m_playerAccountIDs[i]);
                i_writer.Write(m_playerGUIDs[i].ToByteArray());
            }
        }

        /// <summary>
        /// Reads one net slot written by WritePacket; the local player whose account it is takes
        /// that net id.
        /// </summary>
        public void ReadPacket(BinaryReader i_reader)
        {
            byte netID = i_reader.ReadByte();
            Int32 accountID = i_reader.ReadInt32();
            Guid guid = new Guid(i_reader.ReadBytes(16));
            if (netID >= MAX_PLAYERS)
                return;

            m_playerAccountIDs[netID] = accountID;
            m_playerGUIDs[netID] = guid;

            PlayerInfo host = HostPlayer;
            if (host != null && accountID != -1 && accountID == NetworkManager.Singleton.AccountID)
                host.PlayerNetID = netID;

            m_bSynched = true;
        }

        /// <summary>
        /// Offline there is nothing to synch, so the player list counts as synched.
        /// </summary>
        public void Tick(float i_fDeltaTime)
        {
            if (!NetworkManager.Singleton.IsConnected)
                m_bSynched = true;
        }
    }
}
