/*
 * Creates copies of odds for bookmakers configured as clones of another bookmaker. The constructor
 * maps each source bookmaker to the bookmakers whose CloneOf names it. PerformCloneNormalized
 * keeps only odds whose source has clones, pairs each with its match and bet links, and asks every
 * clone bookmaker to produce its own odds plus relinked bet entries. The pairing runs in parallel,
 * and the map is only read after construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.Logging;

namespace ValnoLor.Client.Common
{
    public class OddsCloner
    {
        /// <summary>
        /// Maps a source bookmaker to the bookmakers that clone it. Every bookmaker from GetAll,
        /// plus Unknown, has an entry, which may be an empty list.
        /// </summary>
        private readonly Dictionary<BookmakerEnum, List<BookmakerEnum>> cloneTo;

        public OddsCloner()
        {
            cloneTo = new Dictionary<BookmakerEnum, List<BookmakerEnum>>();

            foreach (var bookie in Bookmaker.Bookmakers.GetAll())
            {
                cloneTo.Add(bookie, new List<BookmakerEnum>());
            }

            // Discontinued bookmakers are never added as clone targets. They still keep their own
            // entry as possible sources.
            foreach (var bookie in Bookmaker.Bookmakers.GetAll().Except(Bookmakers.DiscontinuedBookmakers))
            {
                var bookmaker = BookmakerFactory.Get(bookie);

                if (bookmaker.CloneOf == BookmakerEnum.Unknown)
                {
                    continue;
                }
                // CloneOf must be one of the bookmakers from GetAll; any other value makes this
                // indexer throw.
                cloneTo[bookmaker.CloneOf].Add(bookie);
            }

            // Added after both loops so names that parse to Unknown find an empty list.
            // Dictionary.Add would throw if GetAll had already yielded Unknown.
            cloneTo.Add(BookmakerEnum.Unknown, new List<BookmakerEnum>());
        }

        /// <summary>
        /// Returns only newly created entities: cloned odds and their bet links. No input entity is
        /// included. Odds whose bookmaker name parses to a key missing from the map make the filter
        /// throw.
        /// </summary>
        public IEnumerable<EntityLightBase> PerformCloneNormalized(IEnumerable<EntityLightBase> entities)
        {
            // Copy references so concurrent access should be ok.
            var odds = entities.OfType<OddsEntityLight>().Where(oe => 
                cloneTo[Bookmakers.ParseToEnum(oe.Bookmaker)].Any()).ToList();
            var aoes = entities.OfType<BetOddsEntityLight>().ToList();
            var matches = entities.OfType<MatchEntityLight>().ToList();

            var dict = new Dictionary<string, List<BetOddsEntityLight>>();

            // Get rid of aoes without corresponding odds and matches
            aoes = aoes.Join(odds, aoe => aoe.OddsID, oe => oe.OddsID, (aoe, oe) => aoe).ToList();
            // Distinct collapses a match that several odds join to. ToDictionary still throws if
            // two distinct entries share a MatchID.
            var matchLookup = matches
                .Join(odds, me => me.MatchID, oe => oe.MatchID, (me, oe) => me)
                .Distinct()
                .ToDictionary(me => me.MatchID);

            // Create a dictionary out of the aoes
            foreach (var aoe in aoes)
            {
                // Groups the surviving links by their OddsID so each odd's links can be looked up
                // in one step.
                if (!dict.ContainsKey(aoe.OddsID))
                {
                    dict[aoe.OddsID] = new List<BetOddsEntityLight>();
                }

                dict[aoe.OddsID].Add(aoe);
            }

            var clonedStuff = new List<EntityLightBase>();

            // Odds whose match is not among the entities (a hidden match) get no clones.
            System.Threading.Tasks.Parallel.ForEach(odds, odd =>
            {
                MatchEntityLight match;
                if (!matchLookup.TryGetValue(odd.MatchID, out match)) return;
                List<BetOddsEntityLight> aoe;
                // When no entry is found, aoe stays null and the odd is cloned without any link
                // entities.
                dict.TryGetValue(odd.ID, out aoe);
                var clones = CloneOdd(odd, match, aoe);
                // The shared result list is filled from parallel workers, so additions are locked.
                // The order of the returned entities depends on thread scheduling.
                lock (clonedStuff)
                {
                    clonedStuff.AddRange(clones);
                }
            });

            return clonedStuff;
        }

        /// <summary>
        /// Each destination registered for the odd's bookmaker gets one attempt. One odd can
        /// therefore yield several clones, each followed by its own copies of the links.
        /// </summary>
        private IEnumerable<EntityLightBase> CloneOdd(OddsEntityLight odd, MatchEntityLight match, List<BetOddsEntityLight> aoes)
        {
            var source = Bookmakers.ParseToEnum(odd.Bookmaker);
            var results = new List<EntityLightBase>();

            foreach (var destination in cloneTo[source])
            {
                try
                {
                    var cloner = BookmakerFactory.Get(destination);
                    var oddclone = (OddsEntityLight)cloner.CloneOdds(odd, match);

                    // A null result means the destination produced no odds for this input, so
                    // nothing is added for it.
                    if (oddclone == null)
                    {
                        continue;
                    }

                    // The clone gets its own OddsID, built from its fields and the match ID. The
                    // copied links below point at that ID.
                    oddclone.OddsID = OddsEntityLight.CreateOddsId(oddclone, match.MatchID);
                    oddclone.Bookie = destination;

                    results.Add(oddclone);

                    // Each link copy keeps the original BetID and ColumnIndex but refers to the
                    // clone's OddsID.
                    if (aoes != null)
                        results.AddRange(aoes.Select(aoe => new BetOddsEntityLight { BetID = aoe.BetID, OddsID = oddclone.OddsID, ColumnIndex = aoe.ColumnIndex }));
                }
                catch (Exception e)
                {
                    // A failure for one destination is logged, and the loop goes on with the
                    // remaining destinations.
                    LogEngine.Log(string.Format(
                            "Failed to clone odds from {0} to {1}. {2}", source, destination, e), 
                            LogLevel.Error);
                }
            }

            return results;
        }

        /// <summary>
        /// Returns only cloned odds, without bet links, and an empty list at once when the odd's
        /// bookmaker has no clone targets.
        /// </summary>
        public IEnumerable<OddsEntityLight> CloneOdd(OddsEntityLight odd, MatchEntityLight match)
        {
            if (!cloneTo[Bookmakers.ParseToEnum(odd.Bookmaker)].Any())
                return new List<OddsEntityLight>();

            return CloneOdd(odd, match, null).OfType<OddsEntityLight>();
        }
    }
}
