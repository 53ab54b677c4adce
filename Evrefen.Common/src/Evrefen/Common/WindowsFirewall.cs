/*
 * Adds programs to, and removes them from, the authorized applications of the current Windows
 * Firewall profile through the firewall COM interfaces. The firewall manager object is created on
 * first use and cached in a static field, and both operations read and change
 * CurrentProfile.AuthorizedApplications through it. Entries are matched ignoring case, by
 * executable path when adding and by display name when removing.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using NetFwTypeLib;

namespace Evrefen.Common
{
    [Guid("A0143129-A770-4640-AFAE-D7A57B10CAD3")]
    public class WindowsFirewall
    {
        private static INetFwMgr _iNetFwMgr;

        public static INetFwMgr WinFirewallManager()
        {
            if (_iNetFwMgr == null)
            {
                Type objectType = Type.GetTypeFromCLSID(new Guid("{304CE942-6E39-40D8-943A-B913C40C9CD4}"));
                // The as cast gives null rather than throwing if the object lacks INetFwMgr. A
                // null result is stored, so creation is tried again on the next call.
                _iNetFwMgr = Activator.CreateInstance(objectType) as INetFwMgr;
            }

            return _iNetFwMgr;
        }

        #region Public Methods

        public static bool AuthorizeProgram(string applicationTitle, string exeFilePath,
            NET_FW_SCOPE_ scope, NET_FW_IP_VERSION_ ipver, params string[] allowedRemoteAddresses)
        {
            Type authAppType = Type.GetTypeFromProgID("HNetCfg.FwAuthorizedApplication");
            var auth = Activator.CreateInstance(authAppType) as INetFwAuthorizedApplication;
            // Returns false only when the created object is not an INetFwAuthorizedApplication.
            if (auth == null)
            {
                return false;
            }

            auth.Name = applicationTitle;
            auth.ProcessImageFileName = exeFilePath;
            auth.Scope = scope;
            auth.IpVersion = ipver;
            // With no addresses given, RemoteAddresses keeps the new object's default.
            if (allowedRemoteAddresses.Length > 0)
            {
                auth.RemoteAddresses = string.Join(";", allowedRemoteAddresses);
            }

            auth.Enabled = true;
            INetFwMgr firewallManager = WinFirewallManager();
            bool firewallItemExists = false;
            IEnumerator iter = firewallManager.LocalPolicy.CurrentProfile.AuthorizedApplications.GetEnumerator();
            while (iter.MoveNext())
            {
                var firewallItem = (INetFwAuthorizedApplication) iter.Current;
                if (!string.Equals(firewallItem.ProcessImageFileName, exeFilePath,
                    StringComparison.InvariantCultureIgnoreCase))
                {
                    continue;
                }

                firewallItemExists = true;
                break;
            }

            // If an entry for the same path already exists, it is left as it is, so the new name,
            // scope and addresses are not applied, yet true is still returned.
            if (!firewallItemExists)
            {
                firewallManager.LocalPolicy.CurrentProfile.AuthorizedApplications.Add(auth);
            }

            return true;
        }

        public static void RemoveAllProgramRoles(string applicationTitle)
        {
            INetFwMgr firewallManager = WinFirewallManager();
            // Paths are collected first and removed after enumeration ends, so the collection is
            // not changed while it is being enumerated.
            var toRemove = new ArrayList();
            IEnumerator iter = firewallManager.LocalPolicy.CurrentProfile.AuthorizedApplications.GetEnumerator();
            while (iter.MoveNext())
            {
                var firewallItem = (INetFwAuthorizedApplication) iter.Current;
                if (string.Equals(firewallItem.Name, applicationTitle, StringComparison.InvariantCultureIgnoreCase))
                {
                    toRemove.Add(firewallItem.ProcessImageFileName);
                }
            }

            foreach (string imageFileName in toRemove)
            {
                // Removal is keyed by executable path, not by name.
                firewallManager.LocalPolicy.CurrentProfile.AuthorizedApplications.Remove(imageFileName);
            }
        }

        #endregion
    }
}
