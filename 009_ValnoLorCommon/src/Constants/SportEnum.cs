namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Every sport name the parts use, each spelling its own value. Names that differ only in case
    /// come mixed-case first, which SportUtil.Parse prefers.
    /// </summary>
    public enum SportEnum
    {
        Unknown, Tennis, Soccer, Basketball, AMFootball, Hockey, RugbyUnion, RugbyLeague,
        AussieRules, Baseball, HorseRacing, IceHockey, Handball, Volleyball, Football,
        AmericanFootball, American_Football, AMERICAN_FOOTBALL, Americanfootball, Aussie_Rules,
        AustralianRules, AustralianRulesFootball, Bandy, BASEBALL, BaseballSoftball, BaseballUS,
        BasketBall, BASKETBALL, BeachVolleyball, Boxing, Cricket, Darts, DARTS, ESports, Esports,
        eSports, Exchange, Exchanges, FieldHockey, Fighting, FloorBall, FootballAmerican,
        FootballAus, FootballUSA, FormulaOne, Futsal, FutsalOld, Golf, GOLF, GreyhoundRacing,
        HandBall, HANDBALL, HockeyIce, Horse, HORSE_RACING, Ice_Hockey, ICE_HOCKEY, Icehockey,
        JaiAlai, Live, MartialArts, MiscSports, MixedMartialArts, MMA, MMABoxing, MotorSports,
        Netball, Ping_Pong, Racing, Rugby, Rugby_League, Rugby_Union, RugbyU, Snooker, SNOOKER,
        SOCCER, SoccerLive, SoccerNew, Table_Tennis, TableTennis, Tabletennis, TENNIS, VolleyBall,
        WaterPolo, WinterSports,
    }
}
