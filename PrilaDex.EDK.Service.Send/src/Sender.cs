/*
 * Process-wide entry point for sending declarations to the e-Deklaracje gateway and fetching their
 * UPO receipts. All mutable static state, the initialization flags and the chosen gate, lives in
 * one lazily created ServiceData object. Initialize activates the library and selects the test
 * gate. SendDeclaration, ReceiveUPO and SetGateServiceURI each call Initialize first and stop if
 * it fails; the send and UPO methods then hand the network work to a new eSender. The chosen
 * gate's URL is written into the gateUrl setting, which the static constructor points at the test
 * gate at start.
 */
using System;
using PrilaDex.EDK.Definition;
using PrilaDex.EDK.Activation;
using PrilaDex.JPK.ApplicationLayer.Domain;

namespace PrilaDex.EDK.Service.Send
{
    public static class Sender
    {
        /// <summary>
        /// C# runs the static field initializers before this body, so TestGateUrl has already read
        /// the configured gateUrl before it is overwritten here. The test gate is therefore the
        /// starting choice.
        /// </summary>
        static Sender()
        {
            Gate = GateType.GateTest;
            Properties.Settings.Default.gateUrl = TestGateUrl;
        }

        /// <summary>
        /// The test gateway's address: gateUrl as the program's config gives it (applicationSettings),
        /// else the placeholder in SenderRes.
        /// </summary>
        static readonly string TestGateUrl = string.IsNullOrEmpty(Properties.Settings.Default.gateUrl) ? SenderRes.BramkaTestUrl : Properties.Settings.Default.gateUrl;

        /// <summary>
        /// Does nothing when already initialized. Initializing blocks re-entry: SetGateServiceURI
        /// calls Initialize again on the same thread, where the lock is re-entrant, and that inner
        /// call returns before doing any work. Errors from activation or gate selection go into the
        /// result. Initialized then stays unset, so a later call tries again.
        /// </summary>
        public static IResult Initialize()
        {
            var result = new SResult(SenderRes.Initialize);

            lock (Initialized)
            {
                if (Initialized)
                    return result;
                if (Initializing)
                    return result;
                try
                {
                    Initializing = true;
                    // Activation must come before the gate choice, because SetGateServiceURI reads
                    // eDeklaracjeActivation.IsTestMode.
                    Result.Verify(eDeklaracjeActivation.Initialize());
                    Result.Verify(SetGateServiceURI(GateType.GateTest));
                    Initialized = true;
                }
                catch (Exception e)
                {
                    result.Add(e);
                }
                finally
                {
                    // Cleared in finally, so an exception cannot leave later calls stuck returning
                    // early.
                    Initializing = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Mirror of Initialize that does nothing unless initialized. It resets the gate to the
        /// test one before deactivating. The Initialize call inside SetGateServiceURI returns at
        /// once, because Initialized is still set at that point.
        /// </summary>
        public static IResult Deinitialize()
        {
            var result = new SResult(SenderRes.Deinitialize);

            lock (Initialized)
            {
                if (!Initialized)
                    return result;
                if (Initializing)
                    return result;
                try
                {
                    Initializing = true;
                    Result.Verify(SetGateServiceURI(GateType.GateTest));
                    Result.Verify(eDeklaracjeActivation.Deinitialize());
                    Initialized = false;
                }
                catch (Exception e)
                {
                    result.Add(e);
                }
                finally
                {
                    Initializing = false;
                }
            }

            return result;

        }

        #region Stan autoryzacji
        /// <summary>
        /// Groups the static flags and the gate choice in one object, which SData creates on first
        /// use.
        /// </summary>
        private class ServiceData
        {
          public bool          initializing = false;
          public BoolLock      initialized  = false;
          public GateType      gateType     = GateType.GateTest;                                                     
        }

        private static ServiceData SData
        {
            get
            {
                if( serviceData == null )
                    serviceData = new ServiceData();
                return serviceData;
            }
            set
            {
                serviceData = value;
            }
        }
        
        private static ServiceData serviceData = null;

        /// <summary>
        /// True only while Initialize or Deinitialize runs its body, so that nested calls return
        /// without repeating the work.
        /// </summary>
        static private bool Initializing
        {
            get
            {
                return SData.initializing;
            }
            set
            {
                SData.initializing = value;
            }
        }

        static private BoolLock Initialized
        {
            get
            {
                return SData.initialized;
            }
            set
            {
                SData.initialized = value;
            }
        }

        /// <summary>
        /// Set only in the static constructor and in SetGateServiceURI, each time together with the
        /// gateUrl setting.
        /// </summary>
        public static GateType Gate
        {
            get { return SData.gateType; }
            private set
            {
                SData.gateType = value;
            }
        }
        #endregion

        #region Ustawienia
        public static bool IsTestGate
        {
            get { return Gate == GateType.GateTest; }
        }
        #endregion
      
        #region Akcje
        /// <summary>
        /// Wysyła deklarację za pomocą klienta gateService
        /// </summary>
        /// <param name="sigDok"></param>
        /// <param name="refId"></param>
        /// <returns></returns>
        public static IResult SendDeclaration(ISigDok sigDok, out IRefId refId)
        {
            // refId stays null on every failure path, so callers can test it as well as the
            // result.
            refId = null;
            var result = new SResult("Sender.SendDeclaration");
            result.Check(Initialize());
            if (!result.Success)
                return result;

            try
            {
                var eSender = new eSender(sigDok);

                IResult iResult;

                // The document bytes are read as UTF-8 text. If they contain the
                // SenderRes.AutorziationData marker, the document goes through the
                // unsigned-document call; otherwise it goes through the XML-signed one.
                if (System.Text.Encoding.UTF8.GetString(sigDok.SignedDocumentData, 0, sigDok.SignedDocumentData.Length).Contains(SenderRes.AutorziationData))
                {
                    iResult = eSender.SendUnsign();
                }
                else
                {
                    iResult = eSender.Send();
                }

                // An error result from eSender is passed back as it is, not wrapped in this
                // method's result.
                if (iResult.Error)
                    return iResult;

                refId = eSender.RefId;
                return iResult;
            }
            catch (Exception e)
            {
                result.Add(e);
            }

            return result;
        }

        /// <summary>
        /// Pobiera UPO  klienta gateService
        /// </summary>
        /// <param name="refId"></param>
        /// <param name="upo"></param>
        /// <returns></returns>
        public static IResult ReceiveUPO(IRefId refId, out IUPO upo)
        {
            upo = null;
            var result = new SResult("Sender.ReceiveUPO");
            // Same pattern as SendDeclaration: initialize, fetch through a new eSender built from
            // the reference, and set the receipt only on success.
            result.Check(Initialize());
            if (!result.Success)
                return result;

            try
            {
                var eSender = new eSender(refId);

                var iResult = eSender.GetUPO();

                if (iResult.Error)
                    return iResult;

                upo = eSender.UPO;
                return iResult;
            }
            catch (Exception e)
            {
                result.Add(e);
            }

            return result;
        }

        public static IResult SetGateServiceURI(GateType gateType)
        {
            var result = new SResult("Sender.SetGateServiceURI");
            result.Check(Initialize());
            if (!result.Success)
                return result;

            try
            {
                // The official gate is refused while activation is in test mode, and the exception
                // ends up in the result.
                if (gateType == GateType.GateOfficialJpk && eDeklaracjeActivation.IsTestMode)
                    throw new TestGateOnlyAvailableException();

                string url = null;

                switch (gateType)
                {
                    case GateType.GateTest:
                      url = TestGateUrl;
                      break;
                    case GateType.GateOfficialJpk:
                      url = SenderRes.BramkaMFUrl;
                      break;
                }

                // Reached for any GateType other than the two handled, or when the official URL
                // resource is missing, since ResourceManager.GetString returns null for an absent
                // name.
                if (url == null)
                    throw new ArgumentNullException("url");

                // Both the setting and Gate change only after a URL was found, so any failure
                // above leaves them untouched.
                Properties.Settings.Default.gateUrl = url;
                Gate = gateType;

            }
            catch (Exception e)
            {
                result.Add(e);
            }

            return result;
        }
        #endregion
    }

    /// <summary>
    /// Thrown by SetGateServiceURI. Its message comes from SenderRes.TestGateOnlyAvailable, and it
    /// is built with a null result.
    /// </summary>
    public class TestGateOnlyAvailableException : PrilaDex.EDK.Definition.eDeklaracjeException
    {
        internal TestGateOnlyAvailableException()
            : base((IResult)null, SenderRes.TestGateOnlyAvailable)
        {
        }
    }
}
