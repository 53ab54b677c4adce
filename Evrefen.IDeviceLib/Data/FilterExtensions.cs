using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// A filter on the column named by the string: "genre_id".GetFilter(id).
    /// </summary>
    internal static class FilterExtensions
    {
        public static Filter GetFilter(this string fieldName, object value, FilterType filterType = FilterType.Equal)
        {
            return new Filter(fieldName, value, filterType);
        }
    }
}
