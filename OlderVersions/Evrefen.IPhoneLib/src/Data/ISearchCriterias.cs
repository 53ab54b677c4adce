/*
 * Lets a type supply the filters used when deserializing matching records.
 */
using Evrefen.Serialization.Helper;

namespace Evrefen.IPhoneLib.Data
{
    public interface ISearchCriterias
    {
        Filter[] DeserializationFilter { get; }
    }
}
