/*
 * Names bookmakers as one flat enum numbered by position, with no explicit values, so Unknown is 0
 * and each later name is one more than the one before it. Case and spelling variants are kept as
 * separate members, so code that compares these values must list every variant it means.
 */
namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Every bookmaker name the parts use; spellings that differ only in case or form are separate
    /// values, so each keeps its own name.
    /// </summary>
    public enum BookmakerEnum
    {
        /// <summary>
        /// Names that would start with a digit carry a leading underscore, because a C# identifier
        /// cannot begin with one; ToString keeps the underscore.
        /// </summary>
        Unknown, None, _12Bet, _12BetUK, _138, _188Bet, _18bet, _1xBet, _1xStavka, _21bet, _32Red,
        _3et, _5Dimes, _888sport, _888SportUS, AdmiralAt, Admiralat, AdmiralBet, AsianConnect, ATG,
        Barstool, Bet24, Bet365, bet365, Bet9ja, BetAdvisor, Betano, Betanysports, BetAtHome,
        /// <summary>
        /// Members here differ only in case; the default case-sensitive Enum.Parse and ToString
        /// keep them apart, but a parse with ignoreCase cannot tell them apart.
        /// </summary>
        BetClic, Betclic, BetCRIS, BetDaq, Betdaq, BetdaqExchange, BetFair, Betfair, betfair,
        BETFAIR, Betfair68, BetFairAPI, BetfairApi, BetfairBackLay2, BetfairBetTrading,
        BetFairExchange, BetfairExchange, BetFairHorseAPI, BetfairHorseAPI, BetFairV2, Betfred,
        Bethard, BetInAsia, Betinternet, BetInternetConnection, BetISN, BetJamaica, BetOlimp,
        betolimp, Betonaces, BetOnline, BetOnValue, Betoto, Betrally, BetRivers, Bets10, BetSafe,
        Betshop, Betsson, Betstar, BetVictor, Betway, Betwinner, BlueSquare, BoDog, Bookmaker10Bet,
        Bookmaker12Bet, Bookmaker188Bet, Bookmaker3et, Bookmaker5Dimes, BookmakerEu, Bovada,
        BoyleSports, BWin, CakeBets, Canbet, Cashpoint, Casinostugan, Casumosports, Centrebet,
        Championsbet, CoinBet, Comeon, Coolbet, Coral, CORAL, CrownBet, CyprusBetSport, Dafabet,
        DAFABET, DanskeSpil, Datawin, DaxBet, Debug, DiamondSB, DiamondSportsbook,
        DIAMONDSPORTSBOOK, DraftKings, DRF, Efubet, EnergyBet, EsporteNet, Esportesdasorte,
        Esportesdasorte1, Etoto, Eurobet, Expekt, FairOdds, Fanduel, Fonbet, FoxbetUS, Fun88,
        Fun88UK, Gamebookers, Getwin, GETWIN, GiocoDigitale, GoBetGo, GunLake, IASbet, Intertops,
        Interwetten, IslandBet, JenningsBet, Jetbull, Kambi, Kungaboll, Ladbrokes, LadbrokesAU,
        LeoVegas, LineBet, Luxbet, Marathonbet, MARATHONBET, Maria, Marjosports, Mars, MatchBook,
        Matchbook, MaxBet, Meridianbet, Merrybet, Mobilbet, Mock, MonteCasino, Mybet, mybet,
        /// <summary>
        /// NONE, NotSet and NoSuchBookmaker are values of their own, apart from None and Unknown,
        /// so a test for None alone does not catch them.
        /// </summary>
        MyMarket, NairaBet, NapoleonGames, Netbet, Nightrush, Noaccountbet, NoBookie, NONE,
        NordicBet, Nordicbet, NorskTipping, NorthCyprusBetSports, NoSuchBookmaker, NotSet, Novibet,
        Noxwin, OddsMatrix, Offsidebet, OneEightEightBet, PaddyPower, Paf, Panbet, PANBET,
        PartyPoker, Parx, Pinnacle, PlanetWin365, Realdealbet, Rivalo, SBO, SBObets, Scandibet,
        SkyBet, Smarkets, SMARKETS, Snabbare, SpeedyBet, SportBets, SportingBet, Sportingbet,
        SportingbetAU, SportingbetGR, Sportmarket, SportsAlive, SportsbetAU, SportsbettingAG,
        SportsBettingUss, Sportsbook, StanJames, Stanjames, StanleybetDK, Stoiximan, Superbet,
        Suprabets, Svenskaspel, TabAU, Tatts, Template, TheGreek,
        ThisBookmakerDoesNotHaveRealAffiliateDealsAndIsUsedInOtherDataProviders, Tipbet, Tipico,
        TIPICO, Tipwin, TitanBet, Titanbet, TLCBet, TLCBetUK, TonyBet, TOPsport, ToteBoard,
        TraderSofascore, TweleveBet, TwinSpires, UBet, Unibet, unibet, UnibetUk, Unknown88,
        Unsupported, VBet, Veikkaus, VictorChandler, WilliamHill, WilliamHillSE, WilliamHillUS,
        /// <summary>
        /// Add new bookmakers after Youwin: inserting one higher up renumbers every later member
        /// and changes what any stored number means.
        /// </summary>
        WinBet, Winner, Wobets, WorldSportsExchange, WSEX, XTiP, Youwin,
    }
}
