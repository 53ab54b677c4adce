using System;

namespace Evrefen.SysBackup
{
    /// <summary>
    /// Aufzählung der gültigen Profilversionen.
    /// </summary>
    [Serializable]
    public enum ProfileVersionType 
    : byte
    {
        /// <summary>
        /// 1.Version
        /// </summary>
        Version1 = 0
    }
}
