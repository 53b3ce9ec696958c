/*
 * Runs the character-select screen, where up to four players join and ready up before play starts.
 * Init sets up four cameras, reusing ones the scene already has and spawning the rest from a pool,
 * and gives each its own selection HUD for its slot index. Each Tick does one of three things. It
 * goes back to the main menu when no players remain. It leaves once the save system and every
 * camera HUD report ready. Otherwise it lets a new input device join. Uninit clears the players'
 * camera references so none keeps one from this screen.
 */
using System;
using Paris.Engine.Scene;
using Paris.Engine.Scene.HUD;
using Paris.Engine.Context;
using Paris.Game.Actor;
using Paris.Engine.System;
using Paris.Engine.Save;
using Paris.System.Input;
using Paris.Engine.System.Networking;
using Paris.Game.Data;
using System.Linq;
using Paris.Engine;
using Microsoft.Xna.Framework;
using Paris.Engine.Controller;

namespace Paris.Game.Menu
{
    public class CharacterSelection : Scene2d
    {
        public override void Init()
        {
            base.Init();

            // The pool holds four cameras, matching the four HUD slots built below.
            GameObjectPoolManager.Singleton.AddPool("GameCamera\\GameCamera", 4);
            // For example, if the scene already has two cameras, slots 0 and 1 reuse them and
            // slots 2 and 3 are spawned and added.
            for (int camIdx = 0; camIdx < 4; camIdx++)
            {
                GameCamera2d camera;
                if (camIdx < GameCameras.Count)
                {
                    camera = GameCameras[camIdx];
                }
                else
                {
                    camera = (GameCamera2d)GameObjectPoolManager.Singleton.SpawnObject("GameCamera\\GameCamera", Vector3.Zero, false, false);
                }
                // Each slot gets a fresh HUD for its index, even on a reused camera. Tick casts
                // every camera's HUD to this type, so a camera without it would throw there.
                camera.HUD = new CharacterSelectionMenuHUD(false, camIdx);
                camera.HUD.Init();
                camera.HUD.Reset();

                // Only spawned cameras are added, so reused ones are not registered twice.
                if (GameCameras.Count <= camIdx)
                    AddCamera(camera);
            }
            UpdateCameras();
        }

        public override void Uninit()
        {
            base.Uninit();
            foreach (PlayerInfo player in PlayerManager.Singleton.Players)
            {
                player.Camera = null;
            }
        }

        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);

            // If every player has left, the screen returns to the main menu and skips the ready
            // check for this frame.
            if (PlayerManager.Singleton.Players.Count == 0)
            {
                ContextManager.Singleton.SwitchToContext(typeof(MainMenu).AssemblyQualifiedName, 1, Color.Black  );
                return;
            }
            // Readiness starts from the save system's state, so a save that is not ready holds
            // everyone back even when all HUDs are ready.
            bool IsEveryoneReady = SaveSystemBase.Singleton.Ready;
            foreach (GameCamera2d cam in Scene2d.Active.GameCameras)
            {
                if (!((CharacterSelectionMenuHUD)cam.HUD).IsReady)
                {
                    IsEveryoneReady = false;
                }
            }
            if (IsEveryoneReady)
            {
                // Offline play shows the intro cutscene while the host's first cutscene (the
                // prologue the intro mission plays and marks seen) is still just unlocked;
                // otherwise the game goes to HQ.
                if (NetworkManager.Singleton.IsConnected == false && ((SaveGame)PlayerManager.Singleton.HostPlayer.Save).CutsceneLockState[0] == LockState.JustUnlocked)
                {
                    ContextManager.Singleton.SwitchToContext("2d\\Level\\Scene2d\\Intro", 1, Color.Black, false, false, (BaseController)null);
                }
                else
                {
                    
                   MissionData.GoToHQ(false);
                   ((GameContextManager)ContextManager.Singleton).LoadingType = ContextManager.LoadingAnimType.Normal;
                }
            }
            else if (PlayerManager.Singleton.Players.Count < 4)
            {
                ParisInputType type = InputManager.Singleton.SomeonePressedA(false, true);
                if (type != ParisInputType.None)
                {
                    // A device already tied to a player is ignored, so pressing A again on the
                    // same input never adds a second player.
                    Boolean inputAlreadyPlaying = false;
                    foreach (PlayerInfo player in PlayerManager.Singleton.Players)
                    {
                        if (player.Input == type)
                            inputAlreadyPlaying = true;
                    }
                    if (!inputAlreadyPlaying)
                        PlayerManager.Singleton.AddPlayer(type);
                }
            }
        }
    }
}
