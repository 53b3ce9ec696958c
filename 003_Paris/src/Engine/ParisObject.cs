/*
 * Base class for engine objects that communicate through the shared MessageSystem singleton.
 * Subclasses subscribe to message types with LinkMessage, send to one object or to every linked
 * object with the SendMessage and SendMessageAll overloads, and receive by overriding
 * ProcessMessage, which does nothing here. Uninit drops every subscription the object holds, so a
 * subclass that overrides Uninit has to call the base or the object stays linked. A focus flag
 * starts true, is set again by Init and RegainFocus, and is cleared by LoseFocus. A static flag
 * shared by all instances tells the read/writers whether placed-instance or class data is being
 * stored.
 */
using Paris.Engine.Messaging;

namespace Paris.Engine
{
    public class ParisObject
    {
        private bool m_bHasFocus = true;
        /// <summary>
        /// Static, so one value is shared by every ParisObject and every serializer that reads it,
        /// whichever object set it.
        /// </summary>
        private static bool ms_bSerializingInstances = false;

        public ParisObject()
        { }

        public bool HasFocus
        {
            get { return m_bHasFocus; }
        }

        /// <summary>
        /// Which design data the read/writers store: true for the data of placed instances
        /// (PropertyScope.Instance), false for the data of the class (PropertyScope.Class).
        /// </summary>
        public static bool SerializingInstances
        {
            get { return ms_bSerializingInstances; }
            set { ms_bSerializingInstances = value; }
        }

        public virtual void Init()
        {
            m_bHasFocus = true;
        }

        public virtual void Uninit()
        {
            UnlinkAllMessages();
        }

        protected void SendMessage(ParisObject i_object, int i_messageType, MessageExtraInfo i_param)
        {
            // Delivers locally only: the network and reliability flags are both false.
            SendMessage(i_object, i_messageType, i_param, false, false);
        }

        protected void SendMessage(ParisObject i_object, int i_messageType, MessageExtraInfo i_param, bool i_bSendOverNetwork, bool i_bReliable)
        {
            MessageSystem.Singleton.SendMessageTo(this, i_object, i_messageType, i_param, i_bSendOverNetwork, i_bReliable);
        }

        protected void SendMessageAll(int i_messageType, MessageExtraInfo i_param)
        {
            MessageSystem.Singleton.SendMessage(this, i_messageType, i_param, false, false);
        }

        protected void SendMessageAll(int i_messageType, MessageExtraInfo i_param, bool i_bSendOverNetwork, bool i_bReliable)
        {
            MessageSystem.Singleton.SendMessage(this, i_messageType, i_param, i_bSendOverNetwork, i_bReliable);
        }

        /// <summary>
        /// Only called for message types this object linked with LinkMessage; senders pass
        /// themselves as i_sender.
        /// </summary>
        public virtual void ProcessMessage(ParisObject i_sender, int i_messageType, MessageExtraInfo i_param)
        {
        }

        protected void LinkMessage(int i_messageType)
        {
            MessageSystem.Singleton.Link(i_messageType, this);
        }

        protected void UnlinkMessage(int i_messageType)
        {
            MessageSystem.Singleton.Unlink(i_messageType, this);
        }

        /// <summary>
        /// Removes this object from every message type at once, so no per-type bookkeeping is
        /// needed before Uninit.
        /// </summary>
        private void UnlinkAllMessages()
        {
            MessageSystem.Singleton.UnlinkAll(this);
        }

        public virtual void RegainFocus()
        {
            m_bHasFocus = true;
        }

        public virtual void LoseFocus()
        {
            m_bHasFocus = false;
        }
    }
}
