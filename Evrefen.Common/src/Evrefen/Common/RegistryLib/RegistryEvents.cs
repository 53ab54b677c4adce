using System;
using System.Security.Permissions;
using System.Security.Principal;
using System.Runtime.CompilerServices;
using Microsoft.Win32;

namespace Evrefen.Common.RegistryLib
{
	/// <summary>
	/// 레지스트리를 찾는도중 진행상황을 알려주는 '이벤트 매개변수' 클래스 입니다.
	/// </summary>
	public class RegKeyLengthEventArgs : EventArgs
	{
		private int _value;
		public int Value { get { return _value; } }
		/// <summary>
		/// The value is stored as given, with no range check.
		/// </summary>
		public RegKeyLengthEventArgs(int Value)
		{
			this._value = Value;
		}
	}

	/// <summary>
	/// 레지스트리에서 사용자가 찾는 값이 나오면 '이벤트 매개변수'를 발생시킵니다.
	/// </summary>
	public class SearchWordFoundEventArgs : EventArgs
	{
		private RegKey _regkey;
		public RegKey RegKey { get { return this._regkey; } }
		/// <summary>
		/// Exceptions are swallowed so that formatting never fails. Without a key or main key this
		/// gives an empty string, otherwise "MainName\SubKey".
		/// </summary>
		public override string ToString()
		{
			try
			{
				if ((this._regkey != null) && (this._regkey.MainKey != null))
				{
					return string.Format("{0}\\{1}", this._regkey.MainKey.Name, this._regkey.SubKey);
				}
				return string.Empty;
			}
			catch
			{
				return string.Empty;
			}
		}

		public SearchWordFoundEventArgs(RegKey regKey)
		{
			this._regkey = regKey;
		}
	}
	/// <summary>
	/// SearchWordFound 형식의 이벤트 핸들러
	/// </summary>
	public delegate void SearchWordFoundEventHandler(object sender, SearchWordFoundEventArgs e);
}
