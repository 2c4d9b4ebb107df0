/*
 * Two-state outcome of a configuration response: Success (0) or Failure (1).
 */
namespace Common.Binary.Protocol
{
    public enum ConfigurationResponseStatus
    {
        Success,
        Failure
    }
}
