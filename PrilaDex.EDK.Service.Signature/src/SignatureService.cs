/*
 * Wraps one-time activation setup and certificate retrieval behind IResult values. Errors are
 * collected into the result rather than thrown to the caller. Initialize and Deinitialize keep two
 * flags in a lazily created ServiceData: one marks that activation succeeded, the other marks a
 * change in progress. Both methods take a lock on the Initialized flag before checking the flags.
 * The single-argument GetElectronicSignature runs Initialize first and returns early if that
 * fails. Only then does it ask CertificateStore for a certificate.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using PrilaDex.EDK.Definition;
using PrilaDex.EDK.Crypto;
using PrilaDex.EDK.Service.Certificate;
using PrilaDex.EDK.Activation;
using Result = PrilaDex.EDK.Definition.Result;


namespace PrilaDex.EDK.Service.Signature
{
	public static class SignatureService
	{
		static SignatureService()
		{
		}

		/// <summary>
		/// Created on first read of SData, so Initialize, Deinitialize and the flag properties all
		/// share one instance unless the setter replaces it.
		/// </summary>
		private static ServiceData serviceData = null;

		private static ServiceData SData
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

		private static bool Initializing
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

		private static BoolLock Initialized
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
		/// An already-initialized service, or one with an initialization in progress, yields a
		/// result with nothing added. Otherwise the activation call runs, and Initialized becomes
		/// true only if it and the verification of its result complete without throwing. Any
		/// exception is added to the result.
		/// </summary>
		public static IResult Initialize()
		{
			SResult result = new SResult(Resource.SignatureInitialize);

			lock(Initialized)
			{
				if(Initialized)
				{
					return result;
				}
				else
				{
					if(Initializing)
					{
						return result;
					}
					else
					{
						try
						{
                            Initializing = true;
                            Result.Verify(eDeklaracjeActivation.Initialize());
                            Initialized = true;
						}
						catch(Exception e)
						{
							result.Add(e);
						}
						finally
						{
							// Cleared in finally so that a failed activation attempt does not
							// leave the flag set and block every later Initialize or Deinitialize
							// call.
							Initializing = false;
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Mirrors Initialize. If the service is not initialized, or a change is in progress, it
		/// returns at once. Initialized becomes false only when the activation teardown completes
		/// without throwing. It reuses the Initializing flag as the in-progress marker.
		/// </summary>
		public static IResult Deinitialize()
		{
			SResult result = new SResult(Resource.SignatureDeinitialize);

			lock(Initialized)
			{
				if(Initialized == false)
				{
					return result;
				}
				else
				{
					if(Initializing)
					{
						return result;
					}
					else
					{
						try
						{
                            Initializing = true;
                            Result.Verify(eDeklaracjeActivation.Deinitialize());
                            Initialized = false;
						}
						catch(Exception e)
						{
							result.Add(e);
						}
						finally
						{
							Initializing = false;
						}
					}
				}
			}

			return result;
		}

        /// <summary>
        /// Unlike the overload below, this one does not run Initialize before asking the
        /// certificate store. It always reports useForAllDocuments as true.
        /// </summary>
        public static IResult GetElectronicSignature(bool multipleDocuments, out ICert cert, out bool useForAllDocuments)
        {
            cert = null;
            useForAllDocuments = true;

            var result = new SResult();

            try
            {
                result.Add(CertificateStore.GetCertificate(out cert));
                if (result.Error)
                    return result;
            }
            catch(Exception eX)
            {
                result.Add(eX);
            }

            return result;
        }

		public static IResult GetElectronicSignature(out ICert cert)
		{
			cert = null;
            var result = new SResult("Pobranie podpisu elektronicznego");
			// If Initialize reports a failure, the certificate store is not queried and cert stays
			// null.
			result.Check(Initialize());
			if(result.Success == false)
			{
				return result;
			}

			try
			{
                Result.Verify(CertificateStore.GetCertificate(out cert));
			}
			catch(Exception e)
			{
				result.Add(e);
			}
			return result;
		}

		#region ServiceData

		/// <summary>
		/// Holds the shared state read through the Initializing and Initialized properties.
		/// </summary>
		private class ServiceData
		{
			public bool initializing = false;
            public BoolLock initialized = false;      
		}

		#endregion
	}
}
