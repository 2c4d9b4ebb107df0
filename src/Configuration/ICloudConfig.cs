/*
 * Cloud settings: service and update URLs, a self-hosting flag, folder names, and a chat-enabled
 * flag whose change event carries a bool.
 */
using System;

namespace Common.Configuration
{
    public interface ICloudConfig
    {
        string CloudUrl { get; }
        string UpdateBaseUrl { get; }
        bool IsSelfHosted { get; }
        string BeldaviaDirName { get; }
        string BeldaviaRoamingDirName { get; }

        bool IsChatEnabled { get; }
        event EventHandler<bool> IsChatEnabledChanged;
    }
}
