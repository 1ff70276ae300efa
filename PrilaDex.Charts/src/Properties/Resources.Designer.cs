namespace PrilaDex.Charts.Properties
{
    /// <summary>The part's resources (Properties/Resources.resx).</summary>
    internal class Resources
    {
        static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("PrilaDex.Charts.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>The name shown for a chart whose description has none.</summary>
        internal static string ChartEmptyName
        {
            get { return ResourceManager.GetString("ChartEmptyName"); }
        }
    }
}
