namespace Evrefen.Outlook.Data
{
	/// <summary>
	/// One Outlook signature: its name and the names of its .rtf, .htm and .txt files in Path.
	/// </summary>
	internal class Signature
	{
		internal string Name { get; set; }
		internal string Path { get; set; }
		internal string RTFFile { get; set; }
		internal string HTMFile { get; set; }
		internal string TXTFile { get; set; }
	}
}
