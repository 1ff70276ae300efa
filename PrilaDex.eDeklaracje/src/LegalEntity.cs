namespace PrilaDex.eDeklaracje
{
    /// <summary>
    /// Represents legal entity
    /// </summary>
    public class LegalEntity : ITaxPayer
    {
        /// <summary>
        /// FullName and Name share fullName, so setting either one changes both.
        /// </summary>
        string fullName, nip, regon;
        TaxPayerRole role;

        #region ITaxPayer
        /// <summary>
        /// Role of the marked person
        /// </summary>
        public TaxPayerRole Role
        {
            get { return role; }
            internal set { role = value; }
        }

        /// <summary>
        /// kind of the marked person
        /// </summary>
        public TaxPayerKind Kind
        {
            // This is fixed for the type and is not stored.
            get { return TaxPayerKind.LegalEntity; }
        }

        /// <summary>
        /// full legal name of entity
        /// </summary>
        public string Name
        {
            get { return fullName; }
            internal set { fullName = value; }
        }

        /// <summary>
        /// nip of the legal entity
        /// </summary>
        public string NIP 
        {
            get { return nip; }
            internal set { nip = value; }
        }
        #endregion
                
        #region customized fields
        /// <summary>
        /// full legal name of the legal entity
        /// </summary>
        /// <remarks>The same as Name</remarks>
        public string FullName
        {
            get { return fullName; }
            internal set { fullName = value; }
        }

        /// <summary>
        /// regon of the legal entity
        /// </summary>
        public string REGON
        {
            get { return regon; }
            internal set { regon = value; }
        } 
        #endregion

        public LegalEntity(TaxPayerRole role, string nip, string fullName, string regon)
        {
            this.role = role;
            this.nip = nip;
            this.fullName = fullName;
            this.regon = regon;
        }
        /// <summary>
        /// REGON is left null when it is not given.
        /// </summary>
        public LegalEntity(TaxPayerRole role, string nip, string fullName) : this(role, nip, fullName, null){}

        /// <summary>
        /// The role starts as Unknown and every field as null, for internal construction before the
        /// setters fill them in.
        /// </summary>
        internal LegalEntity(): this(TaxPayerRole.Unknown, null, null, null)
        {
        }

        public override string ToString()
        {
            // ToString gives the name and then the NIP; null values print as empty.
            return string.Format("{0} NIP:{1}", Name, NIP);
        }
    }
}
