/*
 * Resource dictionary that loads content only in design mode. DesignTimeSource always stores the
 * URI, but passes it to the base Source only when DesignTimeHelpers.IsInDesignMode is true, so at
 * run time the dictionary stays empty.
 */
using System;
using System.Windows;

namespace PrilaDex.Common.Styles.Generic.Commons {
    public class DesignTimeResourceDictionary : ResourceDictionary {

        Uri designTimeSource;

        public Uri DesignTimeSource {
            get => designTimeSource;
            set {
                designTimeSource = value;
                if (DesignTimeHelpers.IsInDesignMode)
                    base.Source = designTimeSource;
            }
        }

        /// <summary>
        /// Hides the base Source, so any read or write through this type throws.
        /// </summary>
        public new Uri Source {
            get => throw new Exception("Use DesignTimeSource instead Source");
            set => throw new Exception("Use DesignTimeSource instead Source");
        }
    }
}
