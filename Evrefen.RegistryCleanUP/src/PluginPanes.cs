using System.Collections;
using TD.SandBar;
using TD.Eyefinder;
using Evrefen.Common;
using System.Windows.Forms;
using Evrefen.RegistryCleanUP.Types;

namespace Evrefen.RegistryCleanUP
{
	/// <summary>
	/// A list of navigation panes that can be looked up by their text.
	/// </summary>
	internal class PluginPanes : ArrayList
	{
		internal PluginPanes()
		{
		}
		/// <summary>
		/// Case-insensitive substring match, so "opt" finds a pane titled "Options"; the first
		/// match in list order wins.
		/// </summary>
		internal NavigationPane this[string paneText] 
		{
			get 
			{
				foreach (object entry in this)
				{
					// Entries that are not NavigationPane become null and make the next Text
					// access throw.
					NavigationPane item = entry as NavigationPane;
					// A null text returns the first entry, or null when the list is empty.
					if (paneText==null)
					{
						return item;
					}
					if (item.Text.ToLower().IndexOf(paneText.ToLower())!=-1)
					{
						return item;
					}
				}
				return null;
			}
		}
	}
	/// <summary>
	/// Implements a service provider to find plugins.
	/// </summary>
	public class PluginServices
	{
		private AvailablePlugins colAvailablePlugins = new AvailablePlugins();

		/// <summary>
		/// Constructure
		/// </summary>
		public PluginServices()
		{
		}
        /// <summary>
        /// Handles the available plugins.
        /// </summary>
		public AvailablePlugins AvailablePlugins
		{
			get {return colAvailablePlugins;}
			set {colAvailablePlugins = value;} 
		}
		public void FindPlugins()
		{
			FindPlugins(System.AppDomain.CurrentDomain.BaseDirectory);
		}//FindPlugins
  
		public void FindPlugins(string Path)
		{
			// Each search starts fresh, so plug-ins from an earlier search are dropped without
			// being disposed.
			colAvailablePlugins.Clear();
        
			// With each assembly...
			foreach (string sFilePath in System.IO.Directory.GetFiles(Path))
			{
				// Make a file object from the file assembly name...
				System.IO.FileInfo oFile = new System.IO.FileInfo(sFilePath);
      
				// Only look at DLL files.
				if (oFile.Extension.Equals(".dll"))
				{
					// Only the exact lower-case ".dll" extension is considered.
					AddPlugin(sFilePath);
				}//if
			}//foreach
		}//FindPlugins

		public void ClosePlugins()
		{
			// With each available plugin...
			foreach (AvailablePlugin oPlugin in colAvailablePlugins)
			{
			  // Dispose failures, including a null instance, are ignored so every plug-in still
			  // gets its instance released.
			  try
			  	{
			  	// Call dispose on the plugin instance if it exists.
					oPlugin.Instance.Dispose();
				}
				catch
				{
				}
        
				// Null it.
				oPlugin.Instance = null;
			}//foreach

			// Clear now empty collection if it exists.
			if (colAvailablePlugins != null)
				colAvailablePlugins.Clear();
		}//ClosePlugins()
    
		private void AddPlugin(string fileName)
		{
			System.Type oInstanceType = null;
			string sAssemblyName = null;
			try
			{
				// The file name without ".dll" is used as the namespace of the expected
				// "Plugin" type.
				sAssemblyName = fileName.Substring(fileName.LastIndexOf("\\") + 1, fileName.IndexOf(".dll") - fileName.LastIndexOf("\\") - 1);
			
				// Load the dll into an Assembly object.
				System.Reflection.Assembly oAssembly = System.Reflection.Assembly.LoadFrom(fileName);

				if (oAssembly != null)
				{
					// Get its type
					oInstanceType = oAssembly.GetType(sAssemblyName + ".Plugin");
					// Assemblies lacking that type are skipped; any load, cast or constructor
					// failure is swallowed and the file ignored.
					if (oInstanceType != null)
					{
						// Make an available Plugin object for our plugins collection...
						AvailablePlugin oPlugin = new AvailablePlugin();
						// Save the path of the plugin assembly.
						oPlugin.AssemblyPath = fileName;
						   
						// Create an instance of the plugin class...
						oPlugin.Instance = (IPlugin)System.Activator.CreateInstance(oInstanceType);

						// Add it to the PluginServices collection...
						colAvailablePlugins.Add(oPlugin);

						// Clean up.
						oPlugin = null;
					} //if
				}//if
				oAssembly = null;
			} //try
			catch
			{
			}//catch
		}//AddPlugin()
	}//PluginServices
}
