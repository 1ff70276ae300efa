/*
 * Decides whether the current Windows user holds a given file system right on a path. It reads the
 * path's access rules, keeps the ones whose SID is the user's own or one of the user's groups, and
 * weighs Deny against Allow rules.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;

namespace PrilaDex.Common.Styles.Generic.Commons {
    public static class IOExtensions {
		static readonly TraceSource TraceSource = new(typeof(IOExtensions).FullName);
		public static bool CheckFilePermissions(string filePath, FileSystemRights accessRight)
		{
			try
			{
				// A null or empty path returns false without reading any access control data.
				if (string.IsNullOrEmpty(filePath))
				{
					return false;
				}

				var AuthorizationRules = Directory.GetAccessControl(filePath).GetAccessRules(true, true, typeof(SecurityIdentifier));
				var user = WindowsIdentity.GetCurrent();

				List<FileSystemAccessRule> rules = new();
				foreach (FileSystemAccessRule rule in AuthorizationRules)
				{
					if (rule.IdentityReference.ToString() == user.User.Value || user.Groups.Contains(rule.IdentityReference))
					{
						rules.Add(rule);
					}
				}

				// True only if no matching Deny rule shares any bit with accessRight, and at least
				// one Allow rule contains all of its bits. Example: asking for Read|Write when the
				// user has separate Allow Read and Allow Write rules gives false, because no
				// single rule holds both.
				return rules
					.Where(i => (i.FileSystemRights & accessRight) != 0)
					.All(i => i.AccessControlType != AccessControlType.Deny)
					&&
					rules
					.Where(i => i.FileSystemRights.HasFlag(accessRight))
					.Any(i => i.AccessControlType == AccessControlType.Allow);
			}
			catch (Exception ex)
			{
				// Any failure, such as a missing path or a denied ACL read, is traced and ends in
				// false.
				TraceSource.TraceError("CheckFilePermissions exception: {0}", ex);
			}
			return false;
		}
	}
}
