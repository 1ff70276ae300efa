/*
 * Lists four values for choosing which API endpoint to use; each base name has a Test counterpart.
 */
using Newtonsoft.Json;

namespace PrilaDex.Lorvomex.Online.Services.Client
{
	public enum ApiEndpoint
	{
		Mf,
		MfTest,
		Sage,
		SageTest
	}
}
