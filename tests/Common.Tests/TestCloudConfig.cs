using System;
using Common.Configuration;

namespace Common.Tests
{
    public class TestCloudConfig : ICloudConfig
    {
        public string CloudUrl => null;
        public string UpdateBaseUrl { get; set; }
        public bool IsSelfHosted { get; set; }
        public string BeldaviaDirName => ".beldavia";
        public string BeldaviaRoamingDirName => ".beldavia-roaming";
        public bool IsChatEnabled => false;
        public event EventHandler<bool> IsChatEnabledChanged { add { } remove { } }
    }
}
