/*
 * Checks the bookmaker layer through its public entry points: the factory that hands out one
 * descriptor per bookmaker, the name parser, domain lookup and link rewriting, the settings
 * collection that resolves a chosen domain and a commission rate, and the game-rule readers. Each
 * test builds its own settings collection. Across tests they share only the descriptors the
 * factory returns, and the tests expect the same instance on every call.
 */
using NUnit.Framework;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker.Tests
{
    [TestFixture]
    public class BookmakerTests
    {
        // Every feed spelling and display name leads to the one shared descriptor of that bookmaker;
        // names without one give null (factory) or None (parser), and every served bookmaker has a default domain.
        [Test]
        public void NamesLeadToOneSharedDescriptorPerBookmaker()
        {
            // A second lookup of the same member is compared by reference below, so the factory
            // has to hand back the same instance each time rather than a new one.
            var betfair = BookmakerFactory.Get(BookmakerEnum.Betfair);
            Assert.AreSame(betfair, BookmakerFactory.Get(BookmakerEnum.Betfair));
            // The upper-case member is a second spelling. Its descriptor reports the canonical
            // member as NameEnum, so code comparing NameEnum sees one bookmaker however the feed
            // spelled it.
            Assert.AreEqual(BookmakerEnum.Betfair, BookmakerFactory.Get(BookmakerEnum.BETFAIR).NameEnum);
            Assert.AreEqual(BookmakerEnum.WSEX, BookmakerFactory.Get(BookmakerEnum.WSEX).NameEnum, "found under its own NameEnum");
            // Unknown and discontinued members have no descriptor, so callers of Get must handle
            // null.
            Assert.IsNull(BookmakerFactory.Get(BookmakerEnum.Unknown));
            Assert.IsNull(BookmakerFactory.Get(BookmakerEnum.Kambi));

            // The parser accepts the name with or without the leading underscore the enum member
            // needs, since a C# identifier cannot start with a digit.
            Assert.AreEqual(BookmakerEnum._18bet, Bookmakers.ParseToEnum("_18bet"));
            Assert.AreEqual(BookmakerEnum._18bet, Bookmakers.ParseToEnum("18bet"));
            // A display name can parse to a member of a different name.
            Assert.AreEqual(BookmakerEnum.Intertops, Bookmakers.ParseToEnum("Everygame"));
            // Unrecognised and null names give None instead of throwing.
            Assert.AreEqual(BookmakerEnum.None, Bookmakers.ParseToEnum("NoSuchBookie"));
            Assert.AreEqual(BookmakerEnum.None, Bookmakers.ParseToEnum(null));
            // GetDisplayName drops the underscore and returns names it does not know unchanged.
            Assert.AreEqual("18bet", Bookmakers.GetDisplayName("_18bet"));
            Assert.AreEqual("NoSuchBookie", Bookmakers.GetDisplayName("NoSuchBookie"));

            // GetNames lists served bookmakers only; discontinued ones are kept apart in
            // DiscontinuedBookmakers.
            CollectionAssert.Contains(Bookmakers.GetNames(), BookmakerEnum.Gamebookers);
            CollectionAssert.DoesNotContain(Bookmakers.GetNames(), BookmakerEnum.Kambi);
            CollectionAssert.Contains(Bookmakers.DiscontinuedBookmakers, BookmakerEnum.Kambi);
            // For every listed member, Get must return a descriptor that reports that member and
            // whose default domain has a host, so GetNames never lists a member Get would return
            // null for.
            foreach (var b in Bookmakers.GetNames())
            {
                Assert.AreEqual(b, BookmakerFactory.Get(b).NameEnum, b.ToString());
                Assert.IsNotEmpty(BookmakerFactory.Get(b).DefaultDomain.Domain, b.ToString());
            }
        }

        // Domain choice and surfing the chosen site: domains are found by label or host, the default
        // domain leaves a link alone, another one moves it there with its path rewritten, and unknown choices fall back.
        [Test]
        public void ChosenDomainRewritesLinksAndUnknownOnesFallBackToTheDefault()
        {
            var unibet = BookmakerFactory.Get(BookmakerEnum.Unibet);
            // A domain is found by its label, here a region name, or by its host, and both lookups
            // return the same object.
            var nj = unibet.GetDomainInfo("USA - New Jersey");
            Assert.AreEqual("nj.unibet.com", nj.Domain);
            Assert.AreSame(nj, unibet.GetDomainInfo("nj.unibet.com"));
            // A host the descriptor does not list gives null, not the default.
            Assert.IsNull(unibet.GetDomainInfo("unibet.invalid"));

            const string link = "https://www.unibet.com/betting/sports/event/1001?lang=en";
            // Applying the default domain returns the link unchanged.
            Assert.AreEqual(link, unibet.ApplyDomain(link, unibet.DefaultDomain));
            // Moving to the regional domain swaps the host and rewrites the first path segment
            // from betting to sports, keeping the rest of the path and the query.
            Assert.AreEqual("https://nj.unibet.com/sports/sports/event/1001?lang=en", unibet.ApplyDomain(link, nj));
            // A fragment-style link also loses the slash before the hash: /betting/#/event/1001
            // becomes /sports#event/1001.
            Assert.AreEqual("https://az.unibet.com/sports#event/1001", unibet.ApplyDomain("https://www.unibet.com/betting/#/event/1001", unibet.GetDomainInfo("USA - Arizona")));
            // Not every other domain rewrites the path: this one only swaps the host and keeps
            // /betting/.
            Assert.AreEqual("https://www.unibet.dk/betting/x", unibet.ApplyDomain("https://www.unibet.com/betting/x", unibet.GetDomainInfo("www.unibet.dk")));

            var settings = new BookmakerSettingCollection { new BookmakerSetting(BookmakerEnum.Unibet, true), new BookmakerSetting(BookmakerEnum.Pinnacle, true) };
            settings.SetDomain(BookmakerEnum.Unibet, "USA - New Jersey");
            Assert.AreSame(nj, settings.GetDomain(BookmakerEnum.Unibet));
            // A value that matches no domain falls back to the default instead of failing.
            settings.SetDomain(BookmakerEnum.Unibet, "gone.unibet.com");
            Assert.AreSame(unibet.DefaultDomain, settings.GetDomain(BookmakerEnum.Unibet));
            Assert.AreSame(BookmakerFactory.Get(BookmakerEnum.Pinnacle).DefaultDomain, settings.GetDomain(BookmakerEnum.Pinnacle));
            // A bookmaker missing from the collection also gets its default domain.
            Assert.AreSame(BookmakerFactory.Get(BookmakerEnum.Bet365).DefaultDomain, settings.GetDomain(BookmakerEnum.Bet365), "no setting");
        }

        // Calculator, bet log, bookmaker setup and delayed-service filter: exchanges carry commission and
        // start at their default; the user's rate applies, except where the exchange has a special rate for the market.
        [Test]
        public void ExchangesCarryCommissionAndTheSettingsResolveIt()
        {
            var betfair = BookmakerFactory.Get(BookmakerEnum.Betfair);
            Assert.IsTrue(betfair.HasCommission && betfair.IsExchange && !betfair.IsBroker);
            Assert.AreEqual(6.5m, betfair.DefaultCommission);
            var gb = BookmakerFactory.Get(BookmakerEnum.Gamebookers);
            Assert.IsFalse(gb.HasCommission || gb.IsExchange || gb.IsBroker);
            Assert.IsTrue(BookmakerFactory.Get(BookmakerEnum.AsianConnect).IsBroker);
            Assert.IsFalse(BookmakerFactory.Get(BookmakerEnum.Pinnacle).IsLimiting, "Pinnacle may carry two outcomes of an arb");

            var settings = new BookmakerSettingCollection
            {
                new BookmakerSetting(BookmakerEnum.Betfair, true), new BookmakerSetting(BookmakerEnum.Matchbook, true), new BookmakerSetting(BookmakerEnum.Gamebookers, true)
            };
            // Before any SetCommission the collection returns the descriptor default, and 0 for a
            // bookmaker without commission.
            Assert.AreEqual(6.5m, settings.GetCommission(BookmakerEnum.Betfair, SportEnum.Soccer, OddsType.Threeway));
            Assert.AreEqual(0m, settings.GetCommission(BookmakerEnum.Gamebookers, SportEnum.Soccer, OddsType.Threeway));
            // The rate set here replaces the default for every sport and market type, as the next
            // two asserts show.
            settings.SetCommission(BookmakerEnum.Betfair, 2m);
            settings.SetCommission(BookmakerEnum.Matchbook, 1.5m);
            Assert.AreEqual(2m, settings.GetCommission(BookmakerEnum.Betfair, SportEnum.Soccer, OddsType.AsianHandicap));
            Assert.AreEqual(1.5m, settings.GetCommission(BookmakerEnum.Matchbook, SportEnum.Tennis, OddsType.Win));
            // Soccer Asian handicap on this exchange gives 0.5 although the user set 1.5, so a
            // special market rate wins over the user's rate.
            Assert.AreEqual(0.5m, settings.GetCommission(BookmakerEnum.Matchbook, SportEnum.Soccer, OddsType.AsianHandicap), "special rate");
            // A bookmaker absent from the collection gets its descriptor default, which the test
            // expects to be 2.
            Assert.AreEqual(2m, settings.GetCommission(BookmakerEnum.Betdaq, SportEnum.Soccer, OddsType.Threeway), "no setting: default");

            // The table is indexed by bookmaker and sport names as strings plus the market type,
            // and gives the same rates as the collection it wraps.
            var table = new BookmakerCommissionTable(settings);
            Assert.AreEqual(2m, table["Betfair", "Soccer", OddsType.Threeway]);
            Assert.AreEqual(0.5m, table["Matchbook", "Soccer", OddsType.AsianHandicap]);
        }

        // Library entry point (game rules): an overtime marker in the market's own wording gives the overtime rule.
        [Test]
        public void OvertimeMarkersInTheInfoGiveTheOvertimeRule()
        {
            var onexbet = BookmakerFactory.Get(BookmakerEnum._1xBet);
            Assert.AreEqual(GameLengthRule.OvertimeIncluded, onexbet.GetGameLengthRule(SportEnum.IceHockey, OddsType.Win, "Money Line incl. OT"));

            var suprabets = BookmakerFactory.Get(BookmakerEnum.Suprabets);
            Assert.AreEqual(GameLengthRule.OvertimeIncluded, suprabets.GetGameLengthRule(SportEnum.Basketball, OddsType.Win, "Money Line (NBA, including overtime)"));
        }

        // Library entry point (game rules): SbTech platform sites read the tennis count rule from the event type code of the info.
        [Test]
        public void SbTechTennisCountRuleComesFromTheEventTypeCode()
        {
            var netbet = BookmakerFactory.Get(BookmakerEnum.Netbet);
            // The code can follow an eventtype= prefix, with @@@ and a name after it, or stand
            // alone as on the next line; 738 gives games and 1659 gives sets.
            Assert.AreEqual(GameCountRule.Games, netbet.GetGameCountRule(SportEnum.Tennis, OddsType.AsianHandicap, "eventtype=738@@@ATP Vienna"));
            Assert.AreEqual(GameCountRule.Sets, netbet.GetGameCountRule(SportEnum.Tennis, OddsType.AsianHandicap, "1659"));
        }
    }
}
