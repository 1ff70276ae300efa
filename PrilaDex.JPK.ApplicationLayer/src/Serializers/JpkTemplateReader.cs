using System;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using PrilaDex.JPK.ApplicationLayer.Serializers.Models;

namespace PrilaDex.JPK.ApplicationLayer.Serializers
{
    /// <summary>
    /// Reads from a template of JPK files (the resource JpkTemplates.xml) the schema version of a
    /// root that applies to a period: the last one that started on or before it, or the most recent
    /// one when the parameters ask for that.
    /// </summary>
    public class JpkTemplateReader
    {
        static readonly Lazy<XDocument> templates = new Lazy<XDocument>(() =>
        {
            using (var stream = typeof(JpkTemplateReader).Assembly.GetManifestResourceStream("PrilaDex.JPK.ApplicationLayer.Serializers.JpkTemplates.xml"))
                return XDocument.Load(stream);
        });

        /// <param name="required">True to throw when the template has no schema of the root for the
        /// period; false to give version 0 then.</param>
        public JpkTemplateReader(JpkSchemaParams schemaParams, string template, string root, bool required)
        {
            var schemas = templates.Value.Root.Elements("Template")
                .Where(t => (string)t.Attribute("name") == template)
                .Elements("Schema")
                .Where(s => (string)s.Attribute("root") == root)
                .Select(s => new { Version = (int)s.Attribute("version"), From = XmlConvert.ToDateTime((string)s.Attribute("from"), XmlDateTimeSerializationMode.Unspecified) })
                .Where(s => schemaParams.UseRecentSchema || s.From <= schemaParams.Period)
                .OrderBy(s => s.From)
                .ToList();
            if (schemas.Count == 0 && required)
                throw new InvalidOperationException(string.Format("Brak schematu {0} dla okresu {1:yyyy-MM}.", root, schemaParams.Period));
            SchemaVersion = schemas.Count == 0 ? 0 : schemas.Last().Version;
        }

        /// <summary>
        /// 0 when no schema applies.
        /// </summary>
        public int SchemaVersion { get; }
    }
}
