/*
 * Registers a named value for a service in the shared ParametersContainer and removes it on
 * Dispose, which bounds the value to a using block. An outer scope's value under the same name is
 * overwritten, not restored.
 */
using System;

namespace PrilaDex.Puchatek.AppClient
{
    public class ParameterScope : IDisposable
    {
        private IPuchatekService service;

        private string paramName;

        public ParameterScope(IPuchatekService service, string paramName, object paramValue)
        {
            this.service = service;
            this.paramName = paramName;
            ParametersContainer.Instance.AddParameter(service, paramName, paramValue);
        }

        public void Dispose()
        {
            ParametersContainer.Instance.RemoveParameter(service, paramName);
        }
    }
}
