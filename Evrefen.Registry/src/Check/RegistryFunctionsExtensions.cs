using Evrefen.Common.RegistryLib;
using Microsoft.Win32;

namespace Evrefen.Registry.Check
{
    /// <summary>
    /// The shorter RegistryFunctions calls the checks make: read-only access, and for values of a
    /// key its subkeys included unless told otherwise.
    /// </summary>
    internal static class RegistryFunctionsExtensions
    {
        /// <summary>
        /// Reads with an empty value name, which in the registry names the key's default value.
        /// </summary>
        internal static object GetRegistryValue(this RegistryFunctions regFunc, RegistryKey mainKey, string subKey)
        {
            return regFunc.GetRegistryValue(mainKey, subKey, string.Empty);
        }

        /// <summary>
        /// Includes subkeys. Every overload here passes false as the last argument, as the class
        /// states.
        /// </summary>
        internal static RegKeyList GetRegistryValues(this RegistryFunctions regFunc, RegistryKey mainKey, string subKey)
        {
            return regFunc.GetRegistryValues(mainKey, subKey, true, false);
        }

        /// <summary>
        /// Same as the overload above, but the caller decides about subkeys.
        /// </summary>
        internal static RegKeyList GetRegistryValues(this RegistryFunctions regFunc, RegistryKey mainKey, string subKey, bool getSubKeys)
        {
            return regFunc.GetRegistryValues(mainKey, subKey, getSubKeys, false);
        }

        internal static RegKeyList GetRegistrySubKeyNamesList(this RegistryFunctions regFunc, RegistryKey mainKey, string subKey, bool getSubKeys)
        {
            return regFunc.GetRegistrySubKeyNamesList(mainKey, subKey, getSubKeys, false);
        }

        internal static string[] GetRegistrySubKeyNames(this RegistryFunctions regFunc, RegistryKey mainKey, string subKey)
        {
            return regFunc.GetRegistrySubKeyNames(mainKey, subKey, false);
        }

        internal static string[] GetRegistryValueNames(this RegistryFunctions regFunc, RegistryKey mainKey, string subKey)
        {
            return regFunc.GetRegistryValueNames(mainKey, subKey, false);
        }

        /// <summary>
        /// stringInKey, minDepth and maxDepth are passed on unchanged.
        /// </summary>
        internal static RegKeyList GetRegistrySubKeyNames(this RegistryFunctions regFunc, RegistryKey mainKey, string subKey, bool getSubKeys, string stringInKey, int minDepth, int maxDepth)
        {
            return regFunc.GetRegistrySubKeyNames(mainKey, subKey, getSubKeys, stringInKey, minDepth, maxDepth, false);
        }
    }
}
