using System;
using System.Collections;
using System.IO;
using System.ComponentModel;
using Evrefen.Common.GetLicense;
using Evrefen.Common;

namespace Evrefen.Common.Logging
{
	/// <summary>
	/// Summary description for LogManager.
	/// </summary>
	[LicenseProvider(typeof(EvrefenLicenseProvider))]
	public class LogManager
	{
		#region Variable declaration
		private const string PROTOKOLLFILE = "protokoll.txt";
		/// <summary>
		/// Single shared instance. The Config overloads create it, and GetLogger fails until one of
		/// them has run.
		/// </summary>
		private static LogManager _logmanager;
		private EvrefenLicense _license;
		private LogConfig _logconfig = null;
		private StreamWriter _outstream;
		private Queue _queue;
		#endregion
		#region constructor & destructor
		/// <summary>
		/// Constructor of the class
		/// </summary>
		public LogManager()
		{
			// Throws a LicenseException when the license provider rejects this type.
			this._license = (EvrefenLicense)LicenseManager.Validate(this.GetType(), this);
		}
		/// <summary>
		/// Desctructor of the class.
		/// </summary>
		~LogManager()
		{
			try
			{
				// A Logger is built only so that its Dispose can release the shared stream and
				// queue.
				Logger logger = new Logger(this._logconfig, this._outstream, ref this._queue, this.GetType());
				logger.Dispose();
				logger = null;
				this._license = null;
			}
			catch{}
		}
		#endregion
		#region Static Functions
		/// <summary>
		/// Configures the log manager with a log configuration class.
		/// </summary>
		/// <param name="config">the log configuration class</param>
		public static void Config(LogConfig config)
		{
			if (_logmanager == null)
			{
				_logmanager = new LogManager();
			}
			_logmanager._logconfig = config;
			_logmanager.CreateOutputStream();
		}
		/// <summary>
		/// Configures the logging manager.
		/// </summary>
		/// <param name="settingsFilePath">the physical path of the setting file.</param>
		/// <param name="logFileName">the name of the logging file.</param>
		public static void Config(string settingsFilePath, string logFileName)
		{
			// A null path is rejected here. A path without a backslash makes LastIndexOf return
			// -1, and Substring then throws.
			if (settingsFilePath == null)
			{
				throw new NullReferenceException("The variable configPath is null. Please give the variable a correct path.");
			}
			if (_logmanager == null)
			{
				_logmanager = new LogManager();
			}
			LogConfig config = new LogConfig();
			// For "C:\cfg\protokoll.xml" the folder is "C:\cfg" and the file is "protokoll.xml";
			// LogPath adds the trailing backslash.
			config.LogPath = settingsFilePath.Substring(0, settingsFilePath.LastIndexOf('\\'));
			config.LogSettingsFile = settingsFilePath.Substring(settingsFilePath.LastIndexOf('\\')+1);
			config.LogFile = logFileName;
			_logmanager._logconfig = config;
			_logmanager.CreateOutputStream();
		}
		/// <summary>
		/// Configures the logging manager.
		/// </summary>
		/// <param name="settingsPath">the path of the setting file.</param>
		/// <param name="settingsFile">the name of the setting file.</param>
		/// <param name="logFileName">the name of the logging file.</param>
		public static void Config(string settingsPath, string settingsFile, string logFileName)
		{
			if (settingsPath == null)
			{
				throw new NullReferenceException("The variable settingsPath is null. Please give the variable a correct path.");
			}
			if (settingsFile == null)
			{
				throw new NullReferenceException("The variable settingsFile is null. Please give the variable a file name.");
			}
			if (_logmanager == null)
			{
				_logmanager = new LogManager();
			}
			LogConfig config = new LogConfig();
			// A trailing backslash is added only if it is missing: "C:\cfg" becomes "C:\cfg\",
			// while "C:\cfg\" stays as it is.
			if (settingsPath.LastIndexOf('\\') != settingsPath.Length-1)
			{
				config.LogPath = settingsPath + @"\";
			}
			else
			{
				config.LogPath = settingsPath;
			}
			config.LogSettingsFile = settingsFile;
			config.LogFile = logFileName;
			_logmanager._logconfig = config;
			_logmanager.CreateOutputStream();
		}
		#endregion
		#region private functions
		/// <summary>
		/// Creates the output stream to the logging file.
		/// </summary>
		private void CreateOutputStream()
		{
			// All errors are swallowed, so a failed configuration leaves the stream null, or the
			// old one already closed, without telling the caller.
			try
			{
				// ReadConfig runs before the stream is opened, because it fills in the log file
				// name, path and encoding used below.
				this._logconfig.ReadConfig();
				try
				{
					if (this._outstream != null)
					{
						this._outstream.Close();
						this._outstream = null;
					}
				}
				catch{}
				// A new queue replaces the old one; loggers created earlier keep their reference
				// to the old queue and stream.
				this._queue = new Queue();
				this._outstream = new StreamWriter(this._logconfig.LogFilePath, true, this._logconfig.FileEncoding);	
			}
			catch{}
		}
		#endregion
		#region public functions
		/// <summary>
		/// gets the log class of the type objectType.
		/// </summary>
		/// <param name="objectType"></param>
		/// <returns></returns>
		public static Log GetLogger(Type objectType)
		{
			// Throws NullReferenceException if no Config overload has run yet. Every call creates
			// a new Log over the shared stream and queue.
			return new Log(new Logger(_logmanager._logconfig, _logmanager._outstream, ref _logmanager._queue, objectType));
		}
		#endregion
	
	}
}
