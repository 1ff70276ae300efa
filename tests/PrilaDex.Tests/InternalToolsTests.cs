/*
 * Checks ZipClass: packing files into an archive with chosen folders or all at the root, then
 * unpacking to a folder from a path or a stream. It also checks extraction into memory with a
 * password and a choice of entry names. MakeZip builds archives with SharpZipLib directly, so
 * unpacking is also tried on archives ZipClass did not write. Each instance works in its own
 * temporary folder, which Dispose deletes. Other cases cover progress reports, entry names that
 * climb out of the target folder, wrong passwords and a stored entry whose CRC no longer matches.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using PrilaDex.Internal.Tools;
using Xunit;

namespace PrilaDex.Tests
{
    public class InternalToolsTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "InternalToolsTests-" + Guid.NewGuid().ToString("N"));

        public InternalToolsTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private string WriteFile(string name, string text)
        {
            string path = Path.Combine(dir, name);
            // Creates the subfolders a name such as src/doc_files/... needs.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>An archive made with the zip library itself, as another program would send it.</summary>
        private static MemoryStream MakeZip(string password, params string[] names)
        {
            var zip = new MemoryStream();
            // IsStreamOwner false lets disposing the zip writer finish the archive but leave the
            // MemoryStream open for the caller.
            using (var output = new ZipOutputStream(zip) { IsStreamOwner = false, Password = password })
            {
                foreach (var name in names)
                {
                    // With a password each entry is AES-256 encrypted, and a key size of 0 leaves
                    // it unencrypted.
                    output.PutNextEntry(new ZipEntry(name) { AESKeySize = password == null ? 0 : 256 });
                    var bytes = Encoding.UTF8.GetBytes("content of " + name);
                    output.Write(bytes, 0, bytes.Length);
                }
            }
            return zip;
        }

        [Fact]
        public void PackIntoFolders_ThenUnpackFromStream_GivesTheSameFilesAndFolders()
        {
            string doc = WriteFile("src/doc.txt", "document");
            string attachment = WriteFile("src/doc_files/załącznik.txt", "attachment");
            // Each tuple pairs a file with its folder inside the archive; the empty path must be
            // skipped, so no "skipped" folder appears.
            string zip = ZipClass.CreateZipFile(new[] { Tuple.Create(doc, "/"), Tuple.Create(attachment, "/doc_files"), Tuple.Create("", "/skipped") },
                Path.Combine(dir, "doc.1.drv"));

            string outDir = Path.Combine(dir, "out");
            // Position 5 means unpacking must not rely on the stream being at its start.
            using (var stream = new MemoryStream(File.ReadAllBytes(zip)) { Position = 5 })
            {
                ZipClass.OpenZipFile(stream, outDir);
            }

            Assert.Equal("document", File.ReadAllText(Path.Combine(outDir, "doc.txt")));
            Assert.Equal("attachment", File.ReadAllText(Path.Combine(outDir, "doc_files", "załącznik.txt")));
            Assert.Equal(new[] { "doc_files" }, Directory.GetDirectories(outDir).Select(Path.GetFileName));
        }

        [Fact]
        public void PackFlat_PutsEveryFileAtTheRoot_AndUnpackOverwritesExistingFiles()
        {
            string a = WriteFile("one/a.txt", "a");
            string b = WriteFile("two/b.txt", "b");
            // The null entry is skipped, and both files land at the root whatever folder they came
            // from.
            string zip = ZipClass.CreateZipFile(new[] { a, null, b }, Path.Combine(dir, "flat.zip"));

            string outDir = Path.Combine(dir, "out");
            Directory.CreateDirectory(outDir);
            // The existing a.txt with "old" must be overwritten.
            File.WriteAllText(Path.Combine(outDir, "a.txt"), "old");
            ZipClass.OpenZipFile(zip, outDir);

            Assert.Equal(new[] { "a.txt", "b.txt" }, Directory.GetFiles(outDir).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal("a", File.ReadAllText(Path.Combine(outDir, "a.txt")));
        }

        [Fact]
        public void PackOneFile_ReportsProgressUpTo100()
        {
            // 300000 bytes are enough for several progress reports before 100.
            string file = WriteFile("big.bin", new string('x', 300000));
            var reported = new List<int>();
            var zipClass = new ZipClass();
            zipClass.CompressionProgress += (s, e) => reported.Add(e.ProgressPercentage);

            string zip = zipClass.CreateZipFile(file, Path.Combine(dir, "big.zip"));

            Assert.True(reported.Count > 1);
            Assert.Equal(100, reported.Last());
            // The reports must never go down.
            Assert.Equal(reported.OrderBy(p => p), reported);
            // A null password reads an unencrypted archive into memory, one FileName and Content
            // per entry.
            var content = ZipClass.ExtractZipFile(new MemoryStream(File.ReadAllBytes(zip)), null);
            Assert.Equal("big.bin", content.Single().FileName);
            Assert.Equal(300000, content.Single().Content.Length);
        }

        [Fact]
        public void Unpack_SkipsEntriesThatWouldLandOutsideTheFolder()
        {
            string outDir = Path.Combine(dir, "out");
            // Names that climb out through ".." are dropped; a rooted name is kept under the
            // target folder.
            using (var zip = MakeZip(null, "../evil.txt", "sub/../../evil2.txt", "/rooted.txt", "ok/good.txt"))
            {
                ZipClass.OpenZipFile(zip, outDir);
            }

            Assert.Equal("content of /rooted.txt", File.ReadAllText(Path.Combine(outDir, "rooted.txt")));
            Assert.Equal("content of ok/good.txt", File.ReadAllText(Path.Combine(outDir, "ok", "good.txt")));
            // Nothing was written next to out, so no traversal entry escaped.
            Assert.Equal(new[] { "out" }, Directory.GetFileSystemEntries(dir).Select(Path.GetFileName));
        }

        [Fact]
        public void ExtractPasswordProtected_ReadsWithTheRightPassword_AndRefusesAWrongOne()
        {
            using (var zip = MakeZip("tajne", "a.xml", "b.xml"))
            {
                var all = ZipClass.ExtractZipFile(zip, "tajne");
                Assert.Equal(new[] { "a.xml", "b.xml" }, all.Select(c => c.FileName));
                Assert.Equal("content of b.xml", new StreamReader(all[1].Content).ReadToEnd());

                // Entry names are matched without regard to case, so "B.XML" picks b.xml.
                var chosen = ZipClass.ExtractZipFile(zip, "tajne", new[] { "B.XML" });
                Assert.Equal("b.xml", chosen.Single().FileName);

                var wrong = Assert.Throws<WrongZipPasswordException>(() => ZipClass.ExtractZipFile(zip, "zle"));
                Assert.Equal("Wprowadzono niepoprawne hasło.", wrong.Message);
                Assert.Throws<WrongZipPasswordException>(() => ZipClass.ExtractZipFile(zip, "zle", new[] { "a.xml" }));
                // A missing password on an encrypted archive is also reported as a wrong password.
                Assert.Throws<WrongZipPasswordException>(() => ZipClass.ExtractZipFile(zip, null));
            }
        }

        [Fact]
        public void ExtractDamagedEntry_KeepsItWhenChosen_UnlessAllErrorsAreAsked()
        {
            var zip = new MemoryStream();
            using (var output = new ZipOutputStream(zip) { IsStreamOwner = false })
            {
                // Stored keeps the bytes uncompressed, so the content can be found and changed in
                // the archive bytes.
                output.PutNextEntry(new ZipEntry("a.xml") { CompressionMethod = CompressionMethod.Stored });
                output.Write(Encoding.ASCII.GetBytes("<a>1</a>"), 0, 8);
            }
            byte[] bytes = zip.ToArray();
            int at = Encoding.ASCII.GetString(bytes).IndexOf("<a>1</a>", StringComparison.Ordinal);
            // at + 3 is the "1" in <a>1</a>; changing it to "2" leaves the stored CRC wrong.
            bytes[at + 3] = (byte)'2';
            var damaged = new MemoryStream(bytes);

            // The damaged entry named in the choice comes back with its changed content; passing
            // true, or extracting everything, raises the CRC error instead.
            Assert.Equal("<a>2</a>", new StreamReader(ZipClass.ExtractZipFile(damaged, null, new[] { "a.xml" }).Single().Content).ReadToEnd());
            Assert.Throws<DevExpress.Compression.CrcErrorArchiveItemException>(() => ZipClass.ExtractZipFile(damaged, null, new[] { "a.xml" }, true));
            Assert.Throws<DevExpress.Compression.CrcErrorArchiveItemException>(() => ZipClass.ExtractZipFile(damaged, null));
        }
    }
}
