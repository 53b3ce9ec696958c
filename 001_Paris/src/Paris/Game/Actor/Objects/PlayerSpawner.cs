/*
 * Places the players into a level from one spawn object, which also serves as the scene-wide list
 * of spawned Player objects through the static Singleton. Init fills object pools and, in game
 * mode, caches zip lines and builds the character selection HUDs. Reset clears the list and spawns
 * every PlayerInfo already known to PlayerManager, and Tick keeps calling SpawnPlayers so that
 * entries added later become mid-game spawns. Each PlayerInfo is matched to a spawned Player by
 * net ID, and a Player is only created once its save is loaded and PlayerManager reports it
 * synched. Other objects query the list for reach, readiness, victory and lookups by ID.
 */
using System;
using Microsoft.Xna.Framework;
using NLog;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Graphics.Playfield;
using Paris.Engine.Scene;
using Paris.Engine.Types;
using Paris.Engine.GameObject;
using Paris.Engine.Graphics;
using Paris.Engine.Messaging;
using Paris.Engine.System;
using Paris.Engine.System.Localisation;
using Paris.Engine.System.Networking;
using Paris.Engine.System.Networking.HandlePackets.Packets;
using Paris.Game.Data;
using Paris.Game.Menu;
using Paris.Engine.Save;
using System.Collections.Generic;
using System.Linq;

/**********************************************************************

Spawners

The spawners are the entry points of the levels. The players will spawn at specific spawners.

 <Scripts/Actor/Objects/PlayerSpawner.cs> 
 <Scripts/Actor/Objects/Player Objects/Player.cs>

**********************************************************************/
//------------------------------------------------------------------


namespace Paris.Game.Actor.Objects
{


    /// <summary>
    /// Spawns a player
    /// Please do not use multiple player spawners as this wont work currently
    /// </summary>
    public class PlayerSpawner : AnimatedGameObject
    {
        #region Fields

        /// <summary>
        /// Logger
        /// </summary>
        private static Logger log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Player animation project
        /// </summary>
        const string PLAYER_ANIMATION_PROJECT = "2d\\Animations\\GameObjects\\Player\\Player";

        /// <summary>
        /// Character Selection
        /// </summary>
        private CharacterSelectionMenuHUD[] m_characterSelection = new CharacterSelectionMenuHUD[PlayerManager.MAX_PLAYERS];

        ///<summary>
        /// Singleton.
        ///</summary>
        public static PlayerSpawner Singleton { get; private set; }

        /// <summary>
        /// Render priority of the spawner.
        /// </summary>
        public override GameRenderPriority.GamePriority GamePriority
        {
            get
            {
                return GameRenderPriority.GamePriority.Player1;
            }
        }

        ///<summary>
        /// Spawned players
        ///</summary>
        public List<Player> Players { get; set; }

        ///<summary>
        /// Zip lines
        ///</summary>
        public List<ZipLine> ZipLines { get; private set; }

        /// <summary>
        /// Aiming right.
        /// </summary>
        private bool m_bAimRight = true;
        
        /// <summary>
        /// Played intro sound.
        /// </summary>
        private bool m_bPlayedIntroSound = false;

        /// <summary>
        /// The request save delay.
        /// </summary>
        private float m_fRequestSaveDelay = 1f;

        /// <summary>
        /// Gets or sets the player offset positions.
        /// </summary>
        /// <value>
        /// The player offset positions.
        /// </value>
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [global::System.ComponentModel.Category("Instance")]
        [global::System.ComponentModel.Description("Alternative spawn spot")]
        public List<PropertyVector2> PlayerOffsetPositions { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether [face right on start].
        /// </summary>
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [global::System.ComponentModel.Category("Instance")]
        [global::System.ComponentModel.Description("Start facing direction")]
        public bool FaceRightOnStart
        {
            get
            {
                return m_bAimRight;
            }
            set
            {
                // Setting the flag flips the spawner's own sprite at once, so a placed spawner
                // shows its facing; Reset and SpawnPlayers read the same flag to flip the spawner
                // and each spawned player.
                m_bAimRight = value;
                
                Animator.HorizontalFlipped = !m_bAimRight;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [exosuit player spawn].
        /// </summary>
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [global::System.ComponentModel.Category("Instance")]
        [global::System.ComponentModel.Description("Exosuit player spawner")]
        public bool ExosuitPlayerSpawn { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [play intro].
        /// </summary>
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [global::System.ComponentModel.Category("Instance")]
        [global::System.ComponentModel.Description("Play intro")]
        public bool PlayIntro { get; set; }

        #endregion Fields

        /// <summary>
        /// Instanciates a new object of this class.
        /// </summary>
        public PlayerSpawner()
        {
            // Defaults are the normal player templates with the intro voice line enabled.
            ExosuitPlayerSpawn = false;
            PlayIntro = true;
            PlayerOffsetPositions = new List<PropertyVector2>();
            ZipLines = new List<ZipLine>();
            Players = new List<Player>();

            // Default offsets start at -60 on X and step by 30 per slot, so the first four slots
            // sit at -60, -30, 0 and 30 with Y left at its default; an instance can replace them
            // in the editor.
            float fXOffset = -60.0f;
            for (int i = 0; i < PlayerManager.MAX_PLAYERS; i++)
            {
                PropertyVector2 offset = new PropertyVector2();
                offset.X = fXOffset;

                PlayerOffsetPositions.Add(offset);
                
                fXOffset += 30f;
            }
        }

        #region ParisObject methods

        /// <summary>
        /// Initializes the object.
        /// </summary>
        public override void Init()
        {
            base.Init();

            // Outside the editor, pools are created up front so later SpawnObject calls draw from
            // them; the exosuit spawner pools only its one template, otherwise each player
            // template gets four instances.
            if (!ContextManager.Singleton.EditorMode)
            {
                if (ExosuitPlayerSpawn)
                {
                    GameObjectPoolManager.Singleton.AddPool("ExosuitPlayer", 4);
                }
                else
                {
                    foreach (string playerTemplate in PlayerSettings.PLAYER_TEMPLATES)
                    {
                        GameObjectPoolManager.Singleton.AddPool(playerTemplate, 4);
                    }
                }
                Animator.Visible = false;
                GameObjectPoolManager.Singleton.AddPool("GameCamera\\GameCamera", 4);
                GameObjectPoolManager.Singleton.AddPool("Pickup\\Pickup", 40);
                // Explosive pools are the per-player carry limit times four; for example, a limit
                // of 3 grenades gives a pool of 12.
                GameObjectPoolManager.Singleton.AddPool("Objects\\Grenade", ItemData.GetItemInfo<SupplyItemInfo>(ItemType.GrenadeItem).MaxEquippedCount * 4);
                GameObjectPoolManager.Singleton.AddPool("Objects\\C4", ItemData.GetItemInfo<SupplyItemInfo>(ItemType.C4Item).MaxEquippedCount * 4);
                GameObjectPoolManager.Singleton.AddPool("Objects\\TransceiverSupplyCrate", 4);
                GameObjectPoolManager.Singleton.AddPool("FX\\HealFX", 4);
                GameObjectPoolManager.Singleton.AddPool("FX\\DustFX", 4);
                GameObjectPoolManager.Singleton.AddPool("FX\\SplashFX", 8);
                // The same 640 sizes the bullet, bullet case, blood and oil pools.
                int iBulletPoolSize = 640;
                GameObjectPoolManager.Singleton.AddPool("Bullets\\PlayerBullet", iBulletPoolSize);
                GameObjectPoolManager.Singleton.AddPool("FX\\BulletCaseFX", iBulletPoolSize);
                GameFX.AllocateFX(GameFX.Types.HitSolid, 4);
                GameFX.AllocateFX(GameFX.Types.Blood, iBulletPoolSize);
                GameFX.AllocateFX(GameFX.Types.Oil, iBulletPoolSize);

                // pre-cache zip lines every time this spawner has been initted
                ZipLines = Scene2d.Active.GetGameObjectsOfType<ZipLine>().ToList();

                // prepare character selection ui
                for (int i = 0; i < 4; i++)
                {
                    // Each slot's HUD is built once here and later attached to the camera of the
                    // local player who joins that slot in SpawnPlayers.
                    m_characterSelection[i] = new CharacterSelectionMenuHUD(true, i);
                    m_characterSelection[i].Init();
                }
            }
            else
            {
                // In the editor the spawner draws itself with the player animation set at a fixed
                // animation index as its marker.
                Animator.AnimationSetPath = PLAYER_ANIMATION_PROJECT;
                Animator.Init();
                Animator.CurrentAnimation = 15;
            }

            // Singleton is set last in both modes and cleared in Uninit; PlayerTent reaches
            // players through it.
            Singleton = this;
        }

        /// <summary>
        /// Resets the object.
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            if (!ContextManager.Singleton.EditorMode)
            {
                Animator.Visible = false;

                // Cameras placed directly in the scene, rather than taken from a pool, are
                // switched off and kept from starting active; players get pooled cameras from
                // GetCamera instead.
                foreach (GameObjectLayer.GameObjectData go2dData in Scene2d.Active.GameObject2dList)
                {
                    if (go2dData.m_gameObject is Paris.Engine.Scene.GameCamera2d)
                    {
                        if (!go2dData.m_bPoolObject)
                        {
                            go2dData.m_gameObject.Active = false;
                            go2dData.m_gameObject.StartActive = false;
                        }
                    }
                }
            }

            // The flag starts false, so the intro voice line is still pending, only when a mission
            // is set, the level type is Level, the mission is not on its intro and PlayIntro is
            // on; any other case marks it as already played.
            m_bPlayedIntroSound = !(MissionData.CurrentMission != null && Scene2d.Active.TypeOfLevel == Scene2d.LevelType.Level && !MissionData.OnIntro) || !PlayIntro;
            
            // Dropping camera links and clearing Players makes SpawnPlayers see every PlayerInfo
            // as unspawned, so all of them spawn again, with a delta time of 0 and not as mid-game
            // joins.
            foreach (var player in PlayerManager.Singleton.Players.Where(p => p != null))
            {
                player.Camera = null;
            }

            Players.Clear();

            SpawnPlayers(false, 0.0f);

            EnemyManager.Singleton.Reset();

            if (!ContextManager.Singleton.EditorMode)
            {
                for(int i=0;i<PlayerManager.MAX_PLAYERS;i++)
                {
                    m_characterSelection[i].Reset();
                }
            }

            Animator.HorizontalFlipped = !FaceRightOnStart;
        }
        
        /// <summary>
        /// Uninitializes the object.
        /// </summary>
        public override void Uninit()
        {
            base.Uninit();

            // Same unlinking as Reset; clearing the static Singleton makes PlayerTent.Player
            // return null once the spawner is gone.
            foreach (var player in PlayerManager.Singleton.Players.Where(p => p != null))
            {
                player.Camera = null;
            }

            Players.Clear();
            ZipLines.Clear();
            Singleton = null;

            // ContextManager is null-checked here, unlike in Init and Reset, and HUD slots that
            // Init never created are skipped.
            if (ContextManager.Singleton != null && !ContextManager.Singleton.EditorMode)
            {
                for (int i = 0; i < PlayerManager.MAX_PLAYERS; i++)
                {
                    if(m_characterSelection[i]!=null)
                        m_characterSelection[i].Uninit();
                }
            }
        }

        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);

            // Start presses are handled before SpawnPlayers, which picks up whatever PlayerInfo
            // entries exist by then.
            Cheat();

            // Wait for the game to load before sending the global VO.
            if (!m_bPlayedIntroSound && Scene2d.Active.Started && Players.Count > 0)
            {
                PlayerInfo hostInfo = PlayerManager.Singleton.HostPlayer;
                if (hostInfo != null)
                {
                    Player host = GetPlayerByNetID(hostInfo.PlayerNetID);
                    if (host != null)
                    {
                        // This VO is global!
                        PlayerSettings.PlayVO(PlayerSettings.VOIds.Open, host.Type);
                        m_bPlayedIntroSound = true;
                    }
                }
            }

            // Every spawn made from Tick counts as a mid-game join.
            SpawnPlayers(true, i_fDeltaTime);
        }

        #endregion ParisObject methods

        public bool IsObjectInPlayerReach(Vector2 i_vSector)
        {
            // One sector of reach, via the overload.
            return IsObjectInPlayerReach(i_vSector, 1);
        }

        /// <summary>
        /// True as soon as any spawned player is within i_reach of the sector; an empty list gives
        /// false.
        /// </summary>
        public bool IsObjectInPlayerReach(Vector2 i_vSector, int i_reach)
        {
            foreach (Player player in Players)
            {
                if (player.IsInReachOfSector(i_vSector, i_reach))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Is the vector 2 in reach of a player? If i_bMustBeLocal == true, the furthest forward player must be
        /// the local player otherwise we return false.
        /// </summary>
        /// <param name="i_vSector"></param>
        /// <param name="i_bMustBeLocal"></param>
        /// <returns></returns>
        public bool IsInReach(Vector2 i_vSector, bool i_bMustBeLocal)
        {
            // Among active players with a PlayerInfo that are within one sector, the one with the
            // lowest PlayerNetID is kept; with net IDs 2 and 0 in reach, 0 is kept.
            Player furthestPlayer = null;
            
            foreach (Player player in Players)
            {
                if (player.PlayerInfo != null && player.Active && player.IsInReachOfSector(i_vSector, 1))
                {
                    if (furthestPlayer == null || player.PlayerNetID < furthestPlayer.PlayerNetID)
                        furthestPlayer = player;
                }
            }

            if (furthestPlayer == null) // No one in reach..
                return false;

            // With i_bMustBeLocal false any player in reach is enough; otherwise the kept player
            // must be local to this machine.
            return !i_bMustBeLocal || furthestPlayer.PlayerInfo.IsLocalPlayer;
        }

        public bool DidEveryoneDoVictory()
        {
            // Exosuit spawns skip the check. Otherwise only local players are checked, so remote
            // players never block the result, and an empty list gives true.
            if (ExosuitPlayerSpawn) return true;

            foreach (Player player in Players)
            {
                if (player.PlayerInfo != null && player.PlayerInfo.IsLocalPlayer)
                    if (!player.DidVictory)
                        return false;
            }

            return true;
        }

        /// <summary>
        /// Determines whether everyone is ready to start the mission.
        /// </summary>
        /// <returns></returns>
        public bool IsEveryoneReadyToStartMission()
        {
            // A non-host counts if ready for recon or, failing that, ready for mission; the host
            // counts only when ready for mission. The total must equal PlayerManager's count, so
            // any unspawned PlayerInfo keeps this false. Example: a host ready for mission and one
            // client ready for recon gives 2 of 2, true.
            int iNumReady = 0;
            foreach (Player player in Players)
            {
                if (!player.IsHost || player.IsReadyForMission)
                {
                    if (!player.IsHost && !player.IsReadyForRecon)
                    {
                        if (player.IsReadyForMission)
                            iNumReady++;
                    }
                    else
                    {
                        iNumReady++;
                    }
                }
            }
            return PlayerManager.Singleton.Players.Count == iNumReady;
        }

        public Player GetPlayerByNetID(int i_playerNetId)
        {
            // Returns the first Player whose PlayerInfo has this net ID, or null; SpawnPlayers
            // calls SetPlayerInfo before adding to the list, so listed players carry a PlayerInfo.
            foreach (Player player in Players)
            {
                if (player.PlayerInfo.PlayerNetID == i_playerNetId)
                    return player;
            }
            return null;
        }

        public Player GetPlayerByID(int i_playerId)
        {
            // Same search, by local PlayerID instead of net ID.
            foreach (Player player in Players)
            {
                if (player.PlayerInfo.PlayerID == i_playerId)
                    return player;
            }
            return null;
        }
        /// <summary>
        /// Determines whether everyone is ready to start Recon.
        /// </summary>
        /// <returns></returns>
        public bool IsEveryoneReadyToStartRecon()
        {
            // Same counting as the mission check, except the host counts only when ready for
            // recon.
            int iNumReady = 0;
            foreach (Player player in Players)
            {
                if (!player.IsHost || player.IsReadyForRecon)
                {
                    if (!player.IsHost && !player.IsReadyForRecon)
                    {
                        if (player.IsReadyForMission)
                            iNumReady++;
                    }
                    else
                    {
                        iNumReady++;
                    }
                }
            }
            return PlayerManager.Singleton.Players.Count == iNumReady;
        }

        /// <summary>
        /// Renders this object.
        /// </summary>
        public override void Render()
        {
            base.Render();
        }

        /// <summary>
        /// Debug overlay that counts PlayerInfo entries with loaded saves and takes the fade state
        /// of the last local camera found, -1 if none, drawing it in green at (30, 30) with the
        /// spawned count and the sync flag.
        /// </summary>
        public void RenderOverDrapes()
        {
            // Don't render during map load (we might be in a bad render state).
            if (ContextManager.Singleton.Loading)
                return;

            Renderer renderer = Renderer.Singleton;

            int iSavesLoaded = 0;
            int iCamFadeState = -1;

            // Render debug strings..
            foreach (PlayerInfo playerInfo in PlayerManager.Singleton.Players)
            {
                if (playerInfo.Save != null && playerInfo.Save.Loaded)
                    iSavesLoaded++;

                if (playerInfo.IsLocalPlayer && playerInfo.Camera != null)
                    iCamFadeState = (int)playerInfo.Camera.Fader.Fadestate;
            }

            renderer.DrawText(new Vector2(30.0f, 30.0f), String.Format("Players Spawned: {0} Saves Loaded: {1} Synched: {2} Camera State: {3}", Players.Count, iSavesLoaded, PlayerManager.Singleton.Synched, iCamFadeState), Color.Green);
        }
        
        public override void RenderEditor()
        {
            base.RenderEditor();

            // When selected in the editor, a red circle of radius 5 marks each spawn offset
            // relative to the spawner.
            if (Selected)
            {
                Renderer renderer = Renderer.Singleton;

                // Render the spawn positions.
                foreach (PropertyVector2 vPos in PlayerOffsetPositions)
                {
                    renderer.DrawCircle(Position2D + vPos.Vector, 5, Color.Red);
                }
            }
        }
        
        #region Helper functions

        public void Cheat()
        {
            var input = Paris.System.Input.InputManager.Singleton.SomeonePressedStart(false);
            // None means no start press this frame.
            if (input == Paris.System.Input.ParisInputType.None) return;

            // In an offline camp, a new local player joins by pressing start.
            var scene = Scene2d.Active;
            var level = scene.TypeOfLevel;
            // Joining by start press works only in the HQ level, while not connected to a network
            // session and while PlayerManager has a free slot.
            if (level == Scene2d.LevelType.HQ && !NetworkManagerBase.Singleton.IsConnected)
            {
                if (PlayerManager.Singleton.Players.Count < PlayerManager.MAX_PLAYERS)
                {
                    // bValid becomes true when an existing player already uses this input, and in
                    // that case no player is added.
                    bool bValid = false;

                    // Only spawn if we aren't already playing.
                    foreach (PlayerInfo playerInfo in PlayerManager.Singleton.Players)
                    {
                        if (playerInfo.Input == input)
                            bValid = true;
                    }

                    if (!bValid)
                    {
                        Vector3 vPlayerPos = new Vector3(20.0f, 20.0f, 0.0f);

                        foreach (var gameObject in Scene2d.Active.GameObject2dList)
                        {
                            if (gameObject.m_gameObject is Player)
                                vPlayerPos = gameObject.m_gameObject.Position;
                        }
                        // Adds only the PlayerInfo for this input; SpawnPlayers creates Players
                        // for entries that have no matching Player.
                        PlayerManager.Singleton.AddPlayer(input);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the position the player should spawn at.
        /// </summary>
        /// <param name="i_iPlayerId">The player id.</param>
        /// <returns>
        /// The position.
        /// </returns>
        public Vector3 GetSpawnPosition(int i_iPlayerId)
        {   
            // In the HQ, a PlayerTent with a matching PlayerID decides the position; elsewhere, or
            // with no such tent, the slot's offset is added to the spawner position. The id
            // indexes PlayerOffsetPositions, so it must be below that list's count.
            if (Scene2d.Active.TypeOfLevel == Scene2d.LevelType.HQ)
            {
                PlayerTent tent = Scene2d.Active.GetGameObjectsOfType<PlayerTent>().FirstOrDefault(x => x.PlayerID == i_iPlayerId);
                if (tent != null)
                    return tent.Position;
            }

            return Position + new Vector3(PlayerOffsetPositions[i_iPlayerId].X, PlayerOffsetPositions[i_iPlayerId].Y, 0.0f);
        }

        /// <summary>
        /// Spawns the player in the player manager if the player is joining midgame it should be marked as such so we can take care of events that
        /// occur for spawning and synching up a mid game spawn.  This is also used for loading maps for camp / when at the start of a mission.
        /// </summary>
        private void SpawnPlayers(bool i_bIsNewMidGameSpawn, float i_fDeltaTime)
        {
            bool bWaitForSaveLoading = false;

            // iPlayersJoined starts at the spawned count and rises once per pass, so the loop runs
            // PlayerManager's count minus the spawned count times, even when entries are skipped.
            int iPlayersJoined = Players.Count;

            int iPlayerLookupStartPos = 0;

            while (iPlayersJoined < PlayerManager.Singleton.Players.Count)
            {
                iPlayersJoined++;

                // The search resumes after the last index found, so a skipped entry is not found
                // again in the same call; a result of MAX_PLAYERS means no unspawned entry
                // remains.
                int iFirstNonPlayingPlayer = FindFirstNonPlayingPlayer(iPlayerLookupStartPos);

                iPlayerLookupStartPos = iFirstNonPlayingPlayer + 1;

                if (iFirstNonPlayingPlayer == PlayerManager.MAX_PLAYERS)
                    continue;

                PlayerInfo newPlayerInfo = PlayerManager.Singleton.Players[iFirstNonPlayingPlayer];
                // A network save still loading flags the timed request below and defers this
                // player to a later Tick.
                if (newPlayerInfo.Save != null && newPlayerInfo.Save.NetworkSave && !newPlayerInfo.Save.Loaded)
                {
                    bWaitForSaveLoading = true;
                }

                if (newPlayerInfo.Save != null && newPlayerInfo.Save.NetworkSave && !newPlayerInfo.Save.Loaded)
                    continue;

                if (newPlayerInfo.Save != null && newPlayerInfo.Save.Loaded)
                {
                    // A loaded save is not enough; until PlayerManager is synched, the scene
                    // camera is held faded to black and nothing spawns.
                    if (PlayerManager.Singleton.Synched)
                    {
                        // Create camera if we need to
                        if (newPlayerInfo.IsLocalPlayer && newPlayerInfo.Camera == null)
                        {
                            newPlayerInfo.Camera = GetCamera();

                            // If the player is a mid game join we want to fade from black.
                            if (newPlayerInfo.PlayerNetID == 255)
                            {
                                newPlayerInfo.Camera.Fader.StartFade(0.0f, Color.Black);
                                newPlayerInfo.Camera.StartFadedOut = true;
                            }
                        }

                        // The save's player type indexes the template list, so type 2 picks
                        // PLAYER_TEMPLATES[2]; exosuit spawns ignore it.
                        string playerTemplate = ExosuitPlayerSpawn ? "ExosuitPlayer" : PlayerSettings.PLAYER_TEMPLATES[(int)((SaveGame)newPlayerInfo.Save).m_playerType];

                        // This check is important since we may add player to pool between
                        // map changes.
                        Player player = null;

                        // Net ID 255 spawns at the PlayerID's position without a GUID; any other
                        // net ID picks both the spawn position and the PlayerGUIDs entry.
                        if (newPlayerInfo.PlayerNetID == 255)
                        {
                            player = (Player)GameObjectPoolManager.Singleton.SpawnObject(playerTemplate, GetSpawnPosition(newPlayerInfo.PlayerID), false, false);
                        }
                        else
                        {
                            player = (Player)GameObjectPoolManager.Singleton.SpawnObject(playerTemplate, GetSpawnPosition(newPlayerInfo.PlayerNetID), PlayerManager.Singleton.PlayerGUIDs[newPlayerInfo.PlayerNetID]);
                        }

                        player.HorizontalFlipped = !FaceRightOnStart;

                        // Every spawn on a connected session tells the others this player is ready.
                        if (NetworkManagerBase.Singleton.IsConnected)
                            NetworkManagerBase.Singleton.PacketMan.Write((byte)PacketType.PlayerReady, newPlayerInfo.PlayerNetID, true);

                        // The PlayerInfo is set before the player is listed so list lookups can
                        // read it; UpdateTent then lets each PlayerTent refresh its door and
                        // animation.
                        player.SetPlayerInfo(newPlayerInfo);
                        Players.Add(player);

                        MessageSystem.Singleton.SendMessage(null, (int)MessageType.UpdateTent, null, false, false);

                        // We will wait until the level has loaded before spawning the mid game joining player.
                        if (i_bIsNewMidGameSpawn)
                            player.WaitForGameLoad();

                        if (i_bIsNewMidGameSpawn)
                            MessageSystem.Singleton.SendMessage(null, (int)MessageID.JoinGame, new JoinLeaveGameExtraInfo(newPlayerInfo), false, false);

                        // The host will need to tell this machine when to actually start synching up the 
                        if (newPlayerInfo.IsNetworkPlayer)
                        {
                            newPlayerInfo.Camera = null; // Remove the camera, the client will give us one.
                            if (i_bIsNewMidGameSpawn && NetworkManagerBase.Singleton.IsConnected && NetworkManagerBase.Singleton.IsHost)
                                NetworkManagerBase.Singleton.PacketMan.Write((byte)PacketType.PlayerReady, newPlayerInfo.PlayerNetID, true);
                        }
                    }
                    else
                    {
                        // While unsynched the active scene camera is faded to black.
                        if (Scene2d.Active.CurrentCamera != null)
                        {
                            Scene2d.Active.CurrentCamera.Fader.StartFade(0.0f, Color.Black);
                        }
                    }
                }
                else if (newPlayerInfo.IsLocalPlayer) // Local non network player (Normal map use only!)
                {
                    // A local player without a loaded save gets only a camera here and no Player;
                    // it stays unspawned and is revisited on each Tick.
                    if (newPlayerInfo.Camera == null)
                    {
                        newPlayerInfo.Camera = GetCamera();

                        if (newPlayerInfo.Save == null)
                        {
                            // The camera moves back by half its size plus the follow offset to
                            // centre the spawn point; a 640x360 camera with a zero offset moves by
                            // 320 and 180.
                            Vector2 vCamHalfSize = newPlayerInfo.Camera.Size / 2.0f + PlayerSettings.CAMERAFOLLOW_OFFSET;

                            // Camera follow will handle putting us in the correct place originally.
                            newPlayerInfo.Camera.Position = GetSpawnPosition(newPlayerInfo.PlayerID);

                            // Pain in the ass but works...
                            newPlayerInfo.Camera.Position2D -= vCamHalfSize;

                            newPlayerInfo.Camera.InitialPosition = newPlayerInfo.Camera.Position;
                            newPlayerInfo.Camera.ForceReset = true;
                            // The slot's character selection HUD goes on this camera and is joined
                            // with the PlayerInfo.
                            newPlayerInfo.Camera.HUD = m_characterSelection[newPlayerInfo.PlayerID];
                            m_characterSelection[newPlayerInfo.PlayerID].Join(newPlayerInfo);
                        }
                        else
                        {
                            // With a save still loading, the camera starts faded to black.
                            newPlayerInfo.Camera.Fader.StartFade(0.0f, Color.Black);
                            newPlayerInfo.Camera.StartFadedOut = true;
                        }
                    }
                }
            }

            // While any network save is missing, the delay drops by the frame time, and each time
            // it reaches zero a warning is logged, a message packet is sent and the delay returns
            // to 1; Reset's call passes 0 and never counts it down.
            if (bWaitForSaveLoading)
            {
                m_fRequestSaveDelay -= i_fDeltaTime;
                if (m_fRequestSaveDelay <= 0.0f)
                {
                    log.Warn("Missing network player save.");
                    m_fRequestSaveDelay = 1.0f;
                    NetworkManagerBase.Singleton.PacketMan.Write((byte)PacketType.Message, new MessageInfo(null, null, 1), false);
                }
            }
            
            // Disposed players are pruned from the end so RemoveAt does not shift unvisited
            // entries; a PlayerInfo still listed in PlayerManager then counts as unspawned on a
            // later pass.
            for (int p = Players.Count - 1; p >= 0; --p)
            {
                if (Players[p].Disposed)
                    Players.RemoveAt(p);
            }
        }

        /// <summary>
        /// Gets the camera.
        /// </summary>
        /// <returns></returns>
        private Paris.Engine.Scene.GameCamera2d GetCamera()
        {
            // Cameras come from the pool filled in Init and are placed at the spawner's position.
            return (Paris.Engine.Scene.GameCamera2d)GameObjectPoolManager.Singleton.SpawnObject("GameCamera\\GameCamera", Position, false, false);
        }

        /// <summary>
        /// Gets a player index to spawn..
        /// </summary>
        /// <returns>The player index if no index found PlayerManager::MAX_PLAYERS</returns>
        private int FindFirstNonPlayingPlayer(int i_playerLookupStartPos)
        {
            // Returns the first PlayerManager index at or after the start whose net ID matches no
            // spawned Player; the inner loop stops at the first match.
            for (int i = i_playerLookupStartPos; i < PlayerManager.Singleton.Players.Count; i++)
            {
                bool bPlaying = false;
                for (int j = 0; j < Players.Count && !bPlaying; j++)
                {
                    if (PlayerManager.Singleton.Players[i].PlayerNetID == Players[j].PlayerNetID)
                        bPlaying = true;
                }

                if (!bPlaying)
                {
                    return i;
                }
            }

            return PlayerManager.MAX_PLAYERS;
        }

        /// <summary>
        /// Removes the player.
        /// </summary>
        /// <param name="i_player">The player.</param>
        public void RemovePlayer(Player i_player)
        {
            // Null is ignored. The player is deactivated and removed from PlayerManager by
            // PlayerID, its camera stops following it and is deactivated without a HUD, and tents
            // refresh; the Player stays in Players here.
            if (i_player != null)
            {
                i_player.Active = false;

                PlayerManager.Singleton.RemovePlayer(i_player.PlayerInfo.PlayerID);

                if (i_player.Camera != null)
                {
                    i_player.Camera.RemoveFollow(i_player);
                    i_player.Camera.MustFrameActor = null;
                    i_player.Camera.Active = false;
                    i_player.Camera.HUD = null;
                    i_player.Camera = null;
                }

                MessageSystem.Singleton.SendMessage(null, (int)MessageType.UpdateTent, null, false, false);
            }
        }

        #endregion Helper functions
    }
}
