/*
 * Pairs an archive entry's name with a stream holding its extracted bytes, as returned by
 * ExtractZipFile.
 */
using System.IO;

namespace PrilaDex.Internal.Tools
{
    public class ZipItemContent
    {
        public string FileName { get; private set; }
        public Stream Content { get; private set; }

        public ZipItemContent(string fileName, Stream content)
        {
            FileName = fileName;
            Content = content;
        }
    }
}
