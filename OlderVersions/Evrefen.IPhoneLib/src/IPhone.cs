/*
 * Declares the device notification kinds, the connect event handler type, and two Cdecl callback
 * delegates through which native code can call into managed code.
 */
using System.Runtime.InteropServices;
using System.Xml.Xsl;
using System.Security.Cryptography;
using System.Data.SQLite;
using System.Net.Mail;

using Evrefen.Serialization;
using Evrefen.Common;
using Evrefen.Serialization.Helper;
using Evrefen.Serialization.Attributes;
using Evrefen.Util.ConvertHelpers;
using Evrefen.Util;
using Evrefen.Serialization.Runtime;
using Evrefen.Serialization.Runtime.Configuration;
using Evrefen.Serialization.Runtime.MetaData;
using Microsoft.VisualBasic;
using ID3;
using Evrefen.Serialization.DataAccess;
using Evrefen.Util.AppInfo;

namespace Evrefen.IPhoneLib
{
    /// <summary>
    /// Values start at 1, so a default of zero matches no named kind.
    /// </summary>
    public enum NotificationMessage { Connected = 1, Disconnected = 2, Unknown = 3 }
    

    public delegate void ConnectEventHandler(object sender, ConnectEventArgs args);

    /// <summary>
    /// Cdecl must match the native caller; the struct is passed by reference.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void DeviceNotificationCallback(ref AMDeviceNotificationCallbackInfo callback_info);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void DeviceRestoreNotificationCallback(ref AMRecoveryDevice callback_info);
}
