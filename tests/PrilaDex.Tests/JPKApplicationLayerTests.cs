/*
 * Exercises the JPK application layer against a folder tree in the temp folder. It covers the
 * module and repository path cache, loading of unique folder paths, element choice comparison,
 * client context matching, probing of file rights, settings storage, schema version choice, and a
 * full export read back through JpkFileRepository. xUnit makes a new instance for every test, so
 * the constructor gives each test an empty root of its own, and Dispose deletes that root with all
 * it holds. Dir builds the folders a test needs under that root, so each test writes the layout it
 * then reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using PrilaDex.JPK.ApplicationLayer.Domain;
using PrilaDex.JPK.ApplicationLayer.Helpers;
using PrilaDex.JPK.ApplicationLayer.Serializers;
using PrilaDex.JPK.ApplicationLayer.Serializers.Models;
using PrilaDex.JPK.ApplicationLayer.Services;
using PrilaDex.JPK.Infrastructure;
using PrilaDex.JPK_SF.Interfaces.DTO;
using PrilaDex.JPK_SF.Interfaces.Helpers;
using Xunit;

namespace PrilaDex.Tests
{
    public class JPKApplicationLayerTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" form (32 hex digits, no dashes) keeps the roots of separate instances
        /// and runs apart.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "al-" + Guid.NewGuid().ToString("N"));

        public JPKApplicationLayerTests() { Directory.CreateDirectory(root); }

        public void Dispose() { Directory.Delete(root, true); }

        string Dir(params string[] parts)
        {
            // Root goes in front of the parts, so Dir("R1", "FK") gives root/R1/FK.
            // CreateDirectory makes each missing level and leaves an existing folder alone, which
            // lets a test call Dir again on a folder it already made.
            string path = Path.Combine(new[] { root }.Concat(parts).ToArray());
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// A settable IApplicationFolders, so SettingsService can be pointed at a folder under root
        /// instead of the user's own application data.
        /// </summary>
        class Folders : IApplicationFolders
        {
            public string WindowsUserApplicationDataFolder { get; set; }
        }

        [Fact]
        public async Task PathCache_LoadsAMainFolderTree_AsTheDeclarationLoaderDoes()
        {
            // The repository folder "r2" is lower case while the test later asks for "R2", and
            // Bramka sits inside a module folder. The asserts expect repositories to match in any
            // case and Bramka not to become a module.
            string fk = Dir("R1", "FK"), kd = Dir("r2", "KD");
            Dir("R1", "FK", "Bramka");
            var set = new PathContextSet();

            // Two tasks put the same folders at once, as the path-name and status-file loaders do.
            HashSet<string> paths = new UniquePathLoader().Read(true, root);
            // Splits each loaded path into repository and module and puts it with both.
            Action load = () =>
            {
                foreach (string p in paths)
                {
                    PathSpliter.GetRepositoryModuleFromPath(p, out string repository, out string module);
                    set.Put(p, module, repository);
                }
            };
            // Every folder is put twice, once by each task, and the asserts below expect it listed
            // once.
            await Task.WhenAll(Task.Run(load), Task.Run(load));

            // Modules compare by case and repositories do not: "FK" with "R1" finds the folder,
            // "fk" with "R1" finds nothing.
            Assert.Equal(new[] { fk }, set.Get("FK", "R1"));
            Assert.Equal(new[] { kd }, set.Get("KD", "R2"));
            Assert.Empty(set.Get("fk", "R1"));
            // An empty module with a null repository filters nothing, so it returns as many paths
            // as the loader read.
            Assert.Equal(paths.Count, set.Get("", null).Count);
            Assert.Contains("FK", set.Modules());
            Assert.DoesNotContain("Bramka", set.Modules());
            // All puts under "R1" collapse to one repository entry.
            Assert.Single(set.Repositories(), r => r.Equals("r1", StringComparison.OrdinalIgnoreCase));

            // Clearing the returned list and removing the upper-cased path must leave FK in R1
            // empty. KD stays reachable with an empty repository, which also filters nothing.
            set.Get("FK", "R1").Clear();
            set.Remove(fk.ToUpperInvariant());
            Assert.Empty(set.Get("FK", "R1"));
            Assert.Equal(new[] { kd }, set.Get("KD", ""));
        }

        [Fact]
        public void PathContextSet_LosesNoPutFromParallelTasks()
        {
            var set = new PathContextSet();
            // The paths p0 to p1999 are all distinct and spread over R0 to R6, since i % 7 gives
            // seven values. Each of the 2000 puts must be kept, and each repository counted once.
            Parallel.For(0, 2000, i => set.Put("p" + i, "FK", "R" + (i % 7)));
            Assert.Equal(2000, set.Get("FK", null).Count);
            Assert.Equal(7, set.Repositories().Count());
        }

        [Fact]
        public void UniquePathLoader_ReadsEachExistingFolderOnce_FromBothLists()
        {
            string a = Dir("A"), sub = Dir("A", "2020"), b = Dir("B");
            string missing = Path.Combine(root, "gone");

            // The first list holds a missing folder, and both lists hold a and b. The flat read is
            // expected to drop the missing folder, keep a and b once each, and not descend into a,
            // so its 2020 folder stays out.
            HashSet<string> flat = new UniquePathLoader().Read(false, new List<string> { a, missing, b }, new List<string> { b, a });
            Assert.Equal(new[] { a, b }.OrderBy(p => p), flat.OrderBy(p => p));

            // With recursion, the 2020 folder is reached both from a and from the list, and it
            // still appears once.
            HashSet<string> deep = new UniquePathLoader().Read(true, new List<string> { a, sub }, new List<string>());
            Assert.Equal(new[] { a, sub }.OrderBy(p => p), deep.OrderBy(p => p));
        }

        [Fact]
        public void Branches_DropsNestedPathsOnly()
        {
            // Four of the nine entries remain. C:\Decl\2020 lies under C:\Decl, c:\decl repeats
            // C:\Decl in another case, D:\Arch\R1\FK lies under D:\Arch\, /home/u/decl/R1 lies
            // under /home/u/decl, and null is skipped. C:\Decl2 stays, because a shared prefix
            // without a separator is not nesting, and D:\Arch\ keeps its trailing separator.
            HashSet<string> branches = UniquePathLoader.Branches(new List<string>
            {
                @"C:\Decl\2020", @"C:\Decl", @"c:\decl", @"C:\Decl2", @"D:\Arch\", @"D:\Arch\R1\FK", "/home/u/decl", "/home/u/decl/R1", null
            });
            Assert.Equal(4, branches.Count);
            Assert.True(branches.SetEquals(new[] { @"C:\Decl", @"C:\Decl2", @"D:\Arch\", "/home/u/decl" }));
        }

        [Fact]
        public void ElementChoices_OfAnotherSchemaParent_StayApart()
        {
            // The first and third choices are equal in every field, and the second differs only in
            // SchemaParent.
            var choices = new[]
            {
                new ElementChoice("Podmiot1", "Osoba", "OsobaFizyczna", "tns:JPK"), new ElementChoice("Podmiot1", "Osoba", "OsobaFizyczna", "etd:JPK"),
                new ElementChoice("Podmiot1", "Osoba", "OsobaFizyczna", "tns:JPK")
            };
            // Distinct keeps the first of each equal group, in order, so the comparer must count
            // SchemaParent: the result is tns:JPK, then etd:JPK.
            Assert.Equal(new[] { "tns:JPK", "etd:JPK" }, choices.Distinct(new JPK_SF_CreParamElementChoiceComparer()).Select(c => c.SchemaParent));
        }

        [Fact]
        public void ClientContext_Check_IsTheSameContext_NotAFilter()
        {
            // Check compares the module by case and the repository without. A null repository does
            // not match "R1", so it is no wildcard here, although null and empty count as equal to
            // each other.
            var context = new ClientContext("FK", "R1");
            Assert.True(context.Check("FK", "r1"));
            Assert.False(context.Check("fk", "R1"));
            Assert.False(context.Check("FK", null));
            Assert.True(new ClientContext(null, "").Check("", null));
            // IsEmpty holds for the parameterless context and fails once a module is set.
            Assert.True(new ClientContext().IsEmpty());
            Assert.False(new ClientContext("FK", null).IsEmpty());
        }

        [Fact]
        public void FileHelper_FindsWhatTheUserMayDoByTrying()
        {
            // The rights come from trying the folder, and the check below expects that try to
            // leave nothing behind in root.
            PathCredentials own = FileHelper.GetPathCredentials(root);
            Assert.True(own.CanRead && own.CanWrite);
            Assert.Empty(Directory.GetFileSystemEntries(root));

            // /proc is read-only even for root, who passes a folder's mode bits.
            PathCredentials readOnly = FileHelper.GetPathCredentials("/proc");
            // The /proc checks need a host that has a /proc folder, as Linux does.
            Assert.True(readOnly.CanRead);
            Assert.False(readOnly.CanWrite);

            // A folder that does not exist gives neither right.
            PathCredentials missing = FileHelper.GetPathCredentials(Path.Combine(root, "gone"));
            Assert.False(missing.CanRead || missing.CanWrite);

            var cache = new PathCredentialsCache();
            cache.Add(own);
            // The cache is asked with the upper-cased root and still returns the added entry. A
            // path it never got, such as /proc, gives an entry with no rights rather than a fresh
            // probe, which is why CanRead is false here though the probe above found /proc
            // readable.
            Assert.True(cache.Get(root.ToUpperInvariant()).CanWrite);
            Assert.False(cache.Get("/proc").CanRead);
        }

        [Fact]
        public void SettingsService_KeepsAStreamJustWritten()
        {
            // The cfg folder under root is not made here, and nothing has been saved yet, so
            // IsExist must be false.
            var service = new SettingsService(new Folders { WindowsUserApplicationDataFolder = Path.Combine(root, "cfg") });
            Assert.False(service.IsExist("FkControl"));
            using (var ms = new MemoryStream())
            {
                // The writer is flushed but not disposed, since disposing it would close the
                // MemoryStream. The stream's position stays at its end after the nine bytes, so
                // the read-back check expects the service to save the whole contents anyway.
                var writer = new StreamWriter(ms);
                writer.Write("<layout/>");
                writer.Flush();
                service.SaveSettings("FkControl", ms);
            }
            // The MemoryStream has already been disposed by the using block, so the service must
            // have kept the settings apart from it.
            Assert.True(service.IsExist("FkControl"));
            // The stream handed back is read from its start.
            service.ReadSettings("FkControl", out MemoryStream read);
            Assert.Equal("<layout/>", new StreamReader(read).ReadToEnd());
        }
        [Fact]
        public void TemplateReader_GivesTheSchemaOfThePeriod_OrTheMostRecentOne()
        {
            // Builds a JpkVatTemplate reader for the given period and recent flag, and returns its
            // schema version. December 2017 gives 2 and January 2018 gives 3. The recent flag
            // gives 3 even for December 2017, and June 2016 gives 0. A JPK_V7M reader for January
            // 2019 throws InvalidOperationException.
            int Version(DateTime period, bool recent) => new JpkTemplateReader(new JpkSchemaParams(period, recent), "JpkVatTemplate", "JPK_VAT", false).SchemaVersion;
            Assert.Equal(2, Version(new DateTime(2017, 12, 1), false));
            Assert.Equal(3, Version(new DateTime(2018, 1, 1), false));
            Assert.Equal(3, Version(new DateTime(2017, 12, 1), true));
            Assert.Equal(0, Version(new DateTime(2016, 6, 1), false));
            Assert.Throws<InvalidOperationException>(() => new JpkTemplateReader(new JpkSchemaParams(new DateTime(2019, 1, 1), false), "JpkV7Template", "JPK_V7M", true));
        }

        [Fact]
        public void Export_WritesEachFileAskedFor_AndTheModulesSendListShowsIt()
        {
            // The report folder follows main\repository\module under the DocumentsPath saved
            // below.
            string folder = Dir("JPK", "R1", "FK");
            var settings = new JpkSettingsService(Dir("cfg"));
            settings.SaveSettings(new SendJpkSettings { DocumentsPath = Dir("JPK") });
            // The repository is bound to FK in R1, so the records the export writes belong to that
            // context.
            var export = new ExportJpkToXmlService(new CompanyData { Nip = "5250000002", Name = "Firma A" }, new JpkFileRepository(settings, new ClientContext("FK", "R1")));

            // The export asks for three reports: a natural person's JPK_V7M for July 2021, a
            // JPK_VAT correction numbered 2 for March 2018, and an on-request JPK_MAG for the
            // first quarter of 2021 for warehouse HURT. The out flag must report that all were
            // written.
            export.ExportJpkReportsToXml(new List<JpkExportParams>
            {
                new JpkV7ExportParams { Type = ReportType.JPK_V7M, DataOd = new DateTime(2021, 7, 1), DataDo = new DateTime(2021, 7, 31), Folder = folder,
                    ControlType = ControlType.CyclicJpkTransmission, IsNaturalPerson = true, NaturalPersonFirstName = "Jan", NaturalPersonSurname = "Kowalski" },
                new JpkExportParams { Type = ReportType.JPK_VAT, DataOd = new DateTime(2018, 3, 1), DataDo = new DateTime(2018, 3, 31), Folder = folder,
                    Korekta = true, NumerKolejny = 2, ControlType = ControlType.CyclicJpkTransmission },
                new JpkExportParams { Type = ReportType.JPK_MAG, DataOd = new DateTime(2021, 1, 1), DataDo = new DateTime(2021, 3, 31), Folder = folder,
                    MagazynId = 2, Magazyn = "HURT", ControlType = ControlType.OnRequestJpkTransmission }
            }, out bool all);
            Assert.True(all);

            // The send list of the module and data set, as it loads its folders.
            JpkReportsPathCache.LoadPaths("FK", "R1", settings.ReadSettings());
            // Sorting by SystemCode in ordinal order gives JPK_MAG, JPK_V7M, JPK_VAT, so
            // records[0], [1] and [2] are the MAG, V7M and VAT files.
            var records = new JpkFileRepository(settings, new ClientContext("FK", "R1")).GetRecords().OrderBy(r => r.SystemCode).ToList();
            Assert.Equal(new[] { "JPK_MAG", "JPK_V7M", "JPK_VAT" }, records.Select(r => r.SystemCode));
            // Every file carries the NIP of the CompanyData given to the export.
            Assert.All(records, r => Assert.Equal("5250000002", r.TaxPayerNip));
            Assert.Equal(ControlType.OnRequestJpkTransmission, records[0].Control);
            Assert.Contains("<Magazyn>HURT</Magazyn>", File.ReadAllText(records[0].GetFilePath()));
            // The V7M file's form code is JPK_VAT, and its period starts on the export's DataOd.
            // For a natural person, the taxpayer name is built from first name and surname instead
            // of the company name.
            Assert.Equal("JPK_VAT", records[1].FormCode);
            Assert.Equal(new DateTime(2021, 7, 1), records[1].FromDate);
            Assert.True(records[1].OsobaFizyczna);
            Assert.Equal("Jan Kowalski", records[1].TaxPayerName);
            // JPK_VAT(3) numbers its corrections.
            Assert.Equal((short)2, records[2].Sequence);
            // The VAT file is not a natural person's, so it keeps the company name.
            Assert.Equal("Firma A", records[2].TaxPayerName);

            // No JPK_V7 before October 2020: nothing is written.
            Assert.Throws<InvalidOperationException>(() => export.ExportJpkReportsToXml(new List<JpkExportParams>
            {
                new JpkV7ExportParams { Type = ReportType.JPK_V7M, DataOd = new DateTime(2019, 1, 1), DataDo = new DateTime(2019, 1, 31), Folder = folder }
            }, out all));
            // After the failed export, the folder still holds only the three files of the first
            // one.
            Assert.Equal(3, Directory.GetFiles(folder, "*.xml").Length);
        }
    }
}
