/*
 * Passes the recovery-mode device behind a device notification to event handlers. Only code inside
 * the library can create it or read the device.
 */
using System;

namespace Evrefen.IPhoneLib
{
	public class DeviceNotificationEventArgs : EventArgs
	{
		AMRecoveryDevice _device;	
		internal DeviceNotificationEventArgs(AMRecoveryDevice device)
		{
			_device = device;
		}
		
		internal AMRecoveryDevice Device{get{return _device;}}
	}
}
