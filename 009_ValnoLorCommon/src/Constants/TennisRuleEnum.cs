/*
 * Lists tennis settlement rules as names that Rules.ParseTennisRule reads ignoring case and that
 * Rules.GetName and GetDescription look up in the resources, with Unknown as the result for text
 * that matches no name.
 */
namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Tennis settlement rules (retirement, interruption, sets) as the bookmakers name them.
    /// </summary>
    public enum TennisRuleEnum
    {
        /// <summary>
        /// Unknown comes first so it has value 0, the default of an unset field; each name's number
        /// follows its position, so inserting a name shifts every later value.
        /// </summary>
        Unknown, Action, ActiveL, ActiveT, AllBetsOnTheMatch, AllBetsStand, AlwaysSettled,
        BallServed, CancelBet, CancelLiveBetsCarryOverSet, Complete, CompletedMatchRule,
        COMPLETED_MATCHES, Completion, ConditionalPlacement, Continue, ContinueNextDay,
        CountRetiredPlayerAsLoser, CountRetiredPlayerAsWinner, Final, FinalSet, ForfeitAllBets,
        ForfeitOnRetirement, GameIsPlayed, GameResult, Games, GiveUpAtTwoSets,
        InterruptedPeriodToStartAnnouncer060Least60, InterruptionRule, KeepLiveBets, KeepOddsOpen,
        Last15Mins, Last30Mins, Locked, MatchAbandonedIfCantContinue1HourSuspension, MatchCompleted,
        MatchPlayerRetires, MatchResult, MatchSettled, Method1, Minimum_1_Sets, MustBeCompleted,
        MustBePlayed, MustReachCeil, None, NotCount, OneSetCompleted, OneSetRule, Partial,
        PlayerAdvances, Refund, RegularMatch, RegularTime, ResultIsValid, Retired, Retirement,
        RetirementFavoriteRetires, RetirementLose, RetirementRegular, RetirementWin,
        ScoringTiebreak, SetBased, Sets, SetsOnly, Start, StartIfMainDrawed,
        SuspendNextPeriodIfPossible, TeamWithMostSetsWin, TENNIS_FULL_REFUND, TwoSetsAndGame,
        /// <summary>
        /// Names spelled alike but differing in case stay separate members.
        /// </summary>
        TwoSetsCompleted, ValidAsDisplayed, ValidAsScored, Void, VoidBetOnRetirement, WalkOver,
        Walkover, Win,
    }
}
