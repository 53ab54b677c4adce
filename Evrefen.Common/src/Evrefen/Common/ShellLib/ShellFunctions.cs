using System;

namespace Evrefen.Common.ShellLib
{
    public static class ShellFunctions
    {
        /// <summary>
        /// Path of a special folder. The CSIDL values are those of Environment.SpecialFolder.
        /// </summary>
        public static string GetSpecialFolderPath(ShellApi.CSIDL csidl)
        {
            return Environment.GetFolderPath((Environment.SpecialFolder)(int)csidl);
        }
    }
}
