/*
 * Unknown is 0 and the default; Bit64 is 1 and Bit32 is 2.
 */
using System;

namespace Evrefen.Common
{
    [Serializable]
    public enum WindowsSystemType : byte
    {
        Unknown,
        Bit64,
        Bit32
    }
}
