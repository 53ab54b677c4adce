/*
 * Carries a device notification's message and its raw unmanaged device pointer, both copied from
 * an AMDeviceNotificationCallbackInfo, to event handlers as read-only properties.
 */
using System;

namespace Evrefen.IPhoneLib
{
	public class ConnectEventArgs : EventArgs
    {
		private unsafe void* _device;
		private NotificationMessage _message;

		internal unsafe ConnectEventArgs(AMDeviceNotificationCallbackInfo cbi)
		{
			_message = cbi.Message;
			_device = cbi.dev;
		}

		public unsafe void* Device
        { 
			get
			{ 
				return _device;
			}
		}

		public NotificationMessage Message
		{ 
			get
			{ 
				return _message;
			}
		}
	}
}
