namespace PrilaDex.EDK.Definition
{
    /// <summary>
    /// Implementacja interfejsu IDokument (niepodpisany dokument elektronicznie)
    /// </summary>
    /// <seealso cref="T:PrilaDex.EDK.Definition.IDokument" />
    public class SDokument : IDokument
    {
        //zawartość dokumentu xml
        private string m_strDokument = string.Empty;

        //Ścieżka dokumentu
        private string m_strPath = string.Empty;

        /// <summary>
        /// Default constructor - required for XML deserializer
        /// </summary>
        public SDokument() { }

        /// <summary>
        /// Copies both content and path from another document; a null argument throws
        /// NullReferenceException.
        /// </summary>
        public SDokument(IDokument dokument)
        {
            m_strDokument = dokument.Dokument;
            m_strPath = dokument.Path;
        }

        /// <summary>
        /// Only the content is set; Path stays an empty string.
        /// </summary>
        public SDokument(string dokument)
        {
            m_strDokument = dokument;
        }

        ///<summary> Gettery i setery</summary>
        public string Dokument
        {
            get { return m_strDokument; }
            set { m_strDokument = value; }
        }

        ///<summary> Gettery i setery</summary>
        public string Path
        {
            get { return m_strPath; }
            set { m_strPath = value; }
        }
    }
}
