/*
 * Lists the folders and files of one directory for a clickable on-screen browser. SetPath rebuilds
 * the list and measures row height and widest name. GetSelection and Render then share those
 * metrics to turn a mouse position into a row index and to draw each row. MoveTo walks into a
 * chosen folder or, through a leading "..." entry, back up, tracking depth so that entry appears
 * only below the starting folder. Paths are joined with backslashes throughout.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Paris.Engine.Graphics;
using Paris.System.Input;
using Paris.System.Utilities;

using Microsoft.Xna.Framework;

namespace Paris.System.Helper
{
    public class DirectoryStructure
    {
        public int Depth
        {
            get
            {
                return m_depth;
            }
        }

        /// <summary>
        /// Counts how many levels below the starting path the listing is; it decides whether a
        /// "..." entry leads the list.
        /// </summary>
        private int m_depth = 0;

        public string Filter
        {
            get
            {
                return m_sFilter;
            }
            set
            {
                m_sFilter = value;
            }
        }

        public int SelectionOffset
        {
            get
            {
                return m_iStringHeight;
            }
        }

        public float Scale
        {
            get
            {
                return m_fScale;
            }
            set
            {
                m_fScale = value;
            }
        }

        public int Count
        {
            get
            {
                return m_directoryList.Count;
            }
        }

        public string CurrentPath
        {
            get
            {
                return m_sCurrentPath;
            }
        }

        /// <summary>
        /// Holds one listed entry: its bare name and whether MoveTo may enter it.
        /// </summary>
        public struct DirInfo
        {
            public bool isDirectory;
            public string filename;

            public DirInfo(string i_sFilename, bool i_bDirectory)
            {
                filename = i_sFilename;
                isDirectory = i_bDirectory;
            }
        };

        List<DirInfo> m_directoryList = new List<DirInfo>();

        string m_sFilter = "";
        int m_iWidthMax = 0;
        /// <summary>
        /// Holds the scaled height of one row in pixels, measured from the text "1". It is also the
        /// vertical step that GetSelection and Render use.
        /// </summary>
        int m_iStringHeight = 0;
        float m_fScale = 1.0f;

        protected string m_sCurrentPath;

        public DirectoryStructure(string i_sPath)
        {
            SetPath(i_sPath);
        }

        void ApplyFilter()
        {
            if(Filter != "")
            {
                for(int i = Count - 1; i > 0; i --)
                {
                    int filenameIndex = m_directoryList[i].filename.LastIndexOf(Filter);

                    if(!m_directoryList[i].isDirectory && filenameIndex != -1 && filenameIndex == m_directoryList[i].filename.Length - Filter.Length)
                    {
                        m_directoryList.RemoveAt(i);
                    }
                }
            }
        }

        public void SetPath(string i_sPath)
        {
            m_directoryList.Clear();

            // The disk is read through the normalized path, while the raw path is kept for
            // building child and parent paths.
            DirectoryInfo dirInfo = new DirectoryInfo(PathManager.NormalizePath(i_sPath));

            m_sCurrentPath = i_sPath;

            // The "..." entry is added first, so it is always index 0, which MoveTo treats as
            // going up.
            if(Depth > 0)
							m_directoryList.Add(new DirInfo("...", true));

            if (dirInfo.Exists)
            {
                // Folders are added before files, each group in the reverse of the order the file
                // system returns, and hidden entries are skipped.
                for (int i = 0; i < dirInfo.GetDirectories().Length; ++i)
									if ((dirInfo.GetDirectories()[dirInfo.GetDirectories().Length - i - 1].Attributes & FileAttributes.Hidden) != FileAttributes.Hidden)
										m_directoryList.Add(new DirInfo(dirInfo.GetDirectories()[dirInfo.GetDirectories().Length - i - 1].Name, true));

                for (int i = 0; i < dirInfo.GetFiles().Length; ++i)
                  if((dirInfo.GetFiles()[dirInfo.GetFiles().Length - i - 1].Attributes & FileAttributes.Hidden) != FileAttributes.Hidden)
                    m_directoryList.Add(new DirInfo(dirInfo.GetFiles()[dirInfo.GetFiles().Length - i - 1].Name, false));
            }

            ApplyFilter();

						// Metrics use the Scale in effect at this call, so changing Scale later
						// leaves row height and width stale until the next SetPath.
						m_iStringHeight = (int)(Renderer.Singleton.MeasureString(0, "1").Y * Scale);
            m_iWidthMax = 0;

            // The widest scaled name becomes the clickable width of every row in GetSelection.
            for (int i = 0; i < Count; ++i)
            {
              int itemWidth = (int)(Renderer.Singleton.MeasureString(0, m_directoryList[i].filename).X * Scale);
                if (m_iWidthMax < itemWidth)
                    m_iWidthMax = itemWidth;
            }
        }

        public void MoveTo(int i_folderId)
        {
            // At a depth above zero, entry 0 is the "..." row, so selecting it goes up one level
            // instead of being entered.
            if (m_depth > 0 && i_folderId == 0
                )
            {
                --m_depth;

                SetPath(GetParentDirectory());
                return;
            }

            if (i_folderId >= 0 &&
                i_folderId < Count &&
                IsDirectory(i_folderId)
                )
            {
                // Only directories are entered; files and out-of-range ids leave the path and
                // depth unchanged.
                ++m_depth;
                SetPath(GetSelectionDirPath(i_folderId));
            }
        }

        public int GetSelection(Vector2 l_vPos)
        {
            // The hit box starts at the list origin, with the widest name's width and one row's
            // height, then moves down one row per entry.
            Rectangle destination = new Rectangle((int)l_vPos.X, (int)l_vPos.Y, m_iWidthMax, SelectionOffset);
            int retval = -1;

            Point point = new Point((int)InputManager.Singleton.GetMousePosition().X, (int)InputManager.Singleton.GetMousePosition().Y);

            // For example, with origin Y 100, a row height of 20 and mouse Y 145, the boxes span
            // 100–119, 120–139 and 140–159, so the method returns 2. It returns -1 when the mouse
            // is outside every row.
            for (int i = 0; i < Count; ++i)
            {
                if (destination.Contains(point))
                    retval = i;

                destination.Y += SelectionOffset;
            }

            return retval;
        }

        public string GetFilename(int i_fileId)
        {
            return m_directoryList[i_fileId].filename;
        }

        public string GetFullPath(int i_fileId)
        {
            Assert.Throw(i_fileId >= 0 && i_fileId < Count, "Invalid selection");

            return CurrentPath + "\\" + m_directoryList[i_fileId].filename;
        }

        public bool IsDirectory(int i_fileId)
        {
            return i_fileId >= 0 && i_fileId < Count && m_directoryList[i_fileId].isDirectory;
        }

        string GetSelectionDirPath(int i_fileId)
        {
            Assert.Throw(i_fileId >= 0 && i_fileId < Count, "Invalid directory selection");

            return m_sCurrentPath + "\\" + m_directoryList[i_fileId].filename;
        }

        string GetParentDirectory()
        {
            // Drops everything from the last backslash, so "Data\Maps" becomes "Data". The current
            // path must contain a backslash.
            return m_sCurrentPath.Substring(0, m_sCurrentPath.LastIndexOf("\\"));
        }

        public Vector2 GetSize()
        {
            Renderer renderer = Renderer.Singleton;

            Vector2 size = Vector2.Zero;
            for (int i = 0; i < Count; ++i)
            {
                Vector2 stringSize = renderer.MeasureString(m_directoryList[i].filename);
                size.Y += stringSize.Y;

                if (stringSize.X > size.X)
                    size.X = stringSize.X;
            }

            return size;
        }

        public void Render(int i_iSelection, Vector2 i_vPos)
        {
            for (int i = 0; i < Count; ++i)
            {
                // The selected row is red even if it is a directory; other directories are light
                // blue and files are gray.
                Color textColour = Color.Gray;
                if (i == i_iSelection)
                    textColour = Color.Red;
                else if (IsDirectory(i))
                    textColour = Color.LightBlue;

				Renderer.Singleton.DrawText(0, i_vPos, m_directoryList[i].filename, textColour, Scale);
                i_vPos.Y += SelectionOffset;
            }
        }
    }
}
