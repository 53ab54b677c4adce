using System;

namespace Evrefen.IPhoneLib
{
	/// <summary>
	/// Exception class which handle iPhone transfer exceptions.
	/// </summary>
    [Serializable]
    public class TransferException : Exception
	{
		/// <summary>
		/// The actual file which failed to copy/transfer.
		/// </summary>
		public string File { get; set; }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="file"><seealso cref="TransferException.File"/></param>
		/// <param name="message"><seealso cref="Exception.Message"/></param>
		/// <param name="ex"><seealso cref="Exception.Exception"/></param>
		public TransferException(string file, string message, Exception ex)
			: base(message, ex)
		{
			// Keeps the failing path next to the exception, so one failed file can be reported
			// without stopping the whole result list.
			File = file;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="file"><seealso cref="TransferException.File"/></param>
		/// <param name="ex"><seealso cref="Exception.Exception"/></param>
		public TransferException(string file, Exception ex)
			: base(ex == null ? null : ex.Message, ex)
		{
			// The inner exception's message is reused; callers pass null for a file that simply
			// failed.
			File = file;
		}
	}
}
