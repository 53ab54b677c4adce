/*
 * Carries an MCI error code and its description to error handlers; both values are fixed at
 * construction.
 */
using System;

namespace Evrefen.IPhoneExplorer.Media
{
	public class MCIErrorEventArgs : EventArgs
	{
		public readonly long ErrorCode;
		public readonly string ErrorDescription;
		public MCIErrorEventArgs(long err, string errorDescription)
		{ 
			ErrorCode = err;
			ErrorDescription = errorDescription;
		}
	}
}
