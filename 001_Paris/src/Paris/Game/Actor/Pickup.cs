/*
 * Implements a world item that players collect, with a state machine that runs Idle (falling,
 * bouncing, blinking and offering itself to nearby players), then PickedUp, then Dead. Each Idle
 * tick, every player whose collision box touches the pickup zone is told the pickup is available.
 * The host accepts a Pickup message, records the player and switches to PickedUp, which broadcasts
 * the item list and HP to all listeners. WritePacket and ReadPacket mirror each other to sync the
 * item list, optional shield HP and the picking player. Init must run before Tick, Reset or
 * Render, since those use the per-item animation objects and minimap icons it sets up.
 */
namespace Paris.Game.Actor
{
    using global::System.ComponentModel;
    using Microsoft.Xna.Framework;
    using Paris.Engine;
    using Paris.Engine.Audio;
    using Paris.Engine.Graphics;
    using Paris.Engine.Graphics.Animations;
    using Paris.Engine.Messaging;
    using Paris.Engine.Physic;
    using Paris.Engine.Scene;
    using Paris.Engine.System.Networking;
    using Paris.Game.Actor.Objects;
    using Paris.Game.Data;
    using Paris.System.FSM;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Content;
    using System;
    using global::System.IO;

    public class Pickup:Actor2d
    {
        /// <summary>
        /// State indices for the pickup's FSM, registered in the same order by AddStates.
        /// </summary>
        protected enum States
        {
            Idle = 0,

            PickedUp ,

            Dead ,

            Count ,

            /// <summary>
            /// Custom equals Count (3), so a derived class can number its extra states from there
            /// without clashing with the three base states.
            /// </summary>
            Custom = Count
        }

        /// <summary>
        /// Payload sent to all listeners when the pickup is taken: the item list, the player who
        /// took it and the stored HP.
        /// </summary>
        public class PickupMessageInfo : MessageExtraInfo
        {
            public ItemType[] m_itemTypes;
            public Player m_player;
            public float m_fHP;
        }

        private const string MINIMAP_SUPPLY_ICON = @"2d\Animations\Menu\ItemMapIcon\Itemmapicon";
        private const string MINIMAP_MATERIAL_ICON = @"2d\Animations\Menu\MaterialMapIcon\Materialmapicon";
        public const string PICKUP_TEMPLATE = @"Pickup\Pickup";

        /// <summary>
        /// Offset of 16 units upward on Y.
        /// </summary>
        public static readonly Vector3 PICKUP_DROP_OFFSET = new Vector3(0, -16, 0);

        /// <summary>
        /// Caps the fall speed set up in StateIdle, which is also the largest speed a first bounce
        /// can start from.
        /// </summary>
        private const float PICKUP_FALL_SPEED = 480.0f;
        private const float PICKUP_ACCELERATION = 1090.0f;
        private const float PICKUP_SPEED = 50.0f;
        /// <summary>
        /// The blink timer wraps at 1.6 seconds, so the value above this threshold covers only the
        /// last 0.1 seconds of each cycle.
        /// </summary>
        private const float PICKUP_BLINK = 1.5f;

        private const float SHAKE_FRAME_DURATION = 0.05f;
        /// <summary>
        /// Eight alternating one-pixel horizontal offsets; at SHAKE_FRAME_DURATION each, a full
        /// shake lasts about 0.4 seconds.
        /// </summary>
        private static readonly Vector2[] SHAKE_OFFSET = new Vector2[]
        {
            new Vector2(-1,0),
            new Vector2(+1,0),
            new Vector2(-1,0),
            new Vector2(+1,0),
            new Vector2(-1,0),
            new Vector2(+1,0),
            new Vector2(-1,0),
            new Vector2(+1,0)
        };
        /// <summary>
        /// Largest downward speed seen since the last landing, used as the next bounce's launch
        /// speed.
        /// </summary>
        private float m_bounceSpeed;


        /// <summary>
        /// Relative to the pickup's position, so the default is a 32 by 32 box centred on it.
        /// </summary>
        private Rectangle m_pickupZone = new Rectangle(-16, -16, 32, 32);//default zone
        protected ItemType[] m_itemType = null;
        /// <summary>
        /// One animation object per item slot; SetItem fills up to four slots, and in the
        /// multi-item case the slot is picked by player network ID.
        /// </summary>
        private AnimatedObject2d[] m_pickupAnimObject = new AnimatedObject2d[4];
        /// <summary>
        /// Set on the host when a pickup must be sent to other peers, and cleared once WritePacket
        /// has sent it; StatePickedUp waits on it before moving to Dead.
        /// </summary>
        private bool m_bUpdateNetwork = false;
        protected Player m_playerPickup = null;
        /// <summary>
        /// Index into SHAKE_OFFSET, or -1 when not shaking.
        /// </summary>
        private int m_shakeFrame = -1;
        private float m_fShakeTimer = 0;

        private float m_fHP = 0;

        private float m_blinkTimer = 0;

        private AnimatedObject2d m_minimapIconSupply = new AnimatedObject2d();
        private AnimatedObject2d m_minimapIconMaterial = new AnimatedObject2d();

        public Pickup()
        {

        }

        public virtual ItemType[] PickupType
        {
            get
            {
                return m_itemType;
            }
        }

        public float HP
        {
            get
            {
                return m_fHP;
            }
            set
            {
                m_fHP = value;
            }
        }

        /// <summary>
        /// Becomes true only after a networked pickup and false again after the next WritePacket.
        /// </summary>
        public override bool ShouldUpdateNetwork
        {
            get
            {
                return m_bUpdateNetwork;
            }
        }

        /// <summary>
        /// The PickedUp transition is sent reliably so peers do not miss the item being taken.
        /// </summary>
        public override bool SendReliable
        {
            get
            {
                if (m_fsm.IsInState((int)States.PickedUp))
                    return true;
                else
                    return base.SendReliable;
            }
        }

        /// <summary>
        /// When false, the pickup draws through the base Animator and the per-slot animation
        /// objects are never created or used.
        /// </summary>
        protected virtual bool IsRandomLoot
        {
            get
            {
                return true;
            }
        }

        public override GameRenderPriority.GamePriority GamePriority
        {
            get
            {
                return GameRenderPriority.GamePriority.Pickups;
            }
        }

        /// <summary>
        /// Keeps the slot animation objects at the new position plus AnimationOffset.
        /// </summary>
        public override Vector3 Position
        {
            set
            {
                base.Position = value;

                if (IsRandomLoot)
                {
                    for (int i = 0; i < 4; ++i)
                    {
                        if (m_pickupAnimObject[i] != null)
                            m_pickupAnimObject[i].SetPosition(value + AnimationOffset);
                    }
                }
            }
        }

        /// <summary>
        /// Derived pickups can return false to turn off the landing bounce in StateIdle.
        /// </summary>
        public virtual bool Bounce { get { return true; } }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class")]
        [Description("Pickup zone")]
        public Rectangle PickupZone
        {
            get { return m_pickupZone; }
            set { m_pickupZone = value; }
        }

        public bool ShowMaterialMinimap { get; set; }

        public override void Init()
        {
            base.Init();

            // The slot objects share the Animator's animation set so SetItem can choose a per-item
            // pickup animation by index.
            if (IsRandomLoot)
            {
                for (int i = 0; i < 4; ++i)
                {
                    m_pickupAnimObject[i] = new AnimatedObject2d();
                    m_pickupAnimObject[i].AnimationSetPath = Animator.AnimationSetPath;
                    m_pickupAnimObject[i].Init();
                    m_pickupAnimObject[i].SetPosition(Position + AnimationOffset);
                }
            }

            // The minimap icons are set up for every pickup, random loot or not, because
            // RenderMinimap may draw them either way.
            m_minimapIconSupply.AnimationSetPath = MINIMAP_SUPPLY_ICON;
            m_minimapIconMaterial.AnimationSetPath = MINIMAP_MATERIAL_ICON;
            m_minimapIconSupply.Init();
            m_minimapIconMaterial.Init();
        }

        public override void Uninit()
        {
            // Null checks guard against Uninit running on an object whose Init never created the
            // slots.
            if (IsRandomLoot)
            {
                for (int i = 0; i < 4; ++i)
                {
                    if (m_pickupAnimObject[i] != null)
                        m_pickupAnimObject[i].Uninit();
                }
            }
            base.Uninit();
        }

        /// <summary>
        /// The states are added in the same order as the States values so that their integer IDs
        /// match.
        /// </summary>
        protected override void AddStates()
        {
            base.AddStates();
            m_fsm.AddState(StateIdle);
            m_fsm.AddState(StatePickedUp);
            m_fsm.AddState(StateDead);
        }

        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);

            // No null check here: this relies on Init having created all four slot objects.
            if (IsRandomLoot)
            {
                for (int i = 0; i < 4; ++i)
                    m_pickupAnimObject[i].Tick(i_fDeltaTime);
            }

            // Pickups can be offered only while Idle; once PickedUp or Dead, players stop being
            // notified.
            if (m_fsm.IsInState((int)States.Idle))
            {
                Rectangle wRect = GetPickupZone();

                // Each player is notified every frame it overlaps, and more than one player can be
                // notified in the same frame.
                foreach (Player player in PlayerSpawner.Singleton.Players)
                {
                    if (player.BodyComponent != null)
                    {
                        // Example: a pickup at (100, 200) with the default zone tests against the
                        // world rectangle X 84, Y 184, 32 by 32.
                        if (player.BodyComponent.GetCollisionAtWorldPos().Intersects(wRect) ||
                            player.BodyComponent.GetCollisionAtWorldPos().Contains(wRect))
                        {
                            player.SetPickupAvailable(this);
                        }
                    }
                }
            }

            // Each time the timer reaches zero the frame advances; after frame 7 expires the index
            // reaches 8 and resets to -1, which ends the shake.
            if (m_shakeFrame >= 0)
            {
                m_fShakeTimer -= i_fDeltaTime;

                if (m_fShakeTimer <= 0)
                {
                    m_fShakeTimer = SHAKE_FRAME_DURATION;
                    ++m_shakeFrame;

                    if (m_shakeFrame >= SHAKE_OFFSET.Length)
                        m_shakeFrame = -1;
                }
            }

            //update minmap icons
            m_minimapIconSupply.Tick(i_fDeltaTime);
            m_minimapIconMaterial.Tick(i_fDeltaTime);
        }

        /// <summary>
        /// Packet layout: byte item count, one Int32 per item, an optional float HP, the byte
        /// network ID of the picker, then the base data; ReadPacket must read these in the same
        /// order.
        /// </summary>
        public override void WritePacket(BinaryWriter i_packetWriter)
        {
            // The count is stored as a byte, so the format holds at most 255 entries.
            i_packetWriter.Write((byte)m_itemType.Length);
            for (int index = 0; index < m_itemType.Length; ++index)
            {
                i_packetWriter.Write((int)m_itemType[index]);
            }

            // HP is written only for a single RiotShieldItem, and ReadPacket uses the same test to
            // decide whether to read it.
            if ((m_itemType.Length == 1) && (m_itemType[0] == ItemType.RiotShieldItem))
                i_packetWriter.Write((float)HP);

            // With no picker, -1 is cast to a byte and sent as 255.
            i_packetWriter.Write((byte)((m_playerPickup != null) ? m_playerPickup.PlayerInfo.PlayerNetID : -1));
            base.WritePacket(i_packetWriter);
            // Clearing this lets StatePickedUp go on to Dead once the pickup has been sent.
            m_bUpdateNetwork = false;
        }

        /// <summary>
        /// Rebuilds the item array from the stream, then applies it through SetItem so the slot
        /// animations match what the host sent.
        /// </summary>
        public override bool ReadPacket(BinaryReader i_packetReader)
        {
            byte iPackagesLen = i_packetReader.ReadByte();
            m_itemType = new ItemType[iPackagesLen];
            for (int index = 0; index < m_itemType.Length; ++index)
            {
                m_itemType[index] = (ItemType)i_packetReader.ReadInt32();
            }

            if ((m_itemType.Length == 1) && (m_itemType[0] == ItemType.RiotShieldItem))
                HP = (i_packetReader.ReadSingle());

            SetItem(m_itemType);

            // The picker ID is resolved through PlayerSpawner, and the result is stored even when
            // no player was picked.
            byte iPlayerPickupNetworkID = i_packetReader.ReadByte();
            m_playerPickup = PlayerSpawner.Singleton.GetPlayerByNetID(iPlayerPickupNetworkID);

            return base.ReadPacket(i_packetReader);
        }

        /// <summary>
        /// Draws up to two icons on the minimap, and only while the pickup is still Idle and its
        /// minimap position falls inside the given zone.
        /// </summary>
        public override void RenderMinimap(Rectangle i_zone, float i_fScale)
        {
            base.RenderMinimap(i_zone, i_fScale);
            // The supply icon is used when the first item is a shock bomb or C4.
            if (m_itemType != null && m_itemType.Length > 0 && (m_itemType[0] == ItemType.ShockBombItem || m_itemType[0] == ItemType.C4Item) &&
                m_fsm.IsInState((int)States.Idle))
            {
                Vector2 vConvertedPos = GetMinimapConvertedPos(i_fScale);
                if (i_zone.Contains((int)vConvertedPos.X, (int)vConvertedPos.Y))
                {
                    m_minimapIconSupply.SetPosition(vConvertedPos);
                    m_minimapIconSupply.Render();
                }
            }

            // The material icon depends only on the ShowMaterialMinimap flag, which Reset turns
            // off.
            if (m_itemType != null && m_itemType.Length >= 0 && ShowMaterialMinimap && m_fsm.IsInState((int)States.Idle))
            {
                Vector2 vConvertedPos = GetMinimapConvertedPos(i_fScale);
                if (i_zone.Contains((int)vConvertedPos.X, (int)vConvertedPos.Y))
                {
                    m_minimapIconMaterial.SetPosition(vConvertedPos);
                    m_minimapIconMaterial.Render();
                }
            }
        }

        /// <summary>
        /// Chooses how to draw from the item list: the base animator, one shared slot, or a
        /// per-player slot for the player the camera follows. The shake offset is added in every
        /// case.
        /// </summary>
        public override void Render()
        {
            // StatePickedUp disables the body, so a taken pickup stops drawing here.
            if (BodyComponent != null && !BodyComponent.Enabled)
                return;

            // With no items, or when not random loot, the base Animator is drawn, placed at the
            // shaken position.
            if (m_itemType == null || m_itemType.Length == 0 || !IsRandomLoot)
            {
                Animator.SetPosition(Position2D + (m_shakeFrame == -1 ? Vector2.Zero : SHAKE_OFFSET[m_shakeFrame]));
                base.Render();
            }
            else if( m_itemType.Length == 1)
            {
                // One item means every player sees slot 0.
                AnimatedObject2d animObj = m_pickupAnimObject[0];
                if (animObj != null)
                {
                    animObj.SetPosition(Position2D + (m_shakeFrame == -1 ? Vector2.Zero : SHAKE_OFFSET[m_shakeFrame]));
                    // The fourth argument is 1 only while the blink timer is between 1.5 and 1.6
                    // seconds, and 0 otherwise.
                    animObj.Render(GetRenderPriority(), animObj.CurrentAnimation, animObj.CurrentFrameID, m_blinkTimer > PICKUP_BLINK?1:0, Color.White);
                }
            }
            else if (Scene2d.Active.CurrentCamera.Followers.Count > 0
                )
            {
                // With several items, each client draws the slot for the player followed by its
                // camera; slots holding ItemType.None are not drawn.
                Player pPlayer = (Player)Scene2d.Active.CurrentCamera.Followers[0];
                if (pPlayer != null
                    && pPlayer.PlayerNetID < m_itemType.Length //Temp while one for all
                    && m_itemType[(byte)pPlayer.PlayerNetID] != ItemType.None
                    )
                {
                    AnimatedObject2d animObj = m_pickupAnimObject[(byte)pPlayer.PlayerNetID];
                    if (animObj != null)
                    {
                        animObj.SetPosition(Position2D + (m_shakeFrame == -1 ? Vector2.Zero : SHAKE_OFFSET[m_shakeFrame]));
                        
                        animObj.Render(GetRenderPriority(), animObj.CurrentAnimation, animObj.CurrentFrameID, 
                            m_blinkTimer > PICKUP_BLINK?1:0, Color.White);
                    }
                }
            }
        }

        /// <summary>
        /// Returns a pooled or reused pickup to a fresh Idle state: collision type restored, icons
        /// and slots reset, shake cleared.
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            BodyComponent.CollisionType = CollisionMask.PICKUP;

            m_minimapIconSupply.Reset();
            m_minimapIconMaterial.Reset();

            ShowMaterialMinimap = false;
            if (IsRandomLoot)
            {
                for (int i = 0; i < 4; ++i)
                {
                    m_pickupAnimObject[i].Reset();
                    m_pickupAnimObject[i].SetPosition(Position + AnimationOffset);
                }
            }

            m_shakeFrame = -1;
            // Entering Idle runs its constructor step, which reactivates the pickup and resets its
            // motion and blink timers.
            m_fsm.SetState((int)States.Idle);
        }

        /// <summary>
        /// In the editor, the selected pickup shows its pickup zone in green at its world position.
        /// </summary>
        public override void RenderEditor()
        {
            base.RenderEditor();

            if (Selected)
            {
                Renderer renderer = Renderer.Singleton;
                Vector2 iPos = Position2D;

                Rectangle iPickupZone = PickupZone;
                iPickupZone.X += (int)iPos.X;
                iPickupZone.Y += (int)iPos.Y;

                renderer.DrawRectangle(iPickupZone, Color.Green);
            }
        }

        /// <summary>
        /// The body collides only with players and with AI playfield tiles, which is what
        /// StateIdle's landing check uses.
        /// </summary>
        public override void CreateBody()
        {
            base.CreateBody();
            BodyComponent.CollisionType = CollisionMask.PICKUP;
            BodyComponent.CollideWith = CollisionMask.PLAYER;
            BodyComponent.CollideWithTiles = PlayfieldMask.AI;
        }

        /// <summary>
        /// Only the host acts on a Pickup request, and only while the pickup is active and not
        /// already taken, so a second request is ignored.
        /// </summary>
        public override void ProcessMessage(ParisObject i_sender, int i_messageType, MessageExtraInfo i_param)
        {
            base.ProcessMessage(i_sender, i_messageType, i_param);

            if ((MessageType)i_messageType == MessageType.Pickup)
            {
                if (NetworkManagerBase.Singleton.IsHost
                    && Active
                    && (m_fsm.CurrentState != (int)States.PickedUp)
                    )
                {
                    m_playerPickup = (Player)i_sender;
                    // A network update is needed only when connected with other peers present;
                    // otherwise StatePickedUp goes straight to Dead on its next tick.
                    m_bUpdateNetwork = NetworkManagerBase.Singleton.IsConnected && NetworkManagerBase.Singleton.ImNotAlone;
                    m_fsm.ChangeState((int)States.PickedUp);
                }
            }
        }

        /// <summary>
        /// Moves the relative PickupZone to world space using the current 2D position.
        /// </summary>
        private Rectangle GetPickupZone()
        {
            Vector2 iPos = Position2D;

            Rectangle iPickupZone = PickupZone;
            iPickupZone.X += (int)iPos.X;
            iPickupZone.Y += (int)iPos.Y;
            return iPickupZone;
        }

        /// <summary>
        /// Stores the items and, for random loot, sets each of the first four slots: ItemType.None
        /// hides the slot, and any other item shows the pickup animation that ItemData gives for
        /// it.
        /// </summary>
        public void SetItem(ItemType[] i_itemType)
        {
            m_itemType = i_itemType;
            if (IsRandomLoot)
            {
                for (int k = 0; k < i_itemType.Length && k < m_pickupAnimObject.Length;++k )
                    if (i_itemType[k] == ItemType.None)
                    {
                        m_pickupAnimObject[k].Visible = false;
                    }
                    else
                    {
                        m_pickupAnimObject[k].CurrentAnimation = (int)ItemData.GetItemInfo(i_itemType[k]).PickupAnim;
                        m_pickupAnimObject[k].Visible = true;
                    }
            }
        }

        /// <summary>
        /// Starts the shake from its first offset; Tick then advances it.
        /// </summary>
        private void Shake()
        {
            m_shakeFrame = 0;
            m_fShakeTimer = SHAKE_FRAME_DURATION;
        }

        /// <summary>
        /// Picks the player's item (the single item, or the one at the player's network ID) and
        /// refuses only when it is a supply item the backpack cannot take, in which case the pickup
        /// shakes.
        /// </summary>
        public virtual bool DoPickup(Player i_player)
        {
            ItemType itemType = m_itemType.Length==1?m_itemType[0]:m_itemType[i_player.PlayerNetID];
            SupplyItemInfo supplyItemInfo = ItemData.GetItemInfo<SupplyItemInfo>(itemType);
            if (supplyItemInfo != null &&
                !i_player.CanAddToBackpack(itemType, false, HP)
                )
            {//Limit reached, cant pickup ammo
                Shake();
                return false;
            }
            return true;
        }

        private void PlaySound()
        {
            
        }
#region **** FSM ****

        #region StateIdle
        /// <summary>
        /// Active (check zones)
        /// </summary>
        /// <param name="i_stateStep">The i_state step.</param>
        /// <param name="i_fDeltaTime">The Time since the last update.</param>
        public virtual void StateIdle(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            // Constructor resets motion and timers on entering Idle; Tick runs the blink timer and
            // the landing bounce.
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        Active = true;
                        BodyComponent.Displacement.Speed = Vector3.Zero;
                        // Only downward speed is capped (at PICKUP_FALL_SPEED), so gravity-style
                        // falling tops out at 480.
                        BodyComponent.Displacement.MaxSpeed = new Vector3(0, PICKUP_FALL_SPEED, 0);
                        BodyComponent.Displacement.Acceleration = new Vector3(PICKUP_ACCELERATION, PICKUP_ACCELERATION, 0);
                        m_blinkTimer = 0;
                        m_bounceSpeed = 0;
                        break;
                    }
                case FSM.StateStep.Tick:
                    {
                        // The timer runs from 0 to just past 1.6 seconds and then wraps, giving
                        // Render's blink threshold a steady cycle.
                        m_blinkTimer += i_fDeltaTime;
                        if (m_blinkTimer > 1.6f)
                            m_blinkTimer = 0;

                        // Keeps the peak downward speed during the fall so the bounce can start
                        // from it.
                        if (BodyComponent.Displacement.Speed.Y > m_bounceSpeed)
                            m_bounceSpeed = BodyComponent.Displacement.Speed.Y;

                        if (Bounce && BodyComponent.Displacement.MaxSpeed.Y > 0
                            )
                        {
                            // A landing is a playfield collision pushing upward (negative Y).
                            if (BodyComponent.CollidingWithPlayfield && BodyComponent.PlayfieldCollision.Y < 0.0f)
                            {
                                if (m_bounceSpeed > 0.2f)
                                {
                                    // Each landing keeps 70% of the peak speed: a fall at 480
                                    // bounces up at 336, then about 235, 165 and so on, until it
                                    // drops to 0.2 or below and stops.
                                    m_bounceSpeed = m_bounceSpeed * 0.7f;
                                    BodyComponent.Displacement.Speed = Vector3.UnitY * -m_bounceSpeed;
                                    // The bounce sound plays only for visible fruit pickups still
                                    // bouncing faster than PICKUP_SPEED.
                                    if (IsVisibleOnScreen &&
                                        m_bounceSpeed > PICKUP_SPEED &&
                                        PickupType != null && (PickupType[0] == ItemType.Papaya || PickupType[0] == ItemType.DragonFruit))
                                        AudioManager.Singleton.PlaySound(88);
                                }
                            }
                        }
                        break;
                    }
                case FSM.StateStep.Destructor:
                    {
                        break;
                    }
            }
        }
        #endregion

        #region StatePickedUp
        /// <summary>
        /// Picked up by a player (send message)
        /// </summary>
        /// <param name="i_stateStep">The i_state step.</param>
        /// <param name="i_fDeltaTime">The Time since the last update.</param>
        public virtual void StatePickedUp(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        // Disabling the body stops both drawing and collisions for the taken
                        // pickup.
                        BodyComponent.Enabled = false;
                        PlaySound();
                        if (m_playerPickup != null)
                        {
                            PickupMessageInfo info = new PickupMessageInfo();
                            info.m_player = m_playerPickup;
                            info.m_itemTypes = m_itemType;
                            info.m_fHP = HP;
                            // Sent only when a player was recorded, so receivers get the picker,
                            // the items and HP.
                            SendMessageAll((int)MessageType.Pickup, info);
                        }
                        break;
                    }
                case FSM.StateStep.Tick:
                    {
                        // Waits until WritePacket has sent the pickup to peers, or until no other
                        // peer remains, before moving to Dead.
                        if (!m_bUpdateNetwork || !NetworkManagerBase.Singleton.ImNotAlone)
                        {
                            m_bUpdateNetwork = false;
                            m_fsm.SetState((int)States.Dead);
                        }
                        break;
                    }
                case FSM.StateStep.Destructor:
                    {
                        break;
                    }
            }
        }
        #endregion

        #region StateDead
        /// <summary>
        /// Disable and wait for cleanup
        /// </summary>
        /// <param name="i_stateStep">The i_state step.</param>
        /// <param name="i_fDeltaTime">The Time since the last update.</param>
        public virtual void StateDead(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        // Inactive pickups are skipped by ProcessMessage and reactivated only when
                        // Reset returns them to Idle.
                        Active = false;
                        break;
                    }
                case FSM.StateStep.Tick:
                    {
                        break;
                    }
                case FSM.StateStep.Destructor:
                    {
                        break;
                    }
            }
        }
#endregion
#endregion
    }
}
