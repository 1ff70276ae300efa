/*
 * The outcome of sending a file to the archive: an HTTP status code, the archive id and a URL.
 */
using System;

namespace PrilaDex.Puchatek.AppClient.Archives
{
    public class SendFileToArchiveResult
    {
        public SendFileToArchiveResult()
        {
            ArchiveUUID = Guid.Empty;
            StatusCode = -1;
            Url = string.Empty;
        }

        /// <summary>
        /// Three states: null while StatusCode still holds the -1 set by the constructor, true only
        /// for 201, and false for any other code, including 200.
        /// </summary>
        public bool? Result
        {
            get
            {
                if (StatusCode != -1)
                    return StatusCode == 201;
                return null;
            }
        }

        public int StatusCode { get; set; }
        public Guid ArchiveUUID { get; set; }
        public string Url { get; set; }
    }
}
