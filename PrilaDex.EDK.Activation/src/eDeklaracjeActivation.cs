/*
 * Keeps one process-wide EDKSecurObject behind static Initialize and Deinitialize calls and
 * reports whether the program runs in a test mode. Whether the licensing component is configured
 * depends on the machine's network domain name: inside the domain named by OnlineDomain, the
 * object is created but never initialized. All state lives in one lazily created ServiceData
 * instance reached through SData. Initialize must succeed before Secure or IsTestMode is used.
 */
using PrilaDex.EDK.Definition;
using System.Net.NetworkInformation;

namespace PrilaDex.EDK.Activation
{
    /// <summary>
    /// Used for activating use of eDeklaracje modules, gives access to secur object also
    /// </summary>
    public static class eDeklaracjeActivation
	{
        /// <summary>
        /// Groups the mutable state so that it is created together on first access.
        /// </summary>
        private class ServiceData
        {
            public bool initializing = false;
            public EDKSecurObject secure = null;
            /// <summary>
            /// BoolLock is assigned from a bool and tested like one. The lock statements in
            /// Initialize and Deinitialize use the current value of Initialized as their lock
            /// object.
            /// </summary>
            public BoolLock initialized = false;
        }

        static ServiceData serviceData = null;
        static readonly string OnlineDomain = "corp.example";

        /// <summary>
        /// Creates ServiceData on first read, so the properties below never see a null container.
        /// </summary>
        static ServiceData SData
        {
            get
            {
                if (serviceData == null)
                {
                    serviceData = new ServiceData();
                }
                return serviceData;
            }
            set
            {
                serviceData = value;
            }
        }

        static bool Initializing
        {
            get { return SData.initializing; }
            set { SData.initializing = value; }
        }

        static BoolLock Initialized
        {
            get { return SData.initialized; }
            set { SData.initialized = value; }
        }

        /// <summary>
        /// Secur object, available after initialization.
        /// </summary>
        public static EDKSecurObject Secure
        {
            get { return SData.secure; }
            private set { SData.secure = value; }
        }

        /// <summary>
        /// Lower-cases the machine's DNS domain and tests whether it contains the given text. Any
        /// error while reading the network properties counts as no match.
        /// </summary>
        static bool DomainNameContains(string name)
        {
            try
            {
                if (IPGlobalProperties.GetIPGlobalProperties().DomainName.ToLower().Contains(name))
                    return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// True, when eDeklaracje must connect with server for securing, secur object is loaded.
        /// </summary>
        public static bool IsSecured
        {
            get
            {
                // Machines outside the OnlineDomain domain use the licensing component. A domain
                // name that only contains that text somewhere also counts as inside.
                return !DomainNameContains(OnlineDomain);
            }
        }

        /// <summary>
        /// Returns whether is in test mode - Demo or Educational. True when Demo or Eduk.
        /// </summary>
        public static bool IsTestMode
        {
            get
            {
                // In secured mode the answer comes from the component's Demo and Eduk flags.
                // Otherwise it is true only when the domain name contains "demo".
                if (IsSecured)
                {
                    return Secure.Demo || Secure.Eduk;
                }
                return DomainNameContains("demo");
            }
        }

        /// <summary>
        /// Initializes the object.
        /// </summary>
        public static IResult Initialize()
        {
            var result = new SResult(SecureRes.Initialize);
            lock (Initialized)
            {
                // A caller that finds initialization done or under way returns at once, with
                // nothing added to its result.
                if (Initialized) return result;
                if (Initializing)
                {
                    return result;
                }
                try
                {
                    Initializing = true;
                    // The object is always created but is configured only when IsSecured is true,
                    // so inside the online domain Secure holds an unconfigured instance.
                    var secure = new EDKSecurObject();
                    if (IsSecured)
                    {
                        Result.Verify(secure.Initialize());
                    }
                    // Secure and Initialized are set only when nothing above has thrown. If
                    // something throws, both keep their previous values and the exception goes
                    // into the result, so a later call tries again.
                    Secure = secure;
                    Initialized = true;
                }
                catch (System.Exception ex)
                {
                    result.Add(ex);
                }
                finally
                {
                    // Cleared in every case, so a failed attempt does not block the next one.
                    Initializing = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Deinitializes the object.
        /// </summary>
        public static IResult Deinitialize()
        {
            var result = new SResult(SecureRes.Deinitialize);
            lock (Initialized)
            {
                // Does nothing unless initialization has completed.
                if (!Initialized) return result;
                if (Initializing)
                {
                    return result;
                }
                try
                {
                    Initializing = true;

                    // Dropping the reference is all the cleanup done here, and no method of the
                    // component is called.
                    Secure = null;
                    Initialized = false;
                }
                catch (System.Exception ex)
                {
                    result.Add(ex);
                }
                finally
                {
                    Initializing = false;
                }
            }
            return result;
        }
	}
}
