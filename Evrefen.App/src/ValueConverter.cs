/*
 * Turns a raw value, such as a database field that may be DBNull, into an object of a requested
 * type by parsing the value's trimmed text. The PropertyInfo overload hands the property's type to
 * the Type overload, where a chain of exact type checks picks the parser. Plain numeric, Guid and
 * bool targets fall back to zero, Guid.Empty or false when parsing fails, and nullable ones stay
 * null. Date, time and enum targets throw on text that does not parse.
 */
using System;
using System.Reflection;

namespace Evrefen.App
{
    public static class ValueConverter
    {

        public static object Convert(PropertyInfo property, object value)
        {

            return Convert(property.PropertyType, value);
        }
        public static object Convert(Type sourceType, object value)
        {
            // Nullable branches assign only on a successful parse, so unreadable text leaves this
            // null.
            object returnValue = null;
            // Null and DBNull skip every branch, so the result is null even for a non-nullable
            // target such as int.
            if (value != null && value is not DBNull)
            {
                // Every target except arrays and object is parsed from this text, even when value
                // already has the target type.
                string stringValue = value.ToString();
                // Trimming lets " 42 " parse as 42 and turns whitespace-only input into an empty
                // string, which then yields 0, null or the enum's zero value.
                stringValue = stringValue.Trim();

                if (sourceType == typeof(DateTimeOffset))
                {
                    // Parse uses the current culture and throws FormatException on unreadable
                    // text; text without an offset gets the local offset.
                    returnValue = DateTimeOffset.Parse(stringValue);
                }
                else if (sourceType == typeof(DateTimeOffset?))
                {
                    // For the nullable form, unreadable or empty text gives null instead of an
                    // exception.
                    if (DateTimeOffset.TryParse(stringValue, out DateTimeOffset convertedValue))
                    {
                        returnValue = convertedValue;
                    }
                }
                else if (sourceType == typeof(DateTime))
                {
                    returnValue = DateTime.Parse(stringValue);
                }
                else if (sourceType == typeof(DateTime?))
                {
                    if (DateTime.TryParse(stringValue, out DateTime convertedValue))
                    {
                        returnValue = convertedValue;
                    }
                }
                else if (sourceType == typeof(TimeSpan))
                {
                    // "1:30" gives one hour and thirty minutes, while a lone number such as "90"
                    // gives ninety days; bad text throws.
                    returnValue = TimeSpan.Parse(stringValue);
                }
                else if (sourceType == typeof(TimeSpan?))
                {
                    if (TimeSpan.TryParse(stringValue, out TimeSpan convertedValue))
                    {
                        returnValue = convertedValue;
                    }
                }
                else if (sourceType == typeof(byte))
                {
                    // Out-of-range or signed text fails the parse, so "300" or "-1" becomes 0.
                    returnValue = byte.TryParse(stringValue, out byte convertedValue) ? convertedValue : (byte)0;
                }
                else if (sourceType == typeof(byte?))
                {
                    if (byte.TryParse(stringValue, out byte convertedValue))
                    {
                        returnValue = convertedValue;
                    }
                }
                else if (sourceType == typeof(sbyte))
                {
                    returnValue = sbyte.TryParse(stringValue, out sbyte convertedValue) ? convertedValue : (sbyte)0;
                }
                else if (sourceType == typeof(sbyte?))
                {
                    if (sbyte.TryParse(stringValue, out sbyte convertedValue))
                    {
                        returnValue = convertedValue;
                    }
                }
                else if (sourceType == typeof(short))
                {
                    returnValue = short.TryParse(stringValue, out short convertedValue) ? convertedValue : (short)0;
                }
                else if (sourceType == typeof(short?))
                {
                    if (short.TryParse(stringValue, out short convertedValue))
                    {
                        returnValue = convertedValue;
                    }
                }
                else if (sourceType == typeof(ushort))
                {
                    returnValue = ushort.TryParse(stringValue, out ushort convertedValue) ? convertedValue : (ushort)0;
                }
                else if (sourceType == typeof(ushort?))
                {
                    if (ushort.TryParse(stringValue, out ushort convertedValue))
                    {
                        returnValue = convertedValue;
                    }
                }
                else if (sourceType == typeof(int))
                {
                    // Integer text may have a leading sign but no group separators, so "1,000",
                    // "3.5" and an overflowing "9999999999" all give 0.
                    returnValue = int.TryParse(stringValue, out int convertedValue) ? convertedValue : 0;
                }
                else if (sourceType == typeof(int?))
                {
                    if (int.TryParse(stringValue, out int convertedValue))
                    {
                        returnValue = convertedValue;
                    }
                }
                else if (sourceType == typeof(uint))
                {
                    returnValue = uint.TryParse(stringValue, out uint convertedValue) ? convertedValue : (uint)0;
                }
                else if (sourceType == typeof(uint?))
                {
                    if (uint.TryParse(stringValue, out uint convertedValue))
                    {
                        returnValue = convertedValue;
                    }
                }
                else if (sourceType == typeof(long))
                {
                    returnValue = long.TryParse(stringValue, out long convertedValue) ? convertedValue : (long)0;
                }
                else if (sourceType == typeof(long?))
                {
                    if (long.TryParse(stringValue, out long convertedValue))
                    {
                        returnValue = convertedValue;
                    }
                }
                else if (sourceType == typeof(ulong))
                {
                    returnValue = ulong.TryParse(stringValue, out ulong convertedValue) ? convertedValue : (ulong)0;
                }
                else if (sourceType == typeof(ulong?))
                {
                    if (ulong.TryParse(stringValue, out ulong convertedValue))
                    {
                        returnValue = convertedValue;
                    }
                }
                else if (sourceType == typeof(double))
                {
                    // Parsing uses the current culture and allows group separators, so "1,5" gives
                    // 15 under en-US but 1.5 under de-DE.
                    returnValue = double.TryParse(stringValue, out double convertedValue) ? convertedValue : 0.0;
                }
                else if (sourceType == typeof(double?))
                {
                    if (double.TryParse(stringValue, out double convertedValue))
                    {
                        returnValue = convertedValue;
                    }
                }
                else if (sourceType == typeof(float))
                {
                    returnValue = float.TryParse(stringValue, out float convertedValue) ? convertedValue : 0.0F;
                }
                else if (sourceType == typeof(float?))
                {
                    if (float.TryParse(stringValue, out float convertedValue))
                    {
                        returnValue = convertedValue;
                    }
                }
                else if (sourceType == typeof(decimal))
                {
                    returnValue = decimal.TryParse(stringValue, out decimal convertedValue) ? convertedValue : decimal.Zero;
                }
                else if (sourceType == typeof(decimal?))
                {
                    if (decimal.TryParse(stringValue, out decimal convertedValue))
                    {
                        returnValue = convertedValue;
                    }
                }
                else if (sourceType == typeof(Guid))
                {
                    // Text Guid.TryParse rejects, the empty string included, gives Guid.Empty.
                    returnValue = Guid.TryParse(stringValue, out Guid convertedValue) ? convertedValue : Guid.Empty;
                }
                else if (sourceType == typeof(Guid?))
                {
                    if (Guid.TryParse(stringValue, out Guid convertedValue))
                    {
                        returnValue = convertedValue;
                    }
                }
                else if (sourceType == typeof(bool))
                {
                    // "1" and "0" are mapped to words bool.TryParse accepts; it ignores case, so
                    // "TRUE" also parses.
                    if (!string.IsNullOrWhiteSpace(stringValue) && stringValue.Equals("1"))
                    {
                        stringValue = "true";
                    }
                    else if (!string.IsNullOrWhiteSpace(stringValue) && stringValue.Equals("0"))
                    {
                        stringValue = "false";
                    }
                    // A failed parse leaves convertedValue false, so unrecognised text such as
                    // "yes" or "" gives false.
                    returnValue = bool.TryParse(stringValue, out bool convertedValue) & convertedValue;
                }
                else if (sourceType == typeof(bool?))
                {
                    // Unlike the plain bool branch, unreadable text here leaves the result null.
                    if (stringValue.Equals("1"))
                    {
                        stringValue = "true";
                    }
                    else if (stringValue.Equals("0"))
                    {
                        stringValue = "false";
                    }
                    if (bool.TryParse(stringValue, out bool convertedValue))
                    {
                        returnValue = convertedValue;
                    }
                }
                else if (sourceType.IsEnum)
                {
                    // Enum.Parse takes a case-sensitive member name or a number: empty text gives
                    // the zero value, "2" gives the value 2 even with no such member, and an
                    // unknown name throws.
                    returnValue = Enum.Parse(sourceType, string.IsNullOrEmpty(stringValue) ? "0" : stringValue);

                }
                else if (sourceType.IsGenericType)
                {
                    // Only generic types that matched none of the nullable checks above get here;
                    // empty text leaves null.
                    if (!string.IsNullOrEmpty(stringValue))
                    {
                        var undrTyp = Nullable.GetUnderlyingType(sourceType);

                        // Nullable enums parse like plain enums; any other generic type, such as
                        // char?, returns null.
                        if (undrTyp != null && undrTyp.IsEnum)
                        {
                            returnValue = Enum.Parse(undrTyp, stringValue);
                        }
                    }
                }
                else if (sourceType.IsArray)
                {
                    // Arrays come back as the original value, since their text form is only the
                    // type name.
                    returnValue = value;
                }
                else if (sourceType == typeof(object))
                {
                    // An object target receives value unchanged, keeping its runtime type such as
                    // a boxed int.
                    returnValue = value;
                }
                else
                {
                    // Any other type, string and char included, receives the trimmed text rather
                    // than a converted object.
                    returnValue = stringValue;
                }
            }

            return returnValue;
        }
    }
}
