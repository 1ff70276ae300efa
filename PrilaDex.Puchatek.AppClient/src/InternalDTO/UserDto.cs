/*
 * Internal wire form of a user, with explicit casts to and from the public User model. Privileges
 * travel as a list of UserPrivilege names. Reading ORs each parsed name into a flag set, and
 * writing lists the names of the flags found in Privileges. IsActivated is not carried in either
 * direction.
 */
using System;
using System.Collections.Generic;

namespace PrilaDex.Puchatek.AppClient.InternalDTO
{
    internal class UserDto : UserPrivilegesDto
    {
        public string Email { get; set; }

        public static explicit operator User(UserDto dto)
        {
            UserPrivilege privileges = UserPrivilege.None;
            // Enum.Parse here is case-sensitive and throws on a name that is not a member, so one
            // bad entry makes the whole cast fail.
            dto.Permissions.ForEach((p) => privileges |= (UserPrivilege)Enum.Parse(typeof(UserPrivilege), p));
            User user = new User()
            {
                Email = dto.Email,
                Privileges = privileges
            };
            return user;
        }

        public static explicit operator UserDto(User model)
        {
            UserDto dto = new UserDto()
            {
                Email = model.Email,
                Permissions = new List<string>()
            };
           
            // A member is added when any of its bits overlap Privileges, so a combined member
            // whose bits are only partly set is listed too.
            foreach (UserPrivilege p in Enum.GetValues(typeof(UserPrivilege)))
            {
                if (p != UserPrivilege.None && (model.Privileges & p) != 0)
                {
                    dto.Permissions.Add(p.ToString());
                }
            }

            return dto;
        }
    }
}
