/*
 * StringEnumConverter makes roles serialize as "Admin" or "Member" rather than numbers.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Common.Binary.Protocol
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum Role
    {
        Admin,
        Member,
    }
}
