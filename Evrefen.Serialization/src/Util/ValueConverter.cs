/*
 * Turns a raw value, such as a database field, into the type a property expects. The two overloads
 * that take a property resolve it to its declared type and call the Type overload. That overload
 * trims the value's string form and picks a branch by exact target type. Nullable targets yield
 * null when parsing fails, while non-nullable numeric, Guid and Boolean targets fall back to their
 * zero value; DateTime, TimeSpan and enum targets use Parse, which throws on bad input. Null and
 * DBNull always yield null, whatever the target type.
 */
using System;
using System.Reflection;
using Evrefen.Serialization.Helper;

namespace Evrefen.Serialization.Util
{
    /// <summary>
    /// Converts values from a source Type to a target Type.
    /// </summary>
    internal static class ValueConverter
    {
        /// <summary>
        /// Convert the value of object to the same type of the property.
        /// </summary>
        /// <param name="property">Target Type.</param>
        /// <param name="value">Source object value.</param>
        /// <returns>Converted value.</returns>
        internal static object Convert(Property property, object value)
        {
            // A null property throws here on member access, before any conversion takes place.
            return Convert(property.PropertyInfo, value);
        }

        /// <summary>
        /// Convert the value of object to the same type of the PropertyInfo.
        /// </summary>
        /// <param name="property">PropertyInfo to analyze the Target Type.</param>
        /// <param name="value">Source object value.</param>
        /// <returns>Converted value.</returns>
        internal static object Convert(PropertyInfo property, object value)
        {
            return Convert(property.PropertyType, value);
        }

        /// <summary>
        /// Convert the value of object to the same type of the Type.
        /// </summary>
        /// <param name="sourceType">Target Type.</param>
        /// <param name="value">Source object value.</param>
        /// <returns>Converted value.</returns>
        internal static object Convert(Type sourceType, object value)
        {
            // Stays null unless a branch assigns it; this is how the nullable branches report a
            // failed parse and how null or DBNull input comes back as null.
            object result = null;

            if (value != null && !(value is DBNull))
            {
                // Every branch that parses works from this trimmed string, so " 42 " for an Int32
                // target becomes 42. The string comes from ToString, which formats numbers and
                // dates with the current culture.
                string tempValue = value.ToString();
                tempValue = tempValue.Trim();

                #region Is required to convert?

                #region DateTime

                if (sourceType == typeof(DateTime))
                {
                    // A value that is already a DateTime is kept as is. Any other value is parsed
                    // from its string, and text that is not a date, including an empty string,
                    // throws a FormatException instead of giving a default.
                    result = value is DateTime ? value : DateTime.Parse(tempValue);
                }
                else if (sourceType == typeof(DateTime?))
                {
                    DateTime tempResult;
                    // Unlike the non-nullable branch, text that cannot be parsed leaves the result
                    // null instead of throwing.
                    if (value is DateTime)
                    {
                        result = value;
                    }
                    else if (DateTime.TryParse(tempValue, out tempResult))
                    {
                        result = tempResult;
                    }
                }
                else if (sourceType == typeof(TimeSpan))
                {
                    // TimeSpan.Parse throws for text such as "abc", whereas the nullable branch
                    // below gives null. Even a value that is already a TimeSpan is formatted, for
                    // example as "01:30:00", and parsed back.
                    result = TimeSpan.Parse(tempValue);
                }
                else if (sourceType == typeof(TimeSpan?))
                {
                    TimeSpan tempResult;
                    if (TimeSpan.TryParse(tempValue, out tempResult))
                    {
                        result = tempResult;
                    }
                }

                #endregion DateTime

                #region Byte, SByte, Int16, UInt16, Int32, UInt32, Int64, UInt64

                else if (sourceType == typeof(byte))
                {
                    byte tempResult;
                    // A failed parse gives 0 rather than null, and so does a number out of range:
                    // "300" does not fit in a byte, so TryParse fails and the result is 0. The
                    // other non-nullable integer branches below behave the same way within their
                    // own ranges.
                    result = byte.TryParse(tempValue, out tempResult) ? tempResult : (byte)0;
                }
                else if (sourceType == typeof(byte?))
                {
                    byte tempResult;
                    // For nullable targets a failed or out-of-range parse leaves the result null,
                    // so "abc" or "300" for byte? gives null. The other nullable numeric branches
                    // and the nullable Guid branch follow this pattern.
                    if (byte.TryParse(tempValue, out tempResult))
                    {
                        result = tempResult;
                    }
                }
                else if (sourceType == typeof(sbyte))
                {
                    sbyte tempResult;
                    result = sbyte.TryParse(tempValue, out tempResult) ? tempResult : (sbyte)0;
                }
                else if (sourceType == typeof(sbyte?))
                {
                    sbyte tempResult;
                    if (sbyte.TryParse(tempValue, out tempResult))
                    {
                        result = tempResult;
                    }
                }
                else if (sourceType == typeof(Int16))
                {
                    Int16 tempResult;
                    result = Int16.TryParse(tempValue, out tempResult) ? tempResult : (Int16)0;
                }
                else if (sourceType == typeof(Int16?))
                {
                    Int16 tempResult;
                    if (Int16.TryParse(tempValue, out tempResult))
                    {
                        result = tempResult;
                    }
                }
                else if (sourceType == typeof(UInt16))
                {
                    UInt16 tempResult;
                    result = UInt16.TryParse(tempValue, out tempResult) ? tempResult : (UInt16)0;
                }
                else if (sourceType == typeof(UInt16?))
                {
                    UInt16 tempResult;
                    if (UInt16.TryParse(tempValue, out tempResult))
                    {
                        result = tempResult;
                    }
                }
                else if (sourceType == typeof(Int32))
                {
                    Int32 tempResult;
                    result = Int32.TryParse(tempValue, out tempResult) ? tempResult : 0;
                }
                else if (sourceType == typeof(Int32?))
                {
                    Int32 tempResult;
                    if (Int32.TryParse(tempValue, out tempResult))
                    {
                        result = tempResult;
                    }
                }
                else if (sourceType == typeof(UInt32))
                {
                    UInt32 tempResult;
                    result = UInt32.TryParse(tempValue, out tempResult) ? tempResult : (UInt32)0;
                }
                else if (sourceType == typeof(UInt32?))
                {
                    UInt32 tempResult;
                    if (UInt32.TryParse(tempValue, out tempResult))
                    {
                        result = tempResult;
                    }
                }
                else if (sourceType == typeof(Int64))
                {
                    Int64 tempResult;
                    result = Int64.TryParse(tempValue, out tempResult) ? tempResult : (Int64)0;
                }
                else if (sourceType == typeof(Int64?))
                {
                    Int64 tempResult;
                    if (Int64.TryParse(tempValue, out tempResult))
                    {
                        result = tempResult;
                    }
                }
                else if (sourceType == typeof(UInt64))
                {
                    UInt64 tempResult;
                    result = UInt64.TryParse(tempValue, out tempResult) ? tempResult : (UInt64)0;
                }
                else if (sourceType == typeof(UInt64?))
                {
                    UInt64 tempResult;
                    if (UInt64.TryParse(tempValue, out tempResult))
                    {
                        result = tempResult;
                    }
                }

                #endregion Byte, SByte, Int16, UInt16, Int32, UInt32, Int64, UInt64

                #region Decimal

                else if (sourceType == typeof(Double))
                {
                    Double tempResult;
                    // Parsing uses the current culture, so whether "1.5" or "1,5" is read as one
                    // and a half depends on the machine's settings. Text that does not parse gives
                    // 0.0.
                    result = Double.TryParse(tempValue, out tempResult) ? tempResult : 0.0;
                }
                else if (sourceType == typeof(Double?))
                {
                    Double tempResult;
                    if (Double.TryParse(tempValue, out tempResult))
                    {
                        result = tempResult;
                    }
                }
                else if (sourceType == typeof(Single))
                {
                    Single tempResult;
                    result = Single.TryParse(tempValue, out tempResult) ? tempResult : 0.0F;
                }
                else if (sourceType == typeof(Single?))
                {
                    Single tempResult;
                    if (Single.TryParse(tempValue, out tempResult))
                    {
                        result = tempResult;
                    }
                }
                else if (sourceType == typeof(Decimal))
                {
                    Decimal tempResult;
                    result = Decimal.TryParse(tempValue, out tempResult) ? tempResult : Decimal.Zero;
                }
                else if (sourceType == typeof(Decimal?))
                {
                    Decimal tempResult;
                    if (Decimal.TryParse(tempValue, out tempResult))
                    {
                        result = tempResult;
                    }
                }

                #endregion Decimal

                #region Guid

                else if (sourceType == typeof(Guid))
                {
                    Guid tempResult;
                    // Text that is not a GUID gives Guid.Empty, so a failed parse cannot be told
                    // apart from a stored empty GUID.
                    result = Guid.TryParse(tempValue, out tempResult) ? tempResult : Guid.Empty;
                }
                else if (sourceType == typeof(Guid?))
                {
                    Guid tempResult;
                    if (Guid.TryParse(tempValue, out tempResult))
                    {
                        result = tempResult;
                    }
                }

                #endregion Guid

                #region Boolean, True,False

                else if (sourceType == typeof(Boolean))
                {
                    // The numeric flags "1" and "0" are rewritten to "true" and "false" before
                    // parsing, because Boolean.TryParse accepts only the words, in any letter
                    // case.
                    if (!tempValue.IsNullOrTrimmedEmpty() && tempValue.Equals("1"))
                    {
                        tempValue = "true";
                    }
                    else if (!tempValue.IsNullOrTrimmedEmpty() && tempValue.Equals("0"))
                    {
                        tempValue = "false";
                    }

                    bool tempResult;
                    // The result is true only when parsing succeeds and yields true, so "yes", "2"
                    // or an empty string all give false.
                    result = Boolean.TryParse(tempValue, out tempResult) && tempResult;
                }
                else if (sourceType == typeof(Boolean?))
                {
                    // The same rewriting of "1" and "0" applies here, but any other text that is
                    // not a boolean word leaves the result null. So "yes" gives null here, while
                    // it gives false for a non-nullable target.
                    if (tempValue.Equals("1"))
                    {
                        tempValue = "true";
                    }
                    else if (tempValue.Equals("0"))
                    {
                        tempValue = "false";
                    }

                    bool tempResult;
                    if (Boolean.TryParse(tempValue, out tempResult))
                    {
                        result = tempResult;
                    }
                }

                #endregion Boolean, True,False

                #region Enums

                else if (sourceType.IsEnum)
                {
                    // An empty string is replaced by "0", which gives the enum value whose number
                    // is zero even when no member defines it. Enum.Parse accepts a member name or
                    // a number and throws for an undefined name, so "Unknown" fails while "7"
                    // succeeds even without a member 7.
                    result = Enum.Parse(sourceType, string.IsNullOrEmpty(tempValue) ? "0" : tempValue);
                }
                else if (Nullable.GetUnderlyingType(sourceType)?.IsEnum == true)
                {
                    // For a nullable enum an empty string gives null instead of the zero value.
                    // Any other text is parsed against the underlying enum type by the same rules
                    // and can throw.
                    if (!(string.IsNullOrEmpty(tempValue)))
                    {
                        result = Enum.Parse(Nullable.GetUnderlyingType(sourceType), tempValue);
                    }
                }

                #endregion Enums

                #region Byte[]

                else if (sourceType.IsArray)
                {
                    // Any array target, such as byte[], gets the original value without conversion
                    // and without trimming.
                    result = value;
                }

                #endregion Byte[]

                #region Other

                else if (sourceType == typeof(object))
                {
                    // An object target also gets the original value, so its runtime type and
                    // untrimmed content are kept.
                    result = value;
                }
                else
                {
                    // Any other target type gets the value itself when it already has that type;
                    // otherwise it gets the trimmed string, so leading and trailing whitespace is lost.
                    result = sourceType != typeof(string) && sourceType.IsInstanceOfType(value) ? value : tempValue;
                }

                #endregion Other

                #endregion Is required to convert?
            }

            // In the final branch, a target type that the value does not already match receives
            // the trimmed string, not an instance of that type.
            return result;
        }
    }
}
