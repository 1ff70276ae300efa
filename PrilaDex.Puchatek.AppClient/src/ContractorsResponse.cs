/*
 * A list of contractors together with a separate record count.
 */
using System.Collections.Generic;

namespace PrilaDex.Puchatek.AppClient
{
    public class ContractorsResponse
    {
        public int Records { get; set; }

        public List<ContractorResponse> Data { get; set; }
    }
}
