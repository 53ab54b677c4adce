using System;
using System.Threading;

namespace Evrefen.Common.Logging
{
	/// <summary>
	/// Exception checker the programs hand to LogConfig: every logged error or warning with an
	/// exception shows the error dialog, except a thread that is being aborted (a download or
	/// form thread ended on exit).
	/// </summary>
	public class LogManagerExceptionChecker : IExceptionChecker
	{
		public bool ShowError(Log log, Exception ex)
		{
			return !(ex is ThreadAbortException);
		}
	}
}
