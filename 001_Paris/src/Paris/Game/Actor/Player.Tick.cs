/*
 * Runs a player's per-frame logic. Tick first handles readiness, pause, submenu and talk input,
 * and the ready-up wait that lets the host start a mission. It then runs hurt, blink,
 * regeneration, idle-disconnect and network-save bookkeeping, and clears the range references
 * collision code fills in. PostTick follows the base update to attach zip lines, place the
 * parachute, apply camera zone and offset, and clamp X at zero. UpdateWeapon turns inventory stats
 * into gun, melee weapon and weight class, which UpdateMovement reads through CurrentWeight for
 * acceleration and top speed. WritePacket and ReadPacket must keep the same field order, with both
 * branching on the state machine.
 */
#region USINGZ
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Paris;
using Paris.Engine.Scene;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Messaging;
using Paris.Engine.Save;
using Paris.Engine.System;
using Paris.Engine.System.Helper;
using Paris.Engine.System.Localisation;
using Paris.Engine.System.Networking;
using Paris.Engine.Types;
using Paris.Engine.Audio;
using Paris.Game.Actor.Objects;
using Paris.Game.Controller;
using Paris.Game.Data;
using Paris.System.Input;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace Paris.Game.Actor
{
    public partial class Player : Character
    {
		#region Methods
		/// <summary>
		/// Zeroes only the X components of acceleration and max speed, keeping Y and Z. Each vector
		/// is rebuilt as a new Vector3 in one assignment, so vertical motion keeps running while
		/// horizontal drive stops.
		/// </summary>
		protected void StopXSpeed()
        {
            BodyComponent.Displacement.Acceleration = new Vector3(0, BodyComponent.Displacement.Acceleration.Y, BodyComponent.Displacement.Acceleration.Z);
            BodyComponent.Displacement.MaxSpeed = new Vector3(0, BodyComponent.Displacement.MaxSpeed.Y, BodyComponent.Displacement.MaxSpeed.Z);
        }

        /* Have the Player check if an NPC is nearby, entering range of NPC with Talk Button will allow user to talk */
        public void InNPCRange( ITalkableCharacter i_npc )
        {
            // The NPC is stored even when null. Tick calls InNPCRange(null) near the end of every
            // ready frame, so the reference lasts only while something sets it again each frame.
            m_npcInRange = i_npc;

            if (PersonalHUD != null && !PersonalHUD.InMenu)
            {
                // Talking is offered only when an NPC is in range, the wound timer has run out,
                // and the player is not waiting for a mission or recon. The flag is left as it was
                // while the HUD is in a menu.
                PersonalHUD.CanTalk = (i_npc != null && m_fWoundedTimer <= 0 && !IsReadyForMission && !IsReadyForRecon);
            }
        }

        /* Have the Player check if a Recon Point is nearby, entering range of NPC with Talk Button will allow user to talk */
        public void InReconRange(bool recon)
        {
            // Uses the same HUD menu guard as InNPCRange. Recon is not offered once the player is
            // ready for a mission.
            if (PersonalHUD != null && !PersonalHUD.InMenu)
                PersonalHUD.CanRecon = recon && !(IsReadyForMission);
        }
        /* Plays animation specified, if KeepFrame is passed in, animation will play on last animation's frame */
        private void PlayAnimation( Anims i_nextAnim, bool i_bKeepFrame = false )
        {
            // Frame and delay are read before the switch so they can be restored after it when
            // i_bKeepFrame is set. For example, changing between holstered and in-hand versions of
            // a run carries on from the same frame.
            int currFrame = Animator.CurrentFrameID;
            float delay = Animator.Delay;
            // Each Anims value indexes PLAYER_ANIM_INFO, which holds two animator IDs per action.
            // GunHolstered picks the holstered or in-hand one.
            Animator.CurrentAnimation = GunHolstered ? PLAYER_ANIM_INFO[(int)i_nextAnim].m_iAnimIDHolstered
                                                     : PLAYER_ANIM_INFO[(int)i_nextAnim].m_iAnimIDInHand;
            // m_currentAnim is what WritePacket sends, and PostTick checks it for the climb
            // animations.
            m_currentAnim = i_nextAnim;

            if (i_bKeepFrame)
            {
                Animator.CurrentFrameID = currFrame;
                Animator.Delay = delay;
            }
        }

        /* Update Correct Weapon, If No Gun, pistol will be default. Should be Call at start of Mission and whenever player gets downloaded */
        public void InitEquipement()
        {
            // Nothing is done in editor mode or without an inventory.
            if (ContextManager.Singleton.EditorMode || Invntry == null)
                return;

            // Refreshes gun, melee weapon and weight class without reloading.
            UpdateWeapon(false);

            // Keeps the current selection when it points at an equipped-item slot holding a real
            // item; otherwise the selection falls back to the weapon.
            if (HasEquippedItemSelected() && Invntry.EquippedItems[GetEquippedItemSlot()].ItmType != ItemType.None)
                return;

            // Set the weapon as the starting item selection
            CurrentSelection = PlayerItemSelection.Weapon;
        }

        public void UpdateArmor()
        {
            // Max HP starts from the armor table entry for the equipped body armor. A player-two
            // type then loses 4, and ExtraHealth is added. For example, a 10 HP entry with 2 extra
            // health gives 8 for player two and 12 for others.
            MaxHP = BodyArmorData.ARMORINFO[(int)Invntry.BodyArmor].HP;

            // HACK!!!
            // Make player two weaker than the others.
            if (Type == PlayerType.Playertwo)
                MaxHP = MaxHP - 4;

            // Need to make sure the save game progress for armor is repsected even when not equipped in the Armory.
            if (Invntry != null)
                MaxHP = MaxHP + Invntry.ExtraHealth;

            // Current HP is refilled to the new maximum, so calling this heals fully.
            HP = MaxHP;

            // Elemental resistances are refreshed together with HP, so an armor change applies
            // both at once.
            Invntry.GetElementalResistance(out m_elementalResistance);
        }

        public void TryPickup(bool i_bShowMessage)
        {
            // m_availablePickup is cleared near the end of each Tick unless the player is in the
            // Pickup state.
            if (m_availablePickup != null)
            {
                // The player's own dropped C4 bypasses DoPickup and is always taken back. Any
                // other item must accept the pickup through DoPickup.
                if (m_availablePickup == m_droppedC4 || m_availablePickup.DoPickup(this))
                {
                    // The picked item's body is disabled before the Pickup message is sent, so it
                    // stops colliding.
                    if (m_availablePickup.BodyComponent != null) m_availablePickup.BodyComponent.Enabled = false;
                    // The room check was done by DoPickup above; the item itself only takes the
                    // Pickup message.
                    SendMessage(m_availablePickup, (int)MessageType.Pickup, null, true, true);
                }
                else if (i_bShowMessage && PersonalHUD != null)
                {
                    // Feedback for a refused pickup appears only when the caller asks for it and a
                    // HUD exists.
                    PersonalHUD.AddMessage("backpack.full", LocManager.Singleton.GetString(2575), "", SndID.Custom);
                    AudioManager.Singleton.PlaySound((int)SndID.CantDo);
                }
            }
        }

        private void ResizeCollisionToCrouch()
        {
            // CollisionRect is copied, edited and written back as a whole because Rectangle is a
            // struct.
            Rectangle rect = BodyComponent.CollisionRect;

            rect.Height = 20;
            // The bottom edge stays aligned with CollisionBox's bottom. For example, a box with Y
            // 10 and height 60 gives rect.Y = 10 + (60 - 20) = 50, so the 20-high crouch box spans
            // 50 to 70.
            rect.Y = CollisionBox.Y + (CollisionBox.Height - (rect.Height));

            BodyComponent.CollisionRect = rect;
        }

        public void UpdateWeapon(bool i_bReload)
        {
            if (Invntry != null)
            {
				// Part stats feed both the gun update and the weight calculation; the WT entry is
				// the gun's share of the weight.
				float[] stats = Invntry.GetPartStats();
				Weapon.UpdateGun(Invntry.EquippedWeapon, stats, Invntry, i_bReload);

                float meleeBoost = 0;
                float gunWeight = stats[(int)PartStats.WT];

                // Non-gun weight is built from mod weight, the cumulative Degrease and Clumsy
                // values, equipped items, the WeightLifting value when equipped, and the melee
                // weapon's weight.
                float weight = ItemData.CalculateModWeight(Invntry.Mods);

                weight += Invntry.GetModFXCumulativeValue(ModFX.Degrease);
                weight += Invntry.GetModFXCumulativeValue(ModFX.Clumsy);

                float meleeWeight = ItemData.CalculateEquippedItemsWeight(Invntry.EquippedItems);
                ItemInfo meleeWeaponInfo = ItemData.GetItemInfo(Invntry.EquippedMeleeWeapon);
                // An unknown melee weapon type is replaced by Stiletto in the inventory itself.
                // Later reads and MeleeWeap.UpdateWeapon then see a type with item info.
                if (meleeWeaponInfo == null)
                {
                    Invntry.EquippedMeleeWeapon = ItemType.Stiletto;
                    meleeWeaponInfo = ItemData.GetItemInfo(Invntry.EquippedMeleeWeapon);
                }
                float meleeWeaponWeight = meleeWeaponInfo.Weight;

                //proficiency bonuses
                if (Invntry.EquippedProficiency == ProficiencyType.WeightLifting)
                    meleeWeight += ProficienciesData.GetValue(ProficiencyType.WeightLifting);

                // Gun weight is passed apart from the rest so UpdateWeight can rate the player
                // both with and without the gun.
                UpdateWeight(gunWeight, weight + meleeWeight + meleeWeaponWeight + meleeBoost);

				// MeleeWeap is updated last, after any Stiletto substitution.
				MeleeWeap.UpdateWeapon(Invntry.EquippedMeleeWeapon);
            }
        }

        private void UpdateWeight(float i_fGunWeight, float i_fWeight)
        {
            // Both classes reset to Lightest on every call. A class is then raised only when a
            // requirement is passed in this call.
            m_weight = PlayerSettings.Weight.Lightest;
            m_gunlessWeight = PlayerSettings.Weight.Lightest;

            // Iterate through all weights, from min to max, and keep the largest weight whose requirement is exceeded
            for (int i = 0; i < 5; i++)
            {
                // Only the first five WEIGHTINFO entries are checked, and the last entry whose
                // requirement is strictly exceeded wins. With requirements 0, 10, 20, 30, 40, a
                // gun weight of 15 and other weight of 10 give 25, so index 2. The gunless 10
                // gives index 0, since 10 is not above 10.
                if (i_fWeight + i_fGunWeight > PlayerSettings.WEIGHTINFO[i].m_fWeightReq)
                    m_weight = (PlayerSettings.Weight)i;

                if (i_fWeight > PlayerSettings.WEIGHTINFO[i].m_fWeightReq)
                    m_gunlessWeight = (PlayerSettings.Weight)i;
            }
        }

        private void UpdateMovement(float i_fDeltaTime, bool i_bInAir = false)
        {
            // Input stays zero while switching items or in a menu. The X max speed below then
            // becomes 0.
            Vector2 vLastInput = Vector2.Zero;
            if (Controller != null && !Controller.SwitchItem() && !InMenu)
            {
                vLastInput = Controller.GetDirection(false);
            }

            float speedModifier = 1.0f;
            // SpeedUp mods add to a base multiplier of 1; a cumulative 0.2 gives 1.2.
            if (Invntry != null)
                speedModifier += Invntry.GetModFXCumulativeValue(ModFX.SpeedUp);

            if (i_bInAir)
            {
                BodyComponent.Displacement.Acceleration = new Vector3(PlayerSettings.WEIGHTINFO[(int)CurrentWeight].m_fInAirAcceleration,
                                                                            BodyComponent.Displacement.Acceleration.Y,
                                                                            BodyComponent.Displacement.Acceleration.Z);
                // MaxSpeed X carries direction: stick X times the weight class's speed times the
                // modifier. For example, -1 × 100 × 1.2 gives -120 for full left.
                BodyComponent.Displacement.MaxSpeed = new Vector3((vLastInput.X) * PlayerSettings.WEIGHTINFO[(int)CurrentWeight].m_fInAirSpeed * speedModifier,
                                                                        BodyComponent.Displacement.MaxSpeed.Y,
                                                                        BodyComponent.Displacement.MaxSpeed.Z);

                // When the body reports a horizontal playfield collision and there is no
                // horizontal input, the X speed is set to zero at once instead of being left to
                // the acceleration.
                if (BodyComponent.PlayfieldCollision.X != 0 && vLastInput.X == 0)
                {
                    Vector3 v = BodyComponent.Displacement.Speed;
                    v.X = 0;
                    BodyComponent.Displacement.Speed = v;
                }
            }
            else
            {
                // On the ground, the current weight class's run acceleration and run speed are
                // used instead of the in-air values.
                BodyComponent.Displacement.Acceleration = new Vector3(PlayerSettings.WEIGHTINFO[(int)CurrentWeight].m_fRunAcceleration,
                                                                            BodyComponent.Displacement.Acceleration.Y,
                                                                            BodyComponent.Displacement.Acceleration.Z);
                BodyComponent.Displacement.MaxSpeed = new Vector3((vLastInput.X) * PlayerSettings.WEIGHTINFO[(int)CurrentWeight].m_fRunSpeed * speedModifier,
                                                                        BodyComponent.Displacement.MaxSpeed.Y,
                                                                        BodyComponent.Displacement.MaxSpeed.Z);
            }


            if (vLastInput.X != 0)
            {
                // Not flipped means facing right. Input X > 0 while flipped, or X < 0 while not
                // flipped, toggles the facing if CanFlip allows it.
                if (((vLastInput.X > 0) != !Animator.HorizontalFlipped) && CanFlip())
                {
                    Animator.HorizontalFlipped = !Animator.HorizontalFlipped;
                }
            }
        }

        public override void Tick(float i_fDeltaTime)
        {
            // Melee
			MeleeWeap.Tick(i_fDeltaTime, IsMeleeAttacking && Animator.CurrentFrameID >= 3 && Animator.CurrentFrameID <= 6);
            // The hitbox position follows the body, with the weapon and melee offsets and the
            // current facing.
            MeleeWeap.SetPosition(Position, GetWeaponOffset() + GetMeleeOffset(), Animator.HorizontalFlipped, 0);

            ApplyPlayerPalette();

            // The position is recorded before base.Tick moves the body. UpdateDistanceTravelled in
            // PostTick uses the difference.
            m_vPreviousPos = Position;

            // Cheat
            Cheat();

            // Hud stuff
            MinimapIcon.Tick(i_fDeltaTime);

            if (CurrentSave != null)
                CurrentSave.Tick(i_fDeltaTime);

            // Ready up !
            if (PlayerInfo != null && PlayerInfo.PlayerNetID != 0xFF && PlayerInfo.IsLocalPlayer && !m_bSentReady)
            {
                // A local player with a net ID other than 0xFF sends PlayerReady and marks itself
                // ready locally. m_bSentReady makes this happen once per player object.
                NetworkManagerBase.Singleton.PacketMan.Write((byte)PacketType.PlayerReady, PlayerInfo.PlayerNetID, true);
                PlayerManager.Singleton.MarkPlayerReady(PlayerInfo.PlayerNetID);
                m_bSentReady = true;
            }

            // A network update is consumed by recomputing rank and clearing the flag.
            if (PlayerInfo != null && PlayerInfo.IsNetworkPlayer && PlayerInfo.NetworkUpdated)
            {
                UpdateRank();
                PlayerInfo.NetworkUpdated = false;
            }

            // If the user is pausing and the level is not ready...
            if (!Scene2d.Active.Ready)
            {
                // While the level isn't ready, only pausing is handled. The return skips input,
                // physics, base.Tick and every reset below.
                if (Controller != null && !m_bDidVictory && Controller.Pause())
                {
                    PersonalHUD.Paused = true;
                }

                return;
            }
            else
            {
                if (!InMenu)
                {
                    // Picks the Steam controller action set by offsetting the controller type from
                    // SteamCtrl1.
                    if (PlayerInfo != null)
                        InputManager.Singleton.SteamCtrlMgr.SetActionSet((int)PlayerInfo.Controller.GetControllerType() - (int)ParisInputType.SteamCtrl1);

                    // Buffers are ticked and refilled before anything in this frame reads them.
                    UpdateControlBackBuffer(i_fDeltaTime);

                    // Hide the speech bubble if speech bubble is set to NONE
                    if (m_speechBubbleType == SpeechType.None)
                        m_dialogBubble.Visible = false;

                    // If the user is pausing and the level is ready...
                    if (Controller != null)
                    {
                        // In this else-if chain, pause wins over submenu and talk. Pausing also
                        // needs no victory and a camera whose fader is fully faded in.
                        if (Controller.Pause() && !m_bDidVictory && Camera != null && Camera.Fader.Fadestate == FadeState.FadedIn)
                        {
                            PersonalHUD.Paused = true;
                        }
                        // If the user is toggling the submenu...
                        else if (Controller.ShowSubMenu() && !m_bDidVictory)
                        {
                            PersonalHUD.ShowSubMenu();
                        }
                        else if (CanTalk() && Controller.Talk())
                        {
                            // Animation 1 is the talking bubble; ReadyUp uses 0 for the waiting
                            // ellipsis.
                            m_dialogBubble.CurrentAnimation = 1; // Talking
                            m_dialogBubble.Visible = true; // Talking

                            m_speechBubbleType = SpeechType.Talk;

                            SaveGame save = (SaveGame)PlayerInfo.Save;
                            // The second argument is true only for an NPC type the save hasn't
                            // recorded yet. The type is then recorded, so it is true once per NPC
                            // type per save.
                            PersonalHUD.ShowNPC(m_npcInRange, !save.NpcTalkedTo[(int)m_npcInRange.NpcType]);

                            save.NpcTalkedTo[(int)m_npcInRange.NpcType] = true;
                        }
                    }

                    // Stop the vertical movement of network players
                    if (PlayerInfo != null && PlayerInfo.IsNetworkPlayer && BodyComponent != null && BodyComponent.Linked)
                    {
                        // Linked network players have Y speed and Y max speed zeroed every frame.
                        Vector3 stop = BodyComponent.Displacement.Speed;
                        stop.Y = 0;
                        BodyComponent.Displacement.Speed = stop;

                        Vector3 stop2 = BodyComponent.Displacement.MaxSpeed;
                        stop2.Y = 0;
                        BodyComponent.Displacement.MaxSpeed = stop2;
                    }
                }
                else
                {
                    // In a menu, a local player who is waiting is handled here. A Talk bubble
                    // clears once the HUD menu closes. Other wait types cancel on Cancel and
                    // return at once, skipping the rest of this frame.
                    if (m_speechBubbleType != SpeechType.None)
                    {
						if(PlayerInfo.IsLocalPlayer)
						{
							if(SpeechType.Talk == m_speechBubbleType)
							{
								if(!PersonalHUD.InMenu)
								{
									m_speechBubbleType = SpeechType.None;
								}
							}
							else
							{
								if(Controller.Cancel())
								{
									ReadyUp(SpeechType.None);
									return;
								}
							}

							// Start the mission or recon once everyone is ready
							if ( IsHost && !m_bStartingUp &&
									(PlayerSpawner.Singleton.IsEveryoneReadyToStartMission()
									|| PlayerSpawner.Singleton.IsEveryoneReadyToStartRecon()) )
							{
								// For recon, a lone player gets CurrentMission -1, and the hunting
								// ground is updated before the start.
								if (PlayerSpawner.Singleton.IsEveryoneReadyToStartRecon())
								{
									if ( PlayerManager.Singleton.Players.Count == 1 )
										GameInfo.Singleton.CurrentMission = -1;

									MissionData.UpdateCurrentHuntingGround();
								}

								// The host sends the mission update and the StartingMission
								// message. m_bStartingUp stops this from firing again.
								NetworkManagerBase.Singleton.PacketMan.Write((byte)GamePacketType.UpdateMission, null, true);
								SendMessageAll((int)MessageType.StartingMission, null, true, true);
								m_bStartingUp = true;
							}
						}
                    }
                }

                // Process Player Damage State
                if (m_bHurt)
                {
                    // Being hurt cancels melee. The Hurt state is requested unless the player is
                    // crouched and cannot get up; either way, the hurt flag is consumed.
                    IsMeleeAttacking = false;
                    m_bHurt = false;
                    if (!m_fsm.IsInState((int)PlayerStates.Crouch) || CanGetUp())
                        this.DesiredState = PlayerStates.Hurt;
                }

                m_knifeHit.Tick(i_fDeltaTime);

                // The knife hit effect is hidden once its animation finishes.
                if (m_knifeHit.Finished)
                    m_knifeHit.Visible = false;

                m_splashFX.Tick(i_fDeltaTime);
                m_parachute.Tick(i_fDeltaTime);

                // base.Tick runs after the hurt request and input handling above, and before the
                // gun flash, inventory, weapon and zone damage updates.
                base.Tick(i_fDeltaTime);

                UpdateGunFlash(i_fDeltaTime);
                SelectInventory(i_fDeltaTime);
                UpdateSightReach(i_fDeltaTime);
                Weapon.Tick(i_fDeltaTime);
                ProcessZoneDamage();

                m_dialogBubble.Tick(i_fDeltaTime);

                // If player has left the game, remove him/her from the level.
                if (!PlayerManager.Singleton.IsIDAlreadyInGame(PlayerInfo.PlayerNetID))
                {
                    // A player whose net ID is no longer in the game is removed from the level;
                    // the pending save below is skipped in that frame.
                    PlayerSpawner.Singleton.RemovePlayer(this);
                }
                else
                {
                    // Save over network
                    if (m_bRequestedNetworkSave && PlayerInfo != null && PlayerInfo.PlayerNetID != 0xFF)
                    {
                        // A pending save is sent only by a local player, but the request is
                        // cleared for any player with a valid net ID.
                        if (PlayerInfo.IsLocalPlayer)
                            NetworkManagerBase.Singleton.PacketMan.Write((byte)PacketType.Savegame, PlayerInfo, true);

                        m_bRequestedNetworkSave = false;
                    }
                }

                if (Controller != null)
                {
                    Vector2 input = Controller.GetDirection(false);
                    // Each component of m_vEntryStateDirection is zeroed as soon as the current
                    // input differs from it. Once zeroed, a component stays zero unless something
                    // else sets it.
                    if (m_vEntryStateDirection.X != input.X)
                    {
                        m_vEntryStateDirection.X = 0;
                    }

                    if (m_vEntryStateDirection.Y != input.Y)
                    {
                        m_vEntryStateDirection.Y = 0;
                    }
                }


                // When overlay active the Player no longer gets the normal input
                if (PersonalHUD == null || !PersonalHUD.InMenu)
                {
                    if (Controller != null)
                    {
                        Controller.Tick(i_fDeltaTime);

                        // Pressing reload during a reload tries an active reload, unless one
                        // already failed. Otherwise a reload starts.
                        if (Controller.Reload())
                        {
                            if (Weapon.Reloading)
                            {
                                if (!Weapon.ActiveReloadFailed)
                                    PersonalHUD.ActiveReloadDone(Weapon.ActiveReload());
                            }
                            else
                            {
                                Weapon.Reload();  //action will immediately end if full
                            }
                        }
                    }
                }

                if (NetworkManagerBase.Singleton.IsConnected && Controller != null)
                {
                    // While connected, idle input builds up the timer; any input resets it. At
                    // NetworkIdleDisconnectTime, a message is shown, the timer resets, and the
                    // session disconnects.
                    if (Controller.IsInputIdle())
                    {
                        m_ControllerIdleTimer += i_fDeltaTime;
                        if (m_ControllerIdleTimer >= NetworkIdleDisconnectTime)
                        {
                            if (PersonalHUD != null)
                            {
                                PersonalHUD.AddMessage(LocManager.Singleton.GetString(3910), string.Empty, SndID.Custom);
                            }
                            m_ControllerIdleTimer = 0;
                            NetworkManagerBase.Singleton.Disconnect();
                        }
                    }
                    else
                    {
                        m_ControllerIdleTimer = 0f;
                    }
                }

                // The hurt blink is skipped while dead or in victory. Both timers count down, and
                // the visibility flag toggles each time the blink timer passes zero.
                if (m_fHurtTimer > 0 && m_fsm.CurrentState != (byte)States.Dead && !(m_fsm.CurrentState == (byte)Player.PlayerStates.Victory))
                {
                    m_fHurtTimer -= (float)i_fDeltaTime;
                    m_fBlinkTimer -= (float)i_fDeltaTime;

                    if (m_fBlinkTimer <= 0)
                    {
                        // The interval is added rather than assigned, so leftover time carries
                        // over. For example, a timer at -0.01 becomes about 0.023.
                        m_fBlinkTimer += 0.033333333333335f;
                        m_bBlinkedOut = !m_bBlinkedOut;
                    }

                    // clean-up
                    if (m_fHurtTimer <= 0)
                    {
                        // At expiry, all blink state resets so the player ends visible.
                        m_fHurtTimer = 0;
                        m_fBlinkTimer = 0;
                        m_bBlinkedOut = false;
                    }

                    // set visibility of player
                    if (Animator != null && !(this is ExosuitPlayer))
                        Animator.Visible = !m_bBlinkedOut;
                }
                /*Makes the player regenerate health*/
                if (HP > 0 && Invntry != null && Invntry.HasModFX(ModFX.HealthRegen))
                {
                    // Each time the timer passes 1 second, the cumulative HealthRegen value is
                    // added to m_regenHP. Once that exceeds 1, its integer part goes to HP and the
                    // rest is dropped. At 0.6 per interval, 0.6 then 1.2 gives +1 HP, and the 0.2
                    // is discarded.
                    if (m_regenTimer > 1)
                    {
                        m_regenTimer = 0;
                        m_regenHP += (Invntry.GetModFXCumulativeValue(ModFX.HealthRegen));
                        if (m_regenHP > 1)
                        {
                            HP += (int)m_regenHP;
                            m_regenHP = 0;
                        }
                    }
                    else
                    {
                        m_regenTimer += (float)i_fDeltaTime;
                    }
                }

                /*Reset NPC to NULL if they were in the range, since the value is set in player_npc collision handling.
                 / Used to display message when players are in range of interacting with npcs.*/
                InNPCRange(null);
                // Recon is reset alongside the NPC, so both prompts last only while something sets
                // them again each frame.
                InReconRange(false);

                /*Reset Ladder to Null on Update, since ladder code will set this*/
                if (!m_fsm.IsInState((int)PlayerStates.Climb))
                    m_nearLadder = null;

                /*Reset Door to Null on Update, since door code will set this*/
                if (!m_fsm.IsInState((int)PlayerStates.WalkInDoor))
                    m_door = null;

                /*Reset Pickups to Null on Update, since pickup code will set this*/
                if (!m_fsm.IsInState((int)PlayerStates.Pickup))
                    m_availablePickup = null;

                /////Reset Elevators to Null on Update, since elevator code will set this
                m_elevator = null;
                // Sends any pending save while connected, and refreshes the weapon when the save
                // changed.
                UpdateNetworkSave();
            }
        }

        public void UpdateControlBackBuffer(float i_fDeltaTime)
        {
            // Each buffered action keeps a remaining time. In a menu, all are cleared; otherwise
            // each counts down by the frame time and can go slightly negative.
            for (int i = 0; i < (int)BackBufferActions.Count; ++i)
            {
                // Ignore mid-menu actions but clear buffer states.
                if (InMenu)
                {
                    m_fControlBackBuffer[i] = 0;
                    continue;
                }


                // Tick expiration of buffered actions.
                if (m_fControlBackBuffer[i] > 0)
                    m_fControlBackBuffer[i] -= i_fDeltaTime;
			}

            // Buffer button press for melee attack and jump
            if (!InMenu)
            {
				// A press fills 0.15 seconds of buffer. IsActionPressed then honors a press made
				// up to that long before the code checks for it.
				if(Controller.Melee())
					m_fControlBackBuffer[(int)BackBufferActions.Melee] = 0.15f;

				if(Controller.Jump())
					m_fControlBackBuffer[(int)BackBufferActions.Jump] = 0.15f;
			}
        }

        bool IsActionPressed(BackBufferActions action)
        {
            // Consumes the buffered press: it returns true once and zeroes the slot, so one press
            // triggers one action.
            if (m_fControlBackBuffer[(int)action] > 0)
            {
                m_fControlBackBuffer[(int)action] = 0.0f;
                return true;
            }

            return false;
        }

        public void DecrementC4(bool i_bShouldDecrement)
        {
            // Only a local player with a dropped C4 uses up an item. The recorded slot is checked
            // again for C4 before it is used.
            if (i_bShouldDecrement && m_droppedC4 != null && PlayerInfo.IsLocalPlayer)
            {
                if (Invntry.EquippedItems[m_droppedC4Slot].ItmType == ItemType.C4Item)
                    Invntry.UseEquippedItem(this, m_droppedC4Slot, true);

                // Switches weapon back
                InitEquipement();
            }

            // The C4 reference is cleared on every call, even when nothing is used up.
            m_droppedC4 = null;
        }

        private void UpdateInventory()
        {
            // Runs from PostTick; once the dropped C4 is no longer active, its item is used up and
            // the weapon reselected.
            if (m_droppedC4 != null && !m_droppedC4.Active)
            {
                DecrementC4(true);
            }
        }

        private void UpdateNetworkSave()
        {
            // Unlike the send in Tick, this one needs a connection and sends for any player with a
            // valid net ID, local or not.
            if (m_bRequestedNetworkSave && PlayerInfo != null && PlayerInfo.PlayerNetID != 0xFF && NetworkManagerBase.Singleton.IsConnected)
            {
                NetworkManagerBase.Singleton.PacketMan.Write((byte)PacketType.Savegame, PlayerInfo, true);
                m_bRequestedNetworkSave = false;
            }

            // Only refresh the weapon on changes
            if (CurrentSave != null && CurrentSave.SaveUpdated)
            {
                // A changed save refreshes the weapon with reload set, then clears the flag so the
                // refresh happens once per change.
                UpdateWeapon(true);
                CurrentSave.SaveUpdated = false;
            }
        }

        private Vector3 GetGravityMax(bool withMods = true)
        {
            // Each Parachute mod multiplies the cap again, so two mods at 0.5 give GRAVITY_MAX ×
            // 0.25. With withMods false, or no inventory, the base cap is returned.
            Vector3 gravityMax = PlayerSettings.GRAVITY_MAX;

            // For parachutes
            if (withMods && Invntry != null)
            {
                int parachuteCount = Invntry.GetModFXCount(ModFX.Parachute);
                for (int i = 0; i < parachuteCount; ++i)
                    gravityMax *= ModData.Value(ModFX.Parachute);
            }

            return gravityMax;
        }

        public void ReadyUp(SpeechType i_waitFor)
        {
            // A wait type shows the ellipsis, clears the talk and recon prompts, shows mission
            // info on regular levels, and plays the ready voice for Mission or Recon. None only
            // clears the HUD waiting flag.
            m_speechBubbleType = i_waitFor;

            if (i_waitFor != SpeechType.None)
            {
                m_dialogBubble.Visible = true;
                m_dialogBubble.CurrentAnimation = 0; // Ellipsis
                InReconRange(false);
                InNPCRange(null);

                // Toggle waiting state on level  HUD
                if (PersonalHUD != null && Scene2d.Active.TypeOfLevel == Scene2d.LevelType.Level)
                {
                    PersonalHUD.Waiting = true;
                    PersonalHUD.ShowMissionInfo();
                }

                if (i_waitFor == SpeechType.Mission || i_waitFor == SpeechType.Recon)
                    PlayerSettings.PlayVO(PlayerSettings.VOIds.PlayerReady, Type);
            }
            else
            {
                if (PersonalHUD != null)
                    PersonalHUD.Waiting = false;
            }
        }

        public override void WritePacket(BinaryWriter i_packetWriter)
        {
            base.WritePacket(i_packetWriter);

            // One state-specific field is written first. ReadPacket picks the same branch from its
            // own state after base.ReadPacket, so the two must agree or later reads misalign.
            if (m_fsm.IsInState((int)PlayerStates.ZipLine))
                Helpers.WriteObjectLink(i_packetWriter, m_zipLine);
            else if (m_fsm.IsInState((int)States.Dead))
                i_packetWriter.Write(Respawning);
            else if (m_fsm.IsInState((int)PlayerStates.Climb))
                i_packetWriter.Write((byte)m_ladderState);

            i_packetWriter.Write((byte)m_currentAnim);
            i_packetWriter.Write(IsMeleeAttacking);

            // The damage ID is sent only during melee, matching ReadPacket's conditional
            // ReadInt32.
            if (IsMeleeAttacking)
                i_packetWriter.Write(m_attackBoxDmgInfo.DamageID);

            i_packetWriter.Write(GunHolstered);
            i_packetWriter.Write((byte)m_speechBubbleType);


            // Controller data, then weapon data, are written last and read back in that order.
            Controller.WritePacket(i_packetWriter, InMenu);

            Weapon.WritePacket(i_packetWriter);
        }

        public override bool ReadPacket(BinaryReader i_packetReader)
        {
            bool ret = base.ReadPacket(i_packetReader);
            if (!ret)
                return false;

            if (m_fsm.IsInState((int)PlayerStates.ZipLine))
                m_zipLine = (ZipLine)Helpers.ReadObjectLink(i_packetReader);
            else if (m_fsm.IsInState((int)States.Dead))
                this.Respawning = i_packetReader.ReadBoolean();
            else if (m_fsm.IsInState((int)PlayerStates.Climb))
                m_ladderState = (LadderState)i_packetReader.ReadByte();

            // While the level loads, a received packet marks that player ready unless they are
            // still in WaitForGameLoad.
            if (!Scene2d.Active.Ready && !(m_fsm.IsInState((int)PlayerStates.WaitForGameLoad)))
                PlayerManager.Singleton.MarkPlayerReady(PlayerNetID);

            m_currentAnim = (Anims)i_packetReader.ReadByte();

            // A new damage ID counts as a new swing even when already attacking. PreMeleeAttack
            // then restarts the attack.
            bool wasAttacking = IsMeleeAttacking;
            IsMeleeAttacking = i_packetReader.ReadBoolean();

            if (IsMeleeAttacking)
            {
                int newMeleeID = i_packetReader.ReadInt32();

                if (newMeleeID != m_previousMeleeID)
                    wasAttacking = false; // Force updateflags to start new attack 

                m_previousMeleeID = newMeleeID;
            }

            //If melee flags changed, call pre-melee to start new attack at 0 frame. Fixes split-screen attack flickering
            if (!wasAttacking && IsMeleeAttacking)
                PreMeleeAttack();

            GunHolstered = i_packetReader.ReadBoolean();

            // Records whether a ready bubble was already up, so the ready voice plays only when
            // one first appears.
            bool showingSpeechBubble = m_speechBubbleType == SpeechType.Mission || m_speechBubbleType == SpeechType.Recon;

            m_speechBubbleType = (SpeechType)i_packetReader.ReadByte();
            if (m_speechBubbleType == SpeechType.None)
            {
                m_dialogBubble.Visible = false;
            }
            else
            {
                if (m_speechBubbleType == SpeechType.Mission || m_speechBubbleType == SpeechType.Recon)
                {
                    if (!showingSpeechBubble)
                        PlayerSettings.PlayVO(PlayerSettings.VOIds.PlayerReady, Type);

                    m_dialogBubble.CurrentAnimation = 0;
                }
                else if (m_speechBubbleType == SpeechType.Talk)
                {
                    m_dialogBubble.CurrentAnimation = 1;
                }

                m_dialogBubble.Visible = true;
            }

            Controller.ReadPacket(i_packetReader);

            Weapon.ReadPacket(i_packetReader);

            return ret;
        }

        public override void PostTick(float i_fDeltaTime)
        {
            base.PostTick(i_fDeltaTime);

            // Zipline check
            if (m_fsm.IsInState((byte)PlayerStates.Fall))
            {
                // While falling, a direction Y of zero or more, or no input in a menu, lets
                // FindZipLine attach the player.
                Vector2 direction = Vector2.Zero;
                if (!InMenu && Controller != null)
                    direction = Controller.GetDirection(false);

                if (direction.Y >= 0 && FindZipLine())
                    m_fsm.ChangeState((byte)PlayerStates.ZipLine);
            }
            else if (m_fsm.IsInState((byte)PlayerStates.ZipLine) && m_zipLine != null)
            {
                // On a zip line, Y tracks the line's height at the current X plus a fixed 52.
                Position = new Vector3(Position.X, m_zipLine.GetYAtPos(Position.X) + 52, Position.Z);
            }

            if (m_parachute.Visible)
            {
                // The parachute sits 32 units above the position only while parachuting or
                // falling. It is hidden once animation 1 finishes.
                if (m_fsm.IsInState((int)PlayerStates.Parachute) || m_fsm.IsInState((int)PlayerStates.Fall))
                    m_parachute.SetPosition(Position - new Vector3(0, 32, 0));

                if (m_parachute.CurrentAnimation == 1 && m_parachute.Finished)
                    m_parachute.Visible = false;
            }

            // Camera zone and offset gathered this frame are applied except during ClimbDown and
            // ClimbEnd. They are then reset, so a zone must be set again each frame to stay.
            if (Camera != null && m_currentAnim != Anims.ClimbDown && m_currentAnim != Anims.ClimbEnd)
            {
                Camera.LockedZone = m_cameraZone;
                Camera.FollowOffset = m_vCameraOffset;
            }

            m_cameraZone = Rectangle.Empty;
            // The default offset for the next frame is CameraOffset plus the sight offset.
            m_vCameraOffset = CameraOffset + m_vSightOffset;

            UpdateInventory();

            UpdateSplashDetection();

            // Update distance travelled
            UpdateDistanceTravelled();

            // The player should never be able to go off the left side of the level.
            if (Position.X < 0)
                Position = new Vector3(0, Position.Y, Position.Z); // Stop position of X so the player can't go past it.
        }

        private void UpdateDistanceTravelled()
        {
            // The movement since Tick is divided by 24000. Only the signed X part is passed, so
            // moving left gives a negative increment.
            Vector3 normalizedDistanceTraveled = (Position - m_vPreviousPos) / 24000;
            StatsManagerBase.Singleton.IncrementStat(CurrentSave, (int)GameStatsID.DistanceTravelled, normalizedDistanceTraveled.X);
        }
		#endregion
	}
}
