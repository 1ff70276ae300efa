/*
 * Carries the outcome returned by chart save, remove and undo handlers: an integer status, an
 * error text and optionally a file name. SaveChartDataResult adds nothing to BaseDataResult.
 * UndoChangesChartDataResult adds the XML description stream to restore. MessageBoxCharResult.Show
 * turns such a result into a Windows Forms message box.
 */
using System;
using System.Windows.Forms;

namespace PrilaDex.Charts
{
    public abstract class BaseDataResult
    {
        public string ErrorDescription { get; set; }
        /// <summary>
        /// The status codes are 0 for OK (BaseOperationStatus.Successfull, the value of a new result), 1 for
        /// error and 2 for warning; Show only reacts to 1 and 2.
        /// </summary>
        public int Status { get; set;} //0 - OK, 1 Błąd, 2 Ostrzeżenie
        /// <summary>
        /// Only the three-argument SetError assigns this.
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// Ustawia wartość
        /// </summary>
        /// <param name="opis">Opis błędu</param>
        /// <param name="status">1 - Błąd, 2 - Warning</param>
        public void SetError(string opis, int status)
        {
            this.Status = status;
            this.ErrorDescription = opis;
        }
        public void SetError(string opis, int status, string fileName)
        {
            this.Status = status;
            this.ErrorDescription = opis;
            this.FileName = fileName;
        }
    }
    public class SaveChartDataResult : BaseDataResult
    {
        public SaveChartDataResult()
        {
        }
    }

    public class UndoChangesChartDataEventArgs : EventArgs
    {
        /// <summary>
        /// The setter is private, so after construction the value changes only through SetGuid.
        /// </summary>
        public Guid GUID { get; private set; }

        public UndoChangesChartDataEventArgs(Guid guid)
        {
            GUID = guid;
        }

        public void SetGuid(Guid guid)
        {
            GUID = guid;
        }
    }
    public class UndoChangesChartDataResult: BaseDataResult
    {
        public System.IO.MemoryStream DescriptionXmlData { get; set; }

        public UndoChangesChartDataResult()
        {
        }
    }

    /// <summary>
    /// Klasa wyświetlająca kulturalne komunikaty
    /// </summary>
    public class MessageBoxCharResult
    {
        /// <summary>
        /// Shows nothing when ErrorDescription is null or empty, whatever the status, and also
        /// shows nothing for any status other than 1 or 2.
        /// </summary>
        public static void Show(string zrodlo, BaseDataResult dane, string title = "")
        {
            if ((dane.ErrorDescription == null) || (dane.ErrorDescription.Length == 0))
                return ;

            // Example: title "Zapis" gives the caption "Wynik operacji: Zapis", and the default
            // empty title gives just "Wynik operacji".
            title = (title != "") ? ": " + title : "";

            switch (dane.Status)
            {
                case 1:
                    MessageBox.Show(zrodlo + ": " + dane.ErrorDescription, "Wynik operacji" + title, MessageBoxButtons.OK, MessageBoxIcon.Error); break;
                case 2:
                    // Warnings use the Asterisk icon, while errors use the Error icon.
                    MessageBox.Show(zrodlo + ": " + dane.ErrorDescription, "Wynik operacji" + title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk); break;
            }
        }
    }
}
