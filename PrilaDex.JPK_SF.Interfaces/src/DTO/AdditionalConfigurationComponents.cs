/*
 * Serializable extra configuration holding a single worksheets file setting.
 */
using System;
using System.Xml.Serialization;

namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    [Serializable]
    public class AdditionalConfigurationComponents
    {
        public string WorksheetsFile { get; set; }
    }
}
