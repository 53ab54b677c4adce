/*
 * Groups string constants that spell out type names such as Int32, DateTime and ArrayList; the
 * class holds no state and its constructor does nothing.
 */
using System;

namespace Evrefen.Update.Settings
{
	internal class Types
	{
		/// <summary>
		/// Each value is its constant's name in mixed case, e.g. INT32 is "Int32"; these are plain
		/// strings, not Type objects.
		/// </summary>
		internal const string EMPTY= "Empty";
		internal const string STRING = "String";
		internal const string BOOLEAN = "Boolean";
		internal const string BYTE = "Byte";
		internal const string CHAR = "Char";
		internal const string DATETIME = "DateTime";
		internal const string DECIMAL = "Decimal";
		internal const string DOUBLE = "Double";
		internal const string INT16 = "Int16";
		internal const string INT32 = "Int32";
		internal const string INT64 = "Int64";
		internal const string SINGLE = "Single";
		internal const string UINT16 = "UInt16";
		internal const string UINT32 = "UInt32";
		internal const string UINT64 = "UInt64";
		internal const string ARRAYLIST = "ArrayList";
		internal const string COLOR = "Color";
		internal const string FONT = "Font";
		internal const string SIZE = "Size";
		internal const string POINT = "Point";
		internal const string OBJECT = "Object";

		public Types()
		{
		}
	}
}
