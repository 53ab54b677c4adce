namespace Evrefen.Diagnostics
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// Trace switch that allows to change trace level at runtime. 
    /// </summary>
    public class LoggingLevelSwitch
    {
        private Action<TraceLevel> _listener;
        private TraceLevel _level;

        /// <summary>
        /// Set the reference to <see cref="TraceLevel"/> instance.
        /// </summary>
        public void SetTraceLevel(TraceLevel level)
        {
            _level = level;
            // The listener is notified on every call, even when the level does not change.
            _listener?.Invoke(_level);
        }

        /// <summary>
        /// Get the reference to <see cref="TraceLevel"/> instance.
        /// </summary>
        public TraceLevel GetTraceLevel()
        {
            return _level;
        }

        /// <summary>
        /// Inits the <see cref="TraceLevel"/> object to <see cref="TraceLevel.Warning"/> value.
        /// </summary>
        public LoggingLevelSwitch()
        {
            _level = TraceLevel.Warning;
            // Runs before any listener can be registered, so no one is notified of the default
            // level.
            SetTraceLevel(_level);
        }

        /// <summary>
        /// Register the listener which will be informed for the level change.
        /// </summary>
        public void RegisterListener(Action<TraceLevel> listener)
        {
            // Replaces any earlier listener, since only one is kept. The listener is not called
            // with the current level, only on later SetTraceLevel calls.
            _listener = listener;
        }
    }
}
