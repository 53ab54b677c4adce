using System.Globalization;

namespace System
{
    /// <summary>
    /// Conversion of loosely typed values (database results, text) to a wanted type.
    /// </summary>
    public static class ObjectExtensions
    {
        /// <summary>
        /// Converts the value to T; null and DBNull give default(T), a Nullable target takes its
        /// underlying type.
        /// </summary>
        public static T ChangeType<T>(this object value)
        {
            if (value == null || value is DBNull)
            {
                return default(T);
            }

            if (value is T typedValue)
            {
                return typedValue;
            }

            var targetType = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            return (T)Convert.ChangeType(value, targetType, CultureInfo.InvariantCulture);
        }
    }
}
