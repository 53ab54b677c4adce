using System;
using System.Text;
using System.IO;
using System.Security.Permissions;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32;

namespace Evrefen.Common.RegistryLib
{
	/// <summary>
	/// 윈도우 API를 제어하는 가장 기초적인 Class입니다.
	/// </summary>
	static class API
	{
		#region 내부 상수의
		const int KEY_QUERY_VALUE = 0x1;
		const int KEY_WOW64_64KEY = 0x0100;
		const int KEY_WOW64_32KEY = 0x0200;
		#endregion

		#region HKEY 관련 상수의
		static readonly UIntPtr HKCR = (UIntPtr)0x80000000;
		static readonly UIntPtr HKCU = (UIntPtr)0x80000001;
		static readonly UIntPtr HKLM = (UIntPtr)0x80000002;
		static readonly UIntPtr HKU = (UIntPtr)0x80000003;
		static readonly UIntPtr HKPD = (UIntPtr)0x80000004;
		static readonly UIntPtr HKCC = (UIntPtr)0x80000005;
		static readonly UIntPtr HKDD = (UIntPtr)0x80000006;
		#endregion

		#region 윈도우 API DLLImport 함수들...
		[DllImport("advapi32.dll")]
		static extern int RegOpenKeyEx(UIntPtr hKey, string lpSubKey, uint ulOptions, int samDesired, out IntPtr phkResult);
		[DllImport("advapi32.dll")]
		static extern int RegQueryValueEx(IntPtr hKey, string lpValueName, int[] lpReserved, out int lpType, StringBuilder lpData, ref int lpcbData);
		[DllImport("advapi32.dll")]
		static extern int RegQueryValueEx(IntPtr hKey, string lpValueName, int[] lpReserved, out int lpType, byte[] lpData, ref int lpcbData);
		[DllImport("advapi32.dll", CharSet = CharSet.Auto)]
		internal static extern int RegQueryValueEx(IntPtr hKey, string lpValueName, int[] lpReserved, out int lpType, ref int lpData, ref int lpcbData);
		[DllImport("advapi32.dll", CharSet = CharSet.Auto)]
		internal static extern int RegQueryValueEx(IntPtr hKey, string lpValueName, int[] lpReserved, out int lpType, [Out] char[] lpData, ref int lpcbData);
		[DllImport("advapi32.dll", CharSet = CharSet.Auto)]
		internal static extern int RegQueryValueEx(IntPtr hKey, string lpValueName, int[] lpReserved, out int lpType, ref long lpData, ref int lpcbData);
		[DllImport("advapi32.dll")]
		static extern int RegCloseKey(IntPtr hKey);
		#endregion

		#region 문자열 길이를 계산하는 윈도우 API
		// 문자 타입에 따라 다른 결과가 나옵니다.. 즉.. ANSI/UNICODE에 따라 다른 값이 나옵니다.
		[DllImport("kernel32.dll", CharSet = CharSet.Auto)]
		internal static extern int lstrlen(sbyte[] ptr);
		#endregion

		#region Static Field의
		private readonly static int _systemDefaultCharSize;
		#endregion
		#region Static Constructor의
		static API()
		{
			// 시스템의 기본 문자 크기를 구합니다.
			// ANSI이면 1, UNICODE이면 2가 됩니다.
			var probe = new sbyte[] { 65, 65, 0, 0 };
			// The probe holds bytes 'A','A',0,0. Read as ANSI the string stops at the first zero
			// byte, so lstrlen gives 2 and the size is 1. Read as UTF-16 it is one 'AA' character
			// and then a zero character, so lstrlen gives 1 and the size is 2.
			var charSize = 3 - API.lstrlen(probe);
			API._systemDefaultCharSize = charSize;
		}
		#endregion

		#region Registry 제어와 관련한 메소드의
		#region [Static] API.CanReadRegistryValue(메인키, 서브키, 속성이름) : 속성값을 읽을 수 있으면 true, 아니면 false 반환
		/// <summary>
		/// 레지스트리의 특정 항목의 값을 읽을 수 있으면 true, 아니면 false 반환
		/// </summary>
		/// <param name="mainKey">메인 키 (예 : Microsoft.Win32.Registry.LocalMachine)</param>
		/// <param name="subKey">서브 키 (예 : @"SOFTWARE\Vendor\Product")</param>
		/// <param name="valueName">검색할 레지스트리 항목 (예 : "Title")</param>
		/// <returns>[Boolean] 레지스트리의 특정 항목의 값을 읽을 수 있으면 true, 아니면 false 반환</returns>
		/// <remarks>
		/// 윈도우 NT 계열은 ACL이라고 불리는 권한 부분에 대해 검사를 수행합니다.. 이 코드는 읽기 권한이 있다고 보고 제어하며, 예외가 발생하면 false를 반환합니다.
		/// </remarks>
		internal static bool CanReadRegistryValue(Microsoft.Win32.RegistryKey mainKey, string subKey, string valueName)
		{
			IntPtr hKey = IntPtr.Zero;
			uint pointer = 0;
			int intRegLength = 0;
			StringBuilder result = null;

			try
			{
				// The 4096-character buffer is passed as the data buffer, and its capacity is
				// passed in as the available size.
				result = new StringBuilder(4096);
				intRegLength = result.Capacity;
				if (API.RegOpenKeyEx(API.ConvertRegistryMainkey(mainKey), subKey, 0x0, API.KEY_QUERY_VALUE, out hKey) != RegistryAPI.ERROR_SUCCESS)
				{
					return false;
				}
				int type = 0;
				int queryResult = API.RegQueryValueEx(hKey, valueName, null, out type, result, ref intRegLength);
				if (queryResult != RegistryAPI.ERROR_SUCCESS && queryResult != RegistryAPI.ERROR_MORE_DATA)
				{
					return false;
				}
				// A failing return code other than 234 (more data) returns false. Otherwise false is
				// returned only when the reported length is not zero, nothing was written to the
				// buffer, and the length is exactly 0x64. Every other outcome returns true.
				if ((intRegLength != pointer) && ((result.Length == 0) && (intRegLength == 0x64)))
				{
					return false;
				}
				return true;
			}
			catch
			{
			}
			finally
			{
				// hKey is closed here whether the query succeeded or not. Clearing the buffer
				// throws if result is still null, and the inner catch keeps that from escaping the
				// finally block.
				try
				{
					result.Remove(0, result.Length);
					result = null;
					
					API.RegCloseKey(hKey);
				}
				catch
				{
				}
			}
			return false;
		}
		#endregion
		#region [Static] API.CanReadRegistryValue(regKey) : 속성값을 읽을 수 있으면 true, 아니면 false 반환
		/// <summary>
		/// 레지스트리의 특정 항목의 값을 읽을 수 있으면 true, 아니면 false 반환
		/// </summary>
		/// <param name="regKey">Regkey 형식의 구조체 (레지스트리 키 구조체)</param>
		/// <returns>[Boolean] 레지스트리의 특정 항목의 값을 읽을 수 있으면 true, 아니면 false 반환</returns>
		/// <remarks>
		/// 윈도우 NT 계열은 ACL이라고 불리는 권한 부분에 대해 검사를 수행합니다.. 이 코드는 읽기 권한이 있다고 보고 제어하며, 예외가 발생하면 false를 반환합니다.
		/// </remarks>
		internal static bool CanReadRegistryValue(RegKey regKey)
		{
			// 1. Null Check
			if (regKey == null) { return false; }

			// 2. 일을 시작..
			return API.CanReadRegistryValue(regKey.MainKey, regKey.SubKey, regKey.KeyName);
		}
		#endregion
		#region [Static] API.GetRegistryValue(메인키, 서브키, 속성이름) : Object
		/// <summary>
		/// 레지스트리의 특정 항목의 값을 반환한다.
		/// </summary>
		/// <param name="mainKey">메인 키 (예 : Microsoft.Win32.Registry.LocalMachine)</param>
		/// <param name="subKey">서브 키 (예 : @"SOFTWARE\Vendor\Product")</param>
		/// <param name="valueName">검색할 레지스트리 항목 (예 : "Title")</param>
		/// <returns>[Object] 리지스트리에서 찾은 값</returns>
		/// <remarks>
		/// DLLImport 클래스를 사용하여 레지스트리를 조회한다. 조회하는 타입에 따라 변환하여 사용합니다.
		/// 윈도우 NT 계열은 ACL이라고 불리는 권한 부분에 대해 검사를 수행합니다.. 이 코드는 읽기 권한이 있다고 보고 제어하며, 예외가 발생하면 null을 반환합니다.
		/// precondition : CanReadRegistryValue()가 True인 경우 실행 -- CanReadRegistryValue()를 사전 호출해서 읽어들이는 것을 권장합니다..
		/// </remarks>
		internal static object GetRegistryValue(Microsoft.Win32.RegistryKey mainKey, string subKey, string valueName)
		{
			#region Registry를 조회 하기 위한 기본정보
			IntPtr hKey = IntPtr.Zero;
			int intRegLength = 0;
			StringBuilder result = null;
			#endregion
			try
			{
				// (1) Registry를 조회하고 길이와 타입을 확인합니다.
				result = new StringBuilder(4096);
				intRegLength = result.Capacity;
				API.RegOpenKeyEx(API.ConvertRegistryMainkey(mainKey), subKey, 0, API.KEY_QUERY_VALUE, out hKey);
				int type;
				// A null buffer is passed so that only the type and the needed size in bytes come
				// back. The type switch and every buffer below are sized from this pass.
				API.RegQueryValueEx(hKey, valueName, null, out type, (byte[])null, ref intRegLength);

				// (2) 레지스트리 타입에 따라 변환
				switch (type)
				{
					// (2.1) Registry Type : REG_SZ | '\0'으로 끝나는 문자열(String)
					case (int)RegistryValueType.String:
						// 시스템 기본 문자 크기가 1인 경우.. ANSI 문자열로 반환합니다..
						if (API._systemDefaultCharSize == 1)
						{
							byte[] bufferStringAnsi = new byte[intRegLength];
							API.RegQueryValueEx(hKey, valueName, null, out type, bufferStringAnsi, ref intRegLength);
							// Line-feeds nulls 문자열이 포함되어 있으므로 '\0'을 제거합니다..
							return System.Text.Encoding.Default.GetString(bufferStringAnsi, 0, bufferStringAnsi.Length - 1);
						}
						// 이 경우는.. C# 문자열로 변환합니다..
						StringBuilder resultStringUnicode = new StringBuilder(intRegLength);
						API.RegQueryValueEx(hKey, valueName, null, out type, resultStringUnicode, ref intRegLength);
						// ... Registry를 이용해 문자열이 UNICODE인지 ANSI인지 구분할 방법은 없다.. 보통은 UNICODE로 처리함
						return resultStringUnicode.ToString();
					// (2.2) Registry Type : REG_EXPAND_SZ | '\0'으로 끝나는 문자열(String) -> 환경변수가 포함됨
					case (int)RegistryValueType.ExpandString:
						// 시스템 기본 문자 크기가 1인 경우.. ANSI 문자열로 반환합니다..
						if (API._systemDefaultCharSize == 1)
						{
							byte[] bufferExpandAscii = new byte[intRegLength];
							API.RegQueryValueEx(hKey, valueName, null, out type, bufferExpandAscii, ref intRegLength);
							// Line-feeds nulls 문자열이 포함되어 있으므로 '\0'을 제거합니다..
							string expandString = System.Text.Encoding.Default.GetString(bufferExpandAscii, 0, (bufferExpandAscii).Length - 1);
							// '%SystemRoot%'와 같은 환경변수를 풀기 위해 ExpandEnvironmentVariables()을 실행합니다..
							return Environment.ExpandEnvironmentVariables(expandString);
						}
						// 이 경우는.. C# 문자열로 변환합니다..
						StringBuilder resultExpandString = new StringBuilder(intRegLength);
						API.RegQueryValueEx(hKey, valueName, null, out type, resultExpandString, ref intRegLength);
						// ... Registry를 이용해 문자열이 UNICODE인지 ANSI인지 구분할 방법은 없다.. 보통은 UNICODE로 처리함
						return Environment.ExpandEnvironmentVariables(resultExpandString.ToString());
					// (2.3) Registry Type : REG_BINARY | 바이너리 형식
					// (2.4) 타입 값 5도 바이너리로 읽습니다
					case (int)RegistryValueType.Binary:
					// Both of these value types are returned as a raw byte array of the size
					// reported by the first query.
					case (int)RegistryValueType.ResourceRequirementsList:
						// Binary 값을 생성한다..
						byte[] bufferBinary = new byte[intRegLength];
						API.RegQueryValueEx(hKey, valueName, null, out type, bufferBinary, ref intRegLength);
						return bufferBinary;
					// (2.5) Registry Type : REG_DWORD | 4byte 숫자값(32Bit)
					case (int)RegistryValueType.Dword:
						int intValueBig = 0;
						// The size in intRegLength is left as the first query reported it, which
						// for this type is 4 bytes.
						API.RegQueryValueEx(hKey, valueName, null, out type, ref intValueBig, ref intRegLength);
						return intValueBig;
					// (2.6) Registry Type : REG_MULTI_SZ | '\0'으로 종료되는 문자열 리스트
					case (int)RegistryValueType.MultiString:
						// 시스템 기본 문자 크기가 1인 경우.. ANSI 문자열로 반환합니다..
						List<string> li = new List<string>();
						if (API._systemDefaultCharSize == 1)
						{
							int ret;
							byte[] bufferMultiAscii = new byte[intRegLength];
							ret = API.RegQueryValueEx(hKey, valueName, null, out type, bufferMultiAscii, ref intRegLength);
							int start = 0;
							int end = bufferMultiAscii.Length;
							// The list is parsed only when the second query returns 0. Otherwise
							// an empty array comes back.
							while (ret == RegistryAPI.ERROR_SUCCESS && start < end)
							{
								int nul = start;
								while (nul < end && bufferMultiAscii[nul] != '\0')
								{
									nul++;
								}

								// Each run ending at a null becomes one entry. An empty run is
								// kept unless it is the final terminator. For example,
								// "a\0\0b\0\0" gives "a", "", "b".
								if (nul < end)
								{
									if (nul - start > 0)
									{
										li.Add(Encoding.Default.GetString(bufferMultiAscii, start, nul - start));
									}
									else if (nul != end - 1)
									{
										li.Add(string.Empty);
									}
								}
								else
								{
									// Trailing data with no closing null is still added as the
									// last entry.
									li.Add(Encoding.Default.GetString(bufferMultiAscii, start, end - start));
								}
								start = nul + 1;
							}
						}
						else
						{
							int ret;
							// The char count is half of the byte length. An odd byte count drops
							// its last byte.
							char[] bufferMultiUnicode = new char[intRegLength / 2];
							ret = API.RegQueryValueEx(hKey, valueName, null, out type, bufferMultiUnicode, ref intRegLength);
							int start = 0;
							int end = bufferMultiUnicode.Length;
							while (ret == RegistryAPI.ERROR_SUCCESS && start < end)
							{
								int nul = start;
								while (nul < end && bufferMultiUnicode[nul] != '\0')
								{
									nul++;
								}

								if (nul < end)
								{
									if (nul - start > 0)
									{
										li.Add(new string(bufferMultiUnicode, start, nul - start));
									}
									else if (nul != end - 1)
									{
										li.Add(string.Empty);
									}
								}
								else
								{
									li.Add(new string(bufferMultiUnicode, start, end - start));
								}
								start = nul + 1;
							}
						}
						string[] res = new string[li.Count];
						li.CopyTo(res, 0);
						return res;
					// (2.7) Registry Type : REG_QWORD | 8byte 숫자값(64Bit)
					case (int)RegistryValueType.Qword:
						Int64 intValueQword = 0;
						// A 64-bit value is read into a long. The size is the 8 bytes from the
						// first query.
						API.RegQueryValueEx(hKey, valueName, null, out type, ref intValueQword, ref intRegLength);
						return intValueQword;
					// (2.8) Registry Type : REG_LINK 레지스트리 노드 | 심볼릭 링크형
					// (2.9) Registry Type : REG_NONE 타입이 없는 데이터
					default:
						// Types with no case here, and a value or key that cannot be found, all
						// return null.
						return null;
				}
			}
			catch
			{
			}
			finally
			{
				// (3) Registry에 대한 메모리를 정리
				try
				{
					result.Remove(0, result.Length);
					result = null;
					
					API.RegCloseKey(hKey);
				}
				catch
				{
				}
			}
			// This is reached only after an exception, which has been swallowed.
			return null;
		}
		#endregion
		#endregion
		
		#region interop에서 사용하는 메소드의
		static bool IsPerfDataKey(int state)
		{
			// The check tests only bit 0x8 of state.
			return (state & 0x8) != 0;
		}
		/// <summary>
		/// This method always throws. Code 2 maps to IOException, code 5 to
		/// UnauthorizedAccessException (naming the key when str is given), and every other code to
		/// IOException carrying the number.
		/// </summary>
		static void Win32Error(int errorCode, string str)
		{
			switch (errorCode)
			{
				case 2:  // 파일을 찾을 수 없음.
					throw new IOException("Arg_RegKeyNotFound", errorCode);
				case 5:  // 엑세스 불가..
					if (str != null)
					{
						throw new UnauthorizedAccessException(string.Format("UnauthorizedAccess_RegistryKeyGeneric_Key {0}", str));
					}
					throw new UnauthorizedAccessException();
				case 6:  // 잘못된 핸들...
				case 234:
				default:
					throw new IOException(string.Format("errorCode: {0}", errorCode));
			}
		}
		/// <summary>
		/// Predefined keys are matched by name, ignoring case. A null or unrecognised mainKey falls
		/// back to HKEY_CURRENT_USER instead of throwing.
		/// </summary>
		private static UIntPtr ConvertRegistryMainkey(RegistryKey mainKey)
		{
			UIntPtr hKey = HKCU; // HKEY for mainKey

			if (mainKey == null)
			{
				return hKey;
			}

			if (string.Equals(mainKey.Name, Registry.ClassesRoot.Name, StringComparison.InvariantCultureIgnoreCase))
			{
				hKey = HKCR;
			}
			else if (string.Equals(mainKey.Name, Registry.CurrentUser.Name, StringComparison.InvariantCultureIgnoreCase))
			{
				hKey = HKCU;
			}
			else if (string.Equals(mainKey.Name, Registry.LocalMachine.Name, StringComparison.InvariantCultureIgnoreCase))
			{
				hKey = HKLM;
			}
			else if (string.Equals(mainKey.Name, Registry.Users.Name, StringComparison.InvariantCultureIgnoreCase))
			{
				hKey = HKU;
			}
			else if (string.Equals(mainKey.Name, Registry.PerformanceData.Name, StringComparison.InvariantCultureIgnoreCase))
			{
				hKey = HKPD;
			}
			else if (string.Equals(mainKey.Name, Registry.CurrentConfig.Name, StringComparison.InvariantCultureIgnoreCase))
			{
				hKey = HKCC;
			}
			else if (string.Equals(mainKey.Name, Registry.DynData.Name, StringComparison.InvariantCultureIgnoreCase))
			{
				hKey = HKDD;
			}
			else
			{
				hKey = HKCU;
			}

			return hKey;
		}
		#endregion
	}
}
