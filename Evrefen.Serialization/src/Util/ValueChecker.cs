/*
 * Decides whether a single value counts as empty, based on its runtime type. Strings count as
 * empty only when they have no characters. Numbers, booleans and dates count as empty only when
 * their string form fails to parse back into their own type. Null, enums and every other type
 * count as not empty.
 */
using System;

namespace Evrefen.Serialization.Util
{
    internal static class ValueChecker
    {
        /// <summary>
        /// Determines whether the specified value is empty.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        ///   <c>true</c> if the specified value is empty; otherwise, <c>false</c>.
        /// </returns>
        internal static bool IsEmpty(object value)
        {
            // Starts as not empty; each branch below overwrites it.
            bool result = false;

            // A null value skips every check and comes back as not empty, so this method cannot be
            // used to detect null.
            if (value != null)
            {
                #region Value Type checks

                #region Integers

                if (value is long)
                {
                    long resulttmp;
                    // The boxed long is written out with ToString and parsed back as the same
                    // type, and it is empty only if that round trip fails. So 0 gives "0", which
                    // parses, and counts as not empty. The int, short, byte, double, float,
                    // decimal, bool and DateTime branches below follow the same pattern.
                    result = value == null || !long.TryParse(value.ToString(), out resulttmp);
                }
                else if (value is long?)
                {
                    result = value == null;
                }
                else if (value is int)
                {
                    int resulttmp;
                    result = value == null || !int.TryParse(value.ToString(), out resulttmp);
                }
                else if (value is int?)
                {
                    result = value == null;
                }
                else if (value is short)
                {
                    short resulttmp;
                    result = value == null || !short.TryParse(value.ToString(), out resulttmp);
                }
                else if (value is short?)
                {
                    result = value == null;
                }
                else if (value is byte)
                {
                    byte resulttmp;
                    result = value == null || !byte.TryParse(value.ToString(), out resulttmp);
                }
                else if (value is byte?)
                {
                    result = value == null;
                }

                #endregion Integers

                #region Floatings

                else if (value is double)
                {
                    double resulttmp;
                    result = value == null || !double.TryParse(value.ToString(), out resulttmp);
                }
                else if (value is double?)
                {
                    result = value == null;
                }
                else if (value is float)
                {
                    float resulttmp;
                    result = value == null || !float.TryParse(value.ToString(), out resulttmp);
                }
                else if (value is float?)
                {
                    result = value == null;
                }
                else if (value is decimal)
                {
                    Decimal resulttmp;
                    result = value == null || !decimal.TryParse(value.ToString(), out resulttmp);
                }
                else if (value is decimal?)
                {
                    result = value == null;
                }

                #endregion Floatings

                #region Strings

                else if (value is string)
                {
                    // Only a string of length zero counts as empty; a string of spaces such as "
                    // " returns false because nothing is trimmed.
                    result = value == null || string.IsNullOrEmpty(value.ToString());
                }

                #endregion Strings

                #region Booleans

                else if (value is bool)
                {
                    bool resulttmp;
                    result = value == null || !bool.TryParse(value.ToString(), out resulttmp);
                }
                else if (value is bool?)
                {
                    result = value == null;
                }

                #endregion Booleans

                #region DateTime

                else if (value is DateTime)
                {
                    DateTime resulttmp;
                    // The DateTime is written and parsed back using the current culture's formats,
                    // so emptiness depends on that round trip rather than on a comparison with any
                    // default date.
                    result = value == null || !DateTime.TryParse(value.ToString(), out resulttmp);
                }
                else if (value is DateTime?)
                {
                    result = value == null;
                }

                #endregion DateTime

                else if (value != null && value.GetType().IsEnum)
                {
                    // Any enum value counts as not empty, including one whose underlying number is
                    // zero.
                    result = false;
                }
                else if (value == null)
                {
                    result = true;
                }
                else
                {
                    // Types not listed above, such as Guid or arrays, are never reported as empty.
                    result = false;
                }

                #endregion Value Type checks
            }
            else
            {
                result = false;
            }

            return result;
        }
    }
}
