using System;

namespace Evrefen.IDeviceManager.Media
{
	/// <summary>
	/// Contains information about an error encountered while using the MCI.
	/// See http://msdn2.microsoft.com/en-us/library/ms709661.aspx for a 
	/// list of all error codes.
	/// </summary>
	public class MCIErrorEventArgs : EventArgs
	{
		/// <summary>
		/// Contains the error code returned from the low-level Windows API.
		/// </summary>
		public readonly long ErrorCode;
		
		/// <summary>
		/// Contains the error message text.
		/// </summary>
		public readonly string ErrorDescription;

		/// <summary>
		/// Initializes a new instance of the <see cref="MCIErrorEventArgs" /> class.
		/// </summary>
		/// <param name="err">A numeric value representing the error.</param>
		/// <param name="errorDescription">A string containing the error message.</param>
		public MCIErrorEventArgs(long err, string errorDescription)
		{
			// ErrorCode holds the raw MCI error number, which Interop.MCIGetErrorString can turn
			// back into text.
			this.ErrorCode = err;
			this.ErrorDescription = errorDescription;
		}
	}
}
