using System.Text.Json.Serialization;
using Newtonsoft.Json;
using NuGet.Versioning;

namespace Common.Binary.Protocol
{
    public enum Role
    {
        [Newtonsoft.Json.JsonConverterAttribute(typeof(JsonStringEnumConverter))]
        Admin,
        [Newtonsoft.Json.JsonConverterAttribute(typeof(JsonStringEnumConverter))]
        Member,
    }
}
