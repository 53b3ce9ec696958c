/*
 * Attribute recording a root folder and a file filter for a file-path property; the constructor
 * sets both, and getter-only properties expose them.
 */
using System;
using System.Linq;

namespace Paris
{
    [AttributeUsage(AttributeTargets.All)]
    public class FilePathAttribute : Attribute
    {
        private string m_sFilter = "";
        public string Filter { get { return m_sFilter; } }

        private string m_sRoot = "";
        public string Root { get { return m_sRoot; } }

        public FilePathAttribute(string i_sRoot, string i_sFilter)
        {
            m_sRoot = i_sRoot;
            m_sFilter = i_sFilter;
        }
    }
}
