/*
 * Tracks one declaration through signing, sending and confirmation. The source and signed
 * documents are fixed at construction, while the reference id and UPO are filled in later through
 * setters. ExternalService.SendDeclaration sets Response after a successful send, and the three Is
 * methods report progress by checking which field is non-null.
 */
using System;
using PrilaDex.EDK.Definition;

namespace PrilaDex.EDK.Service.Declaration
{
    internal class ElectronicDeclaration : IElectronicDeclaration
    {
        private IDokument dokument;
        private ISigDok sigDok;
        private IRefId refId;
        private IUPO upo;

        public ElectronicDeclaration(IDokument dokument, ISigDok sigDok)
        {
            if (dokument == null)
            {
                throw new ArgumentNullException();
            }

            if (sigDok == null)
            {
                throw new ArgumentNullException();
            }

            this.dokument = dokument;
            this.sigDok = sigDok;
        }

        public IDokument SourceDocument => dokument;

        public ISigDok SignedDocument => sigDok;


        public IRefId Response
        {
            get { return refId; }
            set { refId = value; }
        }

        public IUPO Confirmation
        {
            get { return upo; }
            set { upo = value; }
        }

        /// <summary>
        /// For instances of this class this is always true, because the constructor rejects a null
        /// sigDok and nothing else assigns the field.
        /// </summary>
        public bool IsSigned()
        {
            return sigDok != null;
        }

        public bool IsSent()
        {
            return refId != null;
        }

        public bool IsConfirmed()
        {
            return upo != null;
        }
    }
}
