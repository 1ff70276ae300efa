using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PrilaDex.JPK.ApplicationLayer.Domain
{
    /// <summary>
    /// The sending service of JPK files.
    /// </summary>
    public static class SendService
    {
        /// <summary>
        /// The first of the candidate files that exists; null when none does.
        /// </summary>
        public static string FindSignedMetadataFilename(IEnumerable<string> possibleFilenames)
        {
            return possibleFilenames.FirstOrDefault(File.Exists);
        }
    }
}
