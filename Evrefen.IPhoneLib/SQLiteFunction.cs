/*
 * Registers two SQLiteFunction classes under names that SQLite statements may use, so queries
 * naming these collations and scalar functions can run. The collations order text with the default
 * culture-sensitive String.Compare, and the scalar functions hand back their first argument
 * unchanged. Each class records its own disposal and returns null from Invoke afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace Evrefen.IPhoneLib
{
    /// <summary>
    /// All four collation names map to this one class, so each orders strings identically.
    /// </summary>
    [SQLiteFunction(Name = "ML3SearchCollation", FuncType = FunctionType.Collation)]
    [SQLiteFunction(Name = "ML3SortCollation", FuncType = FunctionType.Collation)]
    [SQLiteFunction(Name = "iPhoneSortSection", FuncType = FunctionType.Collation)]
    [SQLiteFunction(Name = "iPhoneSortKey", FuncType = FunctionType.Collation)]
    public class IPhoneStringCollation : SQLiteFunction, IComparer<string>
    {
        private bool _isDisposed = false;

        public override object Invoke(object[] args)
        {
            if (_isDisposed) return null;
            return base.Invoke(args);
        }

        protected override void Dispose(bool disposing)
        {
            // The flag is set before base disposal, so any later Invoke call returns null instead
            // of reaching the base.
            _isDisposed = true;
            base.Dispose(disposing);
        }

        #region IComparer<string> Members

        public override int Compare(string param1, string param2)
        {
            // This comparison is culture-sensitive, and null sorts before any string:
            // Compare(null, "a") is negative.
            return String.Compare(param1, param2);
        }

        #endregion
    }

    /// <summary>
    /// iPhoneSortKey and iPhoneSortSection are also registered as collations above, so each name
    /// serves both roles.
    /// </summary>
    [SQLiteFunction(Name = "iPhoneSortKey", FuncType = FunctionType.Scalar)]
    [SQLiteFunction(Name = "icu_section_data_for_string", FuncType = FunctionType.Scalar)]
    [SQLiteFunction(Name = "iPhoneSortSection", FuncType = FunctionType.Scalar)]
    [SQLiteFunction(Name = "icu_data_for_string", FuncType = FunctionType.Scalar)]
    [SQLiteFunction(Name = "ML3Section", FuncType = FunctionType.Scalar)]
    public class IPhoneSQLiteScalar : SQLiteFunction
    {
        private bool _isDisposed = false;

        protected override void Dispose(bool disposing)
        {
             _isDisposed = true;
            base.Dispose(disposing);
        }

        public override object Invoke(object[] args)
        {
            if (_isDisposed) return null;

            // A null or empty argument array yields SQL NULL; ML3Section('Abc') yields 'Abc'.
            if (args != null && args.Length > 0)
            {
                return args[0];
            }
            return null;
        }
    }
}
