/*
 * The five kinds of result a response can be classed as, from a captcha prompt to a bad session.
 */
namespace PrilaDex.Lorvomex.Online.Services.Client
{
	public enum ResponseType
	{
		EnterCaptcha,
		SelectContractor,
		FullReport,
		NoDataFound,
		BadSession
	}
}
