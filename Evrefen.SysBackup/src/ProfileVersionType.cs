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
        Version1 = 0,
        /// <summary>
        /// Profiles of the 2007 program generation
        /// </summary>
        System2007 = 1
    }
}
