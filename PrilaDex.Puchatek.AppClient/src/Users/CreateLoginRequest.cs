/*
 * A request to create a login for an email, with permissions that are serialized as enum member
 * names.
 */
using System.Collections.Generic;

namespace PrilaDex.Puchatek.AppClient.Users
{
    public class CreateLoginRequest
    {
        public string Email { get; set; }
  
        [Newtonsoft.Json.JsonProperty("Permissions", ItemConverterType = typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public List<Permission> Permissions { get; set; }
    }
}
