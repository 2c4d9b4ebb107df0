/*
 * Origin of experiment data; each member carries a JsonProperty name equal to its own name.
 */
using Newtonsoft.Json;

namespace Common.Binary.Protocol
{
    public enum ExperimentSource
    {
        [JsonProperty("API")]
        API,
        [JsonProperty("APIErrorResponse")]
        APIErrorResponse,
        [JsonProperty("Hardcoded")]
        Hardcoded,
        [JsonProperty("Unknown")]
        Unknown,
    }
}
