using System;
using System.Collections;
using System.IO;
using System.Timers;

namespace Evrefen.Common.Logging {
    /// <summary>
    /// <para>
    /// 	Logger Implementation.
    /// </para>
    /// </summary>
    [Obsolete("Please use the Evrefen.Common.Trace class to log system errors and informations.")]
    internal sealed class Logger : IDisposable {
        # region Private Member Variables

        private LogConfig _logconfig;
        private StreamWriter _outstream;
        private Type _type;
        private Queue _queue;

        private System.Timers.Timer _writelog;

        #endregion Private Member Variables

        #region Internal Properties

        ///	<summary>
        ///		Gets whether a specific level is enabled for logging. Debug messages will be logged.
        ///	</summary>
        ///	<returns>
        ///		true, if debug messages will be logged
        ///	</returns>
        internal bool IsDebugEnabled {
            get {
                return _logconfig.LogLevel == Level.ALL;
            }
        }

        ///	<summary>
        ///		Gets whether a specific level is enabled for logging. Info messages will be logged.
        ///	</summary>
        ///	<returns>
        ///		true, if info messages will be logged
        ///	</returns>
        internal bool IsInfoEnabled {
            get {
                return _logconfig.LogLevel == Level.ALL || _logconfig.LogLevel == Level.INFO;
            }
        }

        ///	<summary>
        ///		Gets whether a specific level is enabled for logging. Warn  messages will be logged.
        ///	</summary>
        ///	<returns>
        ///		true, if warn messages will be logged
        ///	</returns>
        internal bool IsWarnEnabled {
            get {
                // Each check lists the configured levels that enable it. A new level must be added
                // to every list it should turn on.
                return _logconfig.LogLevel == Level.ALL || _logconfig.LogLevel == Level.INFO ||
                       _logconfig.LogLevel == Level.WARN;
            }
        }

        ///	<summary>
        ///		Gets whether a specific level is enabled for logging. Error messages will be logged.
        ///	</summary>
        ///	<returns>
        ///		true, if error messages will be logged
        ///	</returns>
        internal bool IsErrorEnabled {
            get {
                return _logconfig.LogLevel == Level.ALL || _logconfig.LogLevel == Level.INFO ||
                       _logconfig.LogLevel == Level.WARN || _logconfig.LogLevel == Level.ERROR;
            }
        }

        ///	<summary>
        ///		Gets whether a specific level is enabled for logging. Fatal messages will be logged.
        ///	</summary>
        ///	<returns>
        ///		true, if fatal messages will be logged
        ///	</returns>
        internal bool IsFatalEnabled {
            get {
                return _logconfig.LogLevel == Level.ALL || _logconfig.LogLevel == Level.INFO ||
                       _logconfig.LogLevel == Level.WARN || _logconfig.LogLevel == Level.ERROR ||
                       _logconfig.LogLevel == Level.FATAL;
            }
        }

        ///	<summary>
        ///		Gets the log level.
        ///	</summary>
        ///	<returns>
        ///		The log level.
        ///	</returns>
        [Obsolete("Please use the Evrefen.Common.Trace class to log system errors and informations.")]
        internal Level LogLevel {
            get { return _logconfig.LogLevel; }
        }

        ///	<summary>
        ///		Gets the exception checker.
        ///	</summary>
        ///	<returns>
        ///		The exception checker.
        ///	</returns>
        internal IExceptionChecker ExceptionChecker {
            get { return _logconfig.ExceptionChecker; }
        }

        #endregion Internal Properties

        #region Constructors

        ///	<summary>
        ///		Initialize the log instance.
        ///	</summary>
        ///	<param name="logConfig">
        ///		The log configuration.
        ///	</param>
        ///	<param name="outStream">
        ///		The stream object to write out to.
        ///	</param>
        ///	<param name="queue">
        ///		Queue for cache.
        ///	</param>
        ///	<param name="type">
        ///		The class type.
        ///	</param>
        internal Logger(LogConfig logConfig, StreamWriter outStream, ref Queue queue, Type type) {
            _logconfig = logConfig;
            _outstream = outStream;
            _type = type;
            _queue = queue;
            // Interval of 2000 ms. Elapsed is raised on a thread-pool thread, not on the caller's
            // thread.
            _writelog = new System.Timers.Timer(2000);
            _writelog.Enabled = true;
            _writelog.Elapsed += _writelog_Elapsed;
            _writelog.Start();
        }

        #endregion Constructors

        #region Destructors

        ///	<summary>
        ///		Frees resources associated with this object.
        ///	</summary>
        ///	<remarks>
        ///		Destructor
        ///	</remarks>
        ~Logger() {
            Dispose();
        }

        #endregion Destructors

        #region Dispose

        ///	<summary>
        ///		Frees resources associated with this object.
        ///	</summary>
        public void Dispose() {
            // Fields are nulled and null-checked, so repeated calls, including the one from the
            // finalizer, do no further work.
            try {
                if (_writelog != null) {
                    // The timer is stopped before the final flush, so no new ticks start after
                    // this point.
                    _writelog.Stop();
                    _writelog.Enabled = false;
                }
                _writelog = null;
                // Pending entries are flushed before the stream is closed and the queue is
                // cleared; reversing this would lose them.
                PrintValues();
                if (_outstream != null) _outstream.Close();
                _outstream = null;
                _logconfig = null;
                // This clears the queue object supplied by the caller, not a copy.
                if (_queue != null) _queue.Clear();
                _queue = null;
            } catch {
            }
        } //end of Dispose

        #endregion Dispose

        #region Internal Methods

        ///	<summary>	
        ///		Log a message with the Debug level.
        ///	</summary>
        ///	<param name="message">
        ///		The message to log.
        ///	</param>
        internal void Debug(object message) {
            WriteLog(message, null, Level.DEBUG);
        }

        ///	<summary>	
        ///		Log a message and exception with the Debug level.
        ///	</summary>
        ///	<param name="message">
        ///		The message to log.
        ///	</param>
        ///	<param name="ex">
        ///		The Exception message to log.
        ///	</param>
        internal void Debug(object message, Exception ex) {
            WriteLog(message, ex, Level.DEBUG);
        }

        ///	<summary>	
        ///		Log a message with the Info level.
        ///	</summary>
        ///	<param name="message">
        ///		The message to log.
        ///	</param>
        internal void Info(object message) {
            WriteLog(message, null, Level.INFO);
        }

        ///	<summary>	
        ///		Log a message and exception with the Info level.
        ///	</summary>
        ///	<param name="message">
        ///		The message to log.
        ///	</param>
        ///	<param name="ex">
        ///		The Exception message to log.
        ///	</param>
        internal void Info(object message, Exception ex) {
            WriteLog(message, ex, Level.INFO);
        }

        ///	<summary>	
        ///		Log a message with the Warn level.
        ///	</summary>
        ///	<param name="message">
        ///		The message to log.
        ///	</param>
        internal void Warn(object message) {
            WriteLog(message, null, Level.WARN);
        }


        ///	<summary>	
        ///		Log a message and exception with the Warn level.
        ///	</summary>
        ///	<param name="message">
        ///		The message to log.
        ///	</param>
        ///	<param name="ex">
        ///		The Exception message to log.
        ///	</param>
        internal void Warn(object message, Exception ex) {
            WriteLog(message, ex, Level.WARN);
        }


        ///	<summary>	
        ///		Log a message with the Error level.
        ///	</summary>
        ///	<param name="message">
        ///		The message to log.
        ///	</param>
        internal void Error(object message) {
            WriteLog(message, null, Level.ERROR);
        }

        ///	<summary>	
        ///		Log a message and exception with the Error level.
        ///	</summary>
        ///	<param name="message">
        ///		The message to log.
        ///	</param>
        ///	<param name="ex">
        ///		The Exception message to log.
        ///	</param>
        internal void Error(object message, Exception ex) {
            WriteLog(message, ex, Level.ERROR);
        }


        ///	<summary>	
        ///		Log a message with the Fatal level.
        ///	</summary>
        ///	<param name="message">
        ///		The message to log.
        ///	</param>
        internal void Fatal(object message) {
            WriteLog(message, null, Level.FATAL);
        }

        ///	<summary>	
        ///		Log a message and exception with the Fatal level.
        ///	</summary>
        ///	<param name="message">
        ///		The message to log.
        ///	</param>
        ///	<param name="ex">
        ///		The Exception message to log.
        ///	</param>
        internal void Fatal(object message, Exception ex) {
            WriteLog(message, ex, Level.FATAL);
        }

        #endregion Internal Methods

        #region Private Methods

        ///<summary>	
        ///		This method writes the log.
        ///</summary>
        ///	<param name="message">
        ///		The log message in the object type.
        ///	</param>
        ///	<param name="ex">
        ///		The exception log message.
        ///	</param>
        ///	<param name="logLevel">
        ///		What is the log level?
        ///	</param>
        ///<returns>
        ///	This method returns a Void.
        ///</returns>
        private void WriteLog(object message, Exception ex, Level logLevel) {
            // The configured level is not checked here, so every call is queued; callers must test
            // the matching Is...Enabled property first. The message must not be null, since
            // ToString is called on it.
            string outLayout = _logconfig.OutLayout.Replace("%d", this.DateTimeFormatter());
            outLayout = outLayout.Replace("%t", _type.Name);
            outLayout = outLayout.Replace("%c", _type.FullName);
            // Replace matches the literal token "%-5p", so no padding is applied: a warning
            // becomes "WARN", not five characters wide.
            outLayout = outLayout.Replace("%-5p", logLevel.ToString());
            outLayout = outLayout.Replace("%m", message.ToString());

            // Because %m is filled in before %n, any "%n" inside the message text is also replaced
            // with the exception details, or removed when there is no exception.
            if (ex != null)
                outLayout = outLayout.Replace("%n", "\r\nException:\t" + ex.GetType() + "\r\nMessage:\t" + ex.Message +
                                                    "\r\nStacktrace:\t" + (ex.StackTrace ?? string.Empty).Trim());
            else
                outLayout = outLayout.Replace("%n", string.Empty);

            lock (_queue.SyncRoot) {
                _queue.Enqueue(outLayout);
                // Entries are written once 30 have gathered; fewer than that wait for the two-second
                // timer or Dispose.
                if (_queue.Count >= 30)
                    PrintValues();
            }
        } //end of	WriteLog

        /// <summary>
        ///		Date function to format date.
        ///	</summary>
        ///	<returns>
        ///		Return the current DateTime followed by a comma and the milliseconds.
        ///	</returns>
        private string DateTimeFormatter() {
            DateTime now = DateTime.Now;
            // The milliseconds are not zero-padded: 5 ms after the second gives a suffix of ",5",
            // not ",005". The date part follows the current culture.
            return now.ToString() + ',' + now.Millisecond;
        } //end of DateTimeFormatter

        ///<summary>	
        ///		Print values.
        ///</summary>
        ///	<returns>
        ///	</returns>
        private void PrintValues() {
            IEnumerator notenum = null;
            try {
                // After Dispose these fields are null, so a late timer tick or a finalizer pass
                // does nothing.
                if (_outstream == null || _queue == null) {
                    // this is bad but again we must not let the user application to be interrupted because of logging could be not available.
                    return;
                }
                // The timer thread and WriteLog's threshold can both flush; this lock keeps them
                // from writing the same entries at once.
                lock (_queue.SyncRoot) {
                    notenum = _queue.GetEnumerator();
                    // If a write throws, the catch below skips Clear, so the entries stay queued
                    // and those already written are written again on the next flush.
                    while (notenum.MoveNext())
                        lock (_outstream) {
                            _outstream.WriteLine(notenum.Current);
                            _outstream.Flush();
                        }
                    _queue.Clear();
                }
            } catch {
            }
        }

        #region events

        /// <summary>
        /// Writes the queued log entries to the output stream.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _writelog_Elapsed(object sender, ElapsedEventArgs e) {
            PrintValues();
        }

        #endregion events
        #endregion Private Methods
    } //end of Logger
}
