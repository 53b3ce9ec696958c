/*
 * Static string helpers for backslash-separated paths. They split a path into folder and file
 * name, strip extensions, cut everything up to a Content\ or \Data\ marker, insert the platform
 * folder, prefix the content root directory and replace characters that file names cannot hold.
 * Only a backslash counts as a separator, so forward slashes stay part of names.
 */
using System;
using System.Collections.Generic;
using Paris.Engine.Context;




namespace Paris.System.Helper
{
    public static class PathManager
    {
        readonly private static NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Return the relative path from the content manager directory
        /// </summary>
        public static string GetContentManagerRelativePath(string i_sPath)
        {
            // Example: "C:\Game\Content\Maps\level1.xml" gives file name "level1" and folder
            // "C:\Game\Content\Maps\". The folder becomes "Maps\" after the Content cut and stays
            // so after the Data cut, so the result is "Maps\level1", without an extension.
            string l_sFilename = GetFilename(i_sPath, true);
            string l_sFolder = GetFolder(i_sPath);

            l_sFolder = RemoveContentManagerPath(l_sFolder);
            l_sFolder = RemoveWorkFilesPath(l_sFolder);

            return l_sFolder + l_sFilename;
        }

        /// <summary>
        /// Return the platform dependent filename (ie : attachable.xml)
        /// </summary>
        public static string GetPlatformFilename(string i_sFilename)
        {
            // Every "PLATFORM" in the string is replaced by a case-sensitive match, so
            // "PLATFORM\attachable.xml" becomes "PLATFORM\Windows\attachable.xml".
            string l_sPlatformFilename = i_sFilename.Replace("PLATFORM", "PLATFORM\\" + "Windows");

            return l_sPlatformFilename;
        }

        //------------------------------------------------------//
        /// <summary>
        /// Return the filename given a path
        /// </summary>
        public static string GetFilename(string i_sPath, bool i_bRemoveExtension)
        {
            string l_sFilename = i_sPath;
            // With no backslash, the whole input is taken as the file name.
            int l_iIndex = l_sFilename.LastIndexOf(@"\");
            if (l_iIndex != -1)
            {
                l_sFilename = l_sFilename.Remove(0, l_iIndex + 1);
            }

            if (i_bRemoveExtension)
            {
                // Only the last dot is cut, so "a.b.c" gives "a.b", and ".hidden" gives an empty
                // string.
                l_iIndex = l_sFilename.LastIndexOf(".");
                if (l_iIndex != -1)
                {
                    l_sFilename = l_sFilename.Substring(0, l_iIndex);
                }
            }
            return l_sFilename;
        }

        /// <summary>
        /// Return the folder given a path
        /// </summary>
        //------------------------------------------------------//
        public static string GetFolder(string i_sPath)
        {
            string l_sFolder = i_sPath;
            // The folder keeps its trailing backslash. With no backslash the whole input is
            // returned unchanged rather than an empty string.
            int l_iIndex = l_sFolder.LastIndexOf(@"\");
            if (l_iIndex != -1)
            {
                l_sFolder = l_sFolder.Substring(0, l_iIndex + 1);
            }
            return l_sFolder;
        }

        public static string RemoveFileExtension(string i_sPath)
        {
            // The last dot anywhere in the path is used, including one in a folder name when the
            // file has no extension: "dir.v\file" gives "dir".
            int l_iExtensionPos = i_sPath.LastIndexOf(".");
            if (l_iExtensionPos != -1)
            {
                return i_sPath.Substring(0, l_iExtensionPos);
            }
            return i_sPath;
        }

        #region Path Helper - depracted
        public static string RemoveWorkFilesPath(string path)
        {
            string cutOff = @"\Data\";
            string l_sFolder = path;
            // Everything up to and including the last "\Data\" is removed, so "D:\Proj\Data\Maps\"
            // becomes "Maps\". A path that begins "Data\" has no leading backslash and is left as
            // it is.
            int l_iIndex = l_sFolder.LastIndexOf(cutOff);
            if (l_iIndex != -1)
            {
                l_sFolder = l_sFolder.Remove(0, l_iIndex + cutOff.Length);
            }

            return l_sFolder;
        }

        public static string RemoveContentManagerPath(string path)
        {
            string cutOff = @"Content\";
            string folder = path;

            // The marker has no leading separator, so a folder named "MyContent\" also matches;
            // "C:\Game\Content\Maps\" becomes "Maps\".
            int idx = folder.LastIndexOf(cutOff);

            if (idx != -1)
            {
                folder = folder.Remove(0, idx + cutOff.Length);
            }

            return folder;
        }

        public static string AddContentManagerPath(string i_sPath)
        {
            // The root directory and the path are joined with a backslash. Without a context
            // manager, the error is logged and the path comes back unprefixed.
            if (ContextManager.Singleton != null)
                return ContextManager.Singleton.ContentManager.RootDirectory + @"\" + i_sPath;

            log.Error("Accessing context manager singleton but it's created, did you initiated the engine? ");
            return i_sPath;
        }

        public static string NormalizePath(string i_sPath)
        {
            // The path comes back exactly as given.
            return i_sPath;
        }

        /// <summary>
        /// The name with every character a file name cannot hold replaced by '_', e.g. "a:b"
        /// gives "a_b".
        /// </summary>
        public static string RemoveInvalidCharacters(string i_sName)
        {
            // The invalid set comes from the running platform, and each character is replaced one
            // for one, so the result keeps the input's length.
            char[] invalid = global::System.IO.Path.GetInvalidFileNameChars();
            char[] result = i_sName.ToCharArray();
            for (int i = 0; i < result.Length; ++i)
            {
                if (global::System.Array.IndexOf(invalid, result[i]) >= 0)
                {
                    result[i] = '_';
                }
            }
            return new string(result);
        }

        #endregion
    }
}
