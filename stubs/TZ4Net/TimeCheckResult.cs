// Stand-in for TZ4Net's TimeCheckResult: how a local time falls in its zone.
namespace TZ4Net
{
    public enum TimeCheckResult
    {
        Valid,
        /// <summary>Skipped when the clock moved forward.</summary>
        InvalidTime,
        /// <summary>Occurs twice when the clock moved back.</summary>
        Ambiguous
    }
}
