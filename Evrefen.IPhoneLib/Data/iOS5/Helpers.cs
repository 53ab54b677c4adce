/*
 * Shifts double timestamps by one fixed offset; the two methods undo each other exactly.
 */
namespace Evrefen.IPhoneLib.Data.iOS5
{
    internal static class Helpers
    {
        internal static double FixFromUnixDateTime(double source)
        {
            // Example: 0 becomes 978307200, and FixToUnixDateTime turns that back into 0.
            return source + 978307200D;
        }

        internal static double FixToUnixDateTime(double source)
        {
            return source - 978307200D;
        }
    }
}
