/*
 * Holds one selectable item with an internal name, a display name and a default flag. The
 * constructor starts both names as empty strings instead of null.
 */
using System.Xml.Serialization;

namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    public class UIItem
    {
        public string Name
        {
            get;
            set;
        }

        public string NameUI
        {
            get;
            set;
        }

        public bool Default
        {
            get;
            set;
        }

        public UIItem()
        {
            this.Name = string.Empty;
            this.NameUI = string.Empty;
            this.Default = false;
        }
    }
}
