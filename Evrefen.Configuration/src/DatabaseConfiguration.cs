namespace Evrefen.Configuration
{
	/// <summary>
    /// Used to get the database file name.
    /// </summary>
	public class DatabaseConfiguration
	{
		/// <summary>
		/// File name only; the folder is resolved elsewhere.
		/// </summary>
		public string DatabaseName => "idm_win.db";
	}
}
