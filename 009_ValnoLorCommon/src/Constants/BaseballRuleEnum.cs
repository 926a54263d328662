/*
 * Holds baseball settlement rules as a plain enum numbered by position, so Unknown is 0 and the
 * default of an unset field.
 */
namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Baseball settlement rules (pitchers, innings, interruptions) as the bookmakers name them.
    /// </summary>
    public enum BaseballRuleEnum
    {
        /// <summary>
        /// Close names such as FiveInnings, FiveInns and Innings_5 are separate values; nothing in
        /// this enum treats one as another.
        /// </summary>
        Unknown, Action, AllBetsOnGivenLineup, AllBetsOnStartingPitcher, AllPlay, AnyTeamThrows,
        BaseSixtyNine, CancelBet, CANCELLED_ABANDONED, CountAsBet, Default,
        DetermineBasedOnResultOfCompletedEnds, DoestBeSetAtAll, DoubleHeaderIn9Innings,
        DO_NOT_RESKIN, FirstPitch, Five, FiveInnings, FiveInningsFiveRuns, FiveInns, FullGame,
        GameInProgress, IncompleteInning, Inning5Complete, Innings_5, Innings_9, InterruptionRule,
        LastsOnly, LessInnings, Listed, ListedPitchers, MajorLeague, MatchStandsListedPitcher,
        MatchVoidIfNotStarted, MustFinish, Nine, NineInnings, NineInnsPostponed, NoAction,
        NoRecalculation, NoRecalculationOrEarlyStarting, OriginalLineupForPitcher, OtherLeagues,
        PaidListed, PaidUnlisted, PlacedBeforeGameStart, PPick, ProcessRegularTimeAfterSomeEnds,
        PStarter, Refund, RefundStarters, RegularTime, ReturnsOnly7InnnigsPlay, ReturnsWine,
        RunOfTheGame, SetOnlyAtStart, SimpleRule, SimpleRuleInning, StartingPitchers,
        StartPitchersRule, Surrender, Void, VoidBetIfMinimumDurationNotMet, VoidBetOnAnyReason,
        /// <summary>
        /// A new rule belongs after Win9Bet7, since inserting one higher up shifts the number of
        /// each later name and breaks any stored numbers.
        /// </summary>
        Win9, Win9Bet7,
    }
}
