/*
 * Rebuilds linked object graphs from a flat collection of light entities. Arbs are attached to
 * their matches, matches get two participant slots, and each arb gets per-outcome lists of its
 * odds, optionally tagged with a parsed bookmaker enum. When a commission table is given, odds
 * also get commission-adjusted prices. Arbs missing odds for any outcome are dropped, and with a
 * comparer each outcome list is sorted and its first entry kept as the top outcome. The static
 * match variant wires participants and odds onto matches without arbs, and the nested comparers
 * order odds best-first for back and lay prices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Common.Linq;
using ValnoLor.Calculate.Common;


namespace ValnoLor.LightWeightModel.Utils
{
    public class Denormalizer
    {
        /// <summary>
        /// Optional; when null, the commission pass after the join is skipped and
        /// OddsWithCommission is left untouched.
        /// </summary>
        readonly ICommissionTable commissionTable;
        /// <summary>
        /// Optional; when null, odds keep their Bookie value and BookiesForOutcome sets stay empty.
        /// </summary>
        readonly IBookmakerEnumParser bookieEnumParser;


        /// <summary>
        /// Shared instance with neither dependency, so it only joins, filters and sorts.
        /// </summary>
        static readonly Denormalizer defaultInstance = new Denormalizer();

        public Denormalizer()
            : this(null, null)
        { }

        public Denormalizer(ICommissionTable commissionTable)
            : this(commissionTable, null)
        { }

        public Denormalizer(IBookmakerEnumParser bookieEnumParser)
            : this(null, bookieEnumParser)
        { }

        /// <summary>
        /// Either argument may be null; each null turns off the step that depends on it.
        /// </summary>
        public Denormalizer(ICommissionTable commissionTable, IBookmakerEnumParser bookieEnumParser)
        {
            this.commissionTable = commissionTable;
            this.bookieEnumParser = bookieEnumParser;
        }

        public static Denormalizer Default
        {
            get
            {
                return defaultInstance;
            }
        }


        public IEnumerable<ArbEntityLight> DenormalizeArbs(IEnumerable<EntityLightBase> entities)
        {
            return DenormalizeArbs(entities, null);
        }


        public IEnumerable<ArbEntityLight> DenormalizeArbs(IEnumerable<EntityLightBase> entities, IComparer<OddsEntityLight> comparer)
        {
            // Materialised once so the six OfType passes below do not re-enumerate the source.
            var entityList = entities.ToList();

            var ArbList = entityList.OfType<ArbEntityLight>().ToList();
            var MatchesList = entityList.OfType<MatchEntityLight>().ToList();
            var matchParticipantsList = entityList.OfType<MatchParticipantEntityLight>().ToList();
            var ArbOddsList = entityList.OfType<ArbOddsEntityLight>().ToList();
            var OddsList = entityList.OfType<OddsEntityLight>().ToList();
            var participantsList = entityList.OfType<ParticipantEntityLight>().ToList();
            
            return DenormalizeArbs(ArbList, MatchesList, ArbOddsList, OddsList, matchParticipantsList, participantsList, comparer);
        }

        public IEnumerable<ArbEntityLight> DenormalizeArbs(IList<ArbEntityLight> Arbs, IList<MatchEntityLight> Matches, IList<ArbOddsEntityLight> ArbOdds,
                            IList<OddsEntityLight> Odds, IList<MatchParticipantEntityLight> matchParticipants, IList<ParticipantEntityLight> participants, IComparer<OddsEntityLight> comparer)
        {
            //Index OddsEntityLight by ID for non-duplicated fast lookups
            var oddsById = Odds.ToDictionary(oe => oe.OddsID);

            //Index Participants by ID for non-duplicated fast lookups
            var participantsById = participants.DistinctBy(pe => pe.ID).ToDictionary(pe => pe.ID, pe => pe);

            //Index ArbOddsEntityLight by ArbOddsEntityLight.ArbID (1:n)
            var ArbOdds1n = ArbOdds.Select(aoe => aoe.ArbID).Distinct().ToDictionary(aid => aid, aid => new List<ArbOddsEntityLight>());
            foreach (var arbOdd in ArbOdds)
            {
                ArbOdds1n[arbOdd.ArbID].Add(arbOdd);
            }

            //Index MatchParticipantEntityLight by MatchParticipantEntityLight.MatchID (1:n)
            var matchParticipants1n = matchParticipants.Select(mpe => mpe.MatchID).Distinct().ToDictionary(mid => mid, mid => new List<MatchParticipantEntityLight>());
            foreach (var matchParticipant in matchParticipants)
            {
                matchParticipants1n[matchParticipant.MatchID].Add(matchParticipant);
            }

            // Matches must have unique MatchIDs; a repeat makes ToDictionary throw.
            var matchesById = Matches.ToDictionary(me => me.MatchID);

            foreach (var item in Arbs)
            {
                ArbEntityLight Arb = item;

                MatchEntityLight match;

                // An arb whose match is absent is skipped entirely, so its Outcomes stays as it
                // came in; if that is null, the filter below removes it.
                if (!matchesById.TryGetValue(Arb.MatchID, out match))
                {
                    continue;
                }

                Arb.Match = match;

                //join match participants
                match.Participants = new List<ParticipantEntityLight>(Enumerable.Repeat((ParticipantEntityLight)null, 2));
                // A linked match without match-participant rows keeps both slots null.
                if (matchParticipants1n.ContainsKey(match.MatchID))
                foreach (var matchParticipant in matchParticipants1n[match.MatchID])
                {
                    // Match-participant rows pointing at a participant not in the input leave
                    // their slot null.
                    if (!participantsById.ContainsKey(matchParticipant.ParticipantID))
                    {
                        continue;
                    }

                    //dont matter if two entries at same index, we will overwrite with the latest in this case, and anyway it will be the same participant
                    var participant = participantsById[matchParticipant.ParticipantID];
                    match.Participants[matchParticipant.Index] = participant;
                }


                //initialize
                var numOutcomes = ArbTypes.NumOutcomes(Arb.CalculationGroup);
                // ColumnIndex values below must lie in 0..numOutcomes-1, otherwise the array
                // access throws IndexOutOfRangeException.
                Arb.Outcomes = new List<OddsEntityLight>[numOutcomes];
                Arb.BookiesForOutcome = new HashSet<BookmakerEnum>[numOutcomes];
                Arb.TopOutcomes = new OddsEntityLight[numOutcomes];
                // Every slot gets an empty list and set, so later Count checks and Add calls never
                // meet null for a linked arb.
                for (int i = 0; i < Arb.Outcomes.Length; i++)
                {
                    Arb.Outcomes[i] = new List<OddsEntityLight>();
                    Arb.BookiesForOutcome[i] = new HashSet<BookmakerEnum>();
                }

                if (ArbOdds1n.ContainsKey(Arb.ArbID))
                {
                    //join odds(arb-odd) entities
                    foreach (var arbOdd in ArbOdds1n[Arb.ArbID])
                    {
                        if (!oddsById.ContainsKey(arbOdd.OddsID))
                        {
                            continue;
                        }

                        // The same odds object can be added to several arbs, so the Sport, Bookie
                        // and sort changes below are shared between them.
                        var odds = oddsById[arbOdd.OddsID];
                        // This has to happen before the commission pass, which looks up the table
                        // by Sport.
                        odds.Sport = match.Sport; //denormalize especially for the optimizer, since it doesnt know

                        Arb.Outcomes[arbOdd.ColumnIndex].Add(odds);

                        if (bookieEnumParser != null)
                        {
                            var bookieEnum = bookieEnumParser.ParseToEnum(odds.Bookmaker);
                            odds.Bookie = bookieEnum;
                            Arb.BookiesForOutcome[arbOdd.ColumnIndex].Add(bookieEnum);
                        }
                    }
                }
            }



            // Runs after the join so Sport is already set on linked odds; odds that no arb uses
            // keep whatever Sport they arrived with.
            if (commissionTable != null)
            {
                foreach (var oe in Odds)
                {
                    var BaseOdds = oe;

                    AddCommission(BaseOdds, commissionTable);
                }
            }


            // Keeps only arbs that were linked and have at least one odds in every outcome, for
            // example a 3-outcome arb with lists of sizes 2,1,0 is dropped.
            var filteredArbs = Arbs.Where(ae => ae.Outcomes != null && ae.Outcomes.All(list => list.Count > 0)).ToList();


            //sort lists and take first value of each list
            if (comparer != null)
            {
                foreach (var item in filteredArbs)
                {
                    ArbEntityLight Arb = item;

                    // ToList copies only the array of list references, so Sort reorders the arb's
                    // own outcome lists in place.
                    var outcomesList = Arb.Outcomes.ToList();
                    outcomesList.ForEach(l => l.Sort(comparer));

                    for (int i = 0; i < Arb.Outcomes.Length; i++)
                        Arb.TopOutcomes[i] = Arb.Outcomes[i][0];
                }
            }

            return filteredArbs;
        }

        /// <summary>
        /// Sets OddsWithCommission from the table entry for the odds' bookmaker, sport and odds
        /// type.
        /// </summary>
        static void AddCommission(OddsEntityLight oe, ICommissionTable commissionTable)
        {
            try
            {
                var Commission = commissionTable[oe.Bookmaker, oe.Sport, oe.OddsType];
                oe.OddsWithCommission = OddsUtil.AddCommission(oe.Odds, Commission, oe.Back);
            }
            catch (ArgumentNullException)
            {
                oe.OddsWithCommission = oe.Odds;
            }
            catch (KeyNotFoundException)
            {
                oe.OddsWithCommission = oe.Odds;
            }
        }

        /// <summary>
        /// Writes each outcome's odds as bookmaker and price, with a blank line after each outcome.
        /// </summary>
        static void Print(ArbEntityLight arb)
        {

            foreach (var item in arb.Outcomes)
            {
                foreach (var odds in item)
                {
                    Console.WriteLine("{0}: {1}", odds.Bookmaker, odds.Odds);
                }
                Console.WriteLine("");
            }

        }


        /// <summary>
        /// Orders by raw Odds, best price first, with ties broken by Bookmaker.
        /// </summary>
        public class OddsComparer : IComparer<OddsEntityLight>
        {
            public int Compare(OddsEntityLight oe1, OddsEntityLight oe2)
            {
                int ret;
                // Direction comes from oe1 alone. For back odds, 2.1 against 2.0 gives CompareTo
                // 1, negated to -1, so 2.1 sorts first. For lay odds, the ascending order puts 2.0
                // first.
                if (oe1.Back)
                {
                    ret = -oe1.Odds.CompareTo(oe2.Odds);
                }
                else
                {
                    ret = oe1.Odds.CompareTo(oe2.Odds);
                }

                if (ret == 0)
                    ret = oe1.Bookmaker.CompareTo(oe2.Bookmaker);

                return ret;
            }
        }

        /// <summary>
        /// Same ordering rule as OddsComparer, applied to OddsWithCommission, so the commission
        /// pass must have run for the order to reflect commission.
        /// </summary>
        public class OddsCommissionComparer : IComparer<OddsEntityLight>
        {
            public int Compare(OddsEntityLight oe1, OddsEntityLight oe2)
            {
                int ret;
                if (oe1.Back)
                {
                    ret = -oe1.OddsWithCommission.CompareTo(oe2.OddsWithCommission);
                }
                else
                {
                    ret = oe1.OddsWithCommission.CompareTo(oe2.OddsWithCommission);
                }

                if (ret == 0)
                    ret = oe1.Bookmaker.CompareTo(oe2.Bookmaker);

                return ret;
            }
        }

        /// <summary>
        /// Same ordering rule again, applied to OddsForCalculation.
        /// </summary>
        public class OddsAdjustedCommissionComparer : IComparer<OddsEntityLight>
        {
            public int Compare(OddsEntityLight oe1, OddsEntityLight oe2)
            {
                int ret;
                if (oe1.Back)
                {
                    ret = -oe1.OddsForCalculation.CompareTo(oe2.OddsForCalculation);
                }
                else
                {
                    ret = oe1.OddsForCalculation.CompareTo(oe2.OddsForCalculation);
                }

                if (ret == 0)
                    ret = oe1.Bookmaker.CompareTo(oe2.Bookmaker);

                return ret;
            }
        }




        /// <summary>
        /// The keySelector value is used both as the dictionary key and to find match-participant
        /// rows, so it must equal those rows' MatchID. It must also be unique per match, or
        /// ToDictionary throws.
        /// </summary>
        public static IEnumerable<MatchEntityLight> DenormalizeMatches(IEnumerable<EntityLightBase> entities, Func<MatchEntityLight, string> keySelector)
        {

            var entityList = entities.ToList();

            var matchesById = entityList.OfType<MatchEntityLight>().ToDictionary(keySelector);
            var participantsById = entityList.OfType<ParticipantEntityLight>().DistinctBy(pe=>pe.ID).ToDictionary(p => p.ID);

            var matchParticipantsList = entityList.OfType<MatchParticipantEntityLight>().ToList();
            
            //Index MatchParticipantEntityLight by MatchParticipantEntityLight.MatchID (1:n)
            var matchParticipants1n = matchParticipantsList.Select(mpe => mpe.MatchID).Distinct().ToDictionary(mid => mid, mid => new List<MatchParticipantEntityLight>());
            foreach (var matchParticipant in matchParticipantsList)
            {
                matchParticipants1n[matchParticipant.MatchID].Add(matchParticipant);
            }


            foreach (var match in matchesById.Values)
            {
                match.Participants = new List<ParticipantEntityLight>(Enumerable.Repeat((ParticipantEntityLight)null, 2));

                // Unlike the arb path, there is no ContainsKey guard here, so a match with no
                // match-participant rows makes this indexer throw KeyNotFoundException.
                foreach (var matchParticipant in matchParticipants1n[keySelector(match)])
                {
                    if (!participantsById.ContainsKey(matchParticipant.ParticipantID))
                    {
                        continue;
                    }

                    var participant = participantsById[matchParticipant.ParticipantID];
                    match.Participants[matchParticipant.Index] = participant;
                }
            }


            var oddsList = entityList.OfType<OddsEntityLight>().ToList();
            foreach (var oe in oddsList)
            {
                // Every odds' MatchID must be a key in matchesById, or the indexer throws
                // KeyNotFoundException. Odds are appended to the match's existing Odds collection
                // in input order.
                matchesById[oe.MatchID].Odds.Add(oe);
            }

            return matchesById.Values;
        }
        /// <summary>
        /// Instance wrapper that keys matches by their MatchID.
        /// </summary>
        public IEnumerable<MatchEntityLight> DenormalizeMatches(IEnumerable<EntityLightBase> entities)
        {
            return DenormalizeMatches(entities, m => m.MatchID);
        }
    }
}
