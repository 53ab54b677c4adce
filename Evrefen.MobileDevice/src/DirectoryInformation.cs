namespace Evrefen.MobileDevice;

/// <summary>
/// describes the file system directory information
/// </summary>
public sealed class DirectoryInformation
{
	/// <summary>
	/// Gets the size part
	/// </summary>
	public const string Size = "st_size";

	/// <summary>
	/// Gets the link part
	/// </summary>
	public const string Link = "st_nlink";

	/// <summary>
	/// Gets the filetype part
	/// </summary>
	public const string FileType = "st_ifmt";

	/// <summary>
	/// Gets the modified part
	/// </summary>
	public const string ModifiedDate = "st_mtime";

	/// <summary>
	/// Gets the CreateDate part
	/// </summary>
	public const string CreateDate = "st_birthtime";
}
