namespace Evrefen.Diagnostics
{
    using System;

    /// <summary>
    /// Logging utility interface.
    /// </summary>
    public interface ILogging
    {
        /// <summary>
        /// Information for logging with a message and an optional exception.
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="exception">Optional exception</param>
        void Information(string message, Exception exception = null);

        /// <summary>
        /// Logging of error with an exception.
        /// </summary>
        /// <param name="exception">Exception to log</param>
        void Error(Exception exception);

        /// <summary>
        /// Debug for logging with a message and an optional exception.
        /// </summary>
        /// <param name="message">Exception message</param>
        /// <param name="exception">Exception</param>
        void Debug(string message, Exception exception = null);

        /// <summary>
        /// Logging of error with a message and an optional exception.
        /// </summary>
        /// <param name="message">Exception message</param>
        /// <param name="exception">Exception</param>
        void Error(string message, Exception exception = null);

        /// <summary>
        /// Logging of warning with a message and an optional exception.
        /// </summary>
        /// <param name="message">Exception message</param>
        /// <param name="exception">Exception</param>
        void Warning(string message, Exception exception = null);

        /// <summary>
        /// Logging of fatal error with a message and an optional exception.
        /// </summary>
        /// <param name="message">Exception message</param>
        /// <param name="exception">Exception</param>
        void Fatal(string message, Exception exception);
    }
}
