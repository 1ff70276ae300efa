/*
 * Declares what a connection service offers: checks on the network and on service availability,
 * login and logout, captcha image retrieval and verification, and a contractor data search. Most
 * of these calls take a sid string.
 */
using System.Drawing;
using PrilaDex.Lorvomex.Online.Services.Client.DTO;
using System.Security.Cryptography.X509Certificates;

namespace PrilaDex.Lorvomex.Online.Services.Client
{

	public interface IConnectionService
	{
		bool						CheckCaptcha(string captha, string sid);
		bool						CheckNetwork();
		bool						CheckSosAvailable();
		Image						GetCaptchaImage(string sid);
		string						Login();
		bool						Logout(string sid);
		ContractorData				SearchData(string type, string value, string silosID, string sid, string productKey);
	}
}
