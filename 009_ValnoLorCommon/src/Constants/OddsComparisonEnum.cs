namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// How newly read odds compare with the odds of the arb. Ordered from worse to better, so that
    /// "result >= Moderate" (or SortOfEqual, Unchanged, ...) accepts unchanged and better odds.
    /// </summary>
    public enum OddsComparisonEnum
    {
        Unknown, NotVerified, ChangedWarning, WorseThanMinOdds, WorseEvenBelowBreak, OutsideMaxOdds,
        NoArbWithbetWindow, LARGERTHANEXPECTEDODDS, BadSingleOdds, MuchLower, NotBetterThan,
        PossibleSurf, CurrentOddsLessFavourableThanOldOdds, Moderate, SortOfEqual, Unchanged,
        SameHighlightBackUp, Ok_above_minimum, Same, Similar, ActualIsMatching,
        CurrentOddsEquelsOldOdds, WithinRange, AcceptedOdds, OddsDifferenceFine, Ok,
        EqualsOrHigherOdds, SameOrBetterOdds, EqualOrGreaterThanMinOdds, BetterThanSoftLimitOk,
        BetBetterOddsWarnAboutChange, AcceptableHigher, Higher, Increased, Verified, ChangedOk,
        CurrentOddsMoreFavourableThanOldOdds,
    }
}
