using System;
using Paris.Engine.Scene;
using Paris.Engine.Save;
using Paris.System.Input;
using Paris.Engine.Controller;

namespace Paris.Engine.System
{
    /// <summary>
    /// Ties a player slot to its controller, input type and save slot.
    /// </summary>
    public class PlayerInfo : IDisposable
    {
        BaseController m_controller;

        ParisInputType m_inputType;

        PlayerSave m_save;

        GameCamera2d m_camera;

        byte m_iPlayerID;
        /// <summary>
        /// 255 is the net id before one is assigned.
        /// </summary>
        byte m_playerNetID = 255;

        bool m_bNetworkUpdated;

        public PlayerInfo(ParisInputType i_inputType, byte i_playerID, BaseController i_controller, PlayerSave i_save)
        {
            m_inputType = i_inputType;
            m_iPlayerID = i_playerID;
            m_controller = i_controller;
            Save = i_save;
            // Saves of network players are flagged so they are not saved locally.
            if (m_inputType == ParisInputType.Network)
            {
                m_save.WontSave = true;
                m_save.NetworkSave = true;
            }

        }

        public GameCamera2d Camera
        {
            get { return m_camera; }
            set { m_camera = value; }
        }
        public bool NetworkUpdated
        {
            get { return m_bNetworkUpdated; }
            set { m_bNetworkUpdated = value; }
        }

        public BaseController Controller
        {
            get { return m_controller; }
        }
        public byte PlayerID
        {
            get { return m_iPlayerID; }
        }
        public virtual byte PlayerNetID
        {
            get { return m_playerNetID; }
            set { m_playerNetID = value; }
        }
        public ParisInputType Input
        {
            get { return m_inputType; }
        }
        public PlayerSave Save
        {
            get { return m_save; }
            set
            {
                // Setting a save releases the previous one's Used flag and claims the new one, so
                // one save is not held by two players.
                if (m_save != null)
                    m_save.Used = false;
                m_save = value;
                if (m_save != null)
                    m_save.Used = true;
            }
        }
        public bool IsLocalPlayer
        {
            get { return m_inputType != ParisInputType.Network; ; }
        }
        public bool IsNetworkPlayer
        {
            get { return m_inputType == ParisInputType.Network; }
        }

        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly
        // or indirectly by a user's code. Managed and unmanaged resources
        // can be disposed.
        // If disposing equals false, the method has been called by the
        // runtime from inside the finalizer and you should not reference
        // other objects. Only unmanaged resources can be disposed.
        protected virtual void Dispose(bool disposing)
        {
            // If this is a managed object, dispose the object.
            if (disposing)
				if (Save != null)
				{
					// Clearing the save through the property releases its Used flag.
					Save = null;
				}
        }

        ~PlayerInfo()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
