using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using PrilaDex.JPK.ApplicationLayer.Domain;
using PrilaDex.JPK.ApplicationLayer.Interface;

namespace PrilaDexHost
{
    /// <summary>
    /// The module's VAT declarations that the accounting program hands to the JPK parameters dialog
    /// (033 IDeclarationRepository). Here they are a small XML file,
    /// <c>&lt;Declarations&gt;&lt;Declaration Id="7" Period="2021-06-01" /&gt;&lt;/Declarations&gt;</c>;
    /// no file means no declarations.
    /// </summary>
    class VatDeclarations : IDeclarationRepository
    {
        readonly string path;

        public VatDeclarations(string path)
        {
            this.path = path;
        }

        public Declaration GetDeclaration(int id)
        {
            if (!File.Exists(path))
                return null;
            var found = XDocument.Load(path).Root.Elements("Declaration").FirstOrDefault(d => (int)d.Attribute("Id") == id);
            return found == null ? null : new Declaration { Period = (DateTime)found.Attribute("Period") };
        }
    }
}
