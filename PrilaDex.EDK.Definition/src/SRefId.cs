namespace PrilaDex.EDK.Definition
{
    /// <summary>
    /// Implementacja setek
    /// </summary>
    public class SRefId : IRefId
    {
        /// <summary>
        /// The reference starts as an empty string, so StringRefId is empty rather than null until
        /// one is set.
        /// </summary>
        string m_strRefId = string.Empty;
        /// <summary>
        /// StringRefId satisfies IRefId and returns the same value as RefId.
        /// </summary>
        public string StringRefId
        {
            get
            {
                return RefId;
            }
        }

        /// <summary>
        /// Domyślny konstruktor settera setek
        /// </summary>
        public SRefId() { }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="strRefId">Refid</param>
        public SRefId(string strRefId)
        {
            m_strRefId = strRefId;
        }

        /// <summary>
        /// Gettery i settery
        /// </summary>
        public string RefId
        {
            get { return m_strRefId; }
            set { m_strRefId = value; }
        }
    }
}
