/*
 * Keeps a company's saved SDFileRecordFilter objects as XML files, one per filter and named after
 * it, in a folder under the user's ApplicationData named by the company NIP, next to a
 * lastFilterChosen file holding the name of the last chosen filter. The constructor creates the
 * folder and loads that filter into Last; SaveRecentFilter writes Last's name back. GetFilter and
 * GetLastFilter turn any failure into null, while SaveFilter and DeleteFilter let file-system
 * exceptions reach the caller.
 */
using PrilaDex.SDrive.Defs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace PrilaDex.PWF.Defs
{
    public class SDFileFilterRepository : ISdFileFiltersRepository
    {
        public string CompanyNip { get; set; }

        public string FullFolderPath { get; set; }

        public SDFileRecordFilter Last { get; set; }

        /// <summary>
        /// Rescans the folder on every read, so files added or deleted elsewhere show up at once.
        /// </summary>
        public List<string> FilterNames
        {
            get { return GetListOfFilterNames(); }
        }

        public SDFileFilterRepository(string companyNip, bool isSaveMode = true)
        {
            this.CompanyNip = companyNip;
            // Segments are joined with backslashes, so the layout assumes Windows-style paths; a
            // null NIP appends nothing after the final backslash.
            FullFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Sage\Config\SD\PWFFilters") + "\\" + CompanyNip;
            CreateDirIfNotExists();
            Last = GetLastFilter();
            // Last is still read from disk first and then dropped, so with isSaveMode false
            // SaveRecentFilter writes nothing until the caller sets Last.
            if (!isSaveMode)
            {
                Last = null;
            }
        }

        /// <summary>
        /// Tworzy folder jeżeli nie istnieje
        /// </summary>
        private void CreateDirIfNotExists()
        {
            if (!Directory.Exists(FullFolderPath))
            {
                Directory.CreateDirectory(FullFolderPath);
            }
        }

        /// <summary>
        /// Szuka pełnej ścieżki do zapisu pliku
        /// </summary>
        /// <param name="name">nazwa pliku</param>
        /// <returns>pełna ścieżka pliku</returns>
        private string FindPathFileByName(string name)
        {
            if (Directory.Exists(FullFolderPath))
            {
                var dir = Directory.GetFiles(FullFolderPath, "*.xml");
                name += ".xml";

                foreach (var file in dir)
                {
                    FileInfo f = new FileInfo(file);
                    // Plain string.Equals is case-sensitive and ordinal, so the filter name must
                    // match the file name exactly: name Maj finds Maj.xml but not maj.xml.
                    if (f.Name.Equals(name))
                    {
                        return f.FullName;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Służy do usunięcia danego filtra po jego nazwie
        /// </summary>
        /// <param name="name">nazwa filtru</param>
        public void DeleteFilter(string name)
        {
            var path = FindPathFileByName(name);
            // A name with no matching file is ignored rather than treated as an error.
            if (path != null)
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// Służy do odczytu filtru
        /// </summary>
        /// <param name="name">nazwa filtru</param>
        /// <returns>obiekt SDFileRecordFilter lub null, gdy plik nie istnieje lub jest uszkodzony</returns>
        public SDFileRecordFilter GetFilter(string name)
        {
            //plik nie istnieje
            if (!Directory.Exists(FullFolderPath))
            {
                return null;
            }

            // A file that can't be read or doesn't deserialize as SDFileRecordFilter ends in the
            // empty catch, so a damaged filter looks the same as a missing one.
            try
            {
                var path = FindPathFileByName(name);

                if (path != null)
                {
                    //odczytanie filtru
                    XmlSerializer serializer = new XmlSerializer(typeof(SDFileRecordFilter));
                    using (TextReader textWriter = new StringReader(File.ReadAllText(path)))
                    {
                        return (SDFileRecordFilter)serializer.Deserialize(textWriter);
                    }
                }
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Zapisuje filtr
        /// </summary>
        /// <param name="filter2Save">obiekt do zapisania</param>
        public void SaveFilter(SDFileRecordFilter filter2Save)
        {
            if (!Directory.Exists(FullFolderPath))
            {
                Directory.CreateDirectory(FullFolderPath);
            }

            var path = FullFolderPath + "\\" + filter2Save.Name + ".xml";
            XmlSerializer serializer = new XmlSerializer(typeof(SDFileRecordFilter));
            // File.Create replaces an existing file, so saving under an existing Name overwrites
            // that filter; a Name with characters not allowed in file names makes it throw.
            FileStream fileStream = File.Create(path);
            serializer.Serialize(fileStream, filter2Save);
            fileStream.Close();
        }

        /// <summary>
        /// Służy do pobrania nazw filtrów
        /// </summary>
        /// <returns></returns>
        private List<string> GetListOfFilterNames()
        {
            List<string> listOfNames = new List<string>();
            if (Directory.Exists(FullFolderPath))
            {
                // The *.xml pattern keeps the extension-less lastFilterChosen file out of the
                // list.
                var dir = Directory.GetFiles(FullFolderPath, "*.xml");
                foreach (var file in dir)
                {
                    FileInfo f = new FileInfo(file);

                    // Replace drops every occurrence of the extension text, not only the trailing
                    // one: a file named a.xml.xml is listed as a.
                    listOfNames.Add(f.Name.Replace(f.Extension, ""));
                }
            }
            return listOfNames;
        }

        /// <summary>
        /// Zapisuje nazwę ostatnio wybranego filtra
        /// </summary>
        public void SaveRecentFilter()
        {
            // With Last null nothing is written, so the previously stored name stays on disk.
            if (Last != null)
            {
                string path = FullFolderPath + "\\lastFilterChosen";
                string content = Last.Name;

                File.WriteAllText(path, content);
            }
        }

        /// <summary>
        /// Pobiera ostatnio wybrany filtr
        /// </summary>
        /// <returns>filtr lub null</returns>
        private SDFileRecordFilter GetLastFilter()
        {
            string path = FullFolderPath + "\\lastFilterChosen";
            string filterName = null;

            try
            {
                filterName = File.ReadAllText(path);
            }
            catch (Exception)
            {
                return null;
            }

            // A missing or unreadable lastFilterChosen file gives null above; otherwise the stored
            // text is looked up as a filter name, so a deleted filter also yields null.
            return GetFilter(filterName);
        }
    }
}
