/*
 * Resolves the API server address from a JSON file under the user's ApplicationData folder,
 * falling back to the production address, and records which known environment it matched.
 * ServerUrl reads the file lazily while no address is stored; ReadConfig can also be called
 * directly to read it again.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using PrilaDex.SDrive.Defs;
using System;
using System.IO;

namespace PrilaDex.PWF.Defs
{
    public static class EnvironmentParams
    {
        private const string dev = "https://api-development.example:8443/api";
        private const string preProd = "https://api-preprod.example:443/api";
        private const string prod = "https://api.example/api";

        private static string serverUrl;

        public static string ServerUrl
        {
            get
            {
                if (string.IsNullOrEmpty(serverUrl))
                {
                    ReadConfig();
                }

                return serverUrl;
            }
        }

        /// <summary>
        /// Set only by ReadConfig and DefaultConfig; a file address matching none of the three
        /// constants leaves it unchanged.
        /// </summary>
        public static EnvironmentType ServerType;

        static EnvironmentParams()
        {
        }

        public static void ReadConfig()
        {
            string cfgFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Sage\Config\SD\sdconfig.cfg");
            try
            {
                var serverConfig = ReadConfig(cfgFile);

                if (serverConfig != null && !string.IsNullOrEmpty(serverConfig.Url))
                {
                    serverUrl = serverConfig.Url;
                    if (!string.IsNullOrEmpty(serverUrl))
                    {
                        //przygotowanie serverUrl w zalezności od adresu
                        serverUrl = serverUrl.ToLower().TrimEnd('/');

                        // The address was lowercased and stripped of trailing slashes first, so a
                        // file value differing from a constant only by capital letters or a
                        // closing slash still selects that environment, and serverUrl keeps the
                        // normalized form.
                        if (serverUrl.Equals(dev))
                        {
                            ServerType = EnvironmentType.DEV;
                        }
                        else if (serverUrl.Equals(preProd))
                        {
                            ServerType = EnvironmentType.PRE_PRODUCTION;
                        }
                        else if (serverUrl.Equals(prod))
                        {
                            ServerType = EnvironmentType.PRODUCTION;
                        }
                    }
                }

                else
                {
                    // A missing file, a null result or an empty Url end here; any read or parse
                    // exception reaches the catch below with the same production default.
                    DefaultConfig();
                }
            }
            catch
            {
                DefaultConfig();
            }

        }


        private static void DefaultConfig()
        {
            serverUrl = prod;
            ServerType = EnvironmentType.PRODUCTION;
        }

        /// <summary>
        /// Returns null when the file is absent; otherwise the whole JSON token is mapped onto
        /// SdServerConfig, where only Url is used.
        /// </summary>
        private static SdServerConfig ReadConfig(string configPath)
        {
            if (File.Exists(configPath))
            {
                using (StreamReader file = File.OpenText(configPath))
                using (JsonTextReader reader = new JsonTextReader(file))
                {
                    return JToken.ReadFrom(reader).ToObject<SdServerConfig>();
                }
            }

            return null;
        }

        /// <summary>
        /// Writes an SdServerConfig holding the development address to the given path as indented
        /// JSON.
        /// </summary>
        private static void SaveConfig(string configPath)
        {
            SdServerConfig serverCfg = new SdServerConfig() { Url = dev };
            string serializedServerCfg = JsonConvert.SerializeObject(serverCfg);

            using (FileStream fs = File.Open(configPath, FileMode.OpenOrCreate))
            using (StreamWriter sw = new StreamWriter(fs))
            using (JsonWriter jw = new JsonTextWriter(sw))
            {
                jw.Formatting = Newtonsoft.Json.Formatting.Indented;

                JsonSerializer serializer = new JsonSerializer();
                serializer.Serialize(jw, serverCfg);
            }
        }

        private class SdServerConfig
        {
            public string Url { get; set; }
        }

    }
}
