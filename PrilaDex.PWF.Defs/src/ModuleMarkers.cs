/*
 * Holds four fixed module marker strings, each field holding text equal to its own name.
 */
namespace PrilaDex.PWF.Defs
{
    public static class ModuleMarkers
    {
        public static readonly string FK = "FK";
        public static readonly string MK = "MK";
        public static readonly string HM = "HM";
        public static readonly string FA = "FA";

    }
}
