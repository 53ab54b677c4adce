// Stand-in for SerilogTraceListener.SerilogTraceListener (package not served): forwards Trace output to a Serilog ILogger.
using System.Diagnostics;
using Serilog;

namespace SerilogTraceListener
{
    public class SerilogTraceListener : TraceListener
    {
        private readonly ILogger _logger;

        public SerilogTraceListener(ILogger logger)
        {
            _logger = logger;
        }

        public override void Write(string message)
        {
            _logger.Debug("{TraceMessage:l}", message);
        }

        public override void WriteLine(string message)
        {
            _logger.Debug("{TraceMessage:l}", message);
        }
    }
}
