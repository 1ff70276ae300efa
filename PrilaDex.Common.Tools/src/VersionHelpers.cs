using System;

namespace PrilaDex.Common.Tools
{
    public static class VersionHelpers
    {
        /// <summary>
        /// The version of the assembly that holds T, as the windows of a part show it beside its name.
        /// </summary>
        public static Version GetAssemblyVersion<T>()
        {
            return typeof(T).Assembly.GetName().Version;
        }
    }
}
