/*
 * Holds one registry entry: its root key, subkey path, a position, a variable, a value and a type.
 * Every member is a plain property over a private field, with no checks or logic.
 */
using System;
using Microsoft.Win32;

namespace Evrefen.RegistryScan.Data
{
	#region ScanedKey
	internal class ScanedKey
	{
		internal ScanedKey()
		{
		}

			private int _position;
		internal int Position
		{
			get{return this._position;}
			set{this._position = value;}
		}

			private RegistryKey _mainkey;
		/// <summary>
		/// Typed as a RegistryKey, so it holds an opened key such as Registry.CurrentUser, not a
		/// name.
		/// </summary>
		internal RegistryKey MainKey
		{
			get{return this._mainkey;}
			set{this._mainkey = value;}
		}

			private string _subkey;
		internal string SubKey
		{
			get{return this._subkey;}
			set{this._subkey = value;}
		}

			private string _variable;
		internal string Variable
		{
			get{return this._variable;}
			set{this._variable = value;}
		}

			private string _value;
		internal string Value
		{
			get{return this._value;}
			set{this._value = value;}
		}

			private Type _type;
		internal Type KeyType
		{
			get{return this._type;}
			set{this._type = value;}
		}
	}
	#endregion
}
