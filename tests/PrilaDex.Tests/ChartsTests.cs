/*
 * Checks what a chart description keeps when it is written to XML and read back, and what undoing
 * the layouts replaces. Saved builds a description in memory, and each test reads its XmlStream
 * into a new ChartDescriptionData. The round trip keeps the name, guid, flags, group and filter
 * text, plus one layout per control. The chart Id is not kept. UndoLayoutFromStream brings back
 * only the layouts, not the name or the filter.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Linq;
using PrilaDex.Charts;
using Xunit;

namespace PrilaDex.Tests
{
    public class ChartsTests
    {
        /// <summary>
        /// The filter text is read back with Environment.NewLine after every line, the last one
        /// included, so expected values are built with it.
        /// </summary>
        static readonly string NL = Environment.NewLine;

        /// <summary>
        /// Wraps the UTF-8 bytes at position 0, so the layout setter reads the XML from its start.
        /// </summary>
        static MemoryStream Xml(string xml)
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(xml));
        }

        static ChartDescriptionData Saved()
        {
            // A null stream gives an empty description, which the following lines fill in. Id 5 is
            // set only to show that it is not written.
            var description = new ChartDescriptionData((MemoryStream)null);
            description.XmlDataDescription.ChartProperties.Id = 5;
            description.Guid = new Guid("0f8fad5b-d9cb-469f-a165-70867728950e");
            description.Name = "Sprzedaż wg miesięcy";
            description.BuildIn = true;
            description.XmlDataDescription.ChartProperties.GroupID.Value = 10;
            description.XmlDataDescription.ChartProperties.GroupID.Name = "Sprzedaż";
            description.XmlDataDescription.AppFilter.TextDescription = "Okres: 2024" + NL + "Magazyn: główny";
            description.SetLayoutStreamForControl("PivotGrid", Xml("<PivotLayout><Field Name=\"Miesiac\" Area=\"Row\" /></PivotLayout>"));
            description.SetLayoutStreamForControl("Chart", Xml("<ChartLayout View=\"Bar\" />"));
            return description;
        }

        [Fact]
        public void Description_WrittenAndReadBack_KeepsItsPropertiesFilterAndALayoutPerControl()
        {
            // With no stream to read, the name falls back to this default.
            Assert.Equal("Wykres bez nazwy", new ChartDescriptionData((MemoryStream)null).Name);

            var copy = new ChartDescriptionData(Saved().XmlStream);

            Assert.Equal("Sprzedaż wg miesięcy", copy.Name);
            Assert.Equal(new Guid("0f8fad5b-d9cb-469f-a165-70867728950e"), copy.Guid);
            // The Id of 5 set in Saved comes back as 0, so the Id is not part of the saved XML.
            Assert.Equal(0, copy.XmlDataDescription.ChartProperties.Id);
            Assert.True(copy.BuildIn);
            Assert.False(copy.ReadOnly);
            Assert.Equal("Sprzedaż", copy.XmlDataDescription.ChartProperties.GroupID.Name);
            Assert.Equal(10, copy.XmlDataDescription.ChartProperties.GroupID.Value);
            // The two filter lines come back each ending in NL, so the text gains one trailing NL.
            Assert.Equal("Okres: 2024" + NL + "Magazyn: główny" + NL, copy.FilterDescription);
            Assert.Equal("Miesiac", XElement.Load(copy.GetLayoutStreamForControl("PivotGrid")).Element("Field").Attribute("Name").Value);
            Assert.Equal("<ChartLayout View=\"Bar\" />", copy.GetLayoutXmlForControl("Chart"));
            // A control that has no layout yet gets an empty default one, saved with the rest.
            Assert.Equal("<Layout />", copy.GetLayoutXmlForControl("Grid"));
            // The Grid layout made by the getter just above is already in the written XML as an
            // entry with ControlType="Grid".
            Assert.Contains("ControlType=\"Grid\"", Encoding.UTF8.GetString(copy.XmlStream.ToArray()));
        }

        [Fact]
        public void Undo_ReloadsTheSavedLayouts_AndKeepsTheFilterAndPropertiesInUse()
        {
            // The bytes are read twice, each time through a new MemoryStream, because reading a
            // stream moves its position.
            byte[] saved = Saved().XmlStream.ToArray();
            var current = new ChartDescriptionData(new MemoryStream(saved));
            current.Name = "Sprzedaż 2025";
            current.XmlDataDescription.AppFilter = new AppFilter { TextDescription = "Okres: 2025" };
            current.SetLayoutStreamForControl("Chart", Xml("<ChartLayout View=\"Pie\" />"));

            // Only the Chart layout goes back to Bar; the renamed chart and the 2025 filter set
            // after loading stay in use.
            current.UndoLayoutFromStream(new MemoryStream(saved));

            Assert.Equal("<ChartLayout View=\"Bar\" />", current.GetLayoutXmlForControl("Chart"));
            Assert.Equal("Sprzedaż 2025", current.Name);
            Assert.Equal("Okres: 2025" + NL, current.FilterDescription);
        }
    }
}
