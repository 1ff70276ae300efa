/*
 * Holds a status code, a description and a UPO as read-only values set once in the constructor;
 * ExternalService.ReceiveConfirmation builds one after receiving a UPO.
 */
using PrilaDex.EDK.Definition;

namespace PrilaDex.EDK.Service.Declaration
{
    internal class Confirmation : IConfirmation
    {
        private int status;
        private string description;
        private IUPO upo;

        public Confirmation(int status, string description, IUPO upo)
        {
            this.status = status;
            this.description = description;
            this.upo = upo;
        }

        public int Status => status;

        public string Description => description;

        public IUPO UPO => upo;
    }
}
