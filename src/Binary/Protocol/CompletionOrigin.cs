/*
 * String constants labelling where a completion came from. Each value is its member name in upper
 * snake case, e.g. VanillaKeyword is VANILLA_KEYWORD.
 */
namespace Common.Binary.Protocol
{
    public static class CompletionOrigin
    {
        public const string Local = "LOCAL";
        public const string Cloud = "CLOUD";
        public const string Cloud2 = "CLOUD2";
        public const string Vanilla = "VANILLA";
        public const string VanillaKeyword = "VANILLA_KEYWORD";
        public const string Lsp = "LSP";
        public const string Unknown = "UNKNOWN";
        public const string Anbu = "ANBU";
    }
}
