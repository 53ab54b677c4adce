/*
 * Reads Windows registry values through advapi32 P/Invoke calls rather than the managed
 * RegistryKey API, and maps between native root-key handles, RegistryKey root objects and root-key
 * names. The public readers follow one path. They resolve a root handle, open the subkey with
 * query access, ask for the value's type, then pass the open handle to a private reader that picks
 * a buffer shape for that type. A static constructor sets systemDefaultCharSize once. Every string
 * read uses it to choose between byte buffers decoded with the default code page and
 * wide-character buffers. Enumeration goes through RegOpenKeyExWrapper, which hands the opened
 * handle to a callback that must close it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;
using System.Security.AccessControl;
using System.Runtime.InteropServices.ComTypes;
using System.Diagnostics;
using System.Windows.Forms;

namespace Evrefen.Common.RegistryLib
{
    /// <summary>
    /// All members are static and share only the constants, the root handles and
    /// systemDefaultCharSize. Each native handle is opened and closed inside the method that uses
    /// it.
    /// </summary>
    public static class RegistryAPI
    {
        /// <summary>
        /// Set only by the static constructor. A value of 1 makes GetRegistryValue read strings
        /// into byte buffers and decode them with Encoding.Default. Any other value (2 here) makes
        /// it use StringBuilder or char[] buffers.
        /// </summary>
        private static readonly int systemDefaultCharSize;
        /// <summary>
        /// The predefined root-key handle values that RegOpenKeyEx accepts as hKey. The cast
        /// through long and ulong turns the literal into 0x80000000 in a UIntPtr of either width.
        /// The ConvertRegistryMainkey overloads compare against these exact values.
        /// </summary>
        internal static readonly UIntPtr HKCR = (UIntPtr)(unchecked((ulong)(long)0x80000000));
        internal static readonly UIntPtr HKCU = (UIntPtr)(unchecked((ulong)(long)0x80000001));
        internal static readonly UIntPtr HKLM = (UIntPtr)(unchecked((ulong)(long)0x80000002));
        internal static readonly UIntPtr HKU = (UIntPtr)(unchecked((ulong)(long)0x80000003));
        internal static readonly UIntPtr HKPD = (UIntPtr)(unchecked((ulong)(long)0x80000004));
        internal static readonly UIntPtr HKCC = (UIntPtr)(unchecked((ulong)(long)0x80000005));
        internal static readonly UIntPtr HKDD = (UIntPtr)(unchecked((ulong)(long)0x80000006));

        /// <summary>
        /// Lets RegOpenKeyExWrapper pass the opened handle to its callback by reference, so the
        /// callback can read and update the same variable.
        /// </summary>
        public delegate void ActionRef<T>(ref T item);
        /// <summary>
        /// Registry value type codes as returned in lpType. REG_DWORD and REG_DWORD_LITTLE_ENDIAN
        /// are both 4, and REG_QWORD and REG_QWORD_LITTLE_ENDIAN are both 11. A switch can
        /// therefore name only one of each pair as a case label.
        /// </summary>
        private const int REG_NONE = 0;
        private const int REG_SZ = 1; // string type
        private const int REG_EXPAND_SZ = 2; // string type, can be expanded
        private const int REG_BINARY = 3; // binary type
        private const int REG_DWORD = 4;  // DWORD type (32 bit nonnegative integers)
        private const int REG_DWORD_LITTLE_ENDIAN = 4; // DWORD type, little endian (Intel) byte-order
        private const int REG_DWORD_BIG_ENDIAN = 5; // DWORD type, big endian (POWERPC, MAC) byte-order
        private const int REG_LINK = 6; // symbolic link type
        private const int REG_MULTI_SZ = 7; // null-terminated multiple-string type
        private const int REG_RESOURCE_LIST = 8; // resource list type
        private const int REG_FULL_RESOURCE_DESCRIPTOR = 9; // full resource descriptor type
        private const int REG_RESOURCE_REQUIREMENTS_LIST = 10;
        private const int REG_QWORD_LITTLE_ENDIAN = 11; // QWORD type, little endian (Intel) byte-order
        private const int REG_QWORD = 11; // 64-bit unsigned integer (8 bytes)
        /// <summary>
        /// Access rights, Win32 error codes and registry-view flags passed to or compared against
        /// the native calls below.
        /// </summary>
        internal const int KEY_QUERY_VALUE = (0x0001);
        internal const int ERROR_INSUFFICIENT_BUFFER = 122;
        internal const int ERROR_INVALID_HANDLE = 6;
        internal const int ERROR_ACCESS_DENIED = 5;
        internal const int CANTREAD = 1012;
        internal const int ERROR_MORE_DATA = 234;
        internal const int ERROR_NO_MORE_ITEMS = 259;
        internal const int ERROR_SUCCESS = 0;
        internal const int KEY_ENUMERATE_SUB_KEYS = 8;
        internal const int KEY_WOW64_64KEY = 0x0100;
        internal const int KEY_WOW64_32KEY = 0x0200;

        /// <summary>
        /// Returns a Win32 error code, with ERROR_SUCCESS meaning phkResult holds an open handle
        /// that RegCloseKey must release.
        /// </summary>
        [DllImport("advapi32.dll")]
        internal static extern int RegOpenKeyEx(
            UIntPtr hKey,
            string lpSubKey,
            uint ulOptions,
            int samDesired,
            out UIntPtr phkResult);

        /// <summary>
        /// The overloads differ only in how lpData is marshalled, which lets each value type be
        /// read into a matching buffer. Overloads without CharSet marshal strings as ANSI, while
        /// CharSet.Auto ones marshal them as wide characters on Unicode systems.
        /// </summary>
        [DllImport("advapi32.dll")]
        internal static extern Int32 RegQueryValueEx(
           UIntPtr hKey,
           string lpValueName,
           Int32[] lpReserved,
           out Int32 lpType,
           StringBuilder lpData,
           ref int lpcbData
        );

        [DllImport("advapi32.dll")]
        internal static extern Int32 RegQueryValueEx(
            UIntPtr hKey,
            string lpValueName,
            Int32[] lpReserved,
            out Int32 lpType,
            byte[] lpData,
           ref int lpcbData
         );

        /// <summary>
        /// The int and Int64 overloads pass a single variable by reference as the data buffer, for
        /// DWORD and QWORD values.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
        internal static extern Int32 RegQueryValueEx(
            UIntPtr hKey,
            string lpValueName,
            Int32[] lpReserved,
            out Int32 lpType,
            ref Int32 lpData,
            ref int lpcbData
         );

        /// <summary>
        /// Used for REG_MULTI_SZ on Unicode systems. The char array receives the NUL-separated
        /// strings, and lpcbData comes back as a byte count.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
        internal static extern Int32 RegQueryValueEx(
            UIntPtr hKey,
            string lpValueName,
            Int32[] lpReserved,
            out Int32 lpType,
            [Out] char[] lpData,
            ref int lpcbData
         );

        [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
        internal static extern Int32 RegQueryValueEx(
            UIntPtr hKey,
            string lpValueName,
            Int32[] lpReserved,
            out Int32 lpType,
            ref Int64 lpData,
            ref int lpcbData
         );

        [DllImport("advapi32.dll")]
        internal static extern int RegEnumKeyEx(
            UIntPtr hKey,
            int dwIndex,
            StringBuilder lpName,
            ref int lpcbName,
            int lpReserved,
            StringBuilder lpClass,
            ref int lpcbClass,
            ref System.Runtime.InteropServices.ComTypes.FILETIME lpftLastWriteTime);

        [DllImport("advapi32.dll")]
        internal static extern int RegEnumValue(
            UIntPtr hKey,
            int dwIndex,
            StringBuilder lpValueName,
            ref int lpcbValueName,
            int lpReserved,
            ref int lpType,
            StringBuilder lpData,
            ref int lpcbData);

        [DllImport("advapi32.dll")]
        internal static extern int RegCloseKey(
            UIntPtr hKey
        );

        /// <summary>
        /// With CharSet.Auto this binds to the ANSI or wide version of lstrlen. The static
        /// constructor uses that difference to detect the default character size.
        /// </summary>
        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        internal static extern int lstrlen([In] sbyte[] ptr);
        /// <summary>
        /// Runs once before any member is used, so systemDefaultCharSize is fixed before the first
        /// string read.
        /// </summary>
        static RegistryAPI()
        {
            sbyte[] data = { (sbyte)'A', (sbyte)'A', 0, 0 };//ascii "AA", unicode NULL
            try
            {
                systemDefaultCharSize = 3 - lstrlen(data); //if ascii, will return 2.  unicode will return 1.
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                // no Win32 API (Mono): strings are UTF-16
                systemDefaultCharSize = 2;
            }
        }

        /// <summary>
        /// Check if registry value exsits
        /// </summary>
        /// <param name="mainKey">registry main key</param>
        /// <param name="subKey">registry sub key</param>
        /// <param name="valueName">registry value name</param>
        /// <returns>true/false</returns>
        public static bool CanReadRegistryValue(Microsoft.Win32.RegistryKey mainKey, string subKey, string valueName)
        {
            // hKeyVal stays zero if RegOpenKeyEx is never reached, and the finally block still
            // passes it to RegCloseKey.
            UIntPtr hKeyVal = UIntPtr.Zero;
            int ret = -1;         // on failure - returns a non ERROR_SUCCESS value
            uint ulOptions = 0x00000000;
            Int32 lpType;
            int lpcbData = 0;
            StringBuilder strBuilder = null;
            try
            {
                // A 0x1000-character buffer, 4096. Its capacity is passed as the byte count
                // lpcbData, so a larger value produces ERROR_MORE_DATA rather than an overflow.
                strBuilder = new StringBuilder(0x1000);
                lpcbData = strBuilder.Capacity;
                // A missing subkey or denied query access makes the value count as unreadable
                // without attempting the query.
                if (RegOpenKeyEx(ConvertRegistryMainkey(mainKey), subKey, ulOptions, KEY_QUERY_VALUE, out hKeyVal) != ERROR_SUCCESS)
                {
                    return false;
                }
                // ERROR_MORE_DATA still means the value exists, so the check below treats it like
                // success.
                ret = RegQueryValueEx(hKeyVal, valueName, null, out lpType, strBuilder, ref lpcbData);
                // The result is false when the query fails with anything other than
                // ERROR_MORE_DATA, when the buffer stays empty and the reported size is exactly 100,
                // or when an exception is thrown.
                if ((ret != ERROR_SUCCESS && ret != ERROR_MORE_DATA) || (lpcbData != ulOptions && strBuilder.Length == 0 && lpcbData == 100))
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                // no Win32 registry API (Mono): the managed read decides
                return true;
            }
            catch
            {
            }
            finally
            {
                // Runs on every exit, including the early returns. Any failure while clearing the
                // buffer or closing the handle is swallowed so it cannot replace the result.
                try
                {
                    strBuilder.Remove(0, strBuilder.Length);
                    strBuilder = null;
                    RegCloseKey(hKeyVal);
                }
                catch { }
            }
            // Reached only when the bare catch above swallowed an unexpected exception.
            return false;
        }

        /// <summary>
        ///  Check if registry value exsits
        /// </summary>
        /// <param name="regKey">registry key</param>
        /// <returns>true/false</returns>
        public static bool CanReadRegistryValue(RegKey regKey)
        {
            // A null RegKey is treated as an unreadable value rather than an error.
            if (regKey == null)
            {
                return false;
            }
            return CanReadRegistryValue(regKey.MainKey, regKey.SubKey, regKey.KeyName);
        }

        /// <summary>
        /// Retrieves the value associated with the specified name. 
        /// Only the name of retrieved registry key is case insensitive.
        /// </summary>
        /// <param name="mainKey">registry main key.</param>
        /// <param name="subKey">registry sub key.</param>
        /// <param name="valueName">registry key name.</param>
        public static object GetRegistryValue(Microsoft.Win32.RegistryKey mainKey, string subKey, string valueName)
        {
            // Unrecognised or null root keys resolve to HKCU through ConvertRegistryMainkey.
            UIntPtr hKeyRoot = ConvertRegistryMainkey(mainKey);
            UIntPtr keyValue = UIntPtr.Zero;
            StringBuilder strbuilder = new StringBuilder(4096);
            int length = strbuilder.Capacity;
            try
            {
                // The return code is not checked. If the open fails, the following calls work with
                // whatever handle came back, and any exception they raise ends in the null result
                // below.
                RegOpenKeyEx(hKeyRoot, subKey, 0x00000000, KEY_QUERY_VALUE, out keyValue);
                // Passing a null data buffer asks only for the value's type and size. keyType then
                // selects the buffer shape in the private GetRegistryValue, while ret and length
                // are not used further.
                Int32 ret = RegistryAPI.RegQueryValueEx(keyValue, valueName, null, out Int32 keyType, (byte[])null, ref length);
                // Returns an object whose runtime type depends on the registry type. Examples are
                // string, byte[], int, long and string[].
                return GetRegistryValue(keyValue, valueName, keyType);
            }
            catch
            {
            }
            finally
            {
                // Both handles are passed to RegCloseKey on every path, and any exception from the
                // cleanup is ignored.
                try
                {
                    strbuilder.Remove(0, strbuilder.Length);
                    strbuilder = null;
                    RegCloseKey(keyValue);
                    RegCloseKey(hKeyRoot);
                }
                catch
                {
                }
            }
            return null;
        }

        /// <summary>
        /// Enumerates all values of the specified registry key.
        /// </summary>
        /// <param name="keyRoot">HKLM, HKCR etc.</param>
        /// <param name="subKey"></param>
        public static RegKeyList GetRegistryValues(UIntPtr keyRoot, string subKey)
        {
            // Collects one RegKey per value. An empty list is returned when the key cannot be
            // opened or has no values.
            RegKeyList regKeyList = new RegKeyList();
            // The wrapper picks the registry view from the OS and process bitness, then runs this
            // callback with the opened handle.
            RegOpenKeyExWrapper(keyRoot, subKey, KEY_QUERY_VALUE, (ref UIntPtr keyValue) =>
            {
                // A zero handle means nothing usable was opened, so the callback returns and
                // leaves the list empty.
                if (keyValue == UIntPtr.Zero) return;
                int index = 0;
                int type = 0;
                // Size limits for the value-name buffer and the data buffer. RegEnumValue
                // overwrites both counts with actual sizes on each call, so they are reset after
                // every entry.
                int lengthValueName = 5000;
                int lenghtName = 255;
                StringBuilder pValueName = new StringBuilder(lengthValueName);
                StringBuilder lpData = new StringBuilder(lenghtName);
                // Enumeration walks index upward from 0 and stops at ERROR_NO_MORE_ITEMS. Only
                // lpType and the name are used from this call, and the value data is read again
                // below.
                while (keyValue != UIntPtr.Zero && RegistryAPI.RegEnumValue(keyValue, index, pValueName, ref lengthValueName, 0, ref type, lpData, ref lenghtName) != ERROR_NO_MORE_ITEMS)
                {
                    // Pumps pending Windows Forms messages between entries so a UI thread keeps
                    // responding during a long enumeration.
                    Application.DoEvents();
                    try
                    {
                        RegKey regKey = new RegKey();
                        regKey.MainKey = RegistryAPI.ConvertRegistryMainkey(keyRoot);
                        regKey.SubKey = subKey;
                        // An empty name denotes the key's default value. In that case KeyName
                        // keeps whatever the RegKey constructor assigned.
                        if (pValueName.ToString().Length > 0) regKey.KeyName = pValueName.ToString();
                        // Reads the data a second time by name through the type-specific reader,
                        // using the type this enumeration step reported.
                        regKey.KeyValue = RegistryAPI.GetRegistryValue(keyValue, regKey.KeyName, type);
                        // Maps the native type code to RegistryValueKind. REG_NONE and every type
                        // not listed, such as REG_LINK, REG_DWORD_BIG_ENDIAN or resource lists,
                        // become Unknown.
                        switch (type)
                        {
                            case REG_SZ:
                                regKey.ValueType = RegistryValueKind.String;
                                break;
                            case REG_EXPAND_SZ:
                                regKey.ValueType = RegistryValueKind.ExpandString;
                                break;
                            case REG_BINARY:
                                regKey.ValueType = RegistryValueKind.Binary;
                                break;
                            case REG_DWORD:
                                regKey.ValueType = RegistryValueKind.DWord;
                                break;
                            case REG_MULTI_SZ:
                                regKey.ValueType = RegistryValueKind.MultiString;
                                break;
                            case REG_QWORD:
                                regKey.ValueType = RegistryValueKind.QWord;
                                break;
                            case REG_NONE:
                            default:
                                regKey.ValueType = RegistryValueKind.Unknown;
                                break;
                        }
                        regKeyList.Add(regKey);
                        index++;
                        lpData.Length = 0;
                        pValueName.Length = 0;
                        // Restores the buffer sizes before the next RegEnumValue call, because the
                        // previous call shrank them to the actual lengths.
                        lengthValueName = 5000;
                        lenghtName = 255;
                    }
                    catch (Exception ex)
                    {
                        // An exception while building one entry is logged. The loop then continues
                        // without adding that entry.
                        Trace.WriteLine(null, TraceLevel.Error, "\t\tRegistryAPI.GetRegistryValues:\n" + ex);
                    }
                }
                // The callback owns the handle, so it closes it here after the loop ends.
                RegistryAPI.RegCloseKey(keyValue);
            });
            return regKeyList;
        }

        /// <summary>
        /// Reads the value with the specified name according to its registry type.
        /// </summary>
        /// <param name="hKeyVal">A handle to an open registry key.</param>
        /// <param name="valueName">The key name whose value is to be retrieved.</param>
        /// <param name="valueType">The registry type of the value.</param>
        /// <returns>The value of the key</returns>
        private static object GetRegistryValue(UIntPtr hKeyVal, string valueName, int valueType)
        {
            // length starts at 4096 and is sent as lpcbData, in bytes, for every type. Each query
            // then overwrites it with the actual data size.
            StringBuilder strbuilder = new StringBuilder(4096);
            int length = strbuilder.Capacity;
            switch (valueType)
            {
                case REG_SZ:

                    // On an ANSI system the string comes back as bytes and is decoded with
                    // Encoding.Default. The whole buffer except its last byte is decoded, not just
                    // the returned length.
                    if (systemDefaultCharSize == 1)
                    {
                        byte[] btByteArray = new byte[length];
                        RegistryAPI.RegQueryValueEx(hKeyVal, valueName, null, out valueType, btByteArray, ref length);
                        return System.Text.Encoding.Default.GetString(btByteArray, 0, btByteArray.Length - 1);
                    }
                    else
                    {
                        // Capacity is in characters and length is in bytes. This overload is
                        // ANSI-marshalled, so length characters cover the bytes passed as lpcbData.
                        StringBuilder strByteArray = new StringBuilder(length);
                        RegistryAPI.RegQueryValueEx(hKeyVal, valueName, null, out valueType, strByteArray, ref length);
                        return strByteArray.ToString();
                    }
                case REG_EXPAND_SZ:
                    if (systemDefaultCharSize == 1)
                    {
                        byte[] btByteArray = new byte[length];
                        RegistryAPI.RegQueryValueEx(hKeyVal, valueName, null, out valueType, btByteArray, ref length);
                        string unexpandedValue = System.Text.Encoding.Default.GetString(btByteArray, 0, btByteArray.Length - 1);
                        // On an ANSI system, %NAME% references in the stored text are replaced
                        // with current environment values before returning.
                        return System.Environment.ExpandEnvironmentVariables(unexpandedValue);
                    }
                    else
                    {
                        // On a Unicode system the text is returned as stored, without environment
                        // expansion.
                        StringBuilder strByteArray = new StringBuilder(length);
                        RegistryAPI.RegQueryValueEx(hKeyVal, valueName, null, out valueType, strByteArray, ref length);
                        return strByteArray.ToString();
                    }
                case REG_BINARY:
                    // On success the 4096-byte buffer is shrunk to the byte count returned. A
                    // 16-byte value yields a 16-element array. On failure the full zero-filled
                    // buffer is returned.
                    byte[] lpData = new byte[length];
                    if (RegistryAPI.RegQueryValueEx(hKeyVal, valueName, null, out valueType, lpData, ref length) == ERROR_SUCCESS)
                        Array.Resize(ref lpData, length);
                    return lpData;
                case REG_DWORD:
                    // A failed query leaves the result at 0.
                    int lpInt = 0;
                    RegistryAPI.RegQueryValueEx(hKeyVal, valueName, null, out valueType, ref lpInt, ref length);
                    return lpInt;
                case REG_MULTI_SZ:
                    // The encoding choice selects a byte buffer decoded with the default code
                    // page, or a char buffer read through the wide overload.
                    bool isUniCode = !(systemDefaultCharSize == 1);
                    var objArrayList = new List<string>();
                    int ret;
                    if (!isUniCode)
                    {
                        // Bytes are split at each zero byte over the full buffer length. A run
                        // with no terminating zero is added as the final string.
                        byte[] btByteArray = new byte[length];
                        ret = RegistryAPI.RegQueryValueEx(hKeyVal, valueName, null, out valueType, btByteArray, ref length);
                        int index = 0;
                        int btBLength = btByteArray.Length;
                        // A failed query skips the loop, leaving the list empty.
                        while ((ret == ERROR_SUCCESS) && (index < btBLength))
                        {
                            int strLen = index;
                            while ((strLen < btBLength) && (btByteArray[strLen] != 0))
                            {
                                strLen++;
                            }
                            if (strLen < btBLength)
                            {
                                if ((strLen - index) > 0)
                                {
                                    objArrayList.Add(System.Text.Encoding.Default.GetString(btByteArray, index, strLen - index));
                                }
                                else if (strLen != (btBLength - 1))
                                {
                                    objArrayList.Add(String.Empty);
                                }
                            }
                            else
                            {
                                objArrayList.Add(System.Text.Encoding.Default.GetString(btByteArray, index, btBLength - index));
                            }
                            // Moves past the zero that ended the run, to the start of the next
                            // string.
                            index = strLen + 1;
                        }
                    }//if (!isUniCode)
                    else
                    {
                        // The byte count 4096 is halved to get chars, giving 2048. After the
                        // query, length holds the returned size in bytes, so length / 2 bounds the
                        // scan.
                        char[] szByteArray = new char[length / 2];
                        ret = RegistryAPI.RegQueryValueEx(hKeyVal, valueName, null, out valueType, szByteArray, ref length);
                        int index = 0;
                        // Splits the buffer at each NUL. A run of zero length adds an empty entry
                        // unless it sits in the last slot of the returned data. With 5 chars of data
                        // "a\0b\0\0", this gives "a" and "b"; the final NUL at index 4 adds
                        // nothing.
                        int szBLength = Math.Min(szByteArray.Length, length / 2);
                        while ((ret == ERROR_SUCCESS) && (index < szBLength))
                        {
                            int strLen = index;
                            while ((strLen < szBLength) && (szByteArray[strLen] != 0))
                            {
                                strLen++;
                            }
                            if (strLen < szBLength)
                            {
                                if ((strLen - index) > 0)
                                {
                                    objArrayList.Add(new string(szByteArray, index, strLen - index));
                                }
                                else if (strLen != (szBLength - 1))
                                {
                                    objArrayList.Add(String.Empty);
                                }
                            }
                            else
                            {
                                objArrayList.Add(new string(szByteArray, index, szBLength - index));
                            }
                            index = strLen + 1;
                        }
                        return objArrayList.ToArray();
                    }
                    // The ANSI branch ends here without a return of its own, so execution reaches
                    // the null return after the switch.
                    break;

                case REG_QWORD:
                    // Reads the 64-bit value into lpInt64. A failed query leaves it at 0.
                    Int64 lpInt64 = 0;
                    RegistryAPI.RegQueryValueEx(hKeyVal, valueName, null, out valueType, ref lpInt64, ref length);
                    return lpInt64;
                // Values with no data type, and every type without a case above, produce null.
                case REG_NONE:
                default:
                    return null;
            }
            return null;
        }

        /// <summary>
        /// True when bit 0x8 of state is set. For example 9 gives true and 7 gives false.
        /// </summary>
        private static bool IsPerfDataKey(int state)
        {
            return (0 != (state & 0x8));
        }
        /// <summary>
        /// Throws the exception that matches the Win32 error code.
        /// </summary>
        /// <param name="errorCode">Win32 error code</param>
        /// <param name="str">registry key name</param>
        private static void Win32Error(int errorCode, string str)
        {
            // Every path throws, so a caller never resumes after this call.
            switch (errorCode)
            {
                case ERROR_ACCESS_DENIED:
                    // The key name is put into the message only when one is supplied.
                    if (str != null)
                        throw new UnauthorizedAccessException(
                        String.Format("UnauthorizedAccess_RegistryKeyGeneric_Key {0}", str));
                    throw new UnauthorizedAccessException();
                case ERROR_INVALID_HANDLE:
                case ERROR_MORE_DATA:
                default:
                    throw new IOException(String.Format("errorCode: {0}", errorCode));
                // ERROR_FILE_NOT_FOUND passes the Win32 code as the second IOException argument,
                // which sets the exception's HResult, and uses a fixed message.
                case 0x2: //ERROR_FILE_NOT_FOUND    
                    throw new IOException("Arg_RegKeyNotFound", errorCode);
            }
        }

        /// <summary>
        /// Convert registry main key constant of Microsoft.Win32.Registry 
        /// object to associated registry main key constant UIntPtr uint
        /// </summary>
        /// <param name="mainKey">main key constant of Microsoft.Win32.Registry object</param>
        /// <returns>associated registry main key constant uint</returns>
        public static UIntPtr ConvertRegistryMainkey(Microsoft.Win32.RegistryKey mainKey)
        {
            // HKCU is the fallback for a null key and for any key whose Name matches no predefined
            // root.
            UIntPtr ret = HKCU;
            if (mainKey == null)
            {
                return ret;
            }
            // Roots are matched by Name, compared case-insensitively and culture-invariantly, so
            // any RegistryKey whose Name equals a root's Name maps to that root.
            if (string.Equals(mainKey.Name, Microsoft.Win32.Registry.ClassesRoot.Name, StringComparison.InvariantCultureIgnoreCase))
            {
                ret = HKCR;
            }
            else if (string.Equals(mainKey.Name, Microsoft.Win32.Registry.CurrentUser.Name, StringComparison.InvariantCultureIgnoreCase))
            {
                ret = HKCU;
            }
            else if (string.Equals(mainKey.Name, Microsoft.Win32.Registry.LocalMachine.Name, StringComparison.InvariantCultureIgnoreCase))
            {
                ret = HKLM;
            }
            else if (string.Equals(mainKey.Name, Microsoft.Win32.Registry.Users.Name, StringComparison.InvariantCultureIgnoreCase))
            {
                ret = HKU;
            }
            else if (string.Equals(mainKey.Name, Microsoft.Win32.Registry.PerformanceData.Name, StringComparison.InvariantCultureIgnoreCase))
            {
                ret = HKPD;
            }
            else if (string.Equals(mainKey.Name, Microsoft.Win32.Registry.CurrentConfig.Name, StringComparison.InvariantCultureIgnoreCase))
            {
                ret = HKCC;
            }
            else if (string.Equals(mainKey.Name, Microsoft.Win32.Registry.DynData.Name, StringComparison.InvariantCultureIgnoreCase))
            {
                ret = HKDD;
            }
            else
            {
                ret = HKCU;
            }
            return ret;
        }

        /// <summary>
        /// convert registry main key constant defined in registry defined in
        /// api file to instance of Microsoft.Win32.RegistryKey
        /// </summary>
        public static Microsoft.Win32.RegistryKey ConvertRegistryMainkey(UIntPtr mainKey)
        {
            // Reverse of the RegistryKey-to-handle mapping. For example HKLM maps to
            // Registry.LocalMachine, which the other overload maps back to HKLM.
            if (HKCC == mainKey)
            {
                return Microsoft.Win32.Registry.CurrentConfig;
            }
            if (HKCR == mainKey)
            {
                return Microsoft.Win32.Registry.ClassesRoot;
            }
            else if (HKCU == mainKey)
            {
                return Microsoft.Win32.Registry.CurrentUser;
            }
            else if (HKDD == mainKey)
            {
                return Microsoft.Win32.Registry.DynData;
            }
            else if (HKLM == mainKey)
            {
                return Microsoft.Win32.Registry.LocalMachine;
            }
            else if (HKPD == mainKey)
            {
                return Microsoft.Win32.Registry.PerformanceData;
            }
            else if (HKU == mainKey)
            {
                return Microsoft.Win32.Registry.Users;
            }
            else
            {
                // Any handle that is not one of the seven predefined roots maps to CurrentUser.
                return Microsoft.Win32.Registry.CurrentUser;
            }
        }

        /// <summary>
        /// convert registry main key name to instance of Microsoft.Win32.RegistryKey
        /// </summary>
        public static Microsoft.Win32.RegistryKey ConvertRegistryMainkey(string mainKeyName)
        {
            // Matches a root name such as "HKEY_LOCAL_MACHINE" case-insensitively against the Name
            // of each predefined root.
            if (string.Equals(Microsoft.Win32.Registry.ClassesRoot.Name, mainKeyName, StringComparison.InvariantCultureIgnoreCase))
            {
                return Microsoft.Win32.Registry.ClassesRoot;
            }
            else if (string.Equals(Microsoft.Win32.Registry.CurrentConfig.Name, mainKeyName, StringComparison.InvariantCultureIgnoreCase))
            {
                return Microsoft.Win32.Registry.CurrentConfig;
            }
            else if (string.Equals(Microsoft.Win32.Registry.CurrentUser.Name, mainKeyName, StringComparison.InvariantCultureIgnoreCase))
            {
                return Microsoft.Win32.Registry.CurrentUser;
            }
            else if (string.Equals(Microsoft.Win32.Registry.DynData.Name, mainKeyName, StringComparison.InvariantCultureIgnoreCase))
            {
                return Microsoft.Win32.Registry.DynData;
            }
            else if (string.Equals(Microsoft.Win32.Registry.LocalMachine.Name, mainKeyName, StringComparison.InvariantCultureIgnoreCase))
            {
                return Microsoft.Win32.Registry.LocalMachine;
            }
            else if (string.Equals(Microsoft.Win32.Registry.PerformanceData.Name, mainKeyName, StringComparison.InvariantCultureIgnoreCase))
            {
                return Microsoft.Win32.Registry.PerformanceData;
            }
            else if (string.Equals(Microsoft.Win32.Registry.Users.Name, mainKeyName, StringComparison.InvariantCultureIgnoreCase))
            {
                return Microsoft.Win32.Registry.Users;
            }       
            else
            {
                // Unlike the other two overloads, an unmatched name gives null here rather than
                // CurrentUser.
                return null;
            }
        }

        /// <summary>
        /// Opens the specified registry key in the matching registry view and calls subMethod 
        /// with the opened key handle. The callback is responsible for closing the handle.
        /// </summary>
        /// <param name="keyRoot">HKLM, HKCR etc.</param>
        /// <param name="subKey"></param>
        /// <param name="samDesired">desired access</param>
        /// <param name="subMethod"></param>
        public static void RegOpenKeyExWrapper(UIntPtr keyRoot, string subKey, int samDesired, ActionRef<UIntPtr> subMethod)
        {
            // The return code of RegOpenKeyEx is not passed on, so the callback sees only the
            // handle and must handle a failed open itself.
            UIntPtr keyValue;
            // Windows.Is64Bit decides whether a view flag is added. Without it the key is opened
            // in the process's own view.
            if (Windows.Is64Bit)
            {
                if (IntPtr.Size == 8)
                {
                    // A 64-bit process on a 64-bit system adds KEY_WOW64_32KEY, so it opens the
                    // key in the 32-bit registry view.
                    RegOpenKeyEx(keyRoot, subKey, 0, samDesired | KEY_WOW64_32KEY, out keyValue);
                    subMethod(ref keyValue);
                }
                //32bit on 64bit windows
                else if (IntPtr.Size == 4)
                {
                    // A 32-bit process on a 64-bit system adds KEY_WOW64_64KEY, so it opens the
                    // key in the 64-bit view.
                    RegOpenKeyEx(keyRoot, subKey, 0, samDesired | KEY_WOW64_64KEY, out keyValue);
                    subMethod(ref keyValue);
                }
            }
            else
            {
                // When Windows.Is64Bit is false the key is opened with only the requested access.
                RegOpenKeyEx(keyRoot, subKey, 0, samDesired, out keyValue);
                subMethod(ref keyValue);
            }
        }
    }
}
