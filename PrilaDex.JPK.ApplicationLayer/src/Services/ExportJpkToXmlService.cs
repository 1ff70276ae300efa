using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using PrilaDex.JPK.ApplicationLayer.Domain;
using PrilaDex.JPK.ApplicationLayer.Helpers;
using PrilaDex.JPK.ApplicationLayer.Interface;
using PrilaDex.JPK.ApplicationLayer.Serializers;
using PrilaDex.JPK.ApplicationLayer.Serializers.Models;
using PrilaDex.JPK_SF.Interfaces.DTO;

namespace PrilaDex.JPK.ApplicationLayer.Services
{
    /// <summary>
    /// Writes the JPK files that the parameters dialog asks for (JpkParametersUIService), one per
    /// set of parameters, into the set's folder: the header (form and schema version of the period,
    /// purpose, period, tax office, system, currency), the company as the taxpayer and, for
    /// JPK_MAG, the inventory. The accounting program creates it with the company's data; the
    /// rows of the files are its own and are not written here. Each file is recorded in the report
    /// repository with its control type, so that the send list shows it.
    /// </summary>
    public class ExportJpkToXmlService
    {
        readonly CompanyData company;
        readonly IJpkReportRepository repository;

        public ExportJpkToXmlService(CompanyData company, IJpkReportRepository repository)
        {
            this.company = company;
            this.repository = repository;
        }

        /// <summary>
        /// Stops at the first file that cannot be written: with ShowGUI the error is shown, as are
        /// the files written, otherwise it is thrown.
        /// </summary>
        /// <param name="decisionType">True when every file asked for was written.</param>
        public void ExportJpkReportsToXml(List<JpkExportParams> exportParamsList, out bool decisionType)
        {
            var written = new List<string>();
            bool showGui = exportParamsList.Any(p => p.ShowGUI);
            try
            {
                foreach (JpkExportParams exportParams in exportParamsList)
                {
                    string path = Write(exportParams);
                    repository.SaveRecord(path, exportParams.ControlType);
                    written.Add(path);
                }
            }
            catch (Exception e) when (showGui)
            {
                System.Windows.Forms.MessageBox.Show("Nie utworzono pliku JPK: " + e.Message, "Jednolity Plik Kontrolny",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            decisionType = written.Count == exportParamsList.Count;
            if (showGui && written.Count > 0)
                System.Windows.Forms.MessageBox.Show("Utworzono pliki JPK:\n" + string.Join("\n", written), "Jednolity Plik Kontrolny");
        }

        string Write(JpkExportParams p)
        {
            string systemCode = EnumHelper.GetSystemCode(p.Type);
            var v7 = p as JpkV7ExportParams;
            bool vat = p.Type == ReportType.JPK_VAT;
            string template = vat ? "JpkVatTemplate" : v7 != null ? "JpkV7Template" : "JpkTemplate";
            int version = new JpkTemplateReader(new JpkSchemaParams(p.DataOd, false), template, systemCode, true).SchemaVersion;

            var header = new XElement("Naglowek",
                new XElement("KodFormularza", new XAttribute("kodSystemowy", string.Format("{0} ({1})", systemCode, version)), v7 != null ? "JPK_VAT" : systemCode),
                new XElement("WariantFormularza", version),
                // JPK_VAT from version 3 numbers its corrections; the other forms say first (1) or correction (2).
                new XElement("CelZlozenia", vat && version >= 3 ? p.NumerKolejny : p.Korekta ? 2 : 1),
                new XElement("DataWytworzeniaJPK", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")));
            if (v7 != null)
                header.Add(new XElement("Rok", p.DataOd.Year), new XElement("Miesiac", p.DataOd.Month));
            else
                header.Add(new XElement("DataOd", p.DataOd.ToString("yyyy-MM-dd")), new XElement("DataDo", p.DataDo.ToString("yyyy-MM-dd")));
            Optional(header, "DomyslnyKodWaluty", p.Waluta);
            Optional(header, "KodUrzedu", p.KodUrzedu);
            Optional(header, "NazwaSystemu", p.NazwaSystemu);

            var subject = new XElement("Podmiot1", new XElement("NIP", company.Nip));
            if (v7 != null && v7.IsNaturalPerson)
                subject.Add(new XElement("OsobaFizyczna",
                    new XElement("ImiePierwsze", v7.NaturalPersonFirstName),
                    new XElement("Nazwisko", v7.NaturalPersonSurname),
                    new XElement("DataUrodzenia", v7.NaturalPersonBirthDate.ToString("yyyy-MM-dd"))));
            else
                subject.Add(new XElement("PelnaNazwa", company.Name));
            if (v7 != null)
            {
                Optional(subject, "Email", v7.Email);
                Optional(subject, "Telefon", v7.Telephone);
            }

            var jpk = new XElement("JPK", header, subject);
            if (p.Type == ReportType.JPK_MAG)
                jpk.Add(new XElement("Magazyn", p.Magazyn));

            string name = string.Join("_", new[] { systemCode, p.DataOd.ToString("yyyyMMdd"), p.DataDo.ToString("yyyyMMdd"),
                p.Type == ReportType.JPK_MAG ? "M" + p.MagazynId : p.Waluta, DateTime.Now.ToString("yyyyMMddHHmmssfff") }.Where(s => !string.IsNullOrEmpty(s)));
            Directory.CreateDirectory(p.Folder);
            string path = Path.Combine(p.Folder, name + ".xml");
            new XDocument(new XDeclaration("1.0", "UTF-8", null), jpk).Save(path);
            return path;
        }

        static void Optional(XElement parent, string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
                parent.Add(new XElement(name, value));
        }
    }
}
