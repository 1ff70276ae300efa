/*
 * Carries the options for opening a view: type name, title, content name and id, window state and
 * geometry, progress display and filter criteria. The defaults are an empty title, OpenMaximized
 * false, AutoCloseLock true and a ProgressDelay of 2000. ViewSettingsKey combines the type name
 * and the content name into a key for stored view settings.
 */
using System;
using System.Windows;

namespace PrilaDex.Navigation.Interfaces
{
    public class OpenViewParams
    {
        public string ViewType { get; set; }
        public string Title { get; set; } = "";
        private string contentName;
        public string ContentName
        {
            get
            {
                // A null or empty content name falls back to ViewType, so the getter can return a
                // value that was never assigned.
                if (!String.IsNullOrEmpty(contentName))
                    return contentName;

                return ViewType;
            }
            set
            {
                contentName = value;
            }
        }
        public object ContentId { get; set; }
        public bool OpenFullScreen { get; set; }
        public bool? OpenMaximized { get; set; } = false;
        public Size? Size { get; set; }
        public Point? Position { get; set; }
        public bool OpenNewIfExists { get; set; }
        public bool OpenUsingLastFrameParams { get; set; }
        public bool AutoCloseLock { get; set; } = true;
        public bool ShowProgressControl { get; set; }
        public int? ProgressDelay { get; set; } = 2000;
        public object FilterCriteria { get; set; }
        public bool EmbeddedControl { get; set; }
        /// <summary>
        /// Возвращает ключ в словаре настроек для данного класса представления.
        /// </summary>
        /// <returns>
        /// Для пары ("CRM.UI.Forms.ContactEdit", "New") ключ имеет вид "ContactEdit.New"
        /// </returns>
        public string ViewSettingsKey()
        {
            string result;
            // Reads the field, not ContentName, so the ViewType fallback cannot end up in the key
            // twice. With no content name, the whole ViewType is returned unchanged, including its
            // namespace.
            if (String.IsNullOrEmpty(this.contentName))
            {
                result = this.ViewType;
            }
            else
            {
                // ViewType must not be null once a content name is set. Only the text after the
                // last dot is kept; for example, "Editor" with no dot and "Main" gives
                // "Editor.Main".
                int index = this.ViewType.LastIndexOf('.');
                string viewKey;
                if (index == -1)
                {
                    viewKey = this.ViewType;
                }
                else
                {
                    viewKey = this.ViewType.Substring(index + 1);
                }
                // A ViewType that ends in a dot, such as "Forms.", leaves an empty key, so the
                // content name alone is returned.
                if (String.IsNullOrEmpty(viewKey))
                {
                    result = this.contentName;
                }
                else
                {
                    result = viewKey + "." + this.contentName;
                }
            }
            return result;
        }
    }
}
