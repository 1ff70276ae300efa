using System;

namespace PrilaDex.JPK.ApplicationLayer.Serializers.Models
{
    /// <summary>
    /// What picks the schema of a JPK file: the first day of its period, and whether the most
    /// recent schema is used whatever the period (the module's choice, UseRecentSchema).
    /// </summary>
    public class JpkSchemaParams
    {
        public JpkSchemaParams(DateTime period, bool useRecentSchema)
        {
            Period = period;
            UseRecentSchema = useRecentSchema;
        }

        public DateTime Period { get; }

        public bool UseRecentSchema { get; }
    }
}
