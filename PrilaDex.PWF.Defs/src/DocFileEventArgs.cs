/*
 * Event data carrying one file name; the parameterless constructor leaves FileName as an empty
 * string, and nothing changes it after construction.
 */
using System;

namespace PrilaDex.PWF.Defs
{
    public class DocFileEventArgs : EventArgs
    {
        private string fileName = string.Empty;

        public DocFileEventArgs()
        {
        }

        public DocFileEventArgs(string fileName)
        {
            this.fileName = fileName;
        }

        public string FileName
        {
            get { return this.fileName; }
        }
    }
}
