/*
 * Produces copies of odds for bookmakers that are declared clones of another bookmaker. The
 * constructor builds a map from each source bookmaker to its clones. PerformCloneNormalized keeps
 * only odds whose bookmaker has clones, indexes their matches and arb-odds links, and runs
 * CloneOdd for each such odd in parallel. CloneOdd asks each clone bookmaker for a copied odd,
 * gives it a new ID and repeats the source's arb links for it. Only the new entities are returned,
 * not the originals.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ValnoLor.Bookmaker;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.Logging;

#endregion

namespace ValnoLor.Client.Common
{
    public class OddsCloner
    {
        /// <summary>
        /// Maps a source bookmaker to the bookmakers whose CloneOf names it; a bookmaker without
        /// clones has an empty list.
        /// </summary>
        private readonly Dictionary<BookmakerEnum, List<BookmakerEnum>> cloneTo;

        public OddsCloner()
        {
            cloneTo = new Dictionary<BookmakerEnum, List<BookmakerEnum>>();
            var bookies = Bookmakers.GetAll();
            foreach (var bookie in bookies)
            {
                var en = bookie;
                cloneTo.Add(en, new List<BookmakerEnum>());
            }

            // Runs after every key is added, so a CloneOf value listed by GetAll is found whatever
            // the enumeration order.
            foreach (var bookie in bookies)
            {
                var en = bookie;
                var bookieInstance = BookmakerFactory.Get(en);
                if (bookieInstance.CloneOf != BookmakerEnum.NoSuchBookmaker)
                {
                    cloneTo[bookieInstance.CloneOf].Add(en);
                }
            }

            // Lets lookups for NoSuchBookmaker return an empty list; this Add throws if GetAll
            // already returned that value.
            cloneTo.Add(BookmakerEnum.NoSuchBookmaker, new List<BookmakerEnum>());
        }

        /// <summary>
        /// Assumes that there is no cloning within the passed entities originally already.
        /// </summary>
        public IEnumerable<EntityLightBase> PerformCloneNormalized(IEnumerable<EntityLightBase> entities)
        {
            // The result of ParseToEnum must be a key of cloneTo, or the query throws
            // KeyNotFoundException.
            var normalOdds = (from oe in entities.OfType<OddsEntityLight>()
                              where cloneTo[Bookmakers.ParseToEnum(oe.Bookmaker)].Any()
                              select oe).ToList();

            var arbOdds = entities.OfType<ArbOddsEntityLight>().ToList();
            var matches = entities.OfType<MatchEntityLight>().ToList();

            var dict = new Dictionary<string, List<ArbOddsEntityLight>>();
            // The join keeps only links to odds that will be cloned.
            arbOdds = (from aoe in arbOdds
                       join oe in normalOdds on aoe.OddsID equals oe.OddsID
                       select aoe).ToList();
            // ToDictionary throws if two distinct match entities share a MatchID.
            var matchLookup = (from me in matches
                         join oe in normalOdds on me.MatchID equals oe.MatchID
                         select me).Distinct().ToDictionary(me => me.MatchID);
            foreach (var aoe in arbOdds)
            {
                if (!dict.ContainsKey(aoe.OddsID))
                {
                    dict[aoe.OddsID] = new List<ArbOddsEntityLight>();
                }
                dict[aoe.OddsID].Add(aoe);
            }

            var clonedStuff = new List<EntityLightBase>();
            // Every odd's MatchID must be in matchLookup; a miss throws inside the loop and
            // surfaces as an AggregateException. Results are collected under a lock, so their
            // order can vary between runs.
            Parallel.ForEach(normalOdds, odd =>
                                             {
                                                 var match = matchLookup[odd.MatchID];
                                                 // Looks up by OddsID; an odd with no arb links
                                                 // gets an empty list.
                                                 List<ArbOddsEntityLight> aoes;
                                                 if (!dict.TryGetValue(odd.OddsID, out aoes))
                                                 {
                                                     aoes = new List<ArbOddsEntityLight>();
                                                 }
                                                 var newStuff = CloneOdd(odd, match, aoes);
                                                 lock(clonedStuff)
                                                 {
                                                     clonedStuff.AddRange(newStuff);
                                                 }
                                             });

            return clonedStuff;
        }

        private IEnumerable<EntityLightBase> CloneOdd(OddsEntityLight odd, 
                                                      MatchEntityLight match, 
                                                      List<ArbOddsEntityLight> aoes)
        {
            
            var eparsed = global::ValnoLor.Bookmaker.Bookmakers.ParseToEnum(odd.Bookmaker);
            var ret = new List<EntityLightBase>();
            foreach (var bookie in cloneTo[eparsed])
            {
                try
                {
                    var bookieInstance = BookmakerFactory.Get(bookie);
                    var oddclone = bookieInstance.CloneOdds(odd, match);
                    // A bookmaker that returns null for this odd is skipped.
                    if (oddclone == null)
                        continue;
                    // The clone gets a fresh OddsID derived from itself and the match ID. Each
                    // source link is copied with the same ArbID and ColumnIndex, so the clone
                    // joins the same arbs in the same column.
                    oddclone.OddsID = OddsEntityLight.CreateOddsId(oddclone, match.MatchID);
                    ret.Add(oddclone);
                    ret.AddRange(from aoe in aoes
                                 select new ArbOddsEntityLight
                                 {
                                     ArbID = aoe.ArbID,
                                     OddsID = oddclone.OddsID,
                                     ColumnIndex = aoe.ColumnIndex,
                                 });
                }
                catch(Exception x)
                {
                    // A failure for one target bookmaker is logged, and the loop moves on to the
                    // next.
                    LogEngine.Log(string.Format("Failed to clone odds from {0} to {1}. {2}", eparsed, bookie, x), LogLevel.Error);
                }
            }

            return ret;
        }
    }
}
