/*
 * Sends JSON requests to the service at SosUrl, each method building a fresh WebClient through
 * PrepareWebClient and posting a serialized object to an endpoint path appended to that address.
 * The two download methods post the UserInfo and read back a list of CommunicationToShow,
 * swallowing any failure and returning null. The send and check methods let network and JSON
 * exceptions reach the caller. The check methods put their arguments into the URL path and the
 * UserInfo into the body, then deserialize the reply into VatStatus, ViesInfo or ViesInfolDetail.
 */
using Newtonsoft.Json;
using PrilaDex.Lorvomex.Online.Services.Client.DTO;
using PrilaDex.Lorvomex.Online.Services.Client.DTO.WhiteList;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Text;

namespace PrilaDex.Lorvomex.Online.Services.Client.Helpers
{
    public static class NetworkHelper
    {
        /// <summary>
        /// Must end with "/" because endpoint paths are appended directly. The program's setting "SosUrl"
        /// (appSettings) points it at another server; without one it is the vendor's address.
        /// </summary>
        public static string SosUrl { get; set; } = ConfigurationManager.AppSettings["SosUrl"] ?? "https://services.vendor.example/";
        /// <summary>
        /// Null means the request or parsing failed, which callers must tell apart from an empty
        /// list; a JSON null body also yields null.
        /// </summary>
        public static List<CommunicationToShow> DownloadNewCommunications(UserInfo userinfo)
        {
            var webClient = PrepareWebClient();

            try
            {
                var serializedUserInfo = JsonConvert.SerializeObject(userinfo);
                var data = Encoding.UTF8.GetBytes(serializedUserInfo);

                var response = webClient.UploadData($"{SosUrl}communications", data);

                return JsonConvert.DeserializeObject<List<CommunicationToShow>>(Encoding.UTF8.GetString(response));
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Same flow as DownloadNewCommunications but posts to the history endpoint.
        /// </summary>
        public static List<CommunicationToShow> DownloadAllCommunications(UserInfo userinfo)
        {
            var webClient = PrepareWebClient();

            try
            {
                var serializedUserInfo = JsonConvert.SerializeObject(userinfo);
                var data = Encoding.UTF8.GetBytes(serializedUserInfo);

                var response = webClient.UploadData($"{SosUrl}history", data);

                return JsonConvert.DeserializeObject<List<CommunicationToShow>>(Encoding.UTF8.GetString(response));
            }
            catch (Exception)
            {
            }

            return null;
        }

        public static void SendCommunicationDisplayInfo(CommunicationDisplayInfo info)
        {
            var webClient = PrepareWebClient();
            var serializedUserInfo = JsonConvert.SerializeObject(info);
            // The response body is ignored, and a failed request throws.
            webClient.UploadString($"{SosUrl}displayInfo", serializedUserInfo);
        }

        public static VatStatus CheckNip(string nip, UserInfo userInfo)
        {
            var webClient = PrepareWebClient();
            var serializedUserInfo = JsonConvert.SerializeObject(userInfo);
            // The nip is placed into the path as given, without URL escaping.
            return JsonConvert.DeserializeObject<VatStatus>(webClient.UploadString($"{SosUrl}checkNip/{nip}", serializedUserInfo));
        }

        public static ViesInfo CheckVies(string countryCode, string vatNumber, UserInfo userInfo)
        {
            var webClient = PrepareWebClient();
            var serializedUserInfo = JsonConvert.SerializeObject(userInfo);            
           
            return JsonConvert.DeserializeObject<ViesInfo>(webClient.UploadString(SosUrl + $"checkVies/{countryCode}/{vatNumber}", serializedUserInfo));
        }
        public static ViesInfolDetail CheckViesDetail(string countryCode, string vatNumber, UserInfo userInfo)
        {
            var webClient = PrepareWebClient();
            var serializedUserInfo = JsonConvert.SerializeObject(userInfo);            

            return JsonConvert.DeserializeObject<ViesInfolDetail>(webClient.UploadString(SosUrl + $"checkViesDetail/{countryCode}/{vatNumber}", serializedUserInfo));
        }
       

      
        private static WebClient PrepareWebClient()
        {
            // A new client per call keeps headers from carrying over between requests; each header
            // is added as a single name: value string.
            var webClient = new WebClient()
            {
                Headers = {
                    "Accept: application/json, application/json",
                    "Content-Type: application/json;charset=UTF-8"
                }
            };
            return webClient;
        }
    }
}
