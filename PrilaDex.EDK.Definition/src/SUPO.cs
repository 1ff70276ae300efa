/*
 * Holds a confirmation of receipt as text and as raw bytes, stored independently, so setting one
 * leaves the other unchanged.
 */
namespace PrilaDex.EDK.Definition
{
    /// <summary>
    /// Implementacja potwierdzenia złożenia dokumentu
    /// </summary>
    public class SUPO : IUPO
    {
        private byte[] m_UPO = null;

        private string m_strUPO = string.Empty;

        public SUPO()
        { }

        public SUPO(string upo)
        {
            this.m_strUPO = upo;
        }

        public string StringUPO
        {
            get
            {
                return m_strUPO;
            }
            set
            {
                m_strUPO = value;
            }
        }

        public byte[] UPO
        {
            get
            {
                // Null until assigned, whereas StringUPO starts empty.
                return m_UPO;
            }
            set
            {
                m_UPO = value;
            }
        }
    }
}
