/*
 * Signs declaration documents through a static facade that first makes sure the activation layer
 * is running. Initialize and Deinitialize share one lazily created state object holding two flags,
 * and they serialise on a lock over its Initialized field. Both SignDeclaration overloads call
 * Initialize on every request, check their arguments, hand the document to a fresh eSignature and
 * pass back its SigXMLDok. Failures are collected into the returned result rather than thrown.
 */
using PrilaDex.EDK.Activation;
using PrilaDex.EDK.Definition;
using System;

namespace PrilaDex.EDK.Service.Signature
{
    public delegate void ShowSigningDeclaration(object sender, IDokument declaration,  out bool iHaveSeenDeclaration);
    public static class Signer
    {
        class ServiceData
        {
            public bool initializing = false;
            public BoolLock initialized = false;
        }

        static ServiceData serviceData = null;
        /// <summary>
        /// The state object is created on first access, so both flags start false.
        /// </summary>
        private static ServiceData SData { get { if (serviceData == null) serviceData = new ServiceData();  return serviceData; } set { serviceData = value; } }
        private static bool Initializing { get => SData.initializing; set=> SData.initializing = value; }
        private static BoolLock Initialized { get => SData.initialized; set=> SData.initialized = value; }

        static Signer()
        {
        }

        public static IResult Initialize()
        {
            var result = new SResult(Resource.Initialize);

            // BoolLock serves here both as the lock object and, through its conversions, as a
            // bool.
            lock (Initialized)
            {
                if (Initialized)
                    return result;
                // C# locks are re-entrant, so a nested call on the same thread from inside
                // eDeklaracjeActivation.Initialize would get past the lock; this flag makes such a
                // call return at once instead of recursing.
                if (Initializing)
                    return result;
                try
                {
                    Initializing = true;
                    Result.Verify(eDeklaracjeActivation.Initialize());
                    // This is set only after Verify returns, so any failure leaves Initialized
                    // false and the next call tries again.
                    Initialized = true;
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

        public static IResult Deinitialize()
        {
            var result = new SResult(Resource.Deinitialize);
            lock (Initialized)
            {
                // Mirrors Initialize: there is nothing to do when not initialized, and Initialized
                // turns false only after deinitialization succeeds.
                if (!Initialized)
                    return result;
                if (Initializing)
                    return result;
                try
                {
                    Initializing = true;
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

        public static IResult SignDeclaration(IDokument dokument, ICert cert, out ISigDok sigDok)
        {
            sigDok=null;
            var result = new SResult("ElectronicSignature.SignDeclaration");
            // Initialize returns straight away once it has succeeded, so calling it on every
            // request costs little; if it failed, its error is returned and sigDok stays null.
            result.Check(Initialize());
            if (!result.Success)
                return result;

            try
            {
                // Null arguments throw into the catch below and so come back as an error in
                // result, with sigDok still null.
                if (null == dokument)
                    throw new System.ArgumentNullException();
                if (null == cert)
                    throw new System.ArgumentNullException();

                eSignature sig = new eSignature();
                var r =sig.Sign(dokument, cert);
                // A failed signing returns the signer's own result, not the wrapping one, and
                // leaves sigDok null.
                if (r.Error)
                    return r;
                sigDok=sig.SigXMLDok;
            }
            catch(Exception e)
            {
                result.Add(e);
            }
            return result;
        }

        /// <summary>
        /// Same flow as the certificate overload, but the authorization data is passed to
        /// eSignature.Sign instead of a certificate.
        /// </summary>
        public static IResult SignDeclaration(IDokument dokument, SAutorizationData autorizationData, out ISigDok sigDok)
        {
            sigDok=null;
            var result = new SResult("ElectronicSignature.SignDeclaration");
            result.Check(Initialize());
            if (!result.Success)
                return result;

            try
            {
                if (null == dokument)
                    throw new System.ArgumentNullException();
                if (null == autorizationData)
                    throw new System.ArgumentNullException();

                eSignature sig = new eSignature();
                var r =sig.Sign(dokument, autorizationData);
                if (r.Error)
                    return r;
                sigDok=sig.SigXMLDok;
            }
            catch(Exception e)
            {
                result.Add(e);
            }
            return result;
        }
    }
}
