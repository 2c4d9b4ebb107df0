/*
 * Builds one Serilog logger at Debug level whose only sink fans each event out to the sinks
 * registered so far. ForPrefix returns wrappers that tag events with a prefix under the
 * source-context property. The fan-out reads the shared list when each event is emitted, so sinks
 * added after a logger was made still receive its events.
 */
using System.Collections.Generic;
using Serilog;
using Serilog.Core;
using Serilog.Events;

namespace Common.Logging
{
    public class BeldaviaLogManager : IBeldaviaLogManager
    {
        private readonly List<ILogEventSink> _sinks = new List<ILogEventSink>();
        private readonly ILogger _logger;

        public BeldaviaLogManager()
        {
            _logger = new LoggerConfiguration()
                .MinimumLevel.Debug()
                .WriteTo.Sink(new RegisteredSinks(_sinks))
                .CreateLogger();
        }

        public Logger ForPrefix(string loggerPrefixName)
        {
            return new Logger(_logger.ForContext(Constants.SourceContextPropertyName, loggerPrefixName));
        }

        public IBeldaviaLogManager RegisterLogEventSink(ILogEventSink beldaviaOutputWindow)
        {
            lock (_sinks)
            {
                _sinks.Add(beldaviaOutputWindow);
            }
            // Returning the manager lets registration be chained onto its constructor, as in the
            // example program.
            return this;
        }

        private class RegisteredSinks : ILogEventSink
        {
            private readonly List<ILogEventSink> _sinks;

            public RegisteredSinks(List<ILogEventSink> sinks)
            {
                _sinks = sinks;
            }

            public void Emit(LogEvent logEvent)
            {
                ILogEventSink[] sinks;
                lock (_sinks)
                {
                    // Copying under the lock means a registration during emission cannot change
                    // the list being iterated, and the sinks run without holding the lock.
                    sinks = _sinks.ToArray();
                }
                foreach (var sink in sinks)
                {
                    sink.Emit(logEvent);
                }
            }
        }
    }
}
