using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PrilaDex.ExportDataToOfficeFile;

namespace PrilaDexHost
{
    /// <summary>
    /// Export to office files (029) as the accounting program calls it: a table of its data handed to
    /// FExportDataToOfficeFile with the parameters of the user's choice, written to a file or shown in the print preview.
    /// </summary>
    static class ExportVerbs
    {
        [Verb("export", "DATAFILE CSV|HTML|MHT|PDF|RTF|Text|XLS|XLSX PATH [--preview]")]
        static int Export(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: export DATAFILE TYPE PATH [--preview]");
                return 2;
            }
            // The program's data: the first table of a DataSet written as XML (with its schema, for typed columns).
            var data = new DataSet();
            data.ReadXml(args[0]);
            var parameters = new CExportDataToOfficeFile
            {
                FilePath = args[2],
                FileType = (OfficeFileType)Enum.Parse(typeof(OfficeFileType), args[1], true),
                ShowPrintPreview = args.Contains("--preview")
            };
            DateTime start = DateTime.Now.AddSeconds(-1);
            FExportDataToOfficeFile.ExportDataToOfficeFile(data.Tables[0], parameters);

            if (parameters.ShowPrintPreview)
            {
                // The program's message loop keeps the preview open until the user closes it.
                var preview = Application.OpenForms.Cast<Form>().LastOrDefault();
                if (preview != null) Application.Run(preview);
                Console.WriteLine(preview == null ? "no preview shown" : "preview closed");
                return preview == null ? 1 : 0;
            }
            string written = Written(parameters.FilePath, parameters.FileType.ToString().ToLowerInvariant(), start);
            Console.WriteLine(written ?? "nothing written");
            return written == null ? 1 : 0;
        }

        /// <summary>The file the export wrote: PATH with the type's extension where PATH names a folder and a file, else
        /// the newest export-*.EXT under Documents, the default name.</summary>
        static string Written(string path, string extension, DateTime start)
        {
            string file = Path.GetDirectoryName(path) != "" && Path.GetFileName(path) != ""
                ? Path.Combine(Path.GetFullPath(Path.GetDirectoryName(path)), Path.GetFileNameWithoutExtension(path) + "." + extension)
                : new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.Personal)).GetFiles("export-*." + extension)
                    .OrderBy(f => f.LastWriteTime).LastOrDefault()?.FullName;
            return file != null && File.Exists(file) && File.GetLastWriteTime(file) >= start ? file : null;
        }
    }
}
