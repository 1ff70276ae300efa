using System.IO;

namespace PrilaDex.EDK.Definition
{
    /// <summary>
    /// Implementacja interfejsu ISigDok (podpisany dokument elektronicznie)
    /// </summary>
    /// <seealso cref="T:PrilaDex.EDK.Definition.ISigDok" />
    public class SSigDok : ISigDok
    {
        private MemoryStream m_Stream;

        /// <summary> Default constructor creates an empty document - useful for XML deserializer
        /// 
        /// </summary>
        public SSigDok()
        {
            m_Stream = new MemoryStream();
        }

        /// <summary> Konstruktor</summary>
        /// <param name="dokument">Podpisany dokument</param>
        public SSigDok(byte[] dokument) : this()
        {
            // This replaces the empty stream made by the default constructor; a null array throws
            // ArgumentNullException.
            m_Stream = new MemoryStream(dokument);
        }

        /// <summary> Implementacja interfejsu podpisanego dokumentu
        /// 
        /// </summary>
        public byte[] SignedDocumentData
        {
            // ToArray returns a new copy each time, so changing the returned array leaves the
            // stored document unchanged.
            get { return m_Stream.ToArray(); }
            set { m_Stream = new MemoryStream(value); }
        }
    }
}
