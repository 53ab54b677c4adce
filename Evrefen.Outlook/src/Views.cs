namespace Evrefen.Outlook
{
	/// <summary>
	/// The views of the Outlook window. The number is the one the menu sends: the position of
	/// its entry plus one.
	/// </summary>
	internal enum Views : byte
	{
		Cleaning = 1,
		Attachments = 2,
		Addins = 3,
		EMails = 4,
		Journal = 5,
		Signature = 6,
		PSTFiles = 7
	}
}
