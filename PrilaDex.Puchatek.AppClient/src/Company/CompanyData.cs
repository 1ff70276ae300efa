/*
 * Company account state: the current company data plus flags for confirmation, a full-account
 * request and the two verification waits. The constructor creates an empty CurrentData, so a new
 * object does not hold null there.
 */
using System;

namespace PrilaDex.Puchatek.AppClient.Company
{
    public class CompanyData
    {
        public CompanyData()
        {
            this.CurrentData = new CurrentData();
        }
        public CurrentData CurrentData { get; set; }
        public Boolean IsConfirmed { get; set; }
        public bool RequestFullAccount { get; set; }
        public bool WaitingForVerification { get; set; }
        public bool WaitingForFullVerification { get; set; }
    }
}
