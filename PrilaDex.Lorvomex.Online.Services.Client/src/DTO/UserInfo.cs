/*
 * Describes the calling user and installation; NetworkHelper serializes it whole as the JSON body
 * of each request except the display-info one, so every public property here is sent.
 */
using System.Collections.Generic;

namespace PrilaDex.Lorvomex.Online.Services.Client.DTO
{
    public class UserInfo
    {
        /// <summary>
        /// Only this constructor turns the strings into empty values; Modules stays null here and
        /// in the constructors without a modules argument, and ShortCompanyName stays null unless
        /// passed.
        /// </summary>
        public UserInfo()
        {
            Hash = string.Empty;
            Key = string.Empty;
            AppVersion = string.Empty;
        }

        public UserInfo(string hash, string key, string appVersion)
        {
            Hash = hash;
            Key = key;
            AppVersion = appVersion;
        }

        public UserInfo(string hash, string key, string appVersion, string shortCompanyName, bool companyKey = false) 
            : this(hash, key, appVersion)
        {
            CompanyKey = companyKey;
            ShortCompanyName = shortCompanyName;
        }

        /// <summary>
        /// Does not chain to the other constructors, so CompanyKey stays false and ShortCompanyName
        /// null unless the longer overload sets them.
        /// </summary>
        public UserInfo(string hash, string key, IList<string> modules, string appVersion)
        {
            Hash = hash;
            Key = key;
            Modules = modules;
            AppVersion = appVersion;
        }

        public UserInfo(string hash, string key, IList<string> modules, string appVersion, string shortCompanyName, bool companyKey = false)
            : this(hash, key, modules, appVersion)
        {
            CompanyKey = companyKey;
            ShortCompanyName = shortCompanyName;
        }

        public string Hash { get; set; }
        public string Key { get; set; }
        public IList<string> Modules { get; set; }
        public string AppVersion { get; set; }
        public bool CompanyKey { get; set; }
        public string ShortCompanyName { get; set; }
    }
}
