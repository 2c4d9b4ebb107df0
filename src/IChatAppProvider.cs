using Microsoft.VisualStudio.Shell;
using Serilog.Events;
using System.ComponentModel.Design;
using System.Text.Json.Serialization;

namespace Common
{
    public interface IChatAppProvider
    {
        bool AreDevToolsEnabled { get; }
        bool IsInitialized { get; }
    }
}
