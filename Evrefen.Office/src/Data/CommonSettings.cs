namespace Evrefen.Office.Data
{
	/// <summary>
	/// Private settings for outlook common settings
	/// Custom properties are adviced even usefull, because many keys are not for more applications
	/// </summary>
	internal class CommonSettings
	{
		#region internal final variables

		/// <summary>Behaviour of toolbar menus</summary>
		internal static string ADAPTIVEMENUS = "AdaptiveMenus";
		/// <summary>Behaviour of toolbar menus</summary>
		internal static string AUTOEXPANDMENUS = "AutoExpandMenus";
		/// <summary>Behaviour of toolbar menus</summary>
		internal static string ANIMATION = "Animation";
		/// <summary>Behaviour of toolbar menus</summary>
		internal static string BTNSIZE = "BtnSize";						
		///<summary>Für COMBOBOXES mit nullwert gespeicherter value</summary>
		internal static string NONE = "none";

		/// <summary>
		/// All members are static names of registry values, read and written under the
		/// application's Toolbars key by AppProperties.
		/// </summary>
		internal CommonSettings(){}
		#endregion
	}

	#region Structs
	#endregion
	#region Enums
	#endregion
}
