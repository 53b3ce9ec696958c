/*
 * Holds the player's message handling and core actions: healing, jumping, taking damage, picking
 * up items, choosing inventory slots, calling in supplies, and setting up or resetting the player
 * for a mission. ProcessMessage is the entry point for game messages. It routes each message type
 * to state flags, to the camera zone and offset, to stored references to nearby doors, elevators
 * and infirmaries, or to actions such as HealPlayer and PickupItem. SetPlayerInfo binds the player
 * to its HUD, camera, network identity and inventory once it is known who controls it. Reset
 * restores per-life state and picks the starting FSM state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Paris;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.System;
using Paris.Engine.System.Networking;
using Paris.Engine.Audio;
using Paris.Engine.System.Achievements;
using Paris.Engine.Save;
using Paris.Engine.Messaging;
using Paris.Engine.Scene;
using Paris.Engine.Types;
using Paris.Engine.Effects;
using Paris.Engine.Physic;
using Paris.System.Input;

using Paris.Game.Actor.Objects;
using Paris.System.Utilities;
using Paris.Game.Data;
using Paris.Game.System.Network.Packets;
using Paris.Game.HUD;
using Paris.Game.Actor.Projectiles;
using Paris.Menu;
using Paris.Engine.Menu;

using Paris.Damage;

namespace Paris.Game.Actor
{
    public partial class Player : Character
    {
        //------------------------------------------------------------------------
        #region Actions

        public void HealPlayer(float regenValue, bool selfHeal)
        {
            // AL DENTE + HUNGER + GOURMET
            float l_bonus = 1.0f;
            // Each mod effect's cumulative value adds to a 1.0 multiplier, so a regen of 20 with
            // effects summing to 0.5 heals (int)(20 * 1.5) = 30 HP.
            l_bonus += Invntry.GetModFXCumulativeValue(ModFX.AlDente);
            l_bonus += Invntry.GetModFXCumulativeValue(ModFX.Hunger);
            l_bonus += Invntry.GetModFXCumulativeValue(ModFX.Gourmet);
            
            // The clamp keeps the truncated heal from being negative, so a heal can never lower
            // HP.
            int finalHP = ParisMath.Clamp((int)(regenValue * l_bonus), 0, Int32.MaxValue);
            HP += finalHP;

            // Only a heal the player gave themselves is shared. Teammates receiving the TeamHeal
            // message call HealPlayer with selfHeal false, so the pulse is not passed on again.
            if (selfHeal && Invntry.HasModFX(ModFX.Generous))
            {
                //share a healing pulse with the team
                PacketTeamHeal.TeamHealExtraInfo teamHealInfo = new PacketTeamHeal.TeamHealExtraInfo();
                // The amount shared is the healer's bonus-adjusted value, not the raw regen value.
                teamHealInfo.HP = finalHP;
                teamHealInfo.Healer = this;
                // The local message carries the healer as Healer, so ProcessMessage can skip
                // healing the sender a second time.
                MessageSystem.Singleton.SendMessage(this, (int)MessageType.TeamHeal, teamHealInfo);

                if (PlayerInfo.IsLocalPlayer)
                {
                    // Only the local instance writes the packet, so each remote peer gets one
                    // TeamHeal per heal and not one from every copy of the player.
                    NetworkManagerBase.Singleton.PacketMan.Write((byte)GamePacketType.TeamHeal, teamHealInfo, true);
                }
            }

            // The heal effect is spawned at a fixed offset from the player and linked to them, so
            // it follows the player while it plays.
            Paris.Engine.Effects.FX fx = GameObjectPoolManager.Singleton.SpawnObject("FX\\HealFX", this.Position + PlayerSettings.HEALFX_OFFSET, false, false) as Paris.Engine.Effects.FX;
            if (fx != null)
            {
                fx.Link = this;
            }

            ApplyColorFX(PlayerSettings.HEALFX_COLOR_FX, 255, 0.45f, false);
            Paris.Engine.Audio.AudioManager.Singleton.PlaySound((int)SndID.UseFirstAid);
        }

        #endregion
        //------------------------------------------------------------------------
        #region Inherited function

        public override float GetRenderPriority()
        {
            // The priority is refreshed from the current state before the base class reports it,
            // so the draw order never uses a stale value.
            UpdatePriority();
            return base.GetRenderPriority();
        }

        /// <summary>
        /// Event callback when message is received
        /// </summary>
        /// <param name="i_sender"></param>
        /// <param name="i_messageType"></param>
        /// <param name="i_param"></param>
        public override void ProcessMessage(ParisObject i_sender, int i_messageType, MessageExtraInfo i_param)
        {
            // The base class handles the message first, and the cases below only add
            // player-specific behaviour.
            base.ProcessMessage(i_sender, i_messageType, i_param);
            MessageType l_msgType = (MessageType)i_messageType;
            switch (l_msgType)
            {
                case MessageType.Checkpoint:
                    // Checkpoints clear food effects and extra health only on regular levels.
                    // FoodSkill is set to ModFX.Count, the value one past the last effect.
                    if (Invntry != null && Scene2d.Active.TypeOfLevel == Scene2d.LevelType.Level)
                    {
                        Invntry.FoodSkill = ModFX.Count;
                        Invntry.ResetModFX();
                        Invntry.ExtraHealth = 0;
                    }
                    break;

                case MessageType.Win:
                    m_bSuccess = true;
                    MissionInfo l_mission = MissionData.CurrentMission;
                    if (l_mission != null)
                    {
                        // Untouchable is awarded only in a single-player mission that is not the
                        // intro and in which m_bWasHurtDuringMission never became true.
                        if (m_bSuccess && !MissionData.OnIntro && !m_bWasHurtDuringMission && PlayerManager.Singleton.Players.Count == 1) AchievementManager.Singleton.UnlockAchievement((int)AchievementID.Untouchable, (int)PlayerInfo.PlayerNetID);
                    }
                    // m_bMissionComplete makes DoDamage reject all further hits once the mission
                    // has ended.
                    m_bMissionComplete = true; 
                    // A remote or unassigned player is marked as having done the victory step
                    // here, since no local input drives it.
                    if (PlayerInfo == null || PlayerInfo.IsNetworkPlayer)
                        m_bDidVictory = true;
                    break;
                case MessageType.Lose:
                    m_bSuccess = false;
                    m_bMissionComplete = true;
                    if (PlayerInfo == null || PlayerInfo.IsNetworkPlayer)
                        m_bDidVictory = true;
                    break;
                case MessageType.ShowMissionReport:
                    // Only a non-network player with a HUD shows the report.
                    if (PersonalHUD != null && !PlayerInfo.IsNetworkPlayer) PersonalHUD.ShowMissionReport();
                    break;
                        
                case MessageType.Pickup:
                    // The as-casts pass null when the sender or payload has a different type.
                    PickupItem(i_sender as GameObject2d, i_param as Pickup.PickupMessageInfo);
                    break;

                case MessageType.TeamHeal:
                    {
                       PacketTeamHeal.TeamHealExtraInfo l_teamHealInfo = i_param as PacketTeamHeal.TeamHealExtraInfo;
                       // The Healer check stops the healer from applying its own broadcast heal a
                       // second time.
                       if (l_teamHealInfo != null && l_teamHealInfo.Healer != this)
                       {
                           HealPlayer(l_teamHealInfo.HP, false);
                       }
                       break;
                    }

                case MessageType.DidDamage:

                    // A DidDamage report counts as this player's melee hit only when its damage ID
                    // matches the one in the current attack-box damage info.
                    if (i_param != null && IsMeleeAttacking && m_attackBoxDmgInfo.DamageID == (i_param as MKDamageExtraInfo).DmgInfo.DamageID)
                    {
                        // When the hit lands in the air, vertical speed becomes -120 and
                        // horizontal speed is kept.
                        if(InAir() && BodyComponent.Displacement.Enabled)
                        {
                            Vector3 l_speed = BodyComponent.Displacement.Speed;
                            l_speed.Y = -120.0f;
                            BodyComponent.Displacement.Speed = l_speed;
                        }

                        // Hit impact effect
                        Rectangle l_attackBox = GetAttackBox();

                        // The knife-hit sprite restarts at the centre of the attack box and is
                        // flipped to match the player's facing.
                        m_knifeHit.CurrentAnimation = 0;
                        m_knifeHit.SetPosition(l_attackBox.Center.ToVector3());
                        m_knifeHit.HorizontalFlipped = Animator.HorizontalFlipped;
                        m_knifeHit.Visible = true;

                        GameFX.SpawnElementalFX(m_attackBoxDmgInfo as MKDamageInfo, this, i_sender as Character);
                    }

                    // A hostile projectile that can be deflected is sent off at a new angle based
                    // on facing.
                    if (i_sender is IDeflectable)
                    {
                        IDeflectable l_projectile = i_sender as IDeflectable;
                        if (!l_projectile.IsFriendly)
                        {
                            if(l_projectile.KnifeCanDeflect == true)
                            {
                                bool l_isProjectileFacingRight = l_projectile.BodyComponent.Displacement.Speed.X > 0;
                                // Facing the same way the projectile travels gives abs(135 - 180)
                                // = 45; facing it gives 135.
                                float l_newDirection = (Math.Abs(135 + ((IsFacingRight == l_isProjectileFacingRight) ? -180 : 0)));
                                l_projectile.Deflect(l_newDirection);
                            }
                        }

                    }

                    break;

                case MessageType.Save:
                    // Only the local player requests a network save.
                    if(PlayerInfo!=null && PlayerInfo.IsLocalPlayer)
                        m_bRequestedNetworkSave = true;
                    break;

                case MessageType.StartingMission:
                        // Starting a mission hides any open dialog bubble.
                        m_dialogBubble.Visible = false;
                    break;

                case MessageType.Rescued:
                    Rescue();
                    break;

                case MessageType.Rescueing:
                    // The Rescueing and RescueFailed messages switch the defibrillation state on
                    // and off.
                    Defibrilating(true);
                    break;

                case MessageType.RescueFailed:
                    Defibrilating(false);
                    break;

                case MessageType.Trigger:
                    // l_trigger is used only in the final branch. The earlier branches test the
                    // sender's concrete type first.
                    Trigger l_trigger = i_sender as Trigger;
                    if (i_sender is BossShield)
                    {
                        // A boss shield narrows the camera zone horizontally. Y and Height are
                        // taken from the shield only if no zone height is set yet, which is the
                        // case after Reset sets m_cameraZone to Rectangle.Empty.
                        Rectangle l_newCamZone = ((BossShield)i_sender).GetCameraZone();
                        if (Camera != null)
                        {
                            m_cameraZone.X = l_newCamZone.X;
                            m_cameraZone.Width = l_newCamZone.Width;
                            if (m_cameraZone.Height == 0)
                            {
                                m_cameraZone.Y = l_newCamZone.Y;
                                m_cameraZone.Height = l_newCamZone.Height;
                            }
                        }    
                    }
                    else if (i_sender is CameraZoneTrigger)
                    {
                        // The zone is always stored. It is pushed to the camera straight away,
                        // with a forced reset, only before the scene has started.
                        m_cameraZone = ((CameraZoneTrigger)i_sender).GetCameraZone();
                        if (!Scene2d.Active.Started && Camera != null)
                        {
                            Camera.LockedZone = m_cameraZone;
                            Camera.ForceReset = true;
                        }
                    }
                    else if (i_sender is CameraOffsetTrigger)
                    {
                        // The offset follows the same rule: always stored, and applied to the
                        // camera immediately only before the scene starts.
                        m_vCameraOffset = ((CameraOffsetTrigger)i_sender).GetCameraOffset();
                        if (!Scene2d.Active.Started && Camera != null)
                        {
                            Camera.FollowOffset = m_vCameraOffset;
                            Camera.ForceReset = true;
                        }
                    }
                    else if (i_sender is ReconTrigger)
                    {
                        // Recon becomes available only while the player is not ready for the
                        // mission.
                        if (PersonalHUD != null)
                            PersonalHUD.CanRecon = !IsReadyForMission;
                    }
                    else if (i_sender is Door)
                    {
                        // Doors and elevators are stored for later use. SetPlayerInfo and Reset
                        // clear these references.
                        m_door = i_sender as Door;
                    }
                    else if (i_sender is Elevator)
                    {
                        m_elevator = i_sender as Elevator;
                    }
                    else if (l_trigger.Target.Object is Infirmary)
                    {
                        // Any other trigger counts only when its target object is an Infirmary.
                        m_infirmary = l_trigger.Target.To<Infirmary>();
                    }
                    break;
            }
        }

        /// <summary>
        /// Chooses between dropping through the floor and jumping, based on the vertical input
        /// direction.
        /// </summary>
        public virtual void DoJump()
        {
            // With no controller the direction stays zero, which leads to a normal jump.
            Vector2 l_vDir = Vector2.Zero;
            if (Controller != null) l_vDir = Controller.GetDirection();
            // A negative Y input drops through platforms instead of jumping, unless the player is
            // rolling. When climbing, it also lets go into a fall.
            if (l_vDir.Y < 0 && !m_fsm.IsInState((byte)PlayerStates.Roll))
            {
                BodyComponent.FallThru = true;
                if (m_fsm.IsInState((byte)PlayerStates.Climb)) DesiredState = PlayerStates.Fall;
            } 
            else
            {
                // Jumping off a climb sets the horizontal speed from the weight class's in-air
                // speed, scaled by 1 plus the SpeedUp mod value. The speed limit also includes the
                // gravity maximum so falling is not capped.
                if (m_fsm.IsInState((byte)PlayerStates.Climb))
                {
                    float l_mult = 1.0f;
                    if (Invntry != null)
                        l_mult += Invntry.GetModFXCumulativeValue(ModFX.SpeedUp);

                    BodyComponent.Displacement.MaxSpeed = new Vector3(l_vDir.X * PlayerSettings.WEIGHTINFO[(int)CurrentWeight].m_fInAirSpeed * l_mult, 0, 0) + GetGravityMax();
                    BodyComponent.Displacement.Speed = new Vector3(l_vDir.X * PlayerSettings.WEIGHTINFO[(int)CurrentWeight].m_fInAirSpeed * l_mult, 0, 0);
                }
                DesiredState = PlayerStates.Jump;
            }
        }

        public void WaitForGameLoad()
        {
            // A load is requested only when a save exists, has not loaded yet, and the save system
            // is enabled.
            if (CurrentSave != null && !CurrentSave.Loaded && !SaveSystemBase.Singleton.Disabled)
            {
                (CurrentSave).RequestLoad = true;
            }
        }

        public override CollisionMask GetVulnerabilityType()
        {
            return CollisionMask.PLAYER;
        }

        public override Rectangle GetAttackBox()
        {
            // During melee animation frames 3 to 6 the melee weapon's box is used. Otherwise the
            // character's default box is used.
            if (IsMeleeAttacking && Animator.CurrentFrameID >= 3 && Animator.CurrentFrameID <= 6)
                return MeleeWeap.GetAttackBox();
            return base.GetAttackBox();
        }

        public override CollisionMask GetAttackBoxType()
        {
            // The attack box hits enemies and hostages.
            CollisionMask l_result = CollisionMask.ENEMY | CollisionMask.HOSTAGE;
            if (IsMeleeAttacking && Animator.CurrentFrameID >= 3  && Animator.CurrentFrameID <= 6)
                l_result.Add(CollisionMask.HOSTAGE);

            return l_result;
        }

        public bool CanGetUp()
        {
            // CollisionBox is relative to the player, so it is moved to world space before the
            // playfield test. The method returns true when that box does not overlap
            // player-blocking tiles.
            Rectangle l_collision = this.CollisionBox;
            l_collision.X += (int)Position.X;
            l_collision.Y += (int)Position.Y;
            Vector2 l_normal = Vector2.Zero;
            return !Scene2d.Active.CollisionManager.IsRectCollidingWithPlayfield(l_collision, PlayfieldMask.PLAYER, true, out l_normal);
        }

        private void TeleportTo(Vector2 i_vNewPos)
        {
            // The camera is forced to reset so it snaps to the new spot instead of panning there.
            Position2D = i_vNewPos;
            if (Camera != null) Camera.ForceReset = true;
            // Setting the previous position to the new one means code that compares previous and
            // current positions sees no movement across the teleport.
            m_vPreviousPos = Position;
            // All listeners are told of the teleport, with no payload.
            SendMessageAll((int)MessageType.Teleport, null);
        }
        
        private bool InAir()
        {
            // Only the Jump and Fall states count as airborne. Climbing and zip-lining do not.
            return (m_fsm.CurrentState == (Byte)PlayerStates.Jump || m_fsm.CurrentState == (Byte)PlayerStates.Fall);
        }

        public override bool OnCollision(RigidBody i_bodyContact)
        {
            // A ladder touched while throwing a grenade is not recorded. The base collision
            // handling runs in every case.
            if (i_bodyContact.CollisionType.Has(CollisionMask.LADDER))
            {
                if (!ThrowingGrenade())
                {
                    m_nearLadder = i_bodyContact.Owner as Ladder;
                }
            }
            return base.OnCollision(i_bodyContact);
        }

        public void SetPickupAvailable(Pickup i_pickup)
        {
            m_availablePickup = i_pickup;
            // The && binds tighter than ||. A crouching player who has no room to stand, or any
            // exosuit player, picks up the item at once without pressing a button.
            if (m_fsm.IsInState((byte)PlayerStates.Crouch) && !CanGetUp() || this is ExosuitPlayer)
            {
                TryPickup(false);
            }
        }

        public virtual void SetPlayerInfo(PlayerInfo i_playerInfo)
        {
            // Must run after the HUD and camera exist, because it binds to both and resets
            // inventory, weapon and state that depend on who controls the player.
            PlayerInfo = i_playerInfo;
            
            // Assign player HUD if any
            if (PlayerInfo.IsLocalPlayer) 
                PersonalHUD = ((MainHUD)Scene2d.Active.HUD).PlayerHUD[(int)PlayerInfo.PlayerID];
            // Priority is recalculated now that the player's info is known.
            UpdatePriority();

            this.Controller.Reset();
            // The camera is bound here for every controller: the mouse-and-keyboard input that
            // this check once left out does not exist in this version (plain keyboard players need
            // their camera too). The follow offset combines the base camera offset with the
            // current sight offset.
            {
                // Camera position
                // if it's the camera's player, attach it to the protagonist
                Camera = i_playerInfo.Camera;
                // The camera is bound for every player here and then released below if the player
                // is a network player.
                Camera.AddFollow(this);
                Camera.FollowOffset = CameraOffset + m_vSightOffset;
                Camera.MustFrameActor = this;
                Camera.ForceReset = true;
                // The HUD is only reset and handed to the camera once it has been initialized.
                if (PersonalHUD.Initialized)
                {
                    PersonalHUD.Reset();
                    Camera.HUD = PersonalHUD;
                    PersonalHUD.Owner = this;
                }

                // This request is overwritten further down for local players, so only HQ levels
                // keep it on.
                m_bRequestedNetworkSave = true;
            }

            // it's network player, unattach the camera from it.
            if (PlayerInfo.IsNetworkPlayer)
            {
                // A network player's copy never drives a camera: it stops being followed and stops
                // being the framed actor.
                if (Camera != null)
                {
                    Camera.RemoveFollow(this);
                    if (Camera.MustFrameActor == this)
                        Camera.MustFrameActor = null;
                }
                Camera = null;
            }

            // 255 marks a player with no network slot. Any other slot re-registers the object
            // under the GUID that PlayerManager holds for that slot, so the object's Id matches
            // it.
            if (PlayerNetID != 255)
            {
                Guid l_newID = PlayerManager.Singleton.PlayerGUIDs[PlayerNetID];
                if (this.Id != l_newID)
                {
                    base.Unregister();
                    base.Register(PlayerManager.Singleton.PlayerGUIDs[PlayerNetID]);
                }
            }

            // Set Minimap Color for Team Game
            MinimapIcon.CurrentAnimation = (int)PlayerInfo.PlayerNetID;

            // initialize equipement & weapon
            ResetPlayerInventory();
            // Inventory is rebuilt first so the weapon, including its maximum ammo, matches the
            // equipped loadout before it is refilled.
            Weapon.Ammo = Weapon.MaxAmmo;
            UsedFirstAid = false;
            
            // The palette is reapplied after the inventory, since equipment may have changed.
            ApplyPlayerPalette();

            // Check to see if we've already played the intro
            m_bPlayedIntroAnim = (MissionData.CurrentMission == null || MissionData.OnIntro || m_currentAnim == Anims.Intro || Scene2d.Active.TypeOfLevel != Scene2d.LevelType.Level) || PlayerSpawner.Singleton.PlayIntro == false;

            // Play intro animation if appropriate
            if (this.m_fsm.CurrentState == (byte)States.Idle && !m_bPlayedIntroAnim)
            {
                m_bPlayedIntroAnim = true;
                // The flag is set before playing the animation so a later call does not start it
                // again.
                PlayAnimation(Anims.Intro, false);
            }

            // Both entries of the control back buffer are cleared so no old input carries over.
            for (int i = 0; i < 2; i++) m_fControlBackBuffer[i] = 0.0f;

            // References to world objects from an earlier scene are dropped.
            m_droppedC4 = null;
            m_infirmary = null;
            m_elevator = null;
            m_door = null;
            m_bWasHurtDuringMission = false;

            InNPCRange(null);

            if (PlayerInfo != null && PlayerInfo.IsLocalPlayer)
            {
                // A local player requests a network save only in the HQ.
                m_bRequestedNetworkSave = (Scene2d.Active.TypeOfLevel == Scene2d.LevelType.HQ);

                // Play Cutscene
                Cutscenes l_cutsceneType = GetCutsceneToPlay();
                // Cutscenes.Count means there is no cutscene to show.
                if (l_cutsceneType != Cutscenes.Count)
                {
                    PersonalHUD.ShowCutscene(l_cutsceneType);
                }

                // On the intro mission the player starts by parachuting.
                if (MissionData.OnIntro)
                    m_fsm.ChangeState((byte)PlayerStates.Parachute);

                // Update Controller Light color
                ParisInputType l_controllertype = Controller.GetControllerType();
                // Controller types below Keyboard (the four controllers) map directly onto a PlayerIndex for the light bar
                // color.
                if (PlayerNetID != 255 && l_controllertype < ParisInputType.Keyboard)
                    GamePad.SetLightBarEXT((PlayerIndex)l_controllertype, PlayerSettings.PLAYER_COLORS[PlayerNetID]);

                // Settings are applied last, once the HUD, camera and controller are bound.
                ApplySettings();
            }
        }

        /// <summary>
        /// Sets the player's rigid body to register as PLAYER, to collide with enemies and ladders,
        /// and to use player tile collision.
        /// </summary>
        public override void CreateBody()
        {
            base.CreateBody();

            if (BodyComponent != null)
            {
                BodyComponent.CollisionType = CollisionMask.PLAYER;
                BodyComponent.CollideWith = CollisionMask.ENEMY | CollisionMask.LADDER;
                BodyComponent.CollideWithTiles = PlayfieldMask.PLAYER;
            }
        }

        public override void Reset()
        {
            base.Reset();

            // The pre-ending state depends only on the current context path.
            OnPreEnding = (ContextManager.Singleton.CurrentContextPath == "2d\\Level\\Scene2d\\PreEnding");
            InCutscene = false;
            m_bStartingUp = false;

            m_parachuteTimer = 0.0f;
            m_parachute.Visible = false;
            BodyComponent.Displacement.Enabled = true;
            // Displacement is re-enabled with gravity acceleration, and its speed limit is reset
            // to the gravity maximum.
            BodyComponent.Displacement.MaxSpeed = GetGravityMax();
            BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;
            IsInvulnerable = false;
            m_bSentReady = false;
            m_vSightOffset = Vector2.Zero;
            m_fTapInventoryTimer = 0;

            m_zipLine = null;
            m_fRollInvulnerabilityTimer = 0;
            m_fPowerJump = 0;
            m_speechBubbleType = SpeechType.None;
            GunHolstered = false;
            m_nearLadder = null;
            m_door = null;
            m_elevator = null;
            m_availablePickup = null;
            // An empty camera zone has Height 0, so the next boss shield trigger also sets the
            // vertical bounds.
            m_cameraZone = Rectangle.Empty;
            m_vEntryStateDirection = Vector2.Zero;
            CurrentSelection = PlayerItemSelection.Weapon;
            
            m_fHurtTimer = 0.0f;
            m_fBlinkTimer = 0.0f;
            m_bHurt = false;
            m_bBlinkedOut = false;

            // The body's collision rectangle is reset to the player's standard box.
            BodyComponent.CollisionRect = CollisionBox;

            m_dialogBubble.Visible = false;
            m_knifeHit.Visible = false;
            m_splashFX.Visible = false;

            m_woundedPlayer = null;
            m_fWoundedTimer = 0.0f;
            m_bGettingDefibrilated = false;

            m_bMissionComplete = false;
            m_bDidVictory = false;
            m_bSentDeadMessage = false;
            m_vSightOffset = Vector2.Zero;
            // The camera offset returns to the default CameraOffset, dropping any value set by a
            // CameraOffsetTrigger.
            m_vCameraOffset = CameraOffset;
            m_ControllerIdleTimer = 0.0f;
            for (int i = 0; i < 2; i++) m_fControlBackBuffer[i] = 0.0f;

            // Clear inventory
            ResetPlayerInventory();
            InNPCRange(null);
            InReconRange(false);

            // The inventory is reset before the weapon, so the weapon resets against the current
            // loadout.
            Weapon.Reset();

            // A fresh spawn teleports in when the scene has started or the players are not
            // synched. A respawn, or a synched start before the scene runs, reapplies the palette
            // and goes straight to Idle.
            if (!Respawning && (Scene2d.Active.Started || !PlayerManager.Singleton.Synched))
                m_fsm.SetState((byte)PlayerStates.TeleportIn);
            else
            {
                ApplyPlayerPalette();
                m_fsm.SetState((byte)States.Idle);
            }

            // Respawning is consumed here, so it affects only the Reset that follows the respawn.
            Respawning = false;
        }

        /// <summary>
        /// Setup Player Inventory
        /// </summary>
        public void ResetPlayerInventory()
        {
            // Nothing happens in editor mode or when there is no inventory.
            if (!ContextManager.Singleton.EditorMode && Invntry != null)
            {
                // Only a local player's inventory is validated. Remote copies keep the inventory
                // as given.
                if (PlayerInfo != null && PlayerInfo.IsLocalPlayer)
                    Invntry.Validate(this);

                UpdateArmor();
                UpdateRank();

                // Initialise weapon
                UpdateWeapon(true);
                // The backup is taken after armor, rank and weapon are updated, so it captures the
                // finished loadout.
                Invntry.BackupInventory();
            }
        }

        /// <summary>
        /// Called every frame with the frame time. It updates the selected slot while selection is
        /// allowed, and measures how long the inventory input was held.
        /// </summary>
        private void SelectInventory(float i_fDeltaTime)
        {
            if (CanSelectInventory() && Controller != null)
            {
                // Buttons take priority over the stick. The gun comes first, then the transceiver
                // (only in Level or HuntingGrounds), then item slots 0 and 1 when they hold an
                // item.
                if (Controller.SelectGun())
                {
                    CurrentSelection = PlayerItemSelection.Weapon;
                }
                else if (Controller.SelectTransceiver() && (Scene2d.Active.TypeOfLevel == Scene2d.LevelType.Level || Scene2d.Active.TypeOfLevel == Scene2d.LevelType.HuntingGrounds))
                {
                    CurrentSelection = PlayerItemSelection.Transceiver;
                }
                else if (Controller.SelectLeftItem() && Invntry.EquippedItems[0].ItmType != ItemType.None)
                {
                    CurrentSelection = PlayerItemSelection.Item1;
                }
                else if (Controller.SelectRightItem() && Invntry.EquippedItems[1].ItmType != ItemType.None)
                {
                    CurrentSelection = PlayerItemSelection.Item2;
                }
                else
                {
                    // With no button pressed, a positive Y selects the weapon, a negative Y the
                    // transceiver (with the same level limit), and negative or positive X the left
                    // or right item.
                    Vector2 l_dir = Controller.GetDirection(false);
                    if (l_dir.Y > 0)
                    {
                        CurrentSelection = PlayerItemSelection.Weapon;
                    }
                    else if (l_dir.Y < 0 && (Scene2d.Active.TypeOfLevel == Scene2d.LevelType.Level || Scene2d.Active.TypeOfLevel == Scene2d.LevelType.HuntingGrounds))
                    {
                        CurrentSelection = PlayerItemSelection.Transceiver;
                    }
                    else if (l_dir.X < 0 && Invntry.EquippedItems[0].ItmType != ItemType.None)
                    {
                        CurrentSelection = PlayerItemSelection.Item1;
                    }
                    else if (l_dir.X > 0 && Invntry.EquippedItems[1].ItmType != ItemType.None)
                    {
                        CurrentSelection = PlayerItemSelection.Item2;
                    }

                    // The hold time builds up only while the inventory input is held.
                    if (Controller.ShowInventory())
                        m_fTapInventoryTimer += i_fDeltaTime;
                }
            }
            else
            {
                // When selection ends, a hold of up to 0.2 s counts as a tap and returns to the
                // weapon. For example, 0.15 s reverts and 0.5 s keeps the chosen slot. The timer
                // is cleared either way.
                if (m_fTapInventoryTimer > 0.0f && m_fTapInventoryTimer <= 0.2f)
                {
                    CurrentSelection = PlayerItemSelection.Weapon;
                }
                m_fTapInventoryTimer = 0.0f;
            }
        }

        public void UseTransceiver(TransceiverCall i_transceiverCaller)
        {
            // Nothing happens unless the call's battery cost is covered. The batteries themselves
            // are not changed here.
            if (GameInfo.Singleton.BatteriesLeft >= TransceiverData.TRANSCEIVERCALL_INFO[(int)i_transceiverCaller].BPCost)
            {           
                // The call is sent to peers and also delivered locally.
                NetworkManagerBase.Singleton.PacketMan.Write((byte)GamePacketType.UseTransceiver, i_transceiverCaller, true);
                PacketUseTransceiver.SendMessage(i_transceiverCaller);

                // The Operator call teleports the player out. The Bobby call broadcasts an
                // airstrike request.
                if (i_transceiverCaller == TransceiverCall.Operator)
                    DesiredState = PlayerStates.Teleport;
                else if(i_transceiverCaller == TransceiverCall.Bobby)
                    SendMessageAll((int)MessageType.AirstrikeRequest, null);

                // The call's supply item is dropped next to the player. ItemType.None drops
                // nothing.
                SpawnSupplyCrate(TransceiverData.TRANSCEIVERCALL_INFO[(int)i_transceiverCaller].SupplyItem);

                // After any successful call the selection returns to the weapon.
                CurrentSelection = PlayerItemSelection.Weapon;
            }
        }

        private void SpawnSupplyCrate(ItemType i_supplyItem)
        {
            SpawnSupplyCrateAtPos(i_supplyItem, this.Position, this.IsFacingRight);
        }

        /// <summary>
        /// Static so it can drop a crate for any position and facing, not only for this player.
        /// </summary>
        public static void SpawnSupplyCrateAtPos(ItemType i_supplyItem, Vector3 pos, bool facingRight)
        {
            if (i_supplyItem != ItemType.None)
            {
                // The crate spawns 8 units above the given position.
                BreakableObject l_transceiverSupply = GameObjectPoolManager.Singleton.SpawnObject("Objects\\TransceiverSupplyCrate", pos + new Vector3(0, -8, 0), true, true) as BreakableObject;

                if (l_transceiverSupply != null)
                {
                    Vector2 l_spawnPos = l_transceiverSupply.BodyComponent.GetSpawnSpot(facingRight);
                    l_transceiverSupply.Position2D = l_spawnPos;

                    bool l_retry = true;
                    // The crate's CollisionBox.Y is stored and used as the offset when moving the
                    // crate up to a camera's Y.
                    float l_transceiverSupplyCollisionBoxHeight = l_transceiverSupply.CollisionBox.Y;
                    // A camera above the crate that can see it pushes the crate up to that
                    // camera's Y plus the stored offset. The loop repeats until no camera above
                    // the crate has it in view.
                    while (l_retry)
                    {
                        l_retry = false;
                        foreach (GameCamera2d l_camera in Scene2d.Active.GameCameras)
                        {
                            if (l_camera.Position.Y < l_transceiverSupply.Position.Y && l_camera.InView(l_transceiverSupply.BodyComponent.GetCollisionAtWorldPos()))
                            {
                                l_transceiverSupply.Position = new Vector3(l_spawnPos.X, l_camera.Position.Y + l_transceiverSupplyCollisionBoxHeight, 0);
                                l_retry = true;
                            }
                        }
                    }

                    // The drop item is set and the body reset after the final position is chosen.
                    // Collision starts 16 units above the spawn spot's Y.
                    l_transceiverSupply.ItemDrop = i_supplyItem;
                    l_transceiverSupply.BodyComponent.Reset();
                    l_transceiverSupply.StartCollidingAtPos(l_spawnPos.Y - 16);
                }
            }
        }

        private void CallAirStrike(GameObject2d i_sender)
        {
            if (i_sender != null)
            {
                // One incendiary damage object is shared by every enemy hit.
                MKDamageInfo l_dmg = new MKDamageInfo(this, NetworkIdleDisconnectTime, 100, ElementalType.Incendiary, DamageType.Normal, false);
                Vector3 l_vPos = i_sender.Position;
                // The scene list is walked from the end. Only active enemies within 400 units of
                // the sender's position take damage. A null sender does nothing.
                for (int i = Scene2d.Active.GameObject2dList.Count - 1; i >= 0; --i)
                {
                    GameObject2d l_gameObject = Scene2d.Active.GameObject2dList[i].m_gameObject;
                    if (l_gameObject.Active)
                    {
                        if (l_gameObject is Enemy)
                        {
                            Enemy l_enemy = (Enemy)l_gameObject;
                            if ((l_enemy.Position - l_vPos).Length() <= 400)
                            {
                                l_enemy.DoDamage(i_sender, l_dmg);
                            }
                        }
                    }
                }
            }
        }
        
        public override bool DoDamage(GameObject2d i_hurtFrom, Paris.Damage.DamageInfo i_dmg)
        {
            // Dead, getting up, teleporting, or after the mission ends, every hit is rejected and
            // false is returned.
            if (m_fsm.IsInState((byte)States.Dead) || m_fsm.IsInState((byte)PlayerStates.GetUp) || m_fsm.IsInState((byte)PlayerStates.Teleport) || m_bMissionComplete)
                return false;

            m_bInstaDeath = false;
            // A hazard hit larger than MaxHP sets the insta-death flag. This happens before the
            // invulnerability check, so the flag is set even if the hit is then ignored.
            if ((i_hurtFrom is HazardZone || i_hurtFrom is Hazard) && i_dmg.Damage > (float)MaxHP)
            {
                m_bInstaDeath = true;
            }

            // Roll invulnerability, hurt recovery and the invulnerable flag all reject the hit.
            if (m_fRollInvulnerabilityTimer > 0 || m_fHurtTimer > 0 || IsInvulnerable || m_fsm.IsInState((byte)States.Dead))
                return false;

            // Riot Shield check
            if (RiotShieldHP > 0 && m_fsm.IsInState((byte)PlayerStates.UseShield)
                && (i_dmg.Owner == null || (IsFacingRight == (Position.X < i_dmg.Owner.Position.X))))
            {
                // Each damage ID is taken by the shield only once. A repeat of an ID already
                // processed goes on to the normal damage path.
                if (!HitAlreadyProcessed(i_dmg.DamageID))
                {
                    MKDamageInfo l_mkDmg = (MKDamageInfo)i_dmg;

                    // The shield loses raw damage scaled by 1 - RawResistance. For example, 40
                    // damage with 0.25 resistance removes 30.
                    RiotShieldHP -= (1.0f - RawResistance) * l_mkDmg.Damage;

                    float l_elmDmg = 0.0f;
                    // ElementalType.Count means the hit has no element, so no elemental damage is
                    // added.
                    if (l_mkDmg.ElmType != ElementalType.Count)
                    {
                        l_elmDmg = (1f - ElementalResistance[(int)l_mkDmg.ElmType]) * l_mkDmg.ElementalDamage;
                    }

                    RiotShieldHP -= l_elmDmg;

                    // Break Riot Shield
                    if (RiotShieldHP <= 0)
                    {
                        // A broken shield uses up every equipped riot shield item, then the weapon
                        // and equipment are rebuilt.
                        for (int i = 0; i < 2; ++i)
                        {
                            if (Invntry.EquippedItems[i].ItmType == ItemType.RiotShieldItem)
                                Invntry.UseEquippedItem(this, i, true);
                        }

                        UpdateWeapon(false);
                        InitEquipement();
                    }

                    AddHitToProcessed(i_dmg.DamageID);
                    // A blocked hit returns true without reaching the base class, so the player's
                    // own HP is not touched.
                    return true;
                }
            }

            return base.DoDamage(i_hurtFrom, i_dmg);
        }

        private Player WoundedPlayerInRange()
        {
            Player l_woundedPlayer = null;
            // Only players whose defibrillator can be used on them and who are closer than 20
            // units count. The nearest one is returned, or null if there is none.
            float l_fSmallest = 20;
            foreach (Player p in PlayerSpawner.Singleton.Players)
            {
                if (p.CanUseDefibrilatorOn)
                {
                    float l_fDistance = (p.Position - Position).Length();
                    if (l_fDistance < l_fSmallest)
                    {
                        l_woundedPlayer = p;
                        l_fSmallest = l_fDistance;
                    }
                }
            }

            return l_woundedPlayer;
        }

        private bool FindZipLine()
        {
            foreach (ZipLine l_zipLine in PlayerSpawner.Singleton.ZipLines)
            {
                // The first zip line, other than the current one, that this player can use with
                // the argument 52 becomes the current zip line.
                if ((l_zipLine != m_zipLine) && (l_zipLine.CanActorUse(this, 52)))
                {
                    m_zipLine = l_zipLine;
                    return true;
                }
            }
            return false;
        }

        public void UpdateRank()
        {
            // The rank is recalculated from the current rank points.
            m_rank = PlayerSettings.GetRank(RankPoints);
        }
        #endregion

        //------------------------------------------------------------------------

    }
}
