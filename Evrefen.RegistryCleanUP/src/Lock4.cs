/*
 * Warns the current user when their Windows profile is a central (server) profile. It lists the
 * subkeys of the machine's ProfileList registry key and checks each one's ProfileImagePath for the
 * user name. The first subkey whose path matches and whose CentralProfile value is non-empty ends
 * the scan, and the method then logs a warning and shows a localized warning dialog. The registry
 * helper and key list are disposed in finally whether or not the check succeeds.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Evrefen.Common;
using Evrefen.Common.Logging;
using Evrefen.Common.RegistryLib;

namespace Evrefen.RegistryCleanUP
{
	/// <summary>
	/// Summary description for Lock4.
	/// </summary>
	public class Lock4
	{
        /// <summary>
        /// Check for Centralprofile
        /// </summary>
		internal static void CentralProfile()
		{
            Log         log             = null;
            bool        found           = false;
            object      dummy           = null;
            RegKeyList          keys    = null;
            RegistryFunctions   reg     = null;
            
            try
            {
                #region Variables Initialisieren
                
                log     = LogManager.GetLogger(typeof(Lock4));
                reg     = new RegistryFunctions();
                
                keys    = reg.GetRegistrySubKeyNamesList(Microsoft.Win32.Registry.LocalMachine,
                                                     @"Software\Microsoft\Windows NT\CurrentVersion\ProfileList",
                                                     false, false);
                 
                #endregion               
                foreach(RegKey k in keys)
                {
                    dummy   = reg.GetRegistryValue(Microsoft.Win32.Registry.LocalMachine,
                                                               k.SubKey,
                                                               @"ProfileImagePath");
                    // This is a case-insensitive substring test against the whole image path. A
                    // subkey with no ProfileImagePath value is skipped.
                    if( dummy != null && dummy.ToString().ToLower().IndexOf(Environment.UserName.ToLower())!= -1)
                    { 
                        dummy   = reg.GetRegistryValue(Microsoft.Win32.Registry.LocalMachine,
                                                       k.SubKey,
                                                       @"CentralProfile");
            
                        // A matching profile with an empty or missing CentralProfile does not stop
                        // the loop, so later subkeys are still checked.
                        if(dummy != null && dummy.ToString().Length > 0)
                        {
                            found   = true;
                            break;
                        }
                        
                    }
                } // eo foreach k in keys

                if(found)
                {
                    // ... then warn!
                    log.Warn("this profile is a serverprofile");
                    System.Threading.Thread.Sleep(100);
                    MessageBox.Show(Language.GetString(10072), Language.GetString(10001), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                }

            }
            catch(Exception ex)
            {
                // Any exception ends the check without a dialog and is recorded only at debug
                // level.
                log.Debug("CentralProfile", ex);
            }
            finally
            {
                // The null checks cover an exception thrown before these objects were created.
                if(reg!= null) reg.Dispose();
                if(keys!= null)keys.Dispose();
                reg     = null;
                keys    = null;
                dummy   = null;
                log     = null;
            }

        }
    }
}
