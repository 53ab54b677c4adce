/*
 * Log.Save asks ShowError whether an exception gets an error dialog.
 */
using System;

namespace Evrefen.Common.Logging
{
	public interface IExceptionChecker
	{
		bool ShowError(Log log, Exception ex);
	}
}
