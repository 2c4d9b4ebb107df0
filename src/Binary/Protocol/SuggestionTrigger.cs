/*
 * String constants naming what triggered a suggestion request.
 */
namespace Common.Binary.Protocol
{
    public static class SuggestionTrigger
    {
        public const string DocumentChanged = "DocumentChanged";
        public const string LookAhead = "LookAhead";
    }
}
