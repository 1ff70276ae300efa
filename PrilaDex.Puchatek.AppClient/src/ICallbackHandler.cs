/*
 * Callbacks supplied by the host: load and save the client's configuration as string key-value
 * pairs, plus an obsolete way to fetch all contractors.
 */
using System;
using System.Collections.Generic;
using PrilaDex.Puchatek.AppClient.Users;

namespace PrilaDex.Puchatek.AppClient
{
    public interface ICallbackHandler
    {
        IDictionary<string, string> LoadConfig();

        void SaveConfig(IDictionary<string, string> config);

        [Obsolete]
        List<ContractorRequest> GetAllContractors();
    }
}
