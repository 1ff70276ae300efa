using System;
using System.IO;
using System.Xml;

namespace PrilaDex.JPK.ApplicationLayer.Domain
{
    /// <summary>
    /// Reads the header of a JPK file (root JPK, any namespace): the form, the period, the purpose
    /// and the taxpayer (Podmiot1). Only the header is read, however long the file.
    /// </summary>
    public class JpkReader
    {
        /// <summary>
        /// Null when the file is not a JPK file (not XML, another root, no form code, a header that
        /// does not parse) or cannot be read.
        /// </summary>
        public JpkReportRecord ReadJpkFileInfo(string xmlPath)
        {
            try
            {
                var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null, IgnoreComments = true, IgnoreWhitespace = true };
                using (XmlReader reader = XmlReader.Create(xmlPath, settings))
                {
                    if (reader.MoveToContent() != XmlNodeType.Element || reader.LocalName != "JPK")
                        return null;
                    var record = new JpkReportRecord { FileName = Path.GetFileNameWithoutExtension(xmlPath), FilePath = Path.GetDirectoryName(xmlPath) };
                    string year = null, month = null, firstName = null, surname = null;
                    reader.Read();
                    while (reader.Depth >= 1)
                    {
                        if (reader.NodeType != XmlNodeType.Element)
                        {
                            reader.Read();
                            continue;
                        }
                        // The header and the taxpayer come first; the rows after them are not read.
                        if (reader.Depth == 1 && reader.LocalName != "Naglowek" && reader.LocalName != "Podmiot1")
                            break;
                        switch (reader.LocalName)
                        {
                            case "KodFormularza":
                                string systemCode = reader.GetAttribute("kodSystemowy");
                                record.FormCode = reader.ReadElementContentAsString().Trim();
                                record.SystemCode = (systemCode ?? record.FormCode).Split(' ', '(')[0];
                                continue;
                            case "CelZlozenia":
                                record.Sequence = short.TryParse(reader.ReadElementContentAsString(), out short sequence) ? sequence : (short?)null;
                                continue;
                            case "DataOd":
                                record.FromDate = XmlConvert.ToDateTime(reader.ReadElementContentAsString().Trim(), XmlDateTimeSerializationMode.Unspecified);
                                continue;
                            case "Rok":
                                year = reader.ReadElementContentAsString();
                                continue;
                            case "Miesiac":
                                month = reader.ReadElementContentAsString();
                                continue;
                            case "OsobaFizyczna":
                                record.OsobaFizyczna = true;
                                break;
                            case "NIP":
                                record.TaxPayerNip = reader.ReadElementContentAsString().Trim();
                                continue;
                            case "PelnaNazwa":
                                record.TaxPayerName = reader.ReadElementContentAsString().Trim();
                                continue;
                            case "ImiePierwsze":
                                firstName = reader.ReadElementContentAsString().Trim();
                                continue;
                            case "Nazwisko":
                                surname = reader.ReadElementContentAsString().Trim();
                                continue;
                        }
                        reader.Read();
                    }
                    if (string.IsNullOrEmpty(record.FormCode))
                        return null;
                    // A monthly JPK_V7 names its period by year and month instead of DataOd.
                    if (year != null && month != null)
                        record.FromDate = new DateTime(int.Parse(year), int.Parse(month), 1);
                    if (record.TaxPayerName == null && surname != null)
                        record.TaxPayerName = (firstName + " " + surname).Trim();
                    return record;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
