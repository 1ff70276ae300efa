using System;

namespace PrilaDex.JPK.ApplicationLayer.Domain
{
    /// <summary>
    /// The module and repository (register) a client works in. An empty context stands for every
    /// module and repository.
    /// </summary>
    public class ClientContext
    {
        public ClientContext() : this(string.Empty, string.Empty)
        {
        }

        public ClientContext(string module, string repository)
        {
            Module = module;
            Repository = repository;
        }

        public string Module { get; set; }

        public string Repository { get; set; }

        public bool IsEmpty()
        {
            return string.IsNullOrEmpty(Module) && string.IsNullOrEmpty(Repository);
        }

        /// <summary>
        /// True when module and repository name the same context as this one; null and empty are
        /// alike. The module compare is case-sensitive, the repository compare ignores case.
        /// </summary>
        public bool Check(string module, string repository)
        {
            return string.Equals(Module ?? string.Empty, module ?? string.Empty, StringComparison.Ordinal)
                && string.Equals(Repository ?? string.Empty, repository ?? string.Empty, StringComparison.OrdinalIgnoreCase);
        }
    }
}
