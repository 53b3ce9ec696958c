/*
 * Represents a player's camp tent: a placed object tied to a player slot whose door, ornament
 * overlay and animation follow that player's state. The Player is looked up through
 * PlayerSpawner.Singleton on each access, so without a spawner or a spawned player the tent shows
 * its inactive form. UpdateFromPlayer runs on Reset and on each UpdateTent, JoinGame or LeaveGame
 * message, which PlayerSpawner sends when it spawns or removes players.
 */
using NLog;
using Paris.Engine;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.GameObject;
using Paris.Engine.Messaging;
using Paris.Engine.System.Localisation;
using Paris.Game.Data;
using Paris.Engine.Save;
using System;
using Microsoft.Xna.Framework;

/**********************************************************************

Player Tent

The tent object.

<Scripts/Actor/Objects/PlayerTent.cs>
 Scripts/Actor/Objects/PlayerSpawner.cs
 Scripts/Actor/Objects/Player Objects/Player.cs>

**********************************************************************/
//------------------------------------------------------------------


namespace Paris.Game.Actor.Objects
{
    /// <summary>
    /// Player tent.
    /// </summary>
    public class PlayerTent : AnimatedGameObject
    {
        #region Fields

        /// <summary>
        /// Logger
        /// </summary>
        private static Logger log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Overlay owned by the tent and initialised, ticked, reset and uninitialised with it; it
        /// is hidden unless the player's save names an ornament with item info.
        /// </summary>
        private Paris.Engine.Graphics.Animations.AnimatedObject2d mOrnament =
            new Paris.Engine.Graphics.Animations.AnimatedObject2d();

        #region Properties

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [global::System.ComponentModel.Category("Instance")]
        [global::System.ComponentModel.Description("Player ID associated with this tent.")]
        public int PlayerID { get; set; }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance, GameObjectAttributes.CopyPastePolicies.Excluded)]
        [global::System.ComponentModel.Category("Instance")]
        [global::System.ComponentModel.Description("Handle to the destination door.")]
        public GameObjectHandle Door { get; set; }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [global::System.ComponentModel.Category("Class")]
        [global::System.ComponentModel.Description("Offset to place the door compared to the tent.")]
        public Vector2 DoorOffset { get; set; }
        
        public Player Player
        {
            // PlayerID is matched against the net IDs of spawned players; null when no spawner
            // exists.
            get { return PlayerSpawner.Singleton != null ? PlayerSpawner.Singleton.GetPlayerByNetID(PlayerID) : null; }
        }

        #endregion Properties

        #endregion Fields

        public PlayerTent()
        {
            PlayerID = 0;
            Door = GameObjectHandle.Invalid;
            DoorOffset = Vector2.Zero;

            mOrnament.AnimationSetPath = "2d\\Animations\\GameObjects\\Camp\\TentOrnaments\\Tentornaments";            
        }

        public override void Init()
        {
            base.Init();
            mOrnament.Init();

            // These three messages are the ones ProcessMessage answers by refreshing the tent.
            LinkMessage((int)MessageType.UpdateTent);
            LinkMessage((int)MessageID.JoinGame);
            LinkMessage((int)MessageID.LeaveGame);
        }

        public override void Uninit()
        {
            base.Uninit();
            mOrnament.Uninit();
        }

        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);
            mOrnament.Tick(i_fDeltaTime);
        }

        public override void Reset()
        {
            base.Reset();
            UpdateFromPlayer();
            mOrnament.Reset();
            mOrnament.Visible = false;
        }

        private void UpdateFromPlayer()
        {
            // Update the door..
            Door door = Door.To<Door>();
            if (door != null)
            {
                door.DestinationName = LocID.doorCamp;

                // The door is kept at DoorOffset from the tent on every refresh.
                door.Position2D = ParisMath.Offset(Position2D, DoorOffset);
                // The door is usable only while the tent's player is spawned and active.
                door.Active = Player != null && Player.Active;

                // Update the exit name to match the player name.
                Door exit = door.Exit.To<Door>();
                if (exit != null)
                {
                    // Without a player the name falls back to a 1-based label, so PlayerID 0 gives
                    // "Player #1", which localized string 855 then formats.
                    string playerName = Player != null ? Player.PlayerName : "Player #" + (PlayerID + 1);
                    string formattedString = String.Format(LocManager.Singleton.GetString(855), playerName);
                    exit.OverrideDestinationName = formattedString;
                }
            }
            else
            {
                log.Warn("Could not find door with id '{0}' in the registry.", Door.Id);
            }
            bool bActive = false;
            mOrnament.Visible = false;

            // Update the state of the tent.
            if (Player != null)
            {
                bActive = Player.Active;
                SaveGame save = Player.CurrentSave;

                // Initialise ornament to tent.
                if (save != null && save.TentOrnament != ItemType.None)
                {
                    OrnamentInfo info = ItemData.GetItemInfo<OrnamentInfo>(save.TentOrnament);
                    if(info != null)
                    {
                        mOrnament.Visible = true;
                        mOrnament.CurrentAnimation = (int)info.Animation;
                    }
                }
            }


            // Animations come in pairs per player: PlayerID 2 uses 4 when active and 5 when
            // inactive.
            int iAnim = PlayerID * 2;
            if (!bActive) iAnim += 1; // Set the inactive version of the animation.
            Animator.CurrentAnimation = iAnim;
        }

        public override void Render()
        {
            base.Render();
            mOrnament.SetPosition(Animator.Position2D);
            // The ornament follows the animator and draws at a priority 0.001 below the tent's.
            mOrnament.Render(this.GetRenderPriority() - 0.001f);
        }

        public override void ProcessMessage(Paris.Engine.ParisObject i_sender, int i_messageType, MessageExtraInfo i_param)
        {
            base.ProcessMessage(i_sender, i_messageType, i_param);

            switch (i_messageType)
            {
                case (int)MessageID.JoinGame:
                case (int)MessageID.LeaveGame:
                case (int)MessageType.UpdateTent:
                    UpdateFromPlayer();
                    break;
            }
        }

        public override void RenderEditor()
        {
            base.RenderEditor();

            Door door = Door.To<Door>();
            if (door != null)
            {
                door.Position2D = ParisMath.Offset(Position2D, DoorOffset);
                // In the editor the door keeps its offset and takes the priority one above the
                // tent's.
                door.InstancePriority = (PrioritySettings.Priority)((int)ObjectPriority + 1);
            }
        }
    }
}
