namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Outcomes of a market. Home, Draw and Away are the old style that Outcomes.ToOldStyle gives;
    /// HomeWin, Team1, Same and AwayWin are other names of those values. The aliases come last so
    /// that ToString gives Home, Draw and Away.
    /// </summary>
    public enum OutcomeEnum
    {
        Unknown, Home, Draw, Away, Over, Under,
        Participant1, Participant2, Side1, Side2, Side3, One, Two, X,
        Outcome1, Outcome2, Outcome3, Outcome4, Outcome5, MatchWinner_1, MatchWinner_2,
        MoneyLine_1, MoneyLine_2, ToWinTheSet_1, Visitor, UnderHomeWin, OverAwayWin,
        LayHome, LayDraw, LayAway, BackHome, Bookie1, Bookie2, TheDraw, Push, Open, Standard,
        PositiveOutcome, NeutralOutcome, NegativeOutcome, None,
        HomeWin = Home, Team1 = Home, Same = Draw, AwayWin = Away,
    }
}
