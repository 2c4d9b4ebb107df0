/*
 * Checks that one debug event from a prefixed logger reaches both a sink registered before
 * ForPrefix and one registered after it. It also checks the event's level, its rendered text and
 * its source-context property.
 */
using System.Collections.Generic;
using Serilog.Core;
using Serilog.Events;
using Xunit;

namespace Common.Tests
{
    public class LoggingTests : BinaryLocationTest
    {
        private class CollectingSink : ILogEventSink
        {
            public List<LogEvent> Events { get; } = new List<LogEvent>();

            public void Emit(LogEvent logEvent)
            {
                Events.Add(logEvent);
            }
        }

        [Fact]
        public void DebugEventReachesSinksRegisteredBeforeAndAfterTheLoggerWasMade()
        {
            var before = new CollectingSink();
            var after = new CollectingSink();
            var ctx = NewContext();
            ctx.LogManager.RegisterLogEventSink(before);

            var log = ctx.LogManager.ForPrefix("BinaryDownloader");
            ctx.LogManager.RegisterLogEventSink(after);
            log.Debug("About to download url [{0}] into [{1}]: ", "http://host/b.zip", "b.zip");

            foreach (var sink in new[] { before, after })
            {
                var logEvent = Assert.Single(sink.Events);
                Assert.Equal(LogEventLevel.Debug, logEvent.Level);
                Assert.Equal("About to download url [\"http://host/b.zip\"] into [\"b.zip\"]: ", logEvent.RenderMessage());
                // ToString without a format keeps the quotes, unlike the "l" format used by the
                // console sink.
                Assert.Equal("\"BinaryDownloader\"", logEvent.Properties[Constants.SourceContextPropertyName].ToString());
            }
        }
    }
}
