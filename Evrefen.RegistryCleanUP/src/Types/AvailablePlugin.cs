using Evrefen.Common;

using Evrefen.Controls;

namespace Evrefen.RegistryCleanUP.Types
{
	/// <summary>
	/// Summary description for AvailablePlugin.
	/// </summary>
	public class AvailablePlugin
	{
		// Instance of IPlugin
		private IPlugin myInstance = null; 

		// Holds the AssemblyPath of the corresponding plugin
		private string myAssemblyPath = "";

		/// <summary>
		/// Holds the loaded plugin; it stays null until set, so callers reading Name must set it
		/// first.
		/// </summary>
		public IPlugin Instance
		{
			get{return this.myInstance;}
			set{this.myInstance = value;}
		}

		/// <summary>
		/// Starts as an empty string rather than null, so comparisons on it do not throw.
		/// </summary>
		public string AssemblyPath
		{
			get{return this.myAssemblyPath;}
			set{this.myAssemblyPath = value;}
		}
	}
}
