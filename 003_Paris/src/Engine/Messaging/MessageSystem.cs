/*
 * Routes integer-typed messages between ParisObjects. Objects subscribe to a message type with
 * Link. SendMessage hands a message to every linked receiver that has focus and can also write a
 * Message packet for the network. SendMessageTo delivers to one object directly. The subscriber
 * lists are shared through a lazily created singleton.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Paris.Engine.System.Networking;
using Paris.Engine.System.Networking.HandlePackets.Packets;

namespace Paris.Engine.Messaging
{
    public class MessageSystem
    {
        static MessageSystem ms_singleton;

        /// <summary>
        /// Indexed by message type. Each entry lists the objects linked to that type, in link
        /// order.
        /// </summary>
        List<List<ParisObject>> m_links = new List<List<ParisObject>>();

        public MessageSystem()
        {
            // Each new instance replaces the singleton, including one created with new outside the
            // getter.
            ms_singleton = this;
        }

        public static MessageSystem Singleton 
        { 
            get 
            {
                if (ms_singleton == null)
                {
                    new MessageSystem();
                }

                return ms_singleton;
            }
        }

        #region Functions
        public void SendMessage(ParisObject i_sender, int i_messageType, MessageExtraInfo i_param = null, bool i_bSendOverNetwork = false, bool i_bReliable = false)
        {
            if (i_messageType < m_links.Count)
            {
                // Receivers are called in link order, and an object linked twice is called twice.
                // Linking or unlinking this type from inside ProcessMessage changes the list
                // during the foreach, which makes List<T> throw.
                foreach (ParisObject receiver in m_links[i_messageType])
                {
                    if (receiver.HasFocus)
                    {
                        receiver.ProcessMessage(i_sender, i_messageType, i_param);
                    }
                }
            }

            // The network send happens even when no local receiver is linked. The packet holds the
            // sender only if it is a GameObject2d, plus a null target and the message type.
            if (i_bSendOverNetwork && NetworkManager.Singleton.IsConnected)
            {
                NetworkManager.Singleton.PacketMan.Write((byte)PacketType.Message, new MessageInfo((i_sender is GameObject2d) ? (GameObject2d)i_sender : null, null, i_messageType), i_bReliable);
            }
        }

        public void SendMessageTo(ParisObject i_sender, ParisObject i_sendTo, int i_messageType, MessageExtraInfo i_param, bool i_bSendOverNetwork, bool i_bReliable)
        {
            if (i_sendTo != null)
            {
                // Bypasses links and focus: the target always receives the message.
                i_sendTo.ProcessMessage(i_sender, i_messageType, i_param);

                if (i_bSendOverNetwork && NetworkManager.Singleton.IsConnected)
                {
                    // i_sendTo is cast directly here, so a network send needs a GameObject2d
                    // target.
                    NetworkManager.Singleton.PacketMan.Write((byte)PacketType.Message, new MessageInfo((i_sender is GameObject2d) ? (GameObject2d)i_sender : null, (GameObject2d)i_sendTo, i_messageType), i_bReliable);
                }
            }
        }
        #endregion

        #region Link Management
        public void Link(int i_messageType, ParisObject i_object)
        {
            // Grows the table until the type has a slot. For example, Link(3, obj) on an empty
            // table adds four lists.
            while (i_messageType >= m_links.Count)
            {
                m_links.Add(new List<ParisObject>());
            }

            m_links[i_messageType].Add(i_object);
        }

        public void Unlink(int i_messageType, ParisObject i_object)
        {
            if (i_messageType < m_links.Count)
            {
                // List.Remove drops only the first match and ignores objects that are not linked.
                m_links[i_messageType].Remove(i_object);
            }
        }

        public void UnlinkAll(ParisObject i_object)
        {
            for (int i = 0; i < m_links.Count; ++i)
            {
                Unlink(i, i_object);
            }
        }
        #endregion
    }
}
