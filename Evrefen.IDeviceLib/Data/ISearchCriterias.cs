/*
 * Search criteria contract that supplies an array of deserialization filters.
 */
namespace Evrefen.IDeviceLib.Data
{
    public interface ISearchCriterias
    {
        Evrefen.Serialization.Helper.Filter[] DeserializationFilter { get; }
    }
}
