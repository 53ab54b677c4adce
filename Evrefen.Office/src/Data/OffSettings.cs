namespace Evrefen.Office.Data
{
	/// <summary>
	/// Common menu and toolbar settings of an Office version, as read from its Toolbars key
	/// (AppProperties.ReadSettings) and shown by the Cleaning page.
	/// </summary>
	public class OffSettings
	{
		/// <summary>Office version, e.g. "11.0".</summary>
		public string VersionShort { get; set; }

		/// <summary>Menu animation, the index (0 to 4) of the entry in the animation list.</summary>
		public int MenuAnimation { get; set; }

		public bool AdaptivesMenu { get; set; }

		public bool AutoExpandMenus { get; set; }

		public bool LargeSymbols { get; set; }

		/// <summary>The language bar helper ctfmon.exe is started with Windows.</summary>
		public bool CTFMon { get; set; }
	}
}
