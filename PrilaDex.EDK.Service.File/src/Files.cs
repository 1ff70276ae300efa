/*
 * Static helpers that read or write a whole file as text or as raw bytes. Each call opens the
 * file, does one operation and closes it through a using block.
 */
using System.IO;

namespace PrilaDex.EDK.Service.File
{
    public class Files
    {
        public static string ReadFileContent(string fileName)
        {
            using (StreamReader sr = new StreamReader(fileName))
            {
                return sr.ReadToEnd();
            }
        }

        public static void WriteDataToFile(string fileName, byte[] data)
        {
            // FileMode.Create makes a new file or truncates an existing one, so earlier content is
            // replaced rather than appended to.
            using (FileStream fs = new FileStream(fileName, FileMode.Create))
            {
                fs.Write(data, 0, data.Length);
            }
        }

        public static void WriteTextToFile(string fileName, string text)
        {
            // Passing false turns appending off, so any existing text is overwritten.
            using (StreamWriter sw = new StreamWriter(fileName, false))
            {
                sw.Write(text);
            }
        }

        public static byte[] ReadDataFromFile(string fileName)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                int dataLength = (int)fs.Length;
                byte[] dataBuffer = new byte[dataLength];
                int offset = 0;
                // Read may return fewer bytes than asked, so the loop keeps reading until the
                // buffer is full; if the file yields nothing more early, the rest of the buffer
                // stays zero.
                while (offset < dataLength)
                {
                    int read = fs.Read(dataBuffer, offset, dataLength - offset);
                    if (read == 0)
                        break;
                    offset += read;
                }

                return dataBuffer;
            }
        }
    }
}
