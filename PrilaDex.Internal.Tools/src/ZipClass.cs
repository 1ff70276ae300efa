/*
 * Builds zip archives from files on disk and reads archives back, either into a folder or into
 * in-memory streams, using DevExpress.Compression's ZipArchive. Each method opens one archive,
 * does its work and disposes it before returning. The instance CreateZipFile is the only path that
 * reports progress: it forwards the archive's Progress event as a 0–100 integer through
 * CompressionProgress. Extraction to a folder skips entries whose path would resolve outside that
 * folder. Extraction to memory can filter by entry name and reports password failures as
 * WrongZipPasswordException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using DevExpress.Compression;

namespace PrilaDex.Internal.Tools
{
    public class ZipClass
    {
        /// <summary>
        /// Null or empty paths are skipped, and each remaining file goes to the archive root. The
        /// saved path is returned unchanged.
        /// </summary>
        public static string CreateZipFile(IEnumerable<string> filesPath, string destinationPath)
        {
            using (var archive= new ZipArchive())
            {
                foreach (var path in filesPath.Where(x => !string.IsNullOrEmpty(x)))
                {
                    archive.AddFile(path, "/");
                }

                archive.Save(destinationPath);
            }

            return destinationPath;
        }


        /// <summary>
        /// Item1 is the file on disk and Item2 the archive folder it is added under. Tuples whose
        /// Item1 is null or empty are skipped, and Item2 is passed as is.
        /// </summary>
        public static string CreateZipFile(IEnumerable<Tuple<string, string>> filesPathAndRelativePath, string destinationPath)
        {
            using (var archive = new ZipArchive())
            {
                foreach (var tuple in filesPathAndRelativePath.Where(t => !string.IsNullOrEmpty(t.Item1)))
                {
                    archive.AddFile(tuple.Item1, tuple.Item2);
                }

                archive.Save(destinationPath);
            }

            return destinationPath;
        }


        /// <summary>
        /// Otwiera plik zip do podanej ścieżki
        /// </summary>
        /// <param name="zipFile">Ścieżka pliku zip</param>
        /// <param name="destinationPath">Ścieżka folderu w którym mają zotać wypakowane pliki z archiwum</param>
        public static void OpenZipFile(string zipFile, string destinationPath)
        {
            using (var archive = ZipArchive.Read(zipFile))
            {
                foreach (var item in archive)
                {
                    // An entry that would land outside destinationPath is skipped without error,
                    // so a name such as ../x.txt is never written.
                    if (!IsInsideFolder(destinationPath, item.Name))
                    {
                        continue;
                    }
                    // Existing files with the same name in the destination are overwritten.
                    item.Extract(destinationPath, AllowFileOverwriteMode.Allow);
                }
            }
        }


        /// <summary>
        /// Otwiera plik zip do podanej ścieżki
        /// </summary>
        /// <param name="zipStream">Strumień pliku zip</param>
        /// <param name="destinationPath">Ścieżka folderu w którym mają zotać wypakowane pliki z archiwum</param>
        public static void OpenZipFile(Stream zipStream, string destinationPath)
        {
            // Rewinds first so a caller that just wrote the archive into the stream can pass it
            // directly. This also means the stream must be seekable.
            zipStream.Position = 0;
            using (var archive = ZipArchive.Read(zipStream))
            {
                foreach (var item in archive)
                {
                    if (!IsInsideFolder(destinationPath, item.Name))
                    {
                        continue;
                    }
                    item.Extract(destinationPath, AllowFileOverwriteMode.Allow);
                }
            }
        }

        /// <summary>
        /// Resolves both paths to absolute form and compares by prefix, ignoring case. A null or
        /// empty base means the current directory. The trailing separator stops a sibling such as
        /// C:\out2 from matching base C:\out. Leading slashes are trimmed so /a.txt combines under
        /// the base instead of replacing it. Example: base C:\out with entry ../x.txt resolves to
        /// C:\x.txt, which lacks the prefix C:\out\, so the result is false.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string entryName)
        {
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(Path.Combine(basePath, (entryName ?? string.Empty).TrimStart('/', '\\')));
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        public static IList<ZipItemContent> ExtractZipFile(Stream zipStream, string password)
        {
            // A null name list turns off filtering, so every entry is extracted.
            return ExtractZipFile(zipStream, password, null);
        }

        /// <summary>
        /// Zwraca zawartośc plików z archiwum zip
        /// </summary>
        /// <param name="zipStream">Strumień plików</param>
        /// <returns></returns>
        public static IList<ZipItemContent> ExtractZipFile(Stream zipStream, string password, ICollection<string> fileNamesToExtract, bool throwAllException = false)
        {
            // Results follow archive order. Each item holds its own MemoryStream positioned at 0,
            // left open for the caller.
            IList<ZipItemContent> listZipFiles = new List<ZipItemContent>();

            zipStream.Position = 0;
            using (var archive = ZipArchive.Read(zipStream))
            {
                // The password is set only when one is given, so unencrypted archives can be read
                // without it.
                if (!string.IsNullOrEmpty(password))
                {
                    archive.Password = password;
                }

                try
                {
                    foreach (var item in archive)
                    {
                        // A null or empty list means extract everything; otherwise each item.Name
                        // is looked up in the list, ignoring case.
                        if (fileNamesToExtract != null && fileNamesToExtract.Count > 0)
                        {
                            if (fileNamesToExtract.Contains(item.Name, StringComparer.OrdinalIgnoreCase))
                            {
                                Stream itemContent = new MemoryStream();
                                try
                                {
                                    item.Extract(itemContent);
                                }
                                catch (CrcErrorArchiveItemException e)
                                {
                                    // A CRC mismatch is ignored unless throwAllException is set.
                                    // The stream then keeps whatever was written before the
                                    // failure.
                                    if (throwAllException)
                                    {
                                        throw new CrcErrorArchiveItemException(e.ToString(), e?.InnerException);
                                    }
                                }
                                catch (WrongPasswordException ex)
                                {
                                    // Rethrown with the original's text; the outer catch then
                                    // converts it to WrongZipPasswordException.
                                    throw new WrongPasswordException(ex.ToString());
                                }
                                catch (Exception e)
                                {
                                    // Any other failure is rethrown as a plain Exception carrying
                                    // the original's full text.
                                    throw new Exception(e.ToString());
                                }

                                // Zero-length results are dropped in this filtered branch only;
                                // the unfiltered branch below keeps them.
                                if (itemContent != null && itemContent.Length > 0)
                                {
                                    itemContent.Seek(0, SeekOrigin.Begin);
                                    listZipFiles.Add(new ZipItemContent(item.Name, itemContent));
                                }
                            }
                        }
                        else
                        {
                            Stream itemContent = new MemoryStream();
                            // There is no per-entry handling here, so any failure stops the loop.
                            // A wrong password still reaches the outer catch.
                            item.Extract(itemContent);
                            
                            itemContent.Seek(0, SeekOrigin.Begin);
                            listZipFiles.Add(new ZipItemContent(item.Name, itemContent));
                        }
                    }
                }
                catch (WrongPasswordException e)
                {
                    // Gives callers the default incorrect-password message, with the library
                    // exception kept as the inner exception.
                    throw new WrongZipPasswordException(e);
                }
            }

            return listZipFiles;
        }

        /// <summary>
        /// Tworzy archiwum zip z podanego pliku
        /// </summary>
        /// <param name="filePath">Ścieżka pliku</param>
        /// <param name="destinationPath">Ścieżka archiwum</param>
        public string CreateZipFile(string filePath, string destinationPath)
        {
            using (var archive = new ZipArchive())
            {
                // Subscribed before Save so progress is reported while the archive is written.
                archive.Progress += archive_Progress;

                // Encryption is turned off explicitly, so the saved archive needs no password.
                archive.EncryptionType = EncryptionType.None;
                archive.AddFile(filePath, "/");
                archive.Save(destinationPath);
            }

            return destinationPath;
        }

        /// <summary>
        /// Truncates library progress from 0.0–1.0 to an integer percent; for example, 0.456
        /// becomes 45.
        /// </summary>
        private void archive_Progress(object sender, ProgressEventArgs args)
        {
            //sender - obiekt emiterujący zdarzenia (w naszym przypadku archiwum).
            //args.Progress - zwraca liczbę z zakresu od 0,0 do 1,0.
            OnCompressionProgress((int)(args.Progress * 100));
        }

        /// <summary>
        /// Raised only by the instance CreateZipFile, never by the static methods.
        /// </summary>
        public event EventHandler<ProgressChangedEventArgs> CompressionProgress;
        private void OnCompressionProgress(int progress)
        {
            // With no subscribers nothing happens. Handlers get a null sender and null user state,
            // so they cannot tell which instance reported.
            if (CompressionProgress != null) CompressionProgress(null, new ProgressChangedEventArgs(progress, null));
        }
    }
}
