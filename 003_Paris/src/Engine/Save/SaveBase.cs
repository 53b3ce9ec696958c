namespace Paris.Engine.Save
{
    using global::System.IO;

    /// <summary>
    /// Where a save is written.
    /// </summary>
    public enum SaveWriteType
    {
        Local,
        Cloud,
        LocalAndCloud,
    }

    /// <summary>
    /// One save file handled by SaveSystemBase: its file name, the load/save requests and the
    /// state the last load left it in.
    /// </summary>
    public class SaveBase
    {
        /// <summary>
        /// Every save file starts with this version of the base header.
        /// </summary>
        protected const int SAVEBASE_VERSION = 1;

        protected int m_iPlayerIndex;
        protected int m_iSaveSlot = 0;
        protected bool m_bLoaded = false;
        protected bool m_bMerged = false;
        protected bool m_bCorrupt = false;
        protected bool m_bRequestLoad = false;
        protected bool m_bRequestSave = false;
        protected bool m_bWontSave = false;
        protected bool m_bUsed = false;
        protected bool m_bNetworkSave = false;
        protected bool m_bSaveUpdated = false;

        public SaveBase()
            : this(0)
        {
        }

        public SaveBase(int i_iPlayerIndex)
        {
            m_iPlayerIndex = i_iPlayerIndex;
        }

        /// <summary>
        /// The file name inside the save folder (and the cloud file name): by default the class
        /// name, player and slot.
        /// </summary>
        public virtual string Filename
        {
            get { return string.Format("{0}{1}_{2}.sav", GetType().Name, m_iPlayerIndex, m_iSaveSlot); }
        }

        /// <summary>
        /// False keeps this save off the cloud whatever its WriteType says.
        /// </summary>
        public virtual bool CloudSave { get { return true; } }

        public virtual SaveWriteType WriteType { get { return SaveWriteType.LocalAndCloud; } }

        public int PlayerIndex { get { return m_iPlayerIndex; } }
        public int SaveSlot { get { return m_iSaveSlot; } set { m_iSaveSlot = value; } }

        /// <summary>
        /// True once a file was read or written for this save.
        /// </summary>
        public bool Loaded { get { return m_bLoaded; } set { m_bLoaded = value; } }
        /// <summary>
        /// True once a second copy (cloud) was merged into this one.
        /// </summary>
        public bool Merged { get { return m_bMerged; } }
        /// <summary>
        /// Set when the file could not be read; the save then holds its defaults.
        /// </summary>
        public bool Corrupt { get { return m_bCorrupt; } set { m_bCorrupt = value; } }
        /// <summary>
        /// True once no load is waiting: the save holds what was read, or its defaults.
        /// </summary>
        public bool Ready { get { return !m_bRequestLoad; } }
        /// <summary>
        /// Set when the save's content was replaced (loaded or received); whoever shows it clears it.
        /// </summary>
        public bool SaveUpdated { get { return m_bSaveUpdated; } set { m_bSaveUpdated = value; } }
        public bool RequestLoad { get { return m_bRequestLoad; } set { m_bRequestLoad = value; } }
        public bool RequestSave { get { return m_bRequestSave; } set { m_bRequestSave = value; } }
        /// <summary>
        /// A save that is never written (an unclaimed slot, a network player's save).
        /// </summary>
        public bool WontSave { get { return m_bWontSave; } set { m_bWontSave = value; } }
        /// <summary>
        /// True while a player (or the game, for settings) holds this save.
        /// </summary>
        public bool Used { get { return m_bUsed; } set { m_bUsed = value; } }
        /// <summary>
        /// A save received from another machine.
        /// </summary>
        public bool NetworkSave { get { return m_bNetworkSave; } set { m_bNetworkSave = value; } }

        public virtual void Reset()
        {
            m_bLoaded = false;
            m_bMerged = false;
        }

        public virtual void Write(BinaryWriter i_writer)
        {
            i_writer.Write(SAVEBASE_VERSION);
        }

        /// <summary>
        /// Reads the base header; false when the stream is empty or the header is not one this
        /// version wrote.
        /// </summary>
        public virtual bool Read(BinaryReader i_reader)
        {
            if (i_reader.BaseStream.Length - i_reader.BaseStream.Position < sizeof(int))
                return false;
            int iVersion = i_reader.ReadInt32();
            return iVersion == SAVEBASE_VERSION;
        }

        /// <summary>
        /// Takes in a second copy of this save; without merge rules the second copy replaces
        /// this one.
        /// </summary>
        public virtual void Merge(BinaryReader i_reader)
        {
            m_bLoaded = Read(i_reader);
            m_bMerged = true;
        }

        /// <summary>
        /// Called by the save system once a load request is done, whether a file was read or not.
        /// </summary>
        public virtual void DoneLoading()
        {
            m_bRequestLoad = false;
            m_bSaveUpdated = true;
        }
    }
}
