using System;
using System.Threading;
using System.Resources;
using System.Reflection;
using System.Security.Permissions;
using System.Windows.Forms;
using System.ComponentModel;
using Evrefen.Common.GetLicense;


namespace Evrefen.Common
{
	/// <summary>
	/// This class is used to get the translation of a text id.
	/// </summary>
	[Obsolete("Benutze statt dieser Klasse, die DOTNET eigene Zugriffsmöglichkeiten auf Resourcedateien. z.B. strings.T10000")]
	[LicenseProvider(typeof(EvrefenLicenseProvider))]
	public class Language
	{
		private static string _assm_name;

		/// <summary>
		/// Gets a string for the given text id.
		/// </summary>
		/// <param name="textID">the ID of the string text to translate to the current language of the system.</param>
		/// <returns>The translated string of the given id or a warning.</returns>
		[Obsolete("Benutze statt dieser Methode, die DOTNET eigene Zugriffsmöglichkeiten auf Resourcedateien. z.B. strings.T10000")]
		public static string GetString(int textID)
		{
			string strRet = null;
			ResourceManager r_mgr = null;
			// The lock guards the shared _assm_name field against concurrent callers.
			lock(typeof(Language))
			{
				// The calling assembly's name selects its "<name>.strings" resource, so each
				// caller reads its own texts.
				if(_assm_name != Assembly.GetCallingAssembly().GetName().Name)
				{
					_assm_name = Assembly.GetCallingAssembly().GetName().Name;
				}
				r_mgr = new ResourceManager(_assm_name + ".strings", Assembly.GetCallingAssembly());
			
				if(r_mgr != null)
				{
					try
					{
						// The lookup uses the thread's current culture.
						strRet = r_mgr.GetString(textID.ToString(), Thread.CurrentThread.CurrentCulture);
					}
					catch
					{
						// A lookup failure returns a readable marker instead of throwing.
						strRet = "Text-ID "+textID+" not found";
					}
					if(strRet != null)
					{
						// The "§§" sequence in resource texts stands for a line break.
						strRet = strRet.Replace("§§", "\r\n");
					}
					else
					{
						strRet = "Text-ID "+textID+" not found";
					}				
				}
				else
				{
					strRet = "resource "+_assm_name+".strings not found";
				}
				return strRet;
			}
		}
		/// <summary>
		/// Gets a string for the given text id.
		/// </summary>
		/// <param name="textID">the ID of the string text to translate to the current language of the system.</param>
		/// <returns>The translated string of the given id or a warning.</returns>
		[Obsolete("Benutze statt dieser Methode, die DOTNET eigene Zugriffsmöglichkeiten auf Resourcedateien. z.B. strings.T10000")]
		public static string GetString(string textID)
		{
			string strRet = null;
			ResourceManager r_mgr = null;
			lock(typeof(Language))
			{
				if(_assm_name != Assembly.GetCallingAssembly().GetName().Name)
				{
					_assm_name = Assembly.GetCallingAssembly().GetName().Name;
				}
				r_mgr = new ResourceManager(_assm_name + ".strings", Assembly.GetCallingAssembly());
			
				if(r_mgr != null)
				{
					try
					{
						strRet = r_mgr.GetString(textID, Thread.CurrentThread.CurrentCulture);
					}
					catch
					{
						strRet = "Text-ID "+textID+" not found";
					}
					if(strRet != null)
					{
						strRet = strRet.Replace("§§", "\r\n");
					}
					else
					{
						strRet = "Text-ID "+textID+" not found";
					}				
				}
				else
				{
					strRet = "resource "+_assm_name+".strings not found";
				}
				return strRet;
			}
		}
	}
}
