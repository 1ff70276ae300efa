/*
 * Converts between a UserPrivilege flag set and a list of member names for the wire, using the
 * same rules as UserDto but without an email.
 */
using System;
using System.Collections.Generic;

namespace PrilaDex.Puchatek.AppClient.InternalDTO
{
    internal class UserPrivilegesDto
    {
        public List<string> Permissions { get; set; }

        public static explicit operator UserPrivilege(UserPrivilegesDto dto)
        {
            UserPrivilege privileges = UserPrivilege.None;
            // Starts from None and ORs in each parsed name. An empty list therefore gives None,
            // and a repeated name changes nothing.
            dto.Permissions.ForEach((p) => privileges |= (UserPrivilege)Enum.Parse(typeof(UserPrivilege), p));
            return privileges;
        }

        public static explicit operator UserPrivilegesDto(UserPrivilege privileges)
        {
            List<string> permissions = new List<string>();

            foreach (UserPrivilege p in Enum.GetValues(typeof(UserPrivilege)))
            {
                // None is skipped because ANDing with it is always zero; any other member is
                // listed when it shares at least one bit with privileges.
                if (p != UserPrivilege.None && (privileges & p) != 0)
                {
                    permissions.Add(p.ToString());
                }
            }

            return new UserPrivilegesDto() { Permissions = permissions };
        }
    }
}
