/*
 * Turns a bookmaker identifier into a new AutoSurfBookmaker instance. The string overload first
 * catches four names that begin with digits, whose enum members carry a different name. It
 * validates any other text against BookmakerEnum, parses it and hands the value to the enum
 * overload. The enum overload maps each listed member to its concrete class through a chain of
 * comparisons. The two overloads differ on unknown input: the string overload returns null for a
 * name BookmakerEnum does not define, while the enum overload returns a None instance for a member
 * it has no branch for.
 */
using ValnoLor.AutoSurf.Bookmaker;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using System;

namespace ValnoLor.AutoSurf
{
    public class AutoSurfFactory
    {
        /// <summary>
        /// whichBookie must not be null, because ToLower is called on it before any other check.
        /// Only the four digit-led names are matched without regard to case; every other name goes
        /// through the case-sensitive enum checks below. So "Pinnacle" yields a Pinnacle instance
        /// but "pinnacle" yields null.
        /// </summary>
        public static AutoSurfBookmaker Get(string whichBookie)
        {
            // These names can't be parsed as enum member names, since C# identifiers may not start
            // with a digit. For example "10BET" lowers to "10bet" and returns _10Bet, the same
            // type the enum overload builds for Bookmaker10Bet.
            if (whichBookie.ToLower() == "10bet")
                return new _10Bet();
            if (whichBookie.ToLower() == "12bet")
                return new _12Bet();
            if (whichBookie.ToLower() == "188bet")
                return new _188Bet();
            if (whichBookie.ToLower() == "5dimes")
                return new _5Dimes();
            
            
            // Enum.IsDefined given a string compares it with member names only, with exact case,
            // so a numeric string such as "3" is rejected here even though Enum.Parse would accept
            // it.
            if (!Enum.IsDefined(typeof(BookmakerEnum), whichBookie))
            {
                return null;
            }

            // Any exception from parsing or from the bookmaker construction in the enum overload
            // is turned into null, the same result as an undefined name.
            try
            {
                // Parse is called without the ignore-case flag, which matches the case-sensitive
                // IsDefined check above.
                BookmakerEnum bookieEnum = (BookmakerEnum)Enum.Parse(typeof(BookmakerEnum), whichBookie);
                return AutoSurfFactory.Get(bookieEnum);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Every call creates a new instance, so state held by one returned bookmaker is not shared
        /// with another. The result is never null: members without a branch fall through to None.
        /// </summary>
        public static AutoSurfBookmaker Get(BookmakerEnum whichBookie)
        {
            AutoSurfBookmaker autoSurfBookmaker = null;

            // Each branch tests a distinct member, so their order does not change the result. A
            // new BookmakerEnum member needs its own branch here or it will produce None.
            if (whichBookie == BookmakerEnum.Pinnacle)
            {
                autoSurfBookmaker = new Pinnacle();
            }
            else if (whichBookie == BookmakerEnum.BWin)
            {
                autoSurfBookmaker = new BWin();
            }
            else if (whichBookie == BookmakerEnum.WilliamHill)
            {
                autoSurfBookmaker = new WilliamHill();
            }
            else if (whichBookie == BookmakerEnum.StanJames)
            {
                autoSurfBookmaker = new StanJames();
            }
            else if (whichBookie == BookmakerEnum.Expekt)
            {
                autoSurfBookmaker = new Expekt();
            }
            else if (whichBookie == BookmakerEnum.TheGreek)
            {
                autoSurfBookmaker = new TheGreek();
            }
            else if (whichBookie == BookmakerEnum.Canbet)
            {
                autoSurfBookmaker = new Canbet();
            }
            else if (whichBookie == BookmakerEnum.VictorChandler)
            {
                autoSurfBookmaker = new VictorChandler();
            }
            else if (whichBookie == BookmakerEnum.Eurobet)
            {
                autoSurfBookmaker = new Eurobet();
            }
            else if (whichBookie == BookmakerEnum.Unibet)
            {
                autoSurfBookmaker = new Unibet();
            }
            else if (whichBookie == BookmakerEnum.Nordicbet)
            {
                autoSurfBookmaker = new Nordicbet();
            }
            else if (whichBookie == BookmakerEnum.Centrebet)
            {
                autoSurfBookmaker = new Centrebet();
            }
            else if (whichBookie == BookmakerEnum.Gamebookers)
            {
                autoSurfBookmaker = new Gamebookers();
            }
            else if (whichBookie == BookmakerEnum.PaddyPower)
            {
                autoSurfBookmaker = new PaddyPower();
            }
            else if (whichBookie == BookmakerEnum.Ladbrokes)
            {
                autoSurfBookmaker = new Ladbrokes();
            }
            else if (whichBookie == BookmakerEnum.Betsson)
            {
                autoSurfBookmaker = new Betsson();
            }
            else if (whichBookie == BookmakerEnum.BlueSquare)
            {
                autoSurfBookmaker = new BlueSquare();
            }
            else if (whichBookie == BookmakerEnum.Bookmaker12Bet)
            {
                autoSurfBookmaker = new _12Bet();
            }
            else if (whichBookie == BookmakerEnum.Bookmaker188Bet)
            {
                autoSurfBookmaker = new _188Bet();
            }
            else if (whichBookie == BookmakerEnum.SBO)
            {
                autoSurfBookmaker = new SBO();
            }
            else if (whichBookie == BookmakerEnum.Interwetten)
            {
                autoSurfBookmaker = new Interwetten();
            }
            else if (whichBookie == BookmakerEnum.Intertops)
            {
                autoSurfBookmaker = new Intertops();
            }
            else if (whichBookie == BookmakerEnum.BetFair)
            {
                autoSurfBookmaker = new BetFair();
            }
            else if (whichBookie == BookmakerEnum.SportsAlive)
            {
                autoSurfBookmaker = new SportsAlive();
            }
            else if (whichBookie == BookmakerEnum.BetAtHome)
            {
                autoSurfBookmaker = new BetAtHome();
            }
            else if (whichBookie == BookmakerEnum.WorldSportsExchange)
            {
                autoSurfBookmaker = new WorldSportsExchange();
            }
            else if (whichBookie == BookmakerEnum.DiamondSportsbook)
            {
                autoSurfBookmaker = new DiamondSportsbook();
            }
            else if (whichBookie == BookmakerEnum.BetSafe)
            {
                autoSurfBookmaker = new BetSafe();
            }
            else if (whichBookie == BookmakerEnum.BetDaq)
            {
                autoSurfBookmaker = new BetDaq();
            }
            else if (whichBookie == BookmakerEnum.BetJamaica)
            {
                autoSurfBookmaker = new BetJamaica();
            }
            else if (whichBookie == BookmakerEnum.Bet24)
            {
                autoSurfBookmaker = new Bet24();
            }
            else if (whichBookie == BookmakerEnum.Bet365)
            {
                autoSurfBookmaker = new Bet365();
            }
            else if (whichBookie == BookmakerEnum.BetClic)
            {
                autoSurfBookmaker = new BetClic();
            }
            
            else if (whichBookie == BookmakerEnum.Bookmaker5Dimes)
            {
                autoSurfBookmaker = new _5Dimes();
            }
            else if (whichBookie == BookmakerEnum.Dafabet)
            {
                autoSurfBookmaker = new Dafabet();
            }
            else if (whichBookie == BookmakerEnum.Betoto)
            {
                autoSurfBookmaker = new Betoto();
            }
            else if (whichBookie == BookmakerEnum.Bookmaker10Bet)
            {
                autoSurfBookmaker = new _10Bet();
            }
            else if (whichBookie == BookmakerEnum.Wobets)
            {
                autoSurfBookmaker = new Wobets();
			}
			else if (whichBookie == BookmakerEnum.Coral)
			{
				autoSurfBookmaker = new Coral();
			}
            else if (whichBookie == BookmakerEnum.Marathonbet)
            {
                autoSurfBookmaker = new Marathonbet();
            }
            else if (whichBookie == BookmakerEnum.Panbet)
            {
                autoSurfBookmaker = new Panbet();
            }
            else if (whichBookie == BookmakerEnum.Smarkets)
            {
                autoSurfBookmaker = new Smarkets();
            }
            else if (whichBookie == BookmakerEnum.BetVictor)
            {
                autoSurfBookmaker = new BetVictor();
            }
            else if (whichBookie == BookmakerEnum.Tipico)
            {
                autoSurfBookmaker = new Tipico();
            }
            else
            {
                // None is the fallback for any value without a branch above, including integers
                // cast to BookmakerEnum that name no member.
                autoSurfBookmaker = new None();
            }

            return autoSurfBookmaker;
        }
    }
}
