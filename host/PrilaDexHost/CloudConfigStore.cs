using System.Collections.Generic;
using System.IO;
using System.Linq;
using PrilaDex.Puchatek.AppClient;

namespace PrilaDexHost
{
    /// <summary>
    /// The host program's key/value store for the cloud client's configuration (002's
    /// ICallbackHandler): one KEY=VALUE file per account.
    /// </summary>
    class CloudConfigStore : ICallbackHandler
    {
        readonly string path;

        public CloudConfigStore(string path) { this.path = path; }

        public IDictionary<string, string> LoadConfig()
        {
            if (!File.Exists(path)) return null;
            return File.ReadAllLines(path).Where(l => l.Contains("="))
                .ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1));
        }

        public void SaveConfig(IDictionary<string, string> config)
        {
            File.WriteAllLines(path, config.Select(p => p.Key + "=" + p.Value));
        }

        /// <summary>The host's own contractors; the example keeps none.</summary>
        public List<ContractorRequest> GetAllContractors() => new List<ContractorRequest>();
    }
}
