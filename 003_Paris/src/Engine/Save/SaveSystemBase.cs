namespace Paris.Engine.Save
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.IO;
    using Paris.Engine.Steam;

    /// <summary>
    /// Loads and writes the game's saves: files in the user's save folder and, for saves that
    /// go to the cloud, through SteamWorks cloud files. Requests are set on each save and
    /// served on Tick.
    /// </summary>
    public class SaveSystemBase
    {
        static SaveSystemBase ms_singleton = null;

        List<SaveBase> m_saves = new List<SaveBase>();
        string m_sSaveFolder = "";
        bool m_bInitialized = false;
        bool m_bDisabled = false;
        bool m_bSignedIn = true;

        public static SaveSystemBase Singleton
        {
            get
            {
                if (ms_singleton == null)
                    ms_singleton = new SaveSystemBase();
                return ms_singleton;
            }
        }

        public List<SaveBase> Saves
        {
            get { return m_saves; }
        }

        /// <summary>
        /// The folder the local save files are in.
        /// </summary>
        public string SaveFolder
        {
            get { return m_sSaveFolder; }
        }

        /// <summary>
        /// While disabled nothing is loaded or written.
        /// </summary>
        public bool Disabled
        {
            get { return m_bDisabled; }
            set { m_bDisabled = value; }
        }

        public bool SignedIn
        {
            get { return m_bSignedIn; }
            set { m_bSignedIn = value; }
        }

        /// <summary>
        /// True once initialised and no save waits for a load.
        /// </summary>
        public bool Ready
        {
            get
            {
                if (!m_bInitialized)
                    return false;
                foreach (SaveBase save in m_saves)
                {
                    if (save.RequestLoad)
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Saves go to &lt;Personal&gt;/i_sCompany/i_sGame, beside the game's log.
        /// </summary>
        public void Init(string i_sCompany, string i_sGame)
        {
            // Create: where the documents folder does not exist yet (Linux ~/Documents), .NET
            // would answer "" and the saves would land in the working directory.
            m_sSaveFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create), i_sCompany, i_sGame);
            Directory.CreateDirectory(m_sSaveFolder);
            m_bInitialized = true;
        }

        public void AddSave(SaveBase i_save)
        {
            m_saves.Add(i_save);
        }

        /// <summary>
        /// Asks every local save to load again.
        /// </summary>
        public void RequestLoad()
        {
            foreach (SaveBase save in m_saves)
            {
                if (!save.NetworkSave)
                    save.RequestLoad = true;
            }
        }

        /// <summary>
        /// Asks every save in use of the given type (or a subtype) to be written.
        /// </summary>
        public void RequestSave(Type i_saveType)
        {
            foreach (SaveBase save in m_saves)
            {
                if (save.Used && i_saveType.IsInstanceOfType(save))
                    save.RequestSave = true;
            }
        }

        public void Tick(float i_fDeltaTime)
        {
            if (!m_bInitialized || m_bDisabled)
                return;

            foreach (SaveBase save in m_saves)
            {
                if (save.RequestLoad)
                    Load(save);

                if (save.RequestSave)
                {
                    save.RequestSave = false;
                    if (!save.WontSave && !save.NetworkSave)
                        Write(save);
                }
            }
        }

        bool UsesCloud(SaveBase i_save)
        {
            return i_save.CloudSave && i_save.WriteType != SaveWriteType.Local;
        }

        bool UsesLocal(SaveBase i_save)
        {
            return i_save.WriteType != SaveWriteType.Cloud;
        }

        string LocalPath(SaveBase i_save)
        {
            return Path.Combine(m_sSaveFolder, i_save.Filename);
        }

        /// <summary>
        /// Reads the local file, then merges the cloud copy into it (or reads the cloud copy
        /// alone when there is no local file). A copy that can't be read leaves the save at its
        /// defaults and marked corrupt.
        /// </summary>
        void Load(SaveBase i_save)
        {
            i_save.Reset();
            i_save.Corrupt = false;
            bool bRead = false;

            if (UsesLocal(i_save) && File.Exists(LocalPath(i_save)))
            {
                bRead = ReadCopy(i_save, File.ReadAllBytes(LocalPath(i_save)), false);
            }

            if (UsesCloud(i_save) && SteamWorks.Singleton.CloudFileExists(i_save.Filename))
            {
                byte[] cloud = SteamWorks.Singleton.CloudLoad(i_save.Filename);
                if (cloud != null)
                    bRead = ReadCopy(i_save, cloud, bRead);
            }

            i_save.DoneLoading();
        }

        bool ReadCopy(SaveBase i_save, byte[] i_data, bool i_bMerge)
        {
            try
            {
                using (BinaryReader reader = new BinaryReader(new MemoryStream(i_data)))
                {
                    if (i_bMerge)
                    {
                        i_save.Merge(reader);
                        return true;
                    }
                    if (i_save.Read(reader))
                    {
                        i_save.Loaded = true;
                        return true;
                    }
                }
            }
            catch (EndOfStreamException)
            {
            }
            catch (IOException)
            {
            }
            i_save.Reset();
            i_save.Corrupt = true;
            return false;
        }

        void Write(SaveBase i_save)
        {
            byte[] data;
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    i_save.Write(writer);
                    writer.Flush();
                    data = stream.ToArray();
                }
            }

            if (UsesLocal(i_save))
            {
                // Written beside the file first, so a failed write never leaves a half file.
                string path = LocalPath(i_save);
                string tempPath = path + ".tmp";
                File.WriteAllBytes(tempPath, data);
                File.Move(tempPath, path, true);
            }

            if (UsesCloud(i_save))
                SteamWorks.Singleton.CloudSave(i_save.Filename, data);

            i_save.Corrupt = false;
        }
    }
}
