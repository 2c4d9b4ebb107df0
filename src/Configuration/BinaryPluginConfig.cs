/*
 * An empty settings type, passed as the first argument to Config.InitDefault.
 */
namespace Common.Configuration
{
    public class BinaryPluginConfig
    {
    }
}
