/*
 * A login account: id, email, an optional admin flag, permissions and groups. StringEnumConverter
 * writes and reads the permissions as enum member names.
 */
using System.Collections.Generic;

namespace PrilaDex.Puchatek.AppClient.Users
{
    public class Login
    {
        public int Id { get; set; }

        public string Email { get; set; }

        public bool? isAdmin { get; set; }

        [Newtonsoft.Json.JsonProperty("Permissions", ItemConverterType = typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public List<Permission> Permissions { get; set; }

        public List<LoginGroup> Groups { get; set; }
    }
}
