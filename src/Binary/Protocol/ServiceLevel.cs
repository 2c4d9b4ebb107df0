/*
 * Subscription tiers, with implicit values 0 for Free through 6 for Business.
 */
namespace Common.Binary.Protocol
{
    public enum ServiceLevel
    {
        Free,
        Dev,
        Pro,
        Trial,
        TrialExpired,
        Lite,
        Business,
    }
}
