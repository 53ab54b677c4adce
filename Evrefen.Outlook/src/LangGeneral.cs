namespace Evrefen.Outlook
{
	/// <summary>
	/// Text numbers of the Outlook controls in the language table (Language.GetString).
	/// </summary>
	internal class LangGeneral
	{
		internal enum Identifiers
		{
			TABJOURNALHEADER = 41000,
			TABJOURNALDETAILS = 41001,
			TABJOURNALLABEL = 41002,
			TABJOURNALNAME = 41003,
			TABJOURNALUSERENTRY = 41004,
			TABJOURNALSELECTITEMS = 41005,
			TABJOURNALYES = 41006,
			TABJOURNALNO = 41007
		}
	}
}
