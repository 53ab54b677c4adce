/*
 * Wraps System.Diagnostics.Trace with level filtering, timestamped tab-separated entries and an
 * error dialog for WinForms callers. The Write and WriteLine overloads funnel into a few core
 * methods. Each core method checks the message's level against Level (taken from TraceSwitch) to
 * decide whether to write, and against ShowLevel to decide whether to show FormError. WriteLine
 * also keeps lines below the trace level, plus inner-exception lines, in a shared queue guarded by
 * _queueLock. It dumps that queue the next time an Error or Warning line is written, so low-level
 * context appears just before a problem. Listeners, AutoFlush and the pass-through methods act on
 * the process-wide System.Diagnostics.Trace state.
 */
using Evrefen.Common.Forms;
using System;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;

namespace Evrefen.Common
{
    public static partial class Trace
    {
        public const string LOGFILENAME = "log.txt";

        /// <summary>
        /// Level names are padded to seven characters so the tab-separated columns after them line
        /// up in the log.
        /// </summary>
        private const string TRACELEVEL_INFO = "Info   ";

        private const string TRACELEVEL_WARNING = "Warning";

        private const string TRACELEVEL_ERROR = "Error  ";

        private const string TRACELEVEL_VERBOSE = "Verbose";

        /// <summary>
        /// Every enqueue and the flush-and-clear of _logQueue take this lock, so an enqueue cannot
        /// interleave with a flush that is reading and clearing the queue.
        /// </summary>
        private static readonly object _queueLock;

        /// <summary>
        /// Holds formatted WriteLine entries that fell below Level, plus inner-exception entries;
        /// it is created with a size of 40 in the static constructor.
        /// </summary>
        private static readonly FixedSizedQueue<string> _logQueue;

        /// <summary>
        /// Optional; when it is null, Level falls back to Warning.
        /// </summary>
        public static TraceSwitch TraceSwitch { get; set; }

        /// <summary>
        /// Forwards to the process-wide System.Diagnostics.Trace setting, so changing it here
        /// affects every caller of that class.
        /// </summary>
        public static bool AutoFlush
        {
            get { return global::System.Diagnostics.Trace.AutoFlush; }
            set { global::System.Diagnostics.Trace.AutoFlush = value; }
        }

        /// <summary>
        /// Threshold for writing. A TraceSwitch set to Info lets Error, Warning and Info through;
        /// with no switch, only Error and Warning pass.
        /// </summary>
        private static TraceLevel Level
        {
            get
            {
                if (TraceSwitch == null)
                {
                    return TraceLevel.Warning;
                }
                return TraceSwitch.Level;
            }
        }

        private static String CurrentDateTime
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                // Produces the current culture's date and time, then a colon and the millisecond;
                // a time with 42 ms ends in ":42".
                sb.AppendFormat("{0}:{1}", DateTime.Now, DateTime.Now.Millisecond);
                return sb.ToString();
            }
        }

        /// <summary>
        /// Single dialog instance created in the static constructor; every ShowErrorDialog call
        /// reuses it unless a caller replaces it.
        /// </summary>
        public static FormShowError FormError { get; set; }

        /// <summary>
        /// Separate threshold from Level that decides whether a message also opens the error
        /// dialog; defaults to Warning.
        /// </summary>
        public static TraceLevel ShowLevel { get; set; }

        /// <summary>
        /// Adding or removing listeners here changes output for all System.Diagnostics.Trace users
        /// in the process.
        /// </summary>
        public static TraceListenerCollection Listeners
        {
            get { return global::System.Diagnostics.Trace.Listeners; }
        }

        /// <summary>
        /// Runs before any member is first used, so FormError and ShowLevel always start with
        /// values; their setters may replace them later.
        /// </summary>
        static Trace()
        {
            FormError = new FormShowError();
            ShowLevel = TraceLevel.Warning;
            _queueLock = new object();
            _logQueue = new FixedSizedQueue<string>(40);
        }

        /// <summary>
        /// When TRACE is undefined in the calling assembly, the compiler drops calls to these
        /// methods entirely, including evaluation of their arguments. A null exception is logged as
        /// an empty message rather than skipped.
        /// </summary>
        [Conditional("TRACE")]
        public static void Write(IWin32Window owner, TraceLevel traceLevel, Exception ex)
        {
            if (ex != null)
            {
                Write(owner, traceLevel, ex, null);
            }
            else
            {
                Write(owner, traceLevel, String.Empty);
            }
        }

        [Conditional("TRACE")]
        public static void Write(IWin32Window owner, TraceLevel traceLevel, string message)
        {
            Write(owner, traceLevel, message, null);
        }

        [Conditional("TRACE")]
        public static void Write(IWin32Window owner, TraceLevel traceLevel, Exception ex, string category)
        {
            // Uses ex.ToString(), which puts type, message and stack trace into one field, whereas
            // WriteLine splits Message and StackTrace into separate fields.
            var exMessage = String.Empty;
            if (ex != null)
            {
                exMessage = ex.ToString();
            }

            // Write checks the two thresholds independently and never touches _logQueue, so an
            // entry below Level is dropped rather than kept for later.
            if (IsTraceLevelHigher(traceLevel))
            {
                global::System.Diagnostics.Trace.Write(String.Format("{0}\t{1}\t{2}", CurrentDateTime, GetCachedTraceLevelName(traceLevel), exMessage), category);
            }
            // Write shows the dialog even when owner is null; WriteLine requires a non-null owner.
            if (IsShowLevelHigher(traceLevel))
            {
                ShowErrorDialog(owner, exMessage);
            }
        }

        [Conditional("TRACE")]
        public static void Write(IWin32Window owner, TraceLevel traceLevel, string message, string category)
        {
            if (IsTraceLevelHigher(traceLevel))
            {
                // The entry is timestamp, padded level name and message separated by tabs;
                // category is handed through to the listeners.
                global::System.Diagnostics.Trace.Write(String.Format("{0}\t{1}\t{2}", CurrentDateTime, GetCachedTraceLevelName(traceLevel), message), category);
            }
            if (IsShowLevelHigher(traceLevel))
            {
                ShowErrorDialog(owner, message);
            }
        }

        #region Write If

        [Conditional("TRACE")]
        public static void WriteIf(bool condition, object value)
        {
            // A null value becomes an empty message instead of throwing on ToString.
            WriteIf(condition, value != null ? value.ToString() : String.Empty);
        }

        [Conditional("TRACE")]
        public static void WriteIf(bool condition, string message)
        {
            WriteIf(condition, message, null);
        }

        [Conditional("TRACE")]
        public static void WriteIf(bool condition, object value, string category)
        {
            WriteIf(condition, value != null ? value.ToString() : String.Empty, category);
        }

        [Conditional("TRACE")]
        public static void WriteIf(bool condition, string message, string category)
        {
            // WriteIf lines carry only the timestamp and message, with no level name. They bypass
            // Level and ShowLevel entirely, so only condition decides.
            global::System.Diagnostics.Trace.WriteIf(condition, String.Format("{0}\t{1}", CurrentDateTime, message), category);
        }

        #endregion Write If

        #region Write Line

        [Conditional("TRACE")]
        public static void WriteLine(IWin32Window owner, TraceLevel traceLevel, Exception ex)
        {
            if (ex != null)
            {
                WriteLine(owner, traceLevel, ex, null);
            }
            else
            {
                WriteLine(owner, traceLevel, String.Empty, null);
            }
        }

        [Conditional("TRACE")]
        public static void WriteLine(IWin32Window owner, TraceLevel traceLevel, string message)
        {
            WriteLine(owner, traceLevel, message, null);
        }

        [Conditional("TRACE")]
        public static void WriteLine(IWin32Window owner, TraceLevel traceLevel, Exception ex, string message)
        {
            WriteLine(owner, traceLevel, ex, message, null);
        }

        [Conditional("TRACE")]
        public static void WriteLine(IWin32Window owner, TraceLevel traceLevel, string message, string category)
        {
            WriteLine(owner, traceLevel, null, message, category);
        }

        [Conditional("TRACE")]
        public static void WriteLine(IWin32Window owner, TraceLevel traceLevel, Exception ex, string message, string category)
        {
            // Core of every WriteLine overload. Each entry has six tab-separated fields:
            // timestamp, level name, message, exception message, stack trace and category, with
            // absent ones left empty.
            string exMessage = null;
            string exStackTrace = null;
            if (ex != null)
            {
                exMessage = ex.Message;
                exStackTrace = ex.StackTrace;
            }

            if (IsTraceLevelHigher(traceLevel))
            {
                // Writes all log entries from queue to output
                if ((traceLevel == TraceLevel.Error) || (traceLevel == TraceLevel.Warning))
                {
                    // Only Error and Warning dump the queue; an Info line that passes Level is
                    // written without disturbing queued context. Example: with Level Warning,
                    // three Info calls are queued, and the next Warning writes the banner, those
                    // three lines, then itself.
                    lock (_queueLock)
                    {
                        if (_logQueue.Count > 0)
                        {
                            global::System.Diagnostics.Trace.WriteLine("****************************** PREV ******************************");
                            foreach (string entry in _logQueue)
                            {
                                global::System.Diagnostics.Trace.WriteLine(entry);
                            }
                        }
                        // Clearing inside the same lock means each queued entry is written at most
                        // once.
                        _logQueue.Clear();
                    }
                }
                global::System.Diagnostics.Trace.WriteLine(String.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}", CurrentDateTime, GetCachedTraceLevelName(traceLevel), message, exMessage, exStackTrace, category));
            }
            else
            {
                // Put log entry to queue
                lock (_queueLock)
                {
                    _logQueue.Enqueue(String.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}", CurrentDateTime, GetCachedTraceLevelName(traceLevel), message, exMessage, exStackTrace, category));
                }
            }
            // Only errors that carry an exception object are reported to the tracker; any failure
            // there is swallowed, so this step never throws out of logging.
            if ((ex != null) && (traceLevel == TraceLevel.Error))
            {
                try
                {
                    GoogleAnalytics.EasyTracker.GetTracker().SendException(ex, false);
                }
                catch
                {
                    // Piping down the exception
                }
            }

            // Inner exceptions are always queued rather than written, even when the outer entry
            // was written. Because this runs after the flush, they appear in the next flush, not
            // the current one.
            if ((ex != null) && (ex.InnerException != null))
            {
                const string innerLog = " => InnerException";
                string innerMessage = message + innerLog;
                WriteInnerException(traceLevel, ex.InnerException, innerMessage, category);
            }

            // This fallback happens after the log line is built, so it only changes the dialog
            // text: with no message, the dialog shows the exception's Message.
            if (String.IsNullOrEmpty(message))
            {
                message = exMessage;
            }

            // Unlike Write, a null owner suppresses the dialog even when ShowLevel would allow it.
            if (owner != null && IsShowLevelHigher(traceLevel))
            {
                ShowErrorDialog(owner, message);
            }
        }

        /// <summary>
        /// Walks the whole InnerException chain recursively, queuing one entry per level with the
        /// same message and no level check. For example, outer message "Load" with two nested inner
        /// exceptions queues two entries, both reading "Load =&gt; InnerException".
        /// </summary>
        private static void WriteInnerException(TraceLevel traceLevel, Exception ex, string message, string category)
        {
            string exMessage = null;
            string exStackTrace = null;
            if (ex != null)
            {
                exMessage = ex.Message;
                exStackTrace = ex.StackTrace;
            }
            lock (_queueLock)
            {
                _logQueue.Enqueue(String.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}", CurrentDateTime, GetCachedTraceLevelName(traceLevel), message, exMessage, exStackTrace, category));
            }

            if ((ex != null) && (ex.InnerException != null))
            {
                WriteInnerException(traceLevel, ex.InnerException, message, category);
            }
        }

        [Conditional("TRACE")]
        public static void WriteLineIf(bool condition, Exception ex)
        {
            WriteLineIf(condition, ex, null);
        }

        [Conditional("TRACE")]
        public static void WriteLineIf(bool condition, object value)
        {
            // A null value is logged as an empty message, matching the WriteIf overloads.
            WriteLineIf(condition, value != null ? value.ToString() : String.Empty);
        }

        [Conditional("TRACE")]
        public static void WriteLineIf(bool condition, string message)
        {
            WriteLineIf(condition, message, null);
        }

        [Conditional("TRACE")]
        public static void WriteLineIf(bool condition, object value, string category)
        {
            WriteLineIf(condition, value != null ? value.ToString() : String.Empty, category);
        }

        [Conditional("TRACE")]
        public static void WriteLineIf(bool condition, string message, string category)
        {
            global::System.Diagnostics.Trace.WriteLineIf(condition, String.Format("{0}\t{1}", CurrentDateTime, message), category);
        }

        [Conditional("TRACE")]
        public static void WriteLineIf(bool condition, Exception ex, string category)
        {
            // The exception is formatted through its ToString, so its full text, stack trace
            // included, lands in a single field after the timestamp.
            global::System.Diagnostics.Trace.WriteLineIf(condition, String.Format("{0}\t{1}", CurrentDateTime, ex), category);
        }

        #endregion Write Line

        #region Trace

        [Conditional("TRACE")]
        public static void TraceError(string message)
        {
            // These Trace* methods pass straight to System.Diagnostics.Trace, without the
            // timestamp format or level checks used above.
            global::System.Diagnostics.Trace.TraceError(message);
        }

        [Conditional("TRACE")]
        public static void TraceError(string format, params object[] args)
        {
            global::System.Diagnostics.Trace.TraceError(format, args);
        }

        [Conditional("TRACE")]
        public static void TraceInformation(string message)
        {
            global::System.Diagnostics.Trace.TraceInformation(message);
        }

        [Conditional("TRACE")]
        public static void TraceInformation(string format, params object[] args)
        {
            global::System.Diagnostics.Trace.TraceInformation(format, args);
        }

        [Conditional("TRACE")]
        public static void TraceWarning(string message)
        {
            global::System.Diagnostics.Trace.TraceWarning(message);
        }

        [Conditional("TRACE")]
        public static void TraceWarning(string format, params object[] args)
        {
            global::System.Diagnostics.Trace.TraceWarning(format, args);
        }

        #endregion Trace

        #region Trace Dialog

        public static void ShowErrorDialog(IWin32Window owner, Exception ex)
        {
            // Not conditional on TRACE, so dialogs still work in builds that compile the logging
            // calls away.
            FormError.ShowDialog(owner, ex);
        }

        public static void ShowErrorDialog(IWin32Window owner, string message)
        {
            FormError.ShowDialog(owner, message);
        }

        #endregion Trace Dialog

        public static void Refresh()
        {
            // Runs even when TRACE is undefined, unlike Flush and Close below.
            global::System.Diagnostics.Trace.Refresh();
        }

        [Conditional("TRACE")]
        public static void Flush()
        {
            global::System.Diagnostics.Trace.Flush();
        }

        [Conditional("TRACE")]
        public static void Close()
        {
            global::System.Diagnostics.Trace.Close();
        }

        [Conditional("TRACE")]
        public static void Indent()
        {
            global::System.Diagnostics.Trace.Indent();
        }

        [Conditional("TRACE")]
        public static void Unindent()
        {
            global::System.Diagnostics.Trace.Unindent();
        }

        [Conditional("TRACE")]
        public static void Fail(string message)
        {
            // Goes directly to the framework's failure handling, with no timestamp or level
            // filtering.
            global::System.Diagnostics.Trace.Fail(message);
        }

        [Conditional("TRACE")]
        public static void Fail(string message, string detailMessage)
        {
            global::System.Diagnostics.Trace.Fail(message, detailMessage);
        }

        #region Assert

        [Conditional("TRACE")]
        public static void Assert(bool condition)
        {
            // The Assert overloads forward unchanged, so a failed assertion follows the listeners'
            // failure behavior, not FormError.
            global::System.Diagnostics.Trace.Assert(condition);
        }

        [Conditional("TRACE")]
        public static void Assert(bool condition, string message)
        {
            global::System.Diagnostics.Trace.Assert(condition, message);
        }

        [Conditional("TRACE")]
        public static void Assert(bool condition, string message, string detailMessage)
        {
            global::System.Diagnostics.Trace.Assert(condition, message, detailMessage);
        }

        #endregion Assert

        private static bool IsTraceLevelHigher(TraceLevel traceLevel)
        {
            // Equivalent to: traceLevel is not Off and is at least as severe as Level. Example:
            // with Level Info, Verbose gives false and Warning gives true; Level Off blocks
            // everything.
            switch (Level)
            {
                case TraceLevel.Off:
                    return false;

                case TraceLevel.Error:

                    switch (traceLevel)
                    {
                        case TraceLevel.Off:
                            return false;

                        case TraceLevel.Error:
                            return true;
                    }
                    return false;

                case TraceLevel.Warning:

                    switch (traceLevel)
                    {
                        case TraceLevel.Off:
                            return false;

                        case TraceLevel.Error:
                        case TraceLevel.Warning:
                            return true;
                    }
                    return false;

                case TraceLevel.Info:

                    switch (traceLevel)
                    {
                        case TraceLevel.Off:
                            return false;

                        case TraceLevel.Error:
                        case TraceLevel.Warning:
                        case TraceLevel.Info:
                            return true;
                    }
                    return false;

                case TraceLevel.Verbose:

                    switch (traceLevel)
                    {
                        case TraceLevel.Off:
                            return false;

                        default:
                            return true;
                    }
            }
            return false;
        }

        private static bool IsShowLevelHigher(TraceLevel traceLevel)
        {
            // Same rule as IsTraceLevelHigher but checked against ShowLevel. For example, the
            // default Warning lets Error and Warning open the dialog and keeps Info quiet.
            if (ShowLevel == TraceLevel.Off)
            {
                return false;
            }

            if (ShowLevel == TraceLevel.Error)
            {
                switch (traceLevel)
                {
                    case TraceLevel.Off:
                        return false;

                    case TraceLevel.Error:
                        return true;

                    default:
                        return false;
                }
            }

            if (ShowLevel == TraceLevel.Warning)
            {
                switch (traceLevel)
                {
                    case TraceLevel.Off:
                        return false;

                    case TraceLevel.Error:
                    case TraceLevel.Warning:
                        return true;

                    default:
                        return false;
                }
            }

            if (ShowLevel == TraceLevel.Info)
            {
                switch (traceLevel)
                {
                    case TraceLevel.Off:
                        return false;

                    case TraceLevel.Error:
                    case TraceLevel.Warning:
                    case TraceLevel.Info:
                        return true;

                    default:
                        return false;
                }
            }

            if (ShowLevel == TraceLevel.Verbose)
            {
                switch (traceLevel)
                {
                    case TraceLevel.Off:
                        return false;

                    default:
                        return true;
                }
            }
            return false;
        }

        private static string GetCachedTraceLevelName(TraceLevel level)
        {
            switch (level)
            {
                case TraceLevel.Error:
                    return TRACELEVEL_ERROR;

                case TraceLevel.Info:
                    return TRACELEVEL_INFO;

                case TraceLevel.Verbose:
                    return TRACELEVEL_VERBOSE;

                case TraceLevel.Warning:
                    return TRACELEVEL_WARNING;
            }
            // Off or an undefined value yields null, which String.Format renders as an empty
            // field.
            return null;
        }
    }
}
