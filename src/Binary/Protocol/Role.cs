using Newtonsoft.Json;

namespace Common.Binary.Protocol
{
    [Newtonsoft.Json.JsonConverterAttribute(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum Role
    {
        Admin,
        Member,
    }
}
