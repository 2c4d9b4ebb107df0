/*
 * Forwards debug messages, plain or as Serilog templates with values, to the wrapped Serilog
 * logger.
 */
using Serilog;

namespace Common.Logging
{
    public class Logger
    {
        private readonly ILogger _logger;

        public Logger(ILogger logger)
        {
            _logger = logger;
        }

        public void Debug(string message)
        {
            _logger.Debug(message);
        }

        /// <summary>
        /// String values render quoted, so [{0}] with "b.zip" gives ["b.zip"].
        /// </summary>
        public void Debug(string messageTemplate, params object[] propertyValues)
        {
            _logger.Debug(messageTemplate, propertyValues);
        }
    }
}
