namespace Evrefen.Outlook.Data
{
	/// <summary>
	/// One journal entry type (Software\Microsoft\Shared Tools\Outlook\Journaling\Name).
	/// </summary>
	internal class Journal
	{
		internal string Name { get; set; }
		internal string Description { get; set; }
		internal bool Enabled { get; set; }
		internal bool UserEntry { get; set; }
	}
}
