/*
 * Decides whether a Windows user holds a set of file-system rights on a folder or file by reading
 * its explicit and inherited access rules and matching each rule whose identity is the user or a
 * group the user belongs to. The CurrentUser and string overloads only build the identity,
 * principal and DirectoryInfo or FileInfo and forward to the two core methods. The result is true
 * only when some matching Allow rule grants every required right and no Deny rule that was
 * examined covers one of them; a null or empty rights list means Read. When the platform cannot
 * supply access rules, the check returns true.
 */
#region using

using System;
using System.IO;
using System.Security.AccessControl;
using Evrefen.Common;
using System.Security.Principal;
#endregion

namespace Evrefen.FileSystem
{
    [Serializable()]
    public class FileSystemAccess
    {
        #region Directory

        /// <summary>
        /// GetCurrent gives the current Windows user, and the principal built from it is what
        /// answers the group-membership test.
        /// </summary>
        public static bool CheckDirectoryAccessForCurrentUser(DirectoryInfo directory, params FileSystemRights[] requiredRights)
        {
            WindowsIdentity user = WindowsIdentity.GetCurrent();

            return FileSystemAccess.CheckDirectoryAccess(user, new WindowsPrincipal(user), directory, requiredRights);
        }

        public static bool CheckDirectoryAccessForCurrentUser(string folder, params FileSystemRights[] requiredRights)
        {
            WindowsIdentity user = WindowsIdentity.GetCurrent();

            return CheckDirectoryAccess(user, new WindowsPrincipal(user), new DirectoryInfo(folder), requiredRights);
        }

        public static bool CheckDirectoryAccess(WindowsIdentity user, WindowsPrincipal principal,string folder, params FileSystemRights[] requiredRights)
        {
            return CheckDirectoryAccess(user, principal, new DirectoryInfo(folder), requiredRights);
        }

        public static bool CheckDirectoryAccess(WindowsIdentity user, WindowsPrincipal principal, DirectoryInfo directory, params FileSystemRights[] requiredRights)
        {
            AuthorizationRuleCollection collection;
            try
            {
                // Identities are requested as security identifiers, so they can be compared with
                // user.User and cast to SecurityIdentifier for IsInRole below.
                collection = directory.GetAccessControl().GetAccessRules(true, true, typeof(SecurityIdentifier));
            }
            catch (PlatformNotSupportedException)
            {
                // No NTFS rules on this platform (Mono): the file system decides when the folder is used.
                return true;
            }

            bool allow = false;
            bool denied = false;
            foreach (FileSystemAccessRule rule in collection)
            {
                if (rule != null)
                {
                    // A rule applies when its SID is the user's own SID or a group SID the
                    // principal belongs to; rules for other accounts are ignored.
                    if (user.User.Equals(rule.IdentityReference) || (principal.IsInRole((SecurityIdentifier)rule.IdentityReference)))
                    {
                        // The Read default is applied only once a matching rule is found; when no
                        // rule matches, the result is false anyway.
                        if ((requiredRights == null) || (requiredRights.Length == 0))
                        {
                            requiredRights = new FileSystemRights[1] { FileSystemRights.Read };
                        }

                        if (rule.AccessControlType == AccessControlType.Deny)
                        {
                            // user is denied
                            foreach (FileSystemRights right in requiredRights)
                            {
                                // A right counts only if all its bits are in the rule. Read
                                // combines ReadData, ReadAttributes, ReadExtendedAttributes and
                                // ReadPermissions, so a Deny of ReadData alone does not deny Read.
                                if ((rule.FileSystemRights & right) == right)
                                {
                                    denied = true;
                                }
                                else
                                {
                                    // A right this Deny rule misses leaves denied as it is, so a
                                    // right denied by this or an earlier rule stays denied.
                                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose,
                                        string.Format("Dir access: User:{0} -> Dir:{1} -> Rights:{2}", user.User, directory.FullName, rule.FileSystemRights));
                                }
                            }
                        }
                        else if (rule.AccessControlType == AccessControlType.Allow)
                        {
                            // user is allowed
                            foreach (FileSystemRights right in requiredRights)
                            {
                                // One rule must carry every required right. For Delete plus Read,
                                // a rule granting only Delete sets allow to true and then back to
                                // false at Read, so rights are not pooled across Allow rules.
                                if ((rule.FileSystemRights & right) == right)
                                {
                                    allow = true;
                                }
                                else
                                {
                                    allow = false;
                                    break;
                                }
                            }
                        }

                        // Scanning stops at the first matching Allow rule that grants all required
                        // rights, so Deny rules after it in the collection are not examined.
                        if (allow == true) break;
                    }
                }
            }

            // Example: a matching Allow of FullControl with no earlier matching Deny gives true
            // for Delete and Read; a matching Deny of Delete seen first gives false.
            if ((allow == true) && (denied == false)) return true;

            return false;
        }

        #endregion


        #region File

        /// <summary>
        /// Forwards with the current user's identity and principal; the string overloads below only
        /// wrap the path in a FileInfo.
        /// </summary>
        public static bool CheckFileAccessForCurrentUser(FileInfo file, params FileSystemRights[] requiredRights)
        {
            WindowsIdentity user = WindowsIdentity.GetCurrent();

            return FileSystemAccess.CheckFileAccess(user, new WindowsPrincipal(user), file, requiredRights);
        }

        public static bool CheckFileAccessForCurrentUser(string file, params FileSystemRights[] requiredRights)
        {
            WindowsIdentity user = WindowsIdentity.GetCurrent();

            return CheckFileAccess(user, new WindowsPrincipal(user), new FileInfo(file), requiredRights);
        }

        public static bool CheckFileAccess(WindowsIdentity user, WindowsPrincipal principal, string file, params FileSystemRights[] requiredRights)
        {
            return CheckFileAccess(user, principal, new FileInfo(file), requiredRights);
        }

        /// <summary>
        /// Same as the directory check, except the loop never breaks early: an Allow rule that lacks
        /// a right leaves allow as the earlier rules set it, and a Deny rule still wins.
        /// </summary>
        public static bool CheckFileAccess(WindowsIdentity user, WindowsPrincipal principal, FileInfo file, params FileSystemRights[] requiredRights)
        {
            AuthorizationRuleCollection collection;
            try
            {
                // Same rule query as the directory check, here on the file's own security
                // descriptor.
                collection = file.GetAccessControl().GetAccessRules(true, true, typeof(SecurityIdentifier));
            }
            catch (PlatformNotSupportedException)
            {
                // No NTFS rules on this platform (Mono): the file system decides when the file is used.
                return true;
            }

            bool allow = false;
            bool denied = false;
            foreach (FileSystemAccessRule rule in collection)
            {
                if (rule != null)
                {
                    if (user.User.Equals(rule.IdentityReference) || (principal.IsInRole((SecurityIdentifier)rule.IdentityReference)))
                    {
                        if ((requiredRights == null) || (requiredRights.Length == 0))
                        {
                            requiredRights = new FileSystemRights[1] { FileSystemRights.Read };
                        }

                        if (rule.AccessControlType == AccessControlType.Deny)
                        {
                            // user is denied
                            foreach (FileSystemRights right in requiredRights)
                            {
                                if ((rule.FileSystemRights & right) == right)
                                {
                                    denied = true;
                                }
                                else
                                {
                                    Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose,
                                        string.Format("File access: User:{0} -> File:{1} -> Rights:{2}", user.User, file.FullName, rule.FileSystemRights));
                                }
                            }
                        }
                        else if (rule.AccessControlType == AccessControlType.Allow)
                        {
                            // user is allowed
                            bool allowedBefore = allow;
                            foreach (FileSystemRights right in requiredRights)
                            {
                                if ((rule.FileSystemRights & right) == right)
                                {
                                    allow = true;
                                }
                                else
                                {
                                    // Restoring the earlier value means an Allow rule that lacks a
                                    // right cannot undo an earlier rule that granted all of them;
                                    // for example, rule 1 grants Delete and rule 2 only Read, and
                                    // allow stays true when Delete is required.
                                    allow = allowedBefore;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // Every rule in the collection is visited here, so a matching Deny anywhere makes the
            // file check fail.
            if ((allow == true) && (denied == false)) return true;

            return false;
        }

        #endregion
    }
}
