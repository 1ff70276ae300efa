/*
 * Converts a bound file record into the description text of its document state, for display only.
 */
using PrilaDex.SDrive.Defs;
using System;
using System.Globalization;
using System.Windows.Data;

namespace PrilaDex.PWF.UI.Converters
{
    public class DocumentStateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is SdFileRecord sdFileRecord)
            {
                // Example: Version 3, AcceptedVersion 2, empty DocumentGuid, DocumentId 0,
                // DocumentType 0 and state FileImported shows FileAccepted. With Version 1, or any
                // document link set, the stored state is used instead.
                if ((sdFileRecord.Version > 1) && (sdFileRecord.AcceptedVersion != sdFileRecord.Version) &&
                    sdFileRecord.DocumentGuid == Guid.Empty &&
                    sdFileRecord.DocumentId == 0 &&
                    sdFileRecord.DocumentType == 0 &&
                    sdFileRecord.State == (short)DocumentState.FileImported)
                {
                    return Helpers.GetDesctiption(DocumentState.FileAccepted);
                }

                // The short state is cast to DocumentState even if no member has that value.
                return Helpers.GetDesctiption((DocumentState)sdFileRecord.State);
            }

            // Null input or any other object type shows Undefined.
            return Helpers.GetDesctiption(DocumentState.Undefined);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
