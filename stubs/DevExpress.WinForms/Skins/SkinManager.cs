// Stand-in for DevExpress.Skins.SkinManager (commercial DevExpress library): the register of the assemblies that
// bring skins of their own. The stand-in keeps the list; it draws no skins.
using System.Collections.Generic;
using System.Reflection;

namespace DevExpress.Skins
{
    public partial class SkinManager
    {
        readonly List<Assembly> assemblies = new List<Assembly>();

        public static SkinManager Default { get; } = new SkinManager();

        public void RegisterAssembly(Assembly assembly)
        {
            if (!assemblies.Contains(assembly)) assemblies.Add(assembly);
        }
    }
}
