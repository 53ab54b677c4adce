namespace Evrefen.Office
{
	/// <summary>
	///     Defines the required methods for supporting extended outlook functionality.
	/// </summary>
	public interface IOutlookExtended2007Support: IOutlookExtendedSupport
	{
		/// <summary>
		///     Gets or sets a value indicating whether the prompt for download the search content is disabled.
		/// </summary>
		bool IsSearchDownloadPromptDisabled { get; set; }
	}
}
