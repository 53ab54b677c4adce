/*
 * Holds the shared state for a custom background worker. Derived classes supply the worker body
 * and the progress and completion callbacks. The constructor wraps each callback once as a
 * SendOrPostCallback for use with the AsyncOperation.
 */
using System.Security.Permissions;
using System.Threading;

namespace System.ComponentModel
{
	public abstract class BackgroundWorkerBase
	{
		public const int MINPROGRESS = 0;
		public const int MAXPROGRESS = 100;

		protected AsyncOperation _asyncOperation;
		protected readonly SendOrPostCallback _operationCompleted;
		protected readonly SendOrPostCallback _progressReporter;

		protected abstract void ProgressReporter(object state);
		protected abstract void AsyncOperationCompleted(object state);
		protected abstract void WorkerThreadStart();

		public bool CancellationPending { get; protected set; } = false;
		public bool IsBusy { get; protected set; } = false;
		public bool WorkerReportsProgress { get; set; } = true;
		public bool WorkerSupportsCancellation { get; set; } = true;


		protected BackgroundWorkerBase()
		{
			_operationCompleted = this.AsyncOperationCompleted;
			_progressReporter = this.ProgressReporter;
		}
		
		/// <summary>
		/// This method only sets the flag, and the worker body must poll CancellationPending.
		/// Nothing here clears the flag. It returns false when cancellation is not supported.
		/// </summary>
		public bool CancelAsync()
		{
			if (!WorkerSupportsCancellation)
				return false;

			CancellationPending = true;
			return true;
		}
	}
}
