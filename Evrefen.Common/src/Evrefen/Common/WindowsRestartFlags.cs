/*
 * Uint codes: LogOff is 0, and the others are single bits 1, 2, 8 and 0x40.
 */
using System;

namespace Evrefen.Common
{
    [Serializable]
    public enum WindowsRestartFlags : uint
    {
        LogOff = 0x0,
        PowerOff = 0x8,
        RestartApplication = 0x40,
        Reboot = 0x2,
        Shutdown = 0x1
    }
}
