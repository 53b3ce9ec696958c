/*
 * Settings for one localization project: workshop title, description, preview image path, file
 * type, visibility, published file ID, plus IDs and Values string lists. SteamPublishWindow edits
 * an instance in place.
 */
using System;
using System.Collections.Generic;
using Paris.Engine.Steam;
using Syriren.Engine.Steam;
using System.Xml.Serialization;

namespace LocEditor
{
    public class LangProjectSettings
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Title { get; set; }
        public string PreviewImage { get; set; }
        public EWorkshopFileType FileType { get; set; }
        public ERemoteStoragePublishedFileVisibility Visibility { get; set; }
        public UInt64 FileID { get; set; }
        public List<string> IDs { get; set; }
        public List<string> Values { get; set; }

        /// <summary>
        /// An empty PreviewImage means no preview, and FileID stays 0 until a publish succeeds;
        /// Name, Title and Description stay null until set.
        /// </summary>
        public LangProjectSettings()
        {
            PreviewImage = "";
            IDs = new List<string>();
            Values = new List<string>();
            FileID = 0;
        }
    }
}
