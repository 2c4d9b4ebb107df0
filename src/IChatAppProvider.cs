/*
 * Read-only flags for chat dev tools and for initialization being complete.
 */
namespace Common
{
    public interface IChatAppProvider
    {
        bool AreDevToolsEnabled { get; }
        bool IsInitialized { get; }
    }
}
