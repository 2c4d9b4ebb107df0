/*
 * Creates prefixed loggers; RegisterLogEventSink returns the manager, so calls can be chained.
 */
using Serilog.Core;

namespace Common.Logging
{
    public interface IBeldaviaLogManager
    {
        Logger ForPrefix(string loggerPrefixName);

        IBeldaviaLogManager RegisterLogEventSink(ILogEventSink beldaviaOutputWindow);
    }
}
