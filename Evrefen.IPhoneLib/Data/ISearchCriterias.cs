using SerialHelper = Evrefen.Serialization.Helper;

namespace Evrefen.IPhoneLib.Data
{
    /// <summary>
    /// Interface ISearchCriterias
    /// </summary>
    public interface ISearchCriterias
    {
        /// <summary>
        /// Gets the deserialization filter for the Data deserializer.
        /// </summary>
        /// <value>The deserialization filter.</value>
        SerialHelper.Filter[] DeserializationFilter { get; }
    }
}
