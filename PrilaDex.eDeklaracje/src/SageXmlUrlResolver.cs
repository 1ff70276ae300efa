/*
 * Fetches external schema entities during validation, retrying through the default proxy with
 * credentials when the proxy answers 407. It can also collect failures in a list supplied by the
 * caller instead of throwing them. GetEntity tries the base fetch first and passes only
 * proxy-authentication failures to GetAutoriseProxyStream, which gets its credentials from
 * eSender.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Cache;
using System.Xml;
using System.IO;
using PrilaDex.EDK.Service.Send;
using PrilaDex.EDK.Service.File;

namespace PrilaDex.eDeklaracje
{
	class SageXmlUrlResolver : XmlUrlResolver
	{
		/// <summary>
		/// When this list is non-null, GetEntity records every failure here and returns null; when
		/// it is null, failures are rethrown.
		/// </summary>
		private List<Exception> listErrors = null;

		public SageXmlUrlResolver(List<Exception> errors)
		{
			this.listErrors = errors;
		}

		private object GetAutoriseProxyStream(Uri uri)
		{
			CredentialCache cc = null;
			WebRequest webRequest;
			WebProxy proxy;
			ServicePoint sp;
			// A WebException thrown while cc is still null is retried once with credentials from
			// eSender.GetCreditalsExc. A failure with credentials already set is rethrown. A null
			// from GetCreditalsExc ends the loop, so the method returns null.
			do
			{
				try
				{
					webRequest = WebRequest.Create(uri);
					proxy = WebProxy.GetDefaultProxy();
					if (cc == null)
					{
						proxy.UseDefaultCredentials = true;
					}
					else
					{
						proxy.UseDefaultCredentials = false;
					}		
					webRequest.Proxy = proxy;  //That's our WebProxy object which implements IWebProxy;

					sp = System.Net.ServicePointManager.FindServicePoint(uri, webRequest.Proxy);

					if (PrilaDex.EDK.Service.Send.eSender.Creditals != null)
					{
						if (cc == null)
						{
							cc = PrilaDex.EDK.Service.Send.eSender.GetCreditalsAll(sp.Address, PrilaDex.EDK.Service.Send.eSender.Creditals, ref cc);
							cc = PrilaDex.EDK.Service.Send.eSender.GetCreditalsAll(uri, PrilaDex.EDK.Service.Send.eSender.Creditals, ref cc);
						}
						else
							cc = PrilaDex.EDK.Service.Send.eSender.GetCreditalsAll(sp.Address, PrilaDex.EDK.Service.Send.eSender.Creditals, ref cc);
					}

					if (cc == null)
					{
						webRequest.UseDefaultCredentials = true;
					}
					else
					{
						webRequest.UseDefaultCredentials = false;
						webRequest.Proxy.Credentials = cc;
						webRequest.Credentials = cc;
					}

					return webRequest.GetResponse().GetResponseStream();
				}
				catch (WebException wx)
				{
					if (cc != null)
						throw wx;

					cc = PrilaDex.EDK.Service.Send.eSender.GetCreditalsExc(wx);
				}
			} while (cc != null);

			return null;
		}

		public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
		{
			object objRet = null;

			try
			{
				do
				{
					try
					{
						objRet = base.GetEntity(absoluteUri, role, ofObjectToReturn);
					}
					catch (WebException wx)
					{
						// Only a 407 response triggers the credentialed retry. Any other web
						// failure, or a null stream from that retry, is rethrown to the outer
						// handler.
						if (wx.Response != null && ((HttpWebResponse)wx.Response).StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
						{
							objRet = GetAutoriseProxyStream(absoluteUri);
							if (objRet == null)
								throw wx;
						}
						else
							throw wx;
					}
				} while (objRet == null);
			}
			catch (Exception e)
			{
				if (listErrors != null)
					listErrors.Add(e);
				else
					throw e;
			}

			return objRet;
		}
	}
}
