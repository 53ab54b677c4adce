/*
 * Overloads of WriteLine that take a trace level but no owner window, each passing null as the
 * owner to the fuller WriteLine overload with the same arguments.
 */
using System;
using System.Diagnostics;

namespace Evrefen.Common
{
    /// <summary>
    /// WriteLine without an owner window: the entry is only logged, never shown.
    /// </summary>
    public static partial class Trace
    {
        /// <summary>
        /// Calls to these Conditional("TRACE") methods, and the evaluation of their arguments, are
        /// dropped at compile time in callers built without TRACE defined.
        /// </summary>
        [Conditional("TRACE")]
        public static void WriteLine(TraceLevel traceLevel, string message)
        {
            WriteLine(null, traceLevel, message);
        }

        [Conditional("TRACE")]
        public static void WriteLine(TraceLevel traceLevel, Exception ex)
        {
            WriteLine(null, traceLevel, ex);
        }

        [Conditional("TRACE")]
        public static void WriteLine(TraceLevel traceLevel, Exception ex, string message)
        {
            WriteLine(null, traceLevel, ex, message);
        }
    }
}
