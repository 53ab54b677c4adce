/*
 * Mirrors a packed native structure with sequential layout and Pack = 1: a raw device pointer
 * comes first, the notification message follows it directly, and dev returns that pointer
 * read-only.
 */
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Security.Permissions;
using Microsoft.Win32;

namespace Evrefen.IPhoneLib
{
    #region PInvoke

    [StructLayout (LayoutKind.Sequential, Pack = 1)]
    internal unsafe struct AMDeviceNotificationCallbackInfo 	
    {
        internal unsafe void* _dev_ptr;        
 		
        public NotificationMessage Message;
        public unsafe void* dev { get { return _dev_ptr; } }
    }

    

    #endregion
}
