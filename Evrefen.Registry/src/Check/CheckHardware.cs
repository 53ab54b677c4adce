using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using System;
using System.Diagnostics;
using System.Security.AccessControl;

namespace Evrefen.Registry.Check
{
	internal class CheckHardware : CheckBase
	{
		private enum EnviromentVariable
		{
			Systemroot,
			Windir,
			Programfiles,
			Userprofile,
			AllUsersProfile,
			AppData,
			HomeDrive,
			SystemDrive,
			Temp,
			Tmp
		}

		internal CheckHardware(Func<bool> isStopped)
			: base(isStopped)
		{
		}

		public override Evrefen.Registry.Data.RegKeyExList Check(Evrefen.Registry.Data.ScanPath scanPath)
		{
			RegKeyList registrySubKeyNamesList = null;

			try
			{
				ScanPath = scanPath;
				registrySubKeyNamesList = RegFunc.GetRegistrySubKeyNamesList(ScanPath.RegistryMainKey, ScanPath.StartSubKey, ScanPath.SearchSubFoldes, true);
				if (registrySubKeyNamesList != null)
				{
					foreach (RegKey key in registrySubKeyNamesList)
					{
						// The general handler below logs and rethrows this, so a stop reaches the
						// caller as an exception.
						if (StopSearch) throw new RegistryException("Scan abgebrochen");
						if (key == null ||
							(!UserRightsOK && key.MainKey == Microsoft.Win32.Registry.LocalMachine) ||
							key.SubKey.Equals(ScanPath.StartSubKey, StringComparison.InvariantCultureIgnoreCase)) continue;

						var values = RegFunc.GetRegistryValues(key.MainKey, key.SubKey, true, true);
						if (values == null) continue;

						int count = 0;
						foreach (RegKey regKey in values)
						{
							// The count restarts for each key and includes values filtered out
							// below.
							OnProgress(new ProgressEventArgs(++count, values.Count, 0));
							// Values reported under the scanned key itself are skipped. Only
							// values from other subkeys are checked.
							if (regKey.KeyName == null || regKey.KeyValue == null || key.SubKey.Equals(regKey.SubKey, StringComparison.InvariantCultureIgnoreCase)) continue;
							OnCurrentScannedKey(new StringReturnEventArgs(regKey.KeyValue.ToString()));

							if (regKey.KeyName.IndexOf("eventmessagefile", StringComparison.InvariantCultureIgnoreCase) == -1 &&
								regKey.KeyName.IndexOf("parametermessagefile", StringComparison.InvariantCultureIgnoreCase) == -1 &&
								regKey.KeyName.IndexOf("categorymessagefile", StringComparison.InvariantCultureIgnoreCase) == -1) continue;
							// Only the first two characters are checked, so a value starting with
							// \\ (a UNC path) is skipped, but a doubled backslash later in the
							// path is not.
							if (regKey.KeyValue.ToString().Length > 1 && regKey.KeyValue.ToString().IndexOf(@"\\", 0, 2) != -1) continue;//Remote file -> skip
							if (regKey.KeyType == typeof(byte[])) continue;

							var correctedFilePath = CorrectFilePathAll(regKey.KeyValue.ToString().Trim());

							if (CheckExistsFileOfDirectory(correctedFilePath)) continue;

							AddToRegKeyExList(regKey);
						}
						values.Dispose();
					}
				}
				return RegKeyExList;
			}
			catch (ObjectDisposedException)
			{
				// Returns the entries collected so far.
				return RegKeyExList;
			}
			catch (ArgumentOutOfRangeException ex)
			{
				Evrefen.Common.Trace.WriteLine(owner: null, traceLevel: TraceLevel.Error, ex: ex, message: GetType().Name);
				return RegKeyExList;
			}
			catch (Exception ex)
			{
				Evrefen.Common.Trace.WriteLine(owner: null, traceLevel: TraceLevel.Error, ex: ex);
				throw;
			}
			finally
			{
				if (registrySubKeyNamesList != null) registrySubKeyNamesList.Dispose();
			}
		}

		private static string CorrectFilePathAll(string filePath)
		{
			string resultCorrectedString = filePath;
			foreach (var enviromentVariable in (EnviromentVariable[])Enum.GetValues(typeof(EnviromentVariable)))
			{
				resultCorrectedString = CorrectFilePath(filePath, enviromentVariable);
				// Stops at the first variable whose replacement changes the path, so at most one
				// folder name is replaced. A change in case alone does not count.
				if (!resultCorrectedString.Equals(filePath, StringComparison.InvariantCultureIgnoreCase)) break;
			}
			return resultCorrectedString;
		}

		private static string CorrectFilePath(string filePath, EnviromentVariable enviromentVariable)
		{
			if (filePath != null && filePath.Trim().IndexOf(@"\" + enviromentVariable + @"\", StringComparison.InvariantCultureIgnoreCase) != -1)
				filePath = filePath.Trim().ToLower().Replace(@"\" + enviromentVariable.ToString().ToLower() + @"\", @"%" + enviromentVariable.ToString().ToLower() + @"%\");
			return filePath;
		}
	}
}
