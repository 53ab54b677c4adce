/*
 * Numbers the applet messages from 1, so GetCount is 2 and NewInquire is 8.
 */
using System;

namespace Evrefen.Common.ControlPanel
{
    [Serializable]
    public enum AppletMessages : byte
    {
        Initialize = 1,
        GetCount,
        Inquire,
        Select,
        DoubleClick,
        Stop,
        Exit,
        NewInquire
    }
}
