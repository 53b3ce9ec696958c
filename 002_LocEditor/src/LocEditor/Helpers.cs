/*
 * Makes a path relative to a base folder using Uri.MakeRelativeUri, then unescapes it, so
 * sequences such as %20 become literal characters.
 */
using System;

namespace LocEditor
{
    public static class Helpers
    {
        public static string RelativePath(string absolutePath, string relativeTo)
        {
            Uri uriAbsolutePath = new Uri(absolutePath);
            Uri uriRelativeTo = new Uri(relativeTo);
            // The base must end with a separator to count as a folder: with base "C:\Proj\" and
            // file "C:\Proj\img\p.png" the result is "img/p.png", with forward slashes.
            return Uri.UnescapeDataString(uriRelativeTo.MakeRelativeUri(uriAbsolutePath).ToString());
        }
    }
}
