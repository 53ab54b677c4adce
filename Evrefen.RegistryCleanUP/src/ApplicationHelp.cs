using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using Evrefen.Common;

namespace Evrefen.RegistryCleanUP
{
	/// <summary>
	/// This class helps to use a WinHelp file that read from a application wide defined HelpProvider.
	/// To use it you have to create an instance of the HelpProvider class with the Config method. After that you can call
	/// the ShowHelp method to show the helpfile.
	/// </summary>
	internal class ApplicationHelp
	{
		/// <summary>
		/// Set only by Config; every ShowHelp overload dereferences it, so Config must run first or
		/// a NullReferenceException follows.
		/// </summary>
		private static HelpProvider _helpprov;
		/// <summary>
		/// Creates a HelpProvider instance.
		/// </summary>
		/// <returns>HelpProvider</returns>
		private static HelpProvider CreateInstance()
		{
			// Returns the configured provider instead of creating one; without a prior Config call
			// it throws with a localized message.
			if (_helpprov!=null)
			{
				return _helpprov;
			}
			else
			{
				throw new NullReferenceException(Language.GetString(10040));
			}
		}
		/// <summary>
		/// Configurate the application.
		/// This method must called before you call ShowHelp method.
		/// </summary>
		/// <param name="HelpFile">A valid .chm helpfile.<br>The parameter must not be null.</br></param>
		internal static void Config(string HelpFile)
		{
			// A new provider replaces any earlier one, so help settings made on controls through
			// the old provider are not carried over.
			_helpprov=new HelpProvider();
			
			// Both null and empty file names are rejected, although the provider has already been
			// replaced at this point.
			if (HelpFile!=null && HelpFile!="")
			{
				_helpprov.HelpNamespace=HelpFile;
			}
			else
			{
				throw new NullReferenceException(Language.GetString(10041));
			}
		}
		/// <summary>
		/// Show the Helpfile
		/// </summary>
		/// <param name="ControlName">The control for which Help should be shown.</param>
		internal static void ShowHelp(Control ControlName)
		{
			// The help file name is probed relative to the startup folder first, then under the
			// Help folder of the directory GetWinDir returns.
			if (File.Exists(Application.StartupPath + "\\" + _helpprov.HelpNamespace) || File.Exists(GetWinDir() + "\\Help\\" + _helpprov.HelpNamespace))
			{
				// Help is only enabled for the control here; the file opens when the user presses
				// F1 on it.
				CreateInstance().SetShowHelp(ControlName,true);
			}
			else
			{
				throw new FileNotFoundException(Language.GetString(10042));
			}
		}
		/// <summary>
		/// Show the Helpfile
		/// </summary>
		internal static void ShowHelp(Control ControlName,string KeyWord)
		{
			// The keyword is stored before the existence check, so it stays set even when the file
			// is not found.
			CreateInstance().SetHelpKeyword(ControlName,KeyWord);
			ShowHelp(ControlName);
		}
		/// <summary>
		/// Show the Helpfile
		/// </summary>
		internal static void ShowHelp(Control ControlName,HelpNavigator Navigator)
		{
			CreateInstance().SetHelpNavigator(ControlName,Navigator);
			ShowHelp(ControlName);
		}
		/// <summary>
		/// Show the Helpfile
		/// </summary>
		internal static void ShowHelp(Control ControlName,string KeyWord,HelpNavigator Navigator)
		{
			CreateInstance().SetHelpKeyword(ControlName,KeyWord);
			CreateInstance().SetHelpNavigator(ControlName,Navigator);
			ShowHelp(ControlName);
		}
		/// <summary>
		/// Show the Helpfile
		/// </summary>
		internal static void ShowHelp(Control ControlName,string HelpSttring,string KeyWord,HelpNavigator Navigator)
		{
			CreateInstance().SetHelpString(ControlName,HelpSttring);
			CreateInstance().SetHelpKeyword(ControlName,KeyWord);
			CreateInstance().SetHelpNavigator(ControlName,Navigator);
			ShowHelp(ControlName);
		}
		/// <summary>
		/// Read the windows directory.
		/// </summary>
		/// <returns>The windows directory without trailing backspace.</returns>
		private static string GetWinDir()
		{
			// Scans every environment variable whose value contains "win" and returns the first
			// semicolon-separated part whose last backslash lies before index 4, so a short path
			// qualifies.
			string[] array=null;
			foreach (DictionaryEntry item in Environment.GetEnvironmentVariables())
			{
				if (item.Value.ToString().ToLower().IndexOf("win")!=-1)
				{
					array=item.Value.ToString().Split(';');
					foreach (string item2 in array)
					{
						if (item2.LastIndexOf("\\")<4)
						{
							return item2;
						}
					}
				}
			}
			// An empty result makes the second probe path start at "\Help\".
			return "";
		}
	}
}
