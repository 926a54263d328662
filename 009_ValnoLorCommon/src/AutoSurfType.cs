/*
 * Lists the kinds and steps of an automatic surf as a plain enum with no explicit numbers, so each
 * name's value is its position in the list.
 */
namespace ValnoLor.Common
{
    /// <summary>
    /// The step or kind of an automatic surf to a bookmaker's page.
    /// </summary>
    public enum AutoSurfType
    {
        /// <summary>
        /// None is first and so 0, the value of an unset field; inserting a name renumbers every
        /// later one.
        /// </summary>
        None, Unknown, AutoRun, AutoSurf, Bet, BookmakerAutoSurfGetEvent, BookmakerAutoSurfGetOdds,
        Button, Complete, CustomId, DataTest, DepositAndOddsTest, Error, Event, EventOdds, Events,
        FindOdds, GetEvent, GetMyOdds, GetOdds, GetOddsFromUrl, GoToMarket, GoToOdds, Home,
        HorseRacing, Link, Login, LoginFailed, MainUrl, Market, NotSupported, Odds, OddsOnly,
        OddsRequest, OddsStep, OddsVerification, Outcome, Participant, Price, RedrinkStep, Regular,
        RunEvent, Selection, Single, Sport, Sports, Step1, Surf_All, Surf_Event, Surf_Login,
        Surf_Odds, Surf_Participant, Surf_Sport, Tennis, TestEvent, TestOdds, VerifyOdds,
    }
}
