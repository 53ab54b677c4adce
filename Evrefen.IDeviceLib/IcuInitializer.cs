/*
 * Supplies custom SQLite collations and scalar functions, registered through System.Data.SQLite
 * attributes, that SQL can call by name. The two sort-key functions build byte keys from one
 * shared ICU collator, created on first use, so that comparing the keys as blobs follows ICU order
 * with digit-first strings placed after the rest. The other functions return null, echo their
 * first argument, produce a GUID string or map a first letter to a small section number.
 */
using System;
using Icu.Collation;

namespace Evrefen.IDeviceLib
{
    internal static class IcuInitializer
    {
        private static RuleBasedCollator _collator;

        /// <summary>
        /// Both sort-key functions reuse this one collator. Empty rules give the default ICU
        /// ordering, and numeric collation compares digit runs by value, so "file2" sorts before
        /// "file10".
        /// </summary>
        public static RuleBasedCollator Collator
        {
            get
            {
                if (_collator == null)
                {
                    _collator = new RuleBasedCollator(string.Empty)
                    {
                        NumericCollation = NumericCollation.On
                    };
                }
                return _collator;
            }
        }
    }

    /// <summary>
    /// Declares the four names as collation sequences so SQL that names them can be prepared; the
    /// only override is Invoke, which returns null.
    /// </summary>
    [System.Data.SQLite.SQLiteFunction(Name = "ML3SortCollation", FuncType = System.Data.SQLite.FunctionType.Collation)]
    [System.Data.SQLite.SQLiteFunction(Name = "ML3SearchCollation", FuncType = System.Data.SQLite.FunctionType.Collation)]
    [System.Data.SQLite.SQLiteFunction(Name = "iPhoneSortKey", FuncType = System.Data.SQLite.FunctionType.Collation)]
    [System.Data.SQLite.SQLiteFunction(Name = "iPhoneSortSection", FuncType = System.Data.SQLite.FunctionType.Collation)]
    public class IDeviceStringCollation : System.Data.SQLite.SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            return null;
        }
    }

    /// <summary>
    /// Each of the five names returns its first argument unchanged, or null when called with no
    /// arguments.
    /// </summary>
    [System.Data.SQLite.SQLiteFunction(Name = "iPhoneSortKey", FuncType = System.Data.SQLite.FunctionType.Scalar)]
    [System.Data.SQLite.SQLiteFunction(Name = "iPhoneSortSection", FuncType = System.Data.SQLite.FunctionType.Scalar)]
    [System.Data.SQLite.SQLiteFunction(Name = "before_delete_attachment_path", FuncType = System.Data.SQLite.FunctionType.Scalar)]
    [System.Data.SQLite.SQLiteFunction(Name = "delete_attachment_path", FuncType = System.Data.SQLite.FunctionType.Scalar)]
    [System.Data.SQLite.SQLiteFunction(Name = "ab_update_value_from_trigger", FuncType = System.Data.SQLite.FunctionType.Scalar)]
    public class IDeviceSortScalar : System.Data.SQLite.SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args == null || args.Length == 0)
            {
                return null;
            }
            return args[0];
        }
    }

    [System.Data.SQLite.SQLiteFunction(Name = "ab_generate_guid", FuncType = System.Data.SQLite.FunctionType.Scalar)]
    public class GenerateGUID : System.Data.SQLite.SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            // Format D gives 36 characters: 32 lowercase hex digits in hyphen-separated groups.
            return Guid.NewGuid().ToString("D");
        }
    }
    [System.Data.SQLite.SQLiteFunction(Name = "icu_data_for_string", Arguments = 1, FuncType = System.Data.SQLite.FunctionType.Scalar)]
    class IDeviceDataForStringScalar : System.Data.SQLite.SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] is System.DBNull)
            {
                return null;
            }
            var str = (string)args[0];
            // A SQL NULL gives NULL, while an empty string gives the single byte 0xff.
            if (string.IsNullOrEmpty(str))
            {
                return new byte[] { 0xff };
            }
            var sortKey = IcuInitializer.Collator.GetSortKey(str);
            // The result is one byte longer than the ICU key: a two-byte prefix picked by whether
            // the first character is a digit, then the key without its last byte. For a 5-byte key
            // the array has 6 bytes, the prefix sits at 0 and 1, and key bytes 0 to 3 fill 2 to 5.
            // Compared as blobs, the 0xff prefix puts digit-first strings after those with the
            // 0x01 prefix.
            byte[] sortKeyBytes = new byte[sortKey.KeyData.Length + 1];
            if (char.IsNumber(str[0]))
            {
                sortKeyBytes[0] = 0xff;
                sortKeyBytes[1] = 0x42;
            }
            else
            {
                sortKeyBytes[0] = 0x01;
                sortKeyBytes[1] = 0x41;
            }
            var copyLength = sortKey.KeyData.Length - 1;
            Array.Copy(sortKey.KeyData, 0, sortKeyBytes, 2, copyLength);
            return sortKeyBytes;
        }
    }

    [System.Data.SQLite.SQLiteFunction(Name = "icu_section_data_for_string", Arguments = 1, FuncType = System.Data.SQLite.FunctionType.Scalar)]
    class IDeviceSectionDataForStringScalar : System.Data.SQLite.SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] is System.DBNull)
            {
                return null;
            }
            var str = (string)args[0];
            if (string.IsNullOrEmpty(str))
            {
                return new byte[] { 0xff };
            }
            // Digit-first strings get the same value as empty ones, so they all fall into one
            // section.
            if (char.IsNumber(str[0]))
            {
                return new byte[] { 0xff };
            }
            var sortKey = IcuInitializer.Collator.GetSortKey(str);
            // Only the first ICU key byte is kept, so strings whose keys begin with the same byte
            // share a section value.
            return new byte[] { 0x01, 0x41, sortKey.KeyData[0], 0x00 };
        }
    }

    [System.Data.SQLite.SQLiteFunction(Name = "ML3Section", Arguments = 1, FuncType = System.Data.SQLite.FunctionType.Scalar)]
    class IDeviceML3SectionScalar : System.Data.SQLite.SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] is System.DBNull)
            {
                return 0;
            }
            var str = (string)args[0];
            if (str.Length == 0)
            {
                return 0;
            }
            // The first character is upper-cased and its code returned, shifted down by 0x40 from
            // A upward: "b" gives 66 - 64 = 2, while "1" keeps 49. NULL and empty strings give 0.
            int section = str.ToUpperInvariant()[0];
            if (section >= 0x41)
            {
                section -= 0x40;
            }
            return section;
        }
    }
}
