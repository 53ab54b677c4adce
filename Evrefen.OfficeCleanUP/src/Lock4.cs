/*
 * Checks whether the current user's Windows profile is a central, server-stored one and, if so,
 * logs a warning and shows a localized message box. CentralProfile walks the ProfileList subkeys
 * under HKLM and looks at those whose ProfileImagePath contains the user name. A non-empty
 * CentralProfile value on such a key marks the profile as locked. Any exception is logged at debug
 * level and swallowed, and the registry helpers are disposed in finally.
 */
using System;
using System.Windows.Forms;
using Evrefen.Common;
using Microsoft.Win32;
using Evrefen.Common.RegistryLib;
using Evrefen.Common.Logging;

namespace Evrefen.OfficeCleanUP
{
	public class Lock4
	{
		public Lock4()
		{
		}

		#region Profile Check
		internal static void CentralProfile()
		{
			RegistryFunctions regFunc = null;
			RegKeyList regKeys = null;
			object profileValue = null;
			bool profileIsLocked = false;
			Log log = null;


			try
			{
				log = LogManager.GetLogger(typeof(Lock4));

				regFunc = new RegistryFunctions();

				regKeys = regFunc.GetRegistrySubKeyNamesList(Registry.LocalMachine, @"Software\Microsoft\Windows NT\CurrentVersion\ProfileList", false, false);
				foreach (RegKey subKey in regKeys)
				{
					profileValue = regFunc.GetRegistryValue(Registry.LocalMachine, subKey.SubKey, @"ProfileImagePath");
					// Case-insensitive substring test on the profile path; only keys that pass it
					// have CentralProfile read.
					if(profileValue!=null && profileValue.ToString().ToLower().IndexOf(Environment.UserName.ToLower())!=-1)
					{
						profileValue = regFunc.GetRegistryValue(Registry.LocalMachine, subKey.SubKey, @"CentralProfile");
						if(profileValue!=null)
						{
							// A present but empty CentralProfile value does not count, so the loop
							// moves on to later subkeys.
							if(profileValue.ToString().Length>0)
							{
								profileIsLocked = true;
								break;
							}
						}
					}
				}
				if(profileIsLocked)
				{
					log.Warn("this profile is a serverprofile");
					System.Threading.Thread.Sleep(100);
					MessageBox.Show(Language.GetString(10072), Language.GetString(10001), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			catch (Exception exp)
			{
				log.Debug("CentralProfile", exp);
			}
			finally
			{
				if(regFunc!=null)
				   regFunc.Dispose();
				if(regKeys!=null)
				   regKeys.Dispose();
				regFunc = null;
				regKeys = null;
				profileValue = null;
				log = null;
			}
		}
		#endregion
	}
}
