/*
 * Wraps a ChartDescriptionDataXML object model and converts it to and from an indented UTF-8 XML
 * MemoryStream through XmlStream. Name, Guid, BuildIn, ReadOnly and FilterDescription forward to
 * the model and expect XmlDataDescription and its ChartProperties or AppFilter to be non-null. The
 * layout methods find the LayoutSet whose ControlType matches and then its default Layout, adding
 * both when they are missing. Because of this, reading a layout can change the description.
 * UndoLayoutFromStream reloads the model from a stream but keeps the current filter and chart
 * properties.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using PrilaDex.Charts.Properties;

namespace PrilaDex.Charts
{
    /// <summary>
    /// Opis wykresu
    /// </summary>
    public class ChartDescriptionData
    {

        /// <summary>
        /// Definiuje strukturę opisu wykresu
        /// </summary>
        public ChartDescriptionDataXML XmlDataDescription { get; set; }

        /// <summary>
        /// Zwraca wersję XML-a
        /// </summary>
        /// <remarks>Jeżeli XmlDataDescription == null to zwraca wartość 1.0</remarks>
        public string XmlDocumentVersion
        {
            get
            {
                var version = "1.0";

                if (XmlDataDescription != null)
                {
                    // Uses double.ToString, so the default Version 1.00 gives "1", not the "1.0"
                    // returned when there is no model.
                    return XmlDataDescription.Version.ToString();
                }

                return version;
            }
        }


        public MemoryStream XmlStream
        {
            get
            {
                var settings = new XmlWriterSettings()
                {
                    Indent = true,
                    OmitXmlDeclaration = false,
                    Encoding = System.Text.Encoding.UTF8
                };

                // The writer leaves this stream open when disposed and does not rewind it, so it
                // comes back positioned at its end. Callers must seek to 0 before reading it, as
                // the setter does.
                MemoryStream stream = new MemoryStream();
                using (XmlWriter writer = XmlWriter.Create(stream, settings))
                {
                    var serializer = new XmlSerializer(typeof(ChartDescriptionDataXML));
                    try
                    {
                        if(XmlDataDescription != null)
                            serializer.Serialize(writer, XmlDataDescription);
                    }
                    catch (Exception ex)
                    {
                        // A serialization error is only printed to the console, and the caller
                        // still gets the stream with whatever was written.
                        Console.WriteLine(ex.Message);
                    }
                }
                return stream;
            }
            set
            {
                var serializer = new XmlSerializer(typeof(ChartDescriptionDataXML));
                // The model is replaced with a fresh default first, so a null value or a failed
                // deserialization leaves an empty default description.
                XmlDataDescription = new ChartDescriptionDataXML();
                try
                {
                    if(value != null)
                    {
                        // Rewinding lets a stream returned by the getter, which is positioned at
                        // its end, be passed straight back in.
                        value.Seek(0, SeekOrigin.Begin);
                        XmlDataDescription = serializer.Deserialize(value) as ChartDescriptionDataXML;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
        }

        /// <summary>
        /// Nazwa wykresu
        /// </summary>
        public string Name
        {
            get
            {
                if (XmlDataDescription.ChartProperties.Name != null)
                    return XmlDataDescription.ChartProperties.Name;
                // Used when the stored name is null, for example on a fresh default model.
                return Resources.ChartEmptyName;
            }
            set
            {
                XmlDataDescription.ChartProperties.Name = value;
            }
        }

        public string FilterDescription 
        {
            get
            {
                return XmlDataDescription.AppFilter.TextDescription;
            }
        }

        public System.Guid Guid
        {
            get
            {
                return XmlDataDescription.ChartProperties.Guid;
            }
            set
            {
                XmlDataDescription.ChartProperties.Guid = value;
                // Changing the Guid always resets Id to 0.
                XmlDataDescription.ChartProperties.Id = 0;
            }
        }

        public bool BuildIn
        {
            get
            {
                return XmlDataDescription.ChartProperties.BuildIn;
            }
            set
            {
                XmlDataDescription.ChartProperties.BuildIn = value;
            }
        }

        public bool ReadOnly
        {
            get
            {
                return XmlDataDescription.ChartProperties.ReadOnly;
            }
            set
            {
                XmlDataDescription.ChartProperties.ReadOnly = value;
            }
        }

        /// <summary>
        /// Stores the given instance as is, and a null here makes the forwarding properties throw.
        /// </summary>
        public ChartDescriptionData(ChartDescriptionDataXML xmlDescription)
        {
            XmlDataDescription = xmlDescription;
        }

        public ChartDescriptionData(MemoryStream stream)
        {
            // A non-null stream is deserialized through the XmlStream setter, and a null one gives
            // a default model.
            if(stream != null)
                XmlStream = stream;
            else
                XmlDataDescription = new ChartDescriptionDataXML();
        }

        #region metody
        /// <summary>
        /// Returns the first set whose ControlType equals SetName using ordinal, case-sensitive
        /// comparison, or null when none matches or the model or its LayoutSets is missing.
        /// </summary>
        private LayoutSet GetControlLayoutSetByName(string SetName)
        {
            if (XmlDataDescription != null && XmlDataDescription.LayoutSets != null)
            {
                foreach (LayoutSet set in XmlDataDescription.LayoutSets.LayoutSet)
                {
                    if (set.ControlType == SetName)
                        return set;
                }
            }
            return null;
        }

        /// <summary>
        /// Never returns null: the first layout with IsDefault wins, and otherwise the set and a
        /// new Layout built from "Domyślny" and true are added to the model and returned.
        /// </summary>
        private Layout GetDefaultControlLayout(string setName)
        {
            LayoutSet set = GetControlLayoutSetByName(setName);
            if (set == null)
            {
                LayoutSet newSet = new LayoutSet(setName);
                XmlDataDescription.LayoutSets.LayoutSet.Add(newSet);
                set = newSet;
            }
            foreach (Layout layout in set.Layouts)
            {
                if (layout.IsDefault)
                {
                    return layout;            
                }
            }

            var newLayout = new Layout("Domyślny", true);
            set.Layouts.Add(newLayout);

            return newLayout;
        }

        /// <summary>
        /// Same lookup and creation as GetDefaultControlLayout, but returns the default layout's
        /// Value as XML text.
        /// </summary>
        private string GetDefaultXmlControlLayout(string setName)
        {
            LayoutSet set = GetControlLayoutSetByName(setName);
            if (set == null)
            {
                var newSet = new LayoutSet(setName);
                XmlDataDescription.LayoutSets.LayoutSet.Add(newSet);
                set = newSet;
            }
            foreach (Layout layout in set.Layouts)
            {
                if (layout.IsDefault)
                {
                    return layout.Value.ToString();
                }
            }

            var newLayout = new Layout("Domyślny", true);
            set.Layouts.Add(newLayout);

            return newLayout.Value.ToString();
        }

        /// <summary>
        /// Ustawia wygląd dla danego typu kontrolki
        /// </summary>
        public void SetLayoutStreamForControl(string controlType, Stream stream)
        {
            // The stream must be seekable, because it is read from the start and its whole content
            // becomes the default layout's Value for this control type.
            stream.Seek(0, SeekOrigin.Begin);
            XElement xLayout;

            xLayout = XElement.Load(stream);

            Layout defLayout = GetDefaultControlLayout(controlType);

            defLayout.Value = xLayout;
        }

        /// <summary>
        /// Zwraca stream dla określonego typu kontrolki
        /// </summary>
        /// <param name="controlType">Określa typ kontrolki, której wygląd ma być zwrócony</param>
        /// <returns>Wygląd określonej kontrolki</returns>
        public Stream GetLayoutStreamForControl(string controlType)
        {
            // The result is always rewound to 0, and it is empty when the default layout has no
            // Value.
            Stream stream = new MemoryStream();

            Layout defLayout = GetDefaultControlLayout(controlType);
            if (defLayout != null)
                if (defLayout.Value != null)
                    defLayout.Value.Save(stream);

            stream.Seek(0, SeekOrigin.Begin);
            return stream;
        }

        public string GetLayoutXmlForControl(string controlType)
        {
            return GetDefaultXmlControlLayout(controlType);
        }

        /// <summary>
        /// Only the version and LayoutSets come from the stream, because the AppFilter and
        /// ChartProperties held before the reload are put back. If the stream fails to deserialize,
        /// the layouts reset to an empty default. A null stream changes nothing.
        /// </summary>
        public void UndoLayoutFromStream(MemoryStream stream)
        {
            if (stream != null)
            {
                AppFilter tmpFilter = XmlDataDescription.AppFilter;
                ChartProperties tmpProp = XmlDataDescription.ChartProperties;
                XmlStream = stream;
                XmlDataDescription.AppFilter = tmpFilter;
                XmlDataDescription.ChartProperties = tmpProp;
            }
        }



        #endregion
    }
}
