/*
 * Builds one Serilog logger that writes to a daily rolling file and sends errors to Application
 * Insights, and exposes it through the ILogging methods. The caller's level switch drives a shared
 * Serilog level switch. The constructor also installs the logger as the static Serilog logger and
 * as a Trace listener, so Dispose flushes through the static logger.
 */
using Serilog;
using Serilog.Core;
using System;
using System.IO;
using System.Diagnostics;
using SerilogTraceListener;
using Serilog.Events;
using System.Text;
using Microsoft.ApplicationInsights.Extensibility;

namespace Evrefen.Diagnostics
{
    public sealed class Logging : ILogging, IDisposable
    {
        private readonly ILogger _logger;

        public Logging(string logFilePath, LoggingLevelSwitch loggingLevelSwitch)
        {
            // Starts at Warning and is shared by the logger and the file sink, so a later change
            // of level applies to both at once.
            var minimumLevel = new Serilog.Core.LoggingLevelSwitch(LogEventLevel.Warning);
            TelemetryConfiguration configuration = TelemetryConfiguration.CreateDefault();
            configuration.ConnectionString = "InstrumentationKey=00000000-0000-0000-0000-000000000000;IngestionEndpoint=https://northeurope-3.in.applicationinsights.azure.com/;LiveEndpoint=https://northeurope.livediagnostics.monitor.azure.com/";
            // Move state tracked by logging level switch into local min level switch
            loggingLevelSwitch?.RegisterListener(level =>
            {
                // Maps the caller's TraceLevel to a Serilog level: Verbose becomes Debug, Info
                // becomes Information and Error stays Error. Any other value, including Warning
                // and Off, becomes Warning.
                switch (level)
                {
                    case TraceLevel.Error:
                        minimumLevel.MinimumLevel = LogEventLevel.Error;
                        break;

                    case TraceLevel.Info:
                        minimumLevel.MinimumLevel = LogEventLevel.Information;
                        break;

                    case TraceLevel.Verbose:
                        minimumLevel.MinimumLevel = LogEventLevel.Debug;
                        break;

                    default:
                        minimumLevel.MinimumLevel = LogEventLevel.Warning;
                        break;
                }
            });

            // The Application Insights sink only accepts Error and above, whatever the switch
            // allows. The file is buffered and flushed every second, rolls daily, is capped at
            // 1073741824 bytes (1024 × 1024 × 1024, one GiB) per file, and keeps 31 files.
            _logger = new LoggerConfiguration()
                .MinimumLevel
                .ControlledBy(minimumLevel)

                .WriteTo.ApplicationInsights(configuration,TelemetryConverter.Traces, LogEventLevel.Error)

                .WriteTo.File(logFilePath,
                    outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                    flushToDiskInterval:
                        TimeSpan.FromSeconds(1),
                    rollingInterval: RollingInterval.Day,
                    levelSwitch: minimumLevel,
                    buffered: true,
                    fileSizeLimitBytes: 1073741824,
                    retainedFileCountLimit: 31,
                    encoding: Encoding.UTF8)
                
                .CreateLogger();
            
            // Dispose calls Log.CloseAndFlush, so this assignment is what lets it flush this
            // logger.
            Log.Logger = _logger;

            // Routes System.Diagnostics.Trace output into the same sinks.
            Trace.Listeners.Add(new global::SerilogTraceListener.SerilogTraceListener(_logger));
        }

        void ILogging.Information(string message, Exception exception)
        {
            _logger.Information(exception, message);
        }

        void ILogging.Debug(string message, Exception exception)
        {
            _logger.Debug(exception, message);
        }

        void ILogging.Error(Exception exception)
        {
            // The exception's message is used as the message template; a null exception gives a
            // null message.
            _logger.Error(exception, exception?.Message);
        }

        void ILogging.Error(string message, Exception exception)
        {
            _logger.Error(exception, message);
        }

        void ILogging.Warning(string message, Exception exception)
        {
            _logger.Warning(exception, message);
        }

        void ILogging.Fatal(string message, Exception exception)
        {
            _logger.Fatal(exception, message);
        }

        public void Dispose()
        {
            // Flushes whichever logger Log.Logger holds at this point, then closes it.
            Log.CloseAndFlush();
        }
    }
}
