// Stand-in for DevExpress.Compression (commercial DevExpress library): zip archives as 028 PrilaDex.Internal.Tools
// uses them, handing the zip format and its password encryption on to SharpZipLib.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;

namespace DevExpress.Compression
{
    public enum AllowFileOverwriteMode
    {
        Allow
    }

    public enum EncryptionType
    {
        None
    }

    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(double progress)
        {
            Progress = progress;
        }

        /// <summary>Share of the work done, from 0.0 to 1.0.</summary>
        public double Progress { get; private set; }
    }

    public class WrongPasswordException : Exception
    {
        public WrongPasswordException(string message) : base(message) { }
    }

    public class CrcErrorArchiveItemException : Exception
    {
        public CrcErrorArchiveItemException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// A zip archive: made new, filled with AddFile and written with Save, or opened with Read and
    /// enumerated as its items.
    /// </summary>
    public class ZipArchive : IEnumerable<ZipItem>, IDisposable
    {
        private readonly List<KeyValuePair<string, string>> filesToAdd = new List<KeyValuePair<string, string>>();
        private readonly List<ZipItem> items = new List<ZipItem>();
        private ZipFile zipFile;
        private string password;

        public event EventHandler<ProgressEventArgs> Progress;

        public EncryptionType EncryptionType { get; set; }

        /// <summary>Password that encrypted items of a read archive are decrypted with.</summary>
        public string Password
        {
            get { return password; }
            set { password = value; if (zipFile != null) zipFile.Password = value; }
        }

        /// <summary>Adds the file under the folder of the archive ("/" is the root); Save writes it.</summary>
        public void AddFile(string path, string folderInArchive)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("File to add to the archive not found.", path);
            }
            string folder = (folderInArchive ?? string.Empty).Replace('\\', '/').Trim('/');
            filesToAdd.Add(new KeyValuePair<string, string>(path, (folder.Length == 0 ? string.Empty : folder + "/") + Path.GetFileName(path)));
        }

        public void Save(string path)
        {
            long total = 0, done = 0;
            foreach (var file in filesToAdd)
            {
                total += new FileInfo(file.Key).Length;
            }
            using (var output = new ZipOutputStream(File.Create(path)))
            {
                var buffer = new byte[81920];
                foreach (var file in filesToAdd)
                {
                    var info = new FileInfo(file.Key);
                    output.PutNextEntry(new ZipEntry(file.Value) { DateTime = info.LastWriteTime, Size = info.Length });
                    using (var input = File.OpenRead(file.Key))
                    {
                        int read;
                        while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            output.Write(buffer, 0, read);
                            done += read;
                            OnProgress((double)done / total);
                        }
                    }
                    output.CloseEntry();
                }
            }
            if (done == 0)
            {
                OnProgress(1.0);
            }
        }

        public static ZipArchive Read(string path)
        {
            return Open(new ZipFile(path));
        }

        /// <summary>Reads the archive from the stream, which stays open for the caller.</summary>
        public static ZipArchive Read(Stream stream)
        {
            return Open(new ZipFile(stream, true));
        }

        private static ZipArchive Open(ZipFile zipFile)
        {
            var archive = new ZipArchive { zipFile = zipFile };
            foreach (ZipEntry entry in zipFile)
            {
                archive.items.Add(new ZipItem(archive, entry));
            }
            return archive;
        }

        private void OnProgress(double progress)
        {
            Progress?.Invoke(this, new ProgressEventArgs(progress));
        }

        internal void Extract(ZipEntry entry, Stream destination)
        {
            if (entry.IsDirectory)
            {
                return;
            }
            Stream input;
            try
            {
                input = zipFile.GetInputStream(entry);
            }
            catch (ZipException e) when (entry.IsCrypted)
            {
                // The library refuses a missing or wrong password when it opens the item.
                throw new WrongPasswordException(e.Message);
            }
            var crc = new Crc32();
            var buffer = new byte[81920];
            try
            {
                using (input)
                {
                    int read;
                    while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        crc.Update(new ArraySegment<byte>(buffer, 0, read));
                        destination.Write(buffer, 0, read);
                    }
                }
            }
            catch (ICSharpCode.SharpZipLib.SharpZipBaseException e)
            {
                // Damaged data: the inflater or the AES authentication code fails.
                throw new CrcErrorArchiveItemException(entry.Name + ": " + e.Message, e);
            }
            // AES items (AE-2) carry no CRC; the library checks their authentication code instead.
            if (entry.AESKeySize == 0 && entry.HasCrc && crc.Value != entry.Crc)
            {
                throw new CrcErrorArchiveItemException(entry.Name + ": CRC mismatch.", null);
            }
        }

        public IEnumerator<ZipItem> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
            if (zipFile != null)
            {
                ((IDisposable)zipFile).Dispose();
                zipFile = null;
            }
        }
    }

    /// <summary>An item (file or folder) of a read archive.</summary>
    public class ZipItem
    {
        private readonly ZipArchive archive;
        private readonly ZipEntry entry;

        internal ZipItem(ZipArchive archive, ZipEntry entry)
        {
            this.archive = archive;
            this.entry = entry;
        }

        /// <summary>The item's path inside the archive, folders joined with "/".</summary>
        public string Name { get { return entry.Name; } }

        /// <summary>Writes the item under the folder, keeping its folders; an existing file is overwritten.</summary>
        public void Extract(string path, AllowFileOverwriteMode mode)
        {
            string target = Path.Combine(path ?? string.Empty, Name.TrimStart('/', '\\'));
            if (entry.IsDirectory)
            {
                Directory.CreateDirectory(target);
                return;
            }
            string folder = Path.GetDirectoryName(target);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
            using (var output = File.Create(target))
            {
                Extract(output);
            }
        }

        public void Extract(Stream stream)
        {
            archive.Extract(entry, stream);
        }
    }
}
