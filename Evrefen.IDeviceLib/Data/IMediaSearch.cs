namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Interface IMediaSearch.
    /// </summary>
    public interface IMediaSearch
    {
        /// <summary>
        /// Gets the search criterias.
        /// </summary>
        /// <value>The search criterias.</value>
        MediaSearchCriterias SearchCriterias { get; }
    }
}
