/*
 * Holds one constant: a DataSet XML document with its inline XSD schema, followed by the sample
 * rows. It is kept as a verbatim string, so each doubled quote stands for one quote in the
 * schema's attributes.
 */
namespace PrilaDex.Charts.UI.PrintPreviewCustomization
{
    /// <summary>
    /// Przykładowe dane podglądu ustawień wydruku tabeli (zbiór danych XML ze schematem): pracownik, rok, kategoria,
    /// produkt, sprzedaż.
    /// </summary>
    internal static class CustomizationData
    {
        /// <summary>
        /// The schema declares a repeatable Sales element. Employee, Category and Products are
        /// strings, Year is int and Sale is decimal, and each is optional (minOccurs 0).
        /// msdata:IsDataSet marks NewDataSet as the data set itself, which is the form
        /// DataSet.ReadXml reads with an inline schema. Eight Sales rows follow, spread over two
        /// years and three categories. One row carries a negative Sale, so sample totals include a
        /// loss.
        /// </summary>
        internal const string CustomizationDataPivotGrid =
            @"<NewDataSet><xs:schema id=""NewDataSet"" xmlns="""" xmlns:xs=""http://www.w3.org/2001/XMLSchema"" xmlns:msdata=""urn:schemas-microsoft-com:xml-msdata""><xs:element name=""NewDataSet"" msdata:IsDataSet=""true""><xs:complexType><xs:choice minOccurs=""0"" maxOccurs=""unbounded""><xs:element name=""Sales""><xs:complexType><xs:sequence><xs:element name=""Employee"" type=""xs:string"" minOccurs=""0"" /><xs:element name=""Year"" type=""xs:int"" minOccurs=""0"" /><xs:element name=""Category"" type=""xs:string"" minOccurs=""0"" /><xs:element name=""Products"" type=""xs:string"" minOccurs=""0"" /><xs:element name=""Sale"" type=""xs:decimal"" minOccurs=""0"" /></xs:sequence></xs:complexType></xs:element></xs:choice></xs:complexType></xs:element></xs:schema><Sales><Employee>Nowak</Employee><Year>2022</Year><Category>Napoje</Category><Products>Woda</Products><Sale>1250.50</Sale></Sales><Sales><Employee>Nowak</Employee><Year>2023</Year><Category>Napoje</Category><Products>Sok</Products><Sale>980.00</Sale></Sales><Sales><Employee>Kowalska</Employee><Year>2022</Year><Category>Pieczywo</Category><Products>Chleb</Products><Sale>640.20</Sale></Sales><Sales><Employee>Kowalska</Employee><Year>2023</Year><Category>Pieczywo</Category><Products>Bułki</Products><Sale>720.00</Sale></Sales><Sales><Employee>Wiśniewski</Employee><Year>2022</Year><Category>Nabiał</Category><Products>Mleko</Products><Sale>1100.00</Sale></Sales><Sales><Employee>Wiśniewski</Employee><Year>2023</Year><Category>Nabiał</Category><Products>Ser</Products><Sale>-150.00</Sale></Sales><Sales><Employee>Nowak</Employee><Year>2023</Year><Category>Nabiał</Category><Products>Jogurt</Products><Sale>430.75</Sale></Sales><Sales><Employee>Kowalska</Employee><Year>2022</Year><Category>Napoje</Category><Products>Woda</Products><Sale>310.00</Sale></Sales></NewDataSet>";
    }
}
