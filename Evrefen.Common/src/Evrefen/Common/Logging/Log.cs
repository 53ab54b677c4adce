using System;
using Evrefen.Common.GetLicense;
using System.ComponentModel;
using Evrefen.Common.Forms;

namespace Evrefen.Common.Logging
{
	/// <summary>
	/// Summary description for Log.
	/// </summary>
	[LicenseProvider(typeof(EvrefenLicenseProvider))]
	[Obsolete("Please use the Evrefen.Common.Trace class to log system errors and informations.")]
	public sealed class Log
	{
		/// <summary>
		/// The Log class forwards to a Logger that is shared through LogManager.
		/// </summary>
		private Logger _logger;
		private EvrefenLicense _license;

		/// <summary>
		/// Returns a boolean value that shows if logging debug is enabled.
		/// </summary>
		public bool IsDebugEnabled
		{
			// Each level check is decided by the Logger from the configured level.
			get{return this._logger.IsDebugEnabled;}
		}
		/// <summary>
		/// Returns a boolean value that shows if logging information is enabled.
		/// </summary>
		public bool IsInfoEnabled
		{
			get{return this._logger.IsInfoEnabled;}
		}
		/// <summary>
		/// Returns a boolean value that shows if logging warnings is enabled.
		/// </summary>
		public bool IsWarnEnabled
		{
			get{return this._logger.IsWarnEnabled;}
		}
		/// <summary>
		/// Returns a boolean value that shows if logging errors is enabled.
		/// </summary>
		public bool IsErrorEnabled
		{
			get{ return this._logger.IsErrorEnabled;}
		}
		/// <summary>
		/// Returns a boolean value that shows if logging fatal errors is enabled.
		/// </summary>
		public bool IsFatalEnabled
		{
			get{return this._logger.IsFatalEnabled;}
		}
		/// <summary>
		/// gets the logging level.
		/// </summary>
		public Level LogLevel
		{
			get{return this._logger.LogLevel;}
			// The setter is empty; assigning LogLevel has no effect. Use LogConfig.SetLogLevel
			// instead.
			set
			{
			}
		}
#region Constructor & Destructor
		/// <summary>
		/// initializes the class
		/// </summary>
		/// <param name="logger">the logger class</param>
		internal Log(Logger logger)
		{
			this._logger = logger;
		}
		/// <summary>
		/// Destructor of the log class.
		/// </summary>
		~Log()
		{
			// Dispose runs from the finalizer, so it must not touch other managed objects that may
			// already be finalized; it only clears references and releases the license.
			Dispose(true);
		}
		/// <summary>
		/// releases the license and the logger.
		/// </summary>
		/// <param name="disposing"></param>
		private void Dispose(bool disposing)
		{
			try
			{
				if(this._license != null)
				{
					this._license.Dispose();
					this._license = null;
				}
				this._logger = null;
			}
			catch{}
		}
#endregion
#region Write logging output

		[Obsolete("Nutze die Klasse Evrefen.Common.Trace, um Fehlermeldungen anzuzeigen und in eine Logdatei zu schreiben.")]
		public void PermanentLog(object Message)
		{
			PermanentLog(Message, null);
		}

		[Obsolete("Nutze die Klasse Evrefen.Common.Trace, um Fehlermeldungen anzuzeigen und in eine Logdatei zu schreiben.")]
		public void PermanentLog(object Message, Exception ex)
		{
			// Always logged at Info, so the entry is suppressed when the configured level is above
			// INFO.
			if (ex != null)
			{
				this._logger.Info(Message, ex);
			}
			else
			{
				this._logger.Info(Message);
			}
			// Verbose level, so Save never shows a dialog for permanent log entries.
			Save(Message, ex, System.Diagnostics.TraceLevel.Verbose);
		}
		/// <summary>
		/// Logs debug messages.
		/// </summary>
		/// <param name="Message">the message to log</param>
		[Obsolete("Nutze die Klasse Evrefen.Common.Trace, um Fehlermeldungen anzuzeigen und in eine Logdatei zu schreiben.")]
		public void Debug(object Message)
		{
			Debug(Message, null);
		}
		/// <summary>
		/// Logs debug messages.
		/// </summary>
		/// <param name="Message">the message to log</param>
		/// <param name="ex">the exception to log</param>
		[Obsolete("Nutze die Klasse Evrefen.Common.Trace, um Fehlermeldungen anzuzeigen und in eine Logdatei zu schreiben.")]
		public void Debug(object Message, Exception ex)
		{
			// Messages are dropped, and no dialog is shown, while the level is disabled.
			if (IsDebugEnabled)
			{
				if (ex != null)
				{
					this._logger.Debug(Message, ex);
				}
				else
				{
					this._logger.Debug(Message);
				}
				Save(Message, ex, System.Diagnostics.TraceLevel.Verbose);
			}
		}
		/// <summary>
		/// Logs information messages.
		/// </summary>
		/// <param name="Message">the message to log</param>
		[Obsolete("Nutze die Klasse Evrefen.Common.Trace, um Fehlermeldungen anzuzeigen und in eine Logdatei zu schreiben.")]
		public void Info(object Message)
		{
			Info(Message, null);
		}
		/// <summary>
		/// Logs information messages.
		/// </summary>
		/// <param name="Message">the message to log</param>
		/// <param name="ex">the exception to log</param>
		[Obsolete("Nutze die Klasse Evrefen.Common.Trace, um Fehlermeldungen anzuzeigen und in eine Logdatei zu schreiben.")]
		public void Info(object Message, Exception ex)
		{
			if (IsInfoEnabled)
			{
				if (ex != null)
				{
					this._logger.Info(Message, ex);
				}
				else
				{
					this._logger.Info(Message);
				}
				Save(Message, ex, System.Diagnostics.TraceLevel.Info);
			}
		}
		/// <summary>
		/// Logs warning messages.
		/// </summary>
		/// <param name="Message">the message to log</param>
		[Obsolete("Nutze die Klasse Evrefen.Common.Trace, um Fehlermeldungen anzuzeigen und in eine Logdatei zu schreiben.")]
		public void Warn(object Message)
		{
			Warn(Message, null);
		}
		/// <summary>
		/// Logs warning messages.
		/// </summary>
		/// <param name="Message">the message to log</param>
		/// <param name="ex">the exception to log</param>
		[Obsolete("Nutze die Klasse Evrefen.Common.Trace, um Fehlermeldungen anzuzeigen und in eine Logdatei zu schreiben.")]
		public void Warn(object Message, Exception ex)
		{
			if(IsWarnEnabled)
			{
				if (ex != null)
				{
					this._logger.Warn(Message, ex);
				}
				else
				{
					this._logger.Warn(Message);
				}
				Save(Message, ex, System.Diagnostics.TraceLevel.Warning);
			}
		}
		/// <summary>
		/// Logs error messages.
		/// </summary>
		/// <param name="Message">the message to log</param>
		[Obsolete("Nutze die Klasse Evrefen.Common.Trace, um Fehlermeldungen anzuzeigen und in eine Logdatei zu schreiben.")]
		public void Error(object Message)
		{
			Error(Message, null);
		}
		/// <summary>
		/// Logs serious error messages.
		/// </summary>
		/// <param name="Message">the error message to log</param>
		/// <param name="ex">the exception to log</param> 
		[Obsolete("Nutze die Klasse Evrefen.Common.Trace, um Fehlermeldungen anzuzeigen und in eine Logdatei zu schreiben.")]
		public void Error(object Message, Exception ex)
		{
			if (IsErrorEnabled)
			{
				if (ex != null)
				{
					this._logger.Error(Message, ex);
				}
				else
				{
					this._logger.Error(Message);
				}
				Save(Message, ex, System.Diagnostics.TraceLevel.Error);
			}
		}
		/// <summary>
		/// Logs critical errors.
		/// </summary>
		/// <param name="Message">the message to log</param>
		[Obsolete("Nutze die Klasse Evrefen.Common.Trace, um Fehlermeldungen anzuzeigen und in eine Logdatei zu schreiben.")]
		public void Fatal(object Message)
		{
			Fatal(Message, null);
		}
		/// <summary>
		/// Logs critical errors.
		/// </summary>
		/// <param name="Message">the message to log</param>
		/// <param name="ex">the exception to log</param>
		[Obsolete("Nutze die Klasse Evrefen.Common.Trace, um Fehlermeldungen anzuzeigen und in eine Logdatei zu schreiben.")]
		public void Fatal(object Message, Exception ex)
		{
			if (IsFatalEnabled)
			{
				if (ex != null)
				{
					this._logger.Fatal(Message, ex);
				}
				else
				{
					this._logger.Fatal(Message);
				}
				// Fatal is mapped to TraceLevel.Error, so it can show the error dialog like Error
				// does.
				Save(Message, ex, System.Diagnostics.TraceLevel.Error);
			}
		}
		/// <summary>
		/// Shows the error dialog only when an exception is given, the level is Error or Warning,
		/// and the configured checker agrees.
		/// </summary>
		private void Save(object message, Exception ex, System.Diagnostics.TraceLevel level)
		{
			try
			{
				if (ex != null && 
					(level == System.Diagnostics.TraceLevel.Error || level == System.Diagnostics.TraceLevel.Error || level == System.Diagnostics.TraceLevel.Warning))
				{
					// A null ExceptionChecker throws here; the empty catch turns that into no
					// dialog.
					if (this._logger.ExceptionChecker.ShowError(this, ex))
					{
						FormShowError frmShowError = new FormShowError();
						frmShowError.ShowDialog(null, ex);
					}
				}
			}
			catch
			{
			}
		}
#endregion
	}
}
