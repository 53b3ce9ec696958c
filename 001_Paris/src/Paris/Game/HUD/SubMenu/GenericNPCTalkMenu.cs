/*
 * Runs a talk dialog with a non-player character: it shows the character's name and text, decides
 * whether a gift applies, and grants it when the dialog closes. Init loads the menu and caches the
 * title control, so it must run before Show. Show stores the talker in LinkedNPC, sets m_gift from
 * the NPC's Gift kind and the player's state, and may open a confirmation window for a paid
 * reward. Accept steps through dialog lines and, on the last one, settles the paid reward before
 * calling Close. Close sends the done-talking message, grants any part gift and resets m_gift to
 * None.
 */
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Context;
using Paris.Engine.Messaging;
using Paris.Engine.System;
using Paris.Engine.System.Achievements;
using Paris.Menu;
using Paris.Game.Actor;
using Paris.Game.Data;
using Paris.Game.Menu.Control;

namespace Paris.Game.HUD.SubMenu
{
    public class GenericNPCTalkMenu : NPCMenu
    {
        #region Constructors

        #endregion

        #region System

        // Sub-constructor
        public override void Init()
        {
            // Load game menu
            ContextManager CM = ContextManager.Singleton;
            // m_menu is assigned before base.Init runs and before the title lookup below, which
            // searches this menu.
            m_menu = CM.LoadContent<GameMenu>(GAME_MENU);

            // Call base Init
            base.Init();

            // Find NPC title
            m_npcTitle = (MenuTextControl)m_menu.GetGameObjectByName(NPC_TITLE);

        }

        #endregion

        #region Interface

        // Show !
        public virtual void Show(Player i_player, ITalkableCharacter i_npc, bool showTutorial)
        {
            // Setup call base
            base.Show(i_player);

            // Which NPC are we talking to ?
            LinkedNPC = i_npc;
            // Tells the character a talk has started before any text is chosen.
            this.LinkedNPC.MenuEvent(Event.Talk);

            // Title
            m_npcTitle.Text = LinkedNPC.NpcName;

            // Gift
            m_gift = NPC.GiftType.None;
            // The confirmation window and focus are reset on every Show, so a confirm prompt from
            // an earlier talk does not carry over.
            m_confirmWnd.Visible = false;
            m_menu.Focus = null;
            // Only NPC instances carry a Gift; other talkable characters keep None and play their
            // normal TalkText.
            if (LinkedNPC is NPC)
            {
                NPC Npc = (NPC)LinkedNPC;
                switch (Npc.Gift)
                {
                    case NPC.GiftType.Kickstarter:
                        // The achievement lock state is read while holding the achievement
                        // manager's lock.
                        lock (AchievementManager.Singleton.ThreadLock)
                        {
                            if (i_player.CurrentSave.AchievementLockState[(int)AchievementID.KickstarterContributor] == LockState.Locked)
                            {
                                // The player needs at least 75000 money; with 74999 the no-money
                                // line plays instead and no confirm window opens.
                                if (i_player.Invntry.Money >= 75000.0f)
                                {
                                    m_gift = NPC.GiftType.Kickstarter;
                                    m_confirmWnd.Visible = true;
                                    m_confirmSelection.ResetSelection();
                                    m_menu.Focus = m_confirmSelection;
                                }
                                else
                                {
                                    // Need Money
                                    m_descriptionDlg.Dlg.Play(LocUtils.GetText(LocID.npcTributeJoTalkNoAchieve), null);
                                    // Returning here skips the text and button-label setup at the
                                    // end of Show, so only the no-money line is shown.
                                    return;
                                }
                            }
                        }
                        break;

                    case NPC.GiftType.None:
                        break;

                    default:
                        // NOTE: Only give gift if:
                        //  1) not yet owned
                        //  2) rank is high enough to use gun
                        ItemType PartType = GetPartToUnlock(Npc.Gift);
                        // The part gift is offered only if the player owns none of it and meets
                        // its rank; a player of rank 3 facing a required rank of 5 gets no gift
                        // and hears the normal talk text.
                        if (i_player.Invntry.ItemQty[(int)PartType] <= 0 && ItemData.GetItemInfo(PartType).RequiredRank <= i_player.Rank)
                        {
                            m_gift = Npc.Gift;
                        }
                        break;
                }
            }

            // Set text
            if (!showTutorial) m_descriptionDlg.Dlg.Play(GetText(m_gift), null);
            else m_descriptionDlg.Dlg.Play(LocUtils.GetText(LinkedNPC.Tutorial), null);

            // Adjust next button for # of lines in text block
            if (m_descriptionDlg.Dlg.OnLastLineOfDialog) m_buttonDisplay.SetLocID(MenuButtons.Confirm, LocID.mnuConfirm);
            else m_buttonDisplay.SetLocID(MenuButtons.Confirm, LocID.mnuNext);
        }

        /// <summary>
        /// Starts from the character's own TalkText and swaps in a reward line for each gift kind
        /// that has one; None and any unlisted kind keep the TalkText.
        /// </summary>
        private string GetText(NPC.GiftType i_gift)
        {
            LocID TextID = LinkedNPC.TalkText;
            switch (i_gift)
            {
                case NPC.GiftType.Kickstarter:
                    TextID = LocID.npcTributeJoTalkReward;
                    break;

                case NPC.GiftType.TributeBarrel:
                    TextID = LocID.npcTributeJFTalkReward;
                    break;

                case NPC.GiftType.TributeMagazine:
                    TextID = LocID.npcTributePhilTalkReward;
                    break;

                case NPC.GiftType.TributeReceiver:
                    TextID = LocID.npcTributeYanTalkReward;
                    break;

                case NPC.GiftType.SuperTimeForce:
                    TextID = LocID.npcJeanRamboisTalkGift;
                    break;
            }
            return LocUtils.GetText(TextID);
        }

        /// <summary>
        /// Maps a gift kind to the item whose quantity decides whether it is already owned; for
        /// SuperTimeForce only the stock is checked, although Close grants three parts. Kickstarter
        /// and None map to ItemType.None.
        /// </summary>
        private ItemType GetPartToUnlock(NPC.GiftType i_gift)
        {
            switch (i_gift)
            {
                case NPC.GiftType.SuperTimeForce:
                    return ItemType.TimeLMGStock;

                case NPC.GiftType.TributeBarrel:
                    return ItemType.TributeBarrel;

                case NPC.GiftType.TributeReceiver:
                    return ItemType.TributeReceiver;

                case NPC.GiftType.TributeMagazine:
                    return ItemType.TributeMagazine;

                default:
                    return ItemType.None;
            }
        }

        #endregion

        #region Parent Overrides

        // Close
        public override void Close()
        {
            // The mission-objective flag can only be true for NPC instances; other talkers send
            // false.
            bool IsMissionObjective = false;
            if (this.LinkedNPC is NPC)
                IsMissionObjective = (LinkedNPC as NPC).IsMissionObjective;

            // The done-talking message goes out before any gift is granted.
            MessageSystem.Singleton.SendMessage(LinkedNPC as ParisObject, (int)MessageType.DoneTalking, null, true, IsMissionObjective);

            // Close runs after both Accept and Cancel, so a part gift chosen in Show is granted
            // whichever way the dialog ends.
            if (m_gift != NPC.GiftType.None)
            {
                if (m_gift == NPC.GiftType.SuperTimeForce)
                {
                    // -- Give all three level items -- //

                    m_player.Invntry.ItemQty[(int)ItemType.TimeLMGBarrel] = 1;
                    // Quantities are set to 1, not incremented, so owning a part already leaves it
                    // at 1.
                    m_player.Invntry.ItemQty[(int)ItemType.TimeLMGReceiver] = 1;
                    m_player.Invntry.ItemQty[(int)ItemType.TimeLMGStock] = 1;

                    // Tell player about new item
                    MessageSystem.Singleton.SendMessage(null, (int)MessageID.UnlockMessage, new UnlockMessage(m_player.PlayerNetID, null, LocUtils.GetText(LocID.mnuUnlockedGunParts), LocUtils.GetText(LocID.mnuUnlockedGunPartsInfo)));
                }
                else if (m_gift != NPC.GiftType.Kickstarter)
                {
                    // Kickstarter is excluded above because its reward is the achievement unlocked
                    // in Accept, not an item.
                    ItemType PartType = GetPartToUnlock(m_gift);
                    if (PartType != ItemType.None)
                    {
                        // Grants exactly one of the part and then announces it by its item name.
                        m_player.Invntry.ItemQty[(int)PartType] = 1;

                        MessageSystem.Singleton.SendMessage(null, (int)MessageID.UnlockMessage, new UnlockMessage(m_player.PlayerNetID, null, LocUtils.GetText(LocID.mnuUnlockedGunPart), string.Format(LocUtils.GetText(LocID.mnuUnlockedGunPartInfo), ItemData.GetItemInfo(PartType).Name)));
                    }
                }

                // Clearing the gift stops a second Close from granting it again.
                m_gift = NPC.GiftType.None;
            }

            base.Close();
        }

        // Accept
        protected override bool Accept()
        {
            // Call Base
            base.Accept();

            // If not at end of line, finish off line
            if (!m_descriptionDlg.Dlg.OnEndOfLine)
            {
                // The first press completes the current line at once; a later press moves on.
                m_descriptionDlg.Dlg.GoToEndOfBlock();
                return true;
            }

            // If more blocks available, advance
            if (!(m_descriptionDlg.Dlg.OnLastLineOfDialog))
            {
                // After advancing, the button label is refreshed so it reads Confirm only on the
                // final line.
                m_descriptionDlg.Dlg.Advance();
                if (m_descriptionDlg.Dlg.OnLastLineOfDialog) m_buttonDisplay.SetLocID(MenuButtons.Confirm, LocID.mnuConfirm);
                else m_buttonDisplay.SetLocID(MenuButtons.Confirm, LocID.mnuNext);
                return true;
            }

            // If confirmation window shown, check choice
            if (m_confirmWnd.Visible)
            {
                // Selection 0 is the accepting choice; any other choice just closes without
                // charging.
                if (m_confirmSelection.Selection == 0)
                {
                    if (m_gift == NPC.GiftType.Kickstarter)
                    {
                        // Money is checked again because it may have changed since Show; with
                        // 80000 the player is left with 5000.
                        if (m_player.Invntry.Money >= 75000.0f)
                        {
                            AudioManager.Singleton.PlaySound((int)SndID.Coins);
                            m_player.Invntry.Money -= 75000.0f;
                            // The achievement is the whole Kickstarter reward, so Close grants no
                            // item for this gift.
                            AchievementManager.Singleton.UnlockAchievement((int)AchievementID.KickstarterContributor, m_player.PlayerNetID);
                        }
                    }
                }
            }

            // Close window
            Close();

            // Done.
            return true;
        }

        // Cancel
        protected override bool Cancel()
        {
            // Call base
            base.Cancel();

            // Close window
            Close();

            // Done.
            return true;
        }

        #endregion

        #region Local Game Menu Object Names

        // Name of menu file
        private const string GAME_MENU = @"Menu\Project\GenericTalk";
        // Objects
        private const string NPC_TITLE = "NpcTitle";                    // NPC's title

        #endregion

        #region Local Cached Pointers To In-Game Game Menu Objects

        // NPC info: mostly inherited from base NPCMenu

        MenuTextControl m_npcTitle = null;                          // NPC's title

        #endregion

        #region Local State

        // Gift = none OR something to give to player (if they haven't already been unlocked)
        NPC.GiftType m_gift = NPC.GiftType.None;

        #endregion
    }
}
