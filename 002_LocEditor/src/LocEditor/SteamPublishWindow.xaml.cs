/*
 * Dialog that edits a localization project's workshop metadata and publishes its strings to Steam.
 * OK copies the form into the shared LangProjectSettings and starts a background thread that
 * compresses the string list, looks for an already published file of the same name among the
 * user's "Localization" items, uploads the data and an optional preview to Steam cloud, and then
 * publishes a new item or updates the existing one. The outcome reaches the user through message
 * boxes and through DialogResult, set via the dispatcher. On success the settings' FileID and the
 * RequireWorkshopAgreement flag are filled for the caller to read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;

using System.IO;
using System.IO.Packaging;

using Paris.Engine.Steam;
using Syriren.Engine.Steam;
using Ionic.Zlib;


namespace LocEditor
{
    /// <summary>
    /// Interaction logic for SteamPublishWindow.xaml
    /// </summary>
    public partial class SteamPublishWindow : Window
    {
        /// <summary>
        /// The caller's own settings object; OkClick and PublishToSteam write into it, so the
        /// caller sees the edited fields and the new FileID.
        /// </summary>
        LangProjectSettings m_projSettings;
        /// <summary>
        /// Strings written, in this order, into the uploaded file.
        /// </summary>
        List<string> m_strings;
        /// <summary>
        /// Preview path relative to m_projectPath; an empty value means no preview is uploaded or
        /// passed to Steam.
        /// </summary>
        string m_previewPath = "";
        string m_projectPath = "";
        BitmapImage m_image = new BitmapImage();
        /// <summary>
        /// Set by the background publish thread only after a successful publish.
        /// </summary>
        bool m_bRequireWorkshopAgreement = false;
        public bool RequireWorkshopAgreement
        {
            get
            {
                return m_bRequireWorkshopAgreement;
            }
        }

        /// <summary>
        /// The file type combo box is selected by the enum's numeric value, so the item order must
        /// match EWorkshopFileType's values.
        /// </summary>
        public SteamPublishWindow(LangProjectSettings i_projSettings, List<string> i_strings, string i_projectPath)
        {
            InitializeComponent();
            m_projectPath = i_projectPath;
            m_strings = i_strings;
            m_projSettings = i_projSettings;
            m_title.Text = i_projSettings.Title;
            m_description.Text = i_projSettings.Description;
            m_fileType.SelectedIndex = (int)i_projSettings.FileType;
            m_previewPath = i_projSettings.PreviewImage;
            // A saved preview that is not 512x512 shows an error and is dropped, so publishing
            // goes out without a preview unless a new one is picked.
            if (OpenPreviewImage(m_previewPath) == false)
            {
                m_previewPath = "";
            }
        }

        /// <summary>
        /// File type and visibility are read from the Tag of each selected ComboBoxItem and cast to
        /// the enums, so each box needs a selected item whose Tag holds such a value.
        /// </summary>
        private void OkClick(object sender, RoutedEventArgs e)
        {
            m_projSettings.Title = m_title.Text;
            m_projSettings.Description = m_description.Text;
            m_projSettings.FileType = (EWorkshopFileType)(((ComboBoxItem)m_fileType.SelectedItem).Tag);
            m_projSettings.Visibility = (ERemoteStoragePublishedFileVisibility)(((ComboBoxItem)m_visibility.SelectedItem).Tag);
            m_projSettings.PreviewImage = m_previewPath;

            // Publishing polls Steam in busy loops, so it runs off the UI thread to keep the
            // dialog responsive.
            Thread t = new Thread(new ThreadStart(PublishToSteam));
            t.Start();
        }

        /// <summary>
        /// Saves the bytes to Steam cloud under the given name, then requests a share and polls
        /// every 50 ms while the result is None. OK or FileNotFound count as success; any other
        /// share result or a failed save shows a message and returns false.
        /// </summary>
        bool UploadAndShareFile(string i_filename, byte[] i_data)
        {
                if (SteamWorks.Singleton.CloudFileExists(i_filename))
                    SteamWorks.Singleton.CloudSave(i_filename, i_data);

                bool bSaved = SteamWorks.Singleton.CloudSave(i_filename, i_data);

                if (bSaved)
                {
                    SteamWorks.ParisSteamCS_FileShare(i_filename);
                    EResult result = EResult.k_EResultNone;

                    // Waits as long as the share result stays None, which means still pending.
                    while (result == EResult.k_EResultNone)
                    {
                        result = (EResult)SteamWorks.ParisSteamCS_GetFileShareResult();
                        Thread.Sleep(50);
                    }
                    if(result == EResult.k_EResultOK || result == EResult.k_EResultFileNotFound)
                    {
                        return true;
                    }
                    
                    MessageBox.Show("Failed to share to Steam.\n" + result, "Publish Failed", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else
                {
                    MessageBox.Show("Failed to save to the cloud.", "Publish Failed", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            return false;
        }
        /// <summary>
        /// Decomposes to FormD so accented letters split into a base letter plus combining marks,
        /// drops the NonSpacingMark characters, then recomposes to FormC. For example "ç" becomes
        /// "c" plus a combining cedilla, the cedilla is dropped, and "Français" comes out as
        /// "Francais".
        /// </summary>
        public string RemoveDiacritics(string input)
        {
            string stFormD = input.Normalize(System.Text.NormalizationForm.FormD);
            int len = stFormD.Length;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            for (int i = 0; i < len; i++)
            {
                System.Globalization.UnicodeCategory uc = System.Globalization.CharUnicodeInfo.GetUnicodeCategory(stFormD[i]);
                if (uc != System.Globalization.UnicodeCategory.NonSpacingMark)
                {
                    sb.Append(stFormD[i]);
                }
            }

            return (sb.ToString().Normalize(System.Text.NormalizationForm.FormC));
        }
        void PublishToSteam()
        {
            SteamWorks.Singleton.Init();
            if (SteamWorks.Singleton.Initialized)
            {
                // The cloud file name uses unaccented letters, e.g. name "Español" gives
                // "LocEspanol.zpbn".
                String strippedName = RemoveDiacritics(m_projSettings.Name);

                string filename = "Loc" + strippedName + ".zpbn";
                byte[] data = null;

                // File format: a Deflate stream holding a type tag string, the string count as an
                // int, then each string length-prefixed by BinaryWriter.
                using (MemoryStream uncompressedStream = new MemoryStream())
                {
                    using (DeflateStream compressStream = new DeflateStream(uncompressedStream, CompressionMode.Compress))
                    {
                        BinaryWriter writer = new BinaryWriter(compressStream);
                        writer.Write("ParisSerializer.ListStringSerializer");
                        writer.Write(m_strings.Count);
                        foreach (string str in m_strings)
                        {
                            writer.Write(str);
                        }
                        writer.Flush();
                    }

                    // ToArray runs after the deflate stream is disposed, so the final compressed
                    // block is in the bytes.
                    data = uncompressedStream.ToArray();
                }

                // Pages through the user's published items tagged "Localization" from page 1,
                // spinning until each query finishes, and stops at the first match or when no
                // pages remain.
                bool exists = false;
                UInt64 fileID = 0;
                int pageIndex = 1;
                for (bool hasMore = true; hasMore && !exists; hasMore = SteamWorks.ParisSteamCS_HasMorePages())
                {
                    SteamWorks.ParisSteamCS_QueryMyUGC(pageIndex, "Localization");
                    while (SteamWorks.ParisSteamCS_IsQueryingUGC()) ;

                    int ugcQueryCount = SteamWorks.ParisSteamCS_GetUGCQueryCount();
                    for (int i = 0; i < SteamWorks.ParisSteamCS_GetUGCQueryCount() && !exists; ++i)
                    {
                        var ugcDetails = SteamWorks.Singleton.GetUGCDetail(i);
                        // Names are compared case-insensitively, so "LocFrench.zpbn" matches
                        // "locfrench.zpbn".
                        if (ugcDetails.m_pchFileName.ToLower() == filename.ToLower())
                        {
                            exists = true;
                            fileID = ugcDetails.m_nPublishedFileId;
                        }
                    }
                    ++pageIndex;
                }

                // If the user declines the update, nothing is uploaded and the dialog closes with
                // false at the end.
                bool bUpdate = false;
                bool bAlreadyExisted = exists;
                if (exists)
                {
                    MessageBoxResult rslt = MessageBox.Show("This content seems to already be published. Update Steam?", "Update?", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                    bUpdate = rslt == MessageBoxResult.Yes;
                }

                if (bAlreadyExisted == false || bUpdate)
                {
                    if (UploadAndShareFile(filename, data) == true)
                    {
                        // E.g. name "French" with preview "img/p.png" gives
                        // "LocFrench_preview.png".
                        string previewFilename = "Loc" + strippedName + "_preview" + Path.GetExtension(m_previewPath);

                        if(m_previewPath.Length > 0)
                        { 
                            // Resolved against the project folder, matching how PreviewClick
                            // stores the path.
                            string previewImgPath = Path.GetFullPath(m_projectPath + "\\" + m_previewPath);
                            using (FileStream file = new FileStream(previewImgPath, FileMode.Open))
                            using (BinaryReader imgFileStream = new BinaryReader(file))
                            {
                                var previewImgData = imgFileStream.ReadBytes((int)imgFileStream.BaseStream.Length);
                                // A failed preview upload closes the dialog with false; the main
                                // file saved just before stays in the cloud.
                                if (UploadAndShareFile(previewFilename, previewImgData) == false)
                                {
                                    //Failed
                                    this.Dispatcher.Invoke(() =>
                                    {
                                        // DialogResult must be set on the UI thread, hence the
                                        // dispatcher; the IsVisible test skips it when the window
                                        // has already closed, e.g. after Cancel.
                                        if (IsVisible)
                                            DialogResult = false;
                                    });
                                    return;
                                }
                            }
                        }
                        // Stays None only in the publish branch until polling fills it; the update
                        // call returns its result directly.
                        EResult result = EResult.k_EResultNone;

                        if (bUpdate)
                        {
                            // Updates the item found by the search, using its file ID; title and
                            // description go as entered, without RemoveDiacritics.
                            result = (EResult)SteamWorks.ParisSteamCS_UpdatePublishedFile(fileID, filename, m_previewPath.Length > 0 ? previewFilename : "", m_projSettings.Title, m_projSettings.Description, (int)m_projSettings.Visibility);
                        }
                        else
                        {
                            // The "Localization" tag is the same one the search above uses, so
                            // later runs find this item.
                            SteamWorks.ParisSteamCS_PublishWorkshopFile(filename, m_previewPath.Length > 0 ? previewFilename : "", SteamWorks.Singleton.AppID, RemoveDiacritics(m_projSettings.Title), RemoveDiacritics(m_projSettings.Description), (int)m_projSettings.Visibility, "Localization", (int)m_projSettings.FileType);

                            while (result == EResult.k_EResultNone)
                            {
                                result = (EResult)SteamWorks.ParisSteamCS_GetPublishResult();
                                System.Threading.Thread.Sleep(50);
                            }
                        }

                        // Only OK counts as success; any other result shows a message and falls
                        // through to close with false.
                        if (result == EResult.k_EResultOK)
                        {
                            m_projSettings.FileID = SteamWorks.ParisSteamCS_GetPublishedFileID();
                            // Read here so the caller can check it after the dialog closes.
                            m_bRequireWorkshopAgreement = SteamWorks.ParisSteamCS_RequireWorkshopAgreement();
                            this.Dispatcher.Invoke(() =>
                            {
                                if (IsVisible)
                                    DialogResult = true;
                            });
                            return;
                        }
                        MessageBox.Show("Failed to publish to Steam." + result, "Publish Failed", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
            }
            else
            {
                // Steam failed to initialize.
                MessageBox.Show("Failed to initialize Steam. Make sure Steam is running.", "Publish Failed", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            // Reached on every failure path and when the update is declined.
            this.Dispatcher.Invoke(() =>
            {
                if (IsVisible)
                    DialogResult = false;
            });
        }


        /// <summary>
        /// Does not stop a publish thread already running; that thread checks IsVisible before
        /// setting DialogResult.
        /// </summary>
        private void CancelClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void PreviewClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog openFileDlg = new Microsoft.Win32.OpenFileDialog();
            openFileDlg.InitialDirectory = "";
            openFileDlg.Filter = "Image files (*.jpg, *.png) | *.jpg; *.png";

            // Launch OpenFileDialog by calling ShowDialog method 
            Nullable<bool> result = openFileDlg.ShowDialog();
            // Get the selected file name and load it as the preview 
            if (result == true)
            {
                // Open document 
                string filename = openFileDlg.FileName;
                // The trailing backslash makes the project path count as a folder, so the stored
                // path is relative to it.
                string relativeFilename = Helpers.RelativePath(filename, m_projectPath + "\\");
                // The return value is not needed: on failure OpenPreviewImage has already cleared
                // the path and shown a message.
                OpenPreviewImage(relativeFilename);
            }
        }

        /// <summary>
        /// Loads a preview given relative to the project folder and accepts it only at exactly
        /// 512x512; an empty name returns true, meaning no preview. The file is read whole with
        /// ReadAllBytes and decoded from a MemoryStream that is left as the bitmap's source.
        /// </summary>
        private bool OpenPreviewImage(string i_filename)
        {
            if (i_filename.Length > 0)
            {
                string path = Path.GetFullPath(m_projectPath + "\\" + i_filename);
                if (File.Exists(path))
                {
                    MemoryStream ms = new MemoryStream();
                    var bytes = File.ReadAllBytes(path);
                    ms.Write(bytes, 0, bytes.Length);
                    ms.Position = 0;
                    m_image = new BitmapImage();
                    m_image.BeginInit();
                    m_image.StreamSource = ms;
                    m_image.EndInit();
                }
                // E.g. 512x256 is rejected: the path is cleared and an error is shown.
                if (m_image.PixelHeight == 512 && m_image.PixelWidth == 512)
                {
                    m_previewImg.Source = m_image;
                    m_previewPath = i_filename;
                    return true;
                }
                else
                {
                    m_previewPath = "";
                    MessageBox.Show("Wrong image format. Make sure your image is 512x512. ", "Image load failure", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return false;
                }
            }
            return true;
        }
    }
}
