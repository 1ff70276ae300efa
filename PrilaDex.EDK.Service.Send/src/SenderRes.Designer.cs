namespace PrilaDex.EDK.Service.Send {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class SenderRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SenderRes() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PrilaDex.EDK.Service.Send.SenderRes", typeof(SenderRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AutorziationData {
            get {
                return ResourceManager.GetString("AutorziationData", resourceCulture);
            }
        }
        
        internal static string BramkaMFUrl {
            get {
                return ResourceManager.GetString("BramkaMFUrl", resourceCulture);
            }
        }
        
        internal static string BramkaTest {
            get {
                return ResourceManager.GetString("BramkaTest", resourceCulture);
            }
        }
        
        internal static string BramkaTestUrl {
            get {
                return ResourceManager.GetString("BramkaTestUrl", resourceCulture);
            }
        }
        
        internal static string Deinitialize {
            get {
                return ResourceManager.GetString("Deinitialize", resourceCulture);
            }
        }
        
        internal static string Initialize {
            get {
                return ResourceManager.GetString("Initialize", resourceCulture);
            }
        }
        
        internal static string TestGateOnlyAvailable {
            get {
                return ResourceManager.GetString("TestGateOnlyAvailable", resourceCulture);
            }
        }
    }
}
