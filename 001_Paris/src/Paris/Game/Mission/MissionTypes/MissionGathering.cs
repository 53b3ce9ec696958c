/*
 * Tracks a mission to collect a number of items of one ItemType. ProcessMessage counts Pickup
 * messages whose picked item matches and completes the mission at the target. Reset clears the
 * count and, unless the mission is secret, marks matching pickups and breakables in the active
 * scene on the minimap. Description names the item from a localisation ID when one was given, or
 * from the item data otherwise.
 */
using System;
using Paris.Engine;
using Paris.Engine.Messaging;
using Paris.Game.Data;
using Paris.Engine.Scene;
using Paris.Engine.System.Localisation;
using Paris.Game.Actor;
using Paris.Game.Actor.Objects;
using Paris.Engine.Graphics.Playfield;
using Paris.Engine.Types;

namespace Paris.Game.Mission.MissionTypes
{
    public class MissionGathering : MissionType
    {
        /// <summary>
        /// A value of -1 means no name ID was given, and Description then takes the item's name
        /// from the item data.
        /// </summary>
        private Int32 m_iItemNameLocID = -1;

        private Int32 m_iItemCount = 0;

        private IntString m_iCurrentItemCount = new IntString();

        private ItemType m_itemType = ItemType.None;

        /// <summary>
        /// This overload leaves the name ID at -1.
        /// </summary>
        public MissionGathering(ItemType i_itemType, Int32 i_itemCount, Single i_fReward)
            : base(i_fReward)
        {
            m_itemType = i_itemType;
            m_iItemCount = i_itemCount;
            m_iCurrentItemCount.Format = "{0}/" + m_iItemCount;
        }
            
        public MissionGathering(ItemType i_itemType, Int32 i_itemCount, Int32 i_itemNameLocID, Single i_fReward)
            : base(i_fReward)
        {
            m_iItemNameLocID = i_itemNameLocID;
            m_itemType = i_itemType;
            m_iItemCount = i_itemCount;
            m_iCurrentItemCount.Format = "{0}/" + m_iItemCount;
        }

        #region ParisObject Stuff
        public override void ProcessMessage(ParisObject i_sender, Int32 i_messageType, MessageExtraInfo i_param)
        {
            // Unlike most mission types, the base handler runs before this one's own handling.
            base.ProcessMessage(i_sender, i_messageType, i_param);

            switch ((MessageType)i_messageType)
            {

                case MessageType.Pickup:
                    if (!Completed && i_param != null)
                    {
                        // A Pickup message with extra info must carry PickupMessageInfo here, or
                        // the cast throws. A null parameter is skipped.
                        Paris.Game.Actor.Pickup.PickupMessageInfo info = (Paris.Game.Actor.Pickup.PickupMessageInfo)i_param;
                        ItemType item = ItemType.None;

                        //A pickup can hold multiple types. Only check what the player grabbed.
                        if (info.m_itemTypes.Length == 1)
                            item = info.m_itemTypes[0];
                        else if (info.m_player != null && info.m_itemTypes.Length > info.m_player.PlayerNetID)
                            item = info.m_itemTypes[info.m_player.PlayerNetID];

                        if (item == m_itemType)
                        {
                            // Each matching pickup adds exactly one, whatever amount it may give.
                            m_iCurrentItemCount.Value++;

                            // Reaching the target sets Completed, which broadcasts the update.
                            // Picks before that send it directly.
                            if (m_iCurrentItemCount.Value >= m_iItemCount)
                            {
                                Completed = true;
                            }
                            else
                                SendMessageAll((Int32)MessageType.MissionUpdate, null);
                        }
                    }
                    break;
            }
        }
        #endregion

        public override void Reset()
        {
            base.Reset();

            m_iCurrentItemCount.Value = 0;

            if (!IsSecret)
            {
                // Only objects active at Reset time are marked. Pickups that appear later are not.
                foreach (GameObject2d go in Scene2d.Active.GetGameObjectsOfType<GameObject2d>())
                {
                    if (go.Active)
                    {
                        Pickup pu = go as Pickup;
                        if (pu != null && pu.PickupType != null)
                        {
                            // A pickup is marked if any of its slots holds the item, even when a
                            // given player would receive a different entry.
                            foreach (ItemType it in pu.PickupType)
                            {
                                if (it == m_itemType)
                                {
                                    pu.ShowMaterialMinimap = true;
                                }
                            }
                        }

                        BreakableObject breakO = go as BreakableObject;
                        if (breakO != null)
                        {
                            // Breakables are marked by what they drop, so players can find items
                            // that are still unbroken.
                            if (breakO.GetItemDrop() == m_itemType)
                            {
                                breakO.ShowMaterialMinimap = true;                                
                            }
                        }
                    }
                }
            }
        }

        public override void Tick()
        {
        }

        public override String Description
        {
            get {

                if (m_iItemNameLocID == -1)
                    return String.Format(LocManager.Singleton.GetString((Int32)LocID.mnuMissionGatherDescription), m_iItemCount, ItemData.GetItemInfo(m_itemType).Name);
                else
                    return String.Format(LocManager.Singleton.GetString((Int32)LocID.mnuMissionGatherDescription), m_iItemCount, LocManager.Singleton.GetString(m_iItemNameLocID));
                
            }
        }

        public override String MsnType
        {
            get { return LocManager.Singleton.GetString((Int32)LocID.msnTypeGathering); }
        }

        public override String Completion
        {
            get { return m_iCurrentItemCount.StringValue; }
        }
    }
}
