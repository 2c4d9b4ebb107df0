/*
 * Capability keys, each member tagged through Description with its string identifier.
 */
using System.ComponentModel;

namespace Common.Binary.Capabilities
{
    public enum Capabilities
    {
        [Description("alpha")]
        Alpha,
        [Description("plugin.feature.beldavia_chat")]
        BeldaviaChat
    }
}
