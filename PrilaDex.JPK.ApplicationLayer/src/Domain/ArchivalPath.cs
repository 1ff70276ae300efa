using System;

namespace PrilaDex.JPK.ApplicationLayer.Domain
{
    /// <summary>
    /// A folder kept in the settings' archival list (XmlSerializer). Active is 1 for a folder that
    /// is searched and 0 for one that is hidden.
    /// </summary>
    [Serializable]
    public class ArchivalPath
    {
        public string Path { get; set; }

        public int Active { get; set; }
    }
}
