/*
 * Assembles value bets from a flat entity list into linked objects and filters out incomplete
 * ones. The entity-list overload splits the input by runtime type and hands the pieces to the list
 * overload. That overload indexes odds, bet-odds links and match-participant links, then gives
 * each value bet its match, the match's participants and its reference and non-reference odds.
 * Bets lacking the required odds are removed, and the rest get their outcomes sorted when a
 * comparer is given and their top outcome set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LinqExtensions;
using ValnoLor.Calculate.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;

namespace ValnoLor.LightWeightModel.Utils
{
    public class ValueBetDenormalizer : DenormalizerBase
    {
        /// <summary>
        /// Optional; when null, the Bookie field of odds entities is left untouched.
        /// </summary>
        private readonly IBookmakerEnumParser bookieEnumParser;
        internal ValueBetDenormalizer() : this(null) {}

        internal ValueBetDenormalizer(IBookmakerEnumParser bookieEnumParser)
        {
            this.bookieEnumParser = bookieEnumParser;
        }

        /// <summary>
        /// Shared instance built without a parser, so it never fills in Bookie.
        /// </summary>
        private static readonly IDenormalizer defaultInstance = new ValueBetDenormalizer();
        public static IDenormalizer Default
        {
            get { return defaultInstance; }
        }

        public override IEnumerable<IBetEntityLight> Denormalize(IEnumerable<EntityLightBase> entities)
        {
            return Denormalize(entities, comparer: null);
        }

        public override IEnumerable<IBetEntityLight> Denormalize(IEnumerable<EntityLightBase> entities, IComparer<OddsEntityLight> comparer)
        {
            List<EntityLightBase> entitiesList = entities.ToList();
            // Any entity implementing IBetEntityLight counts as a bet; each list keeps input
            // order.
            var bets = entitiesList.OfType<IBetEntityLight>().ToList();
            var arbOdds = entitiesList.OfType<BetOddsEntityLight>().ToList();
            var matches = entitiesList.OfType<MatchEntityLight>().ToList();
            var matchParticipants = entitiesList.OfType<MatchParticipantEntityLight>().ToList();
            var participants = entitiesList.OfType<ParticipantEntityLight>().ToList();
            var allodds = entitiesList.OfType<OddsEntityLight>().ToList();

            return Denormalize(bets, matches, arbOdds, allodds, matchParticipants, participants, comparer);
        }

        public override IEnumerable<IBetEntityLight> Denormalize(IList<IBetEntityLight> Bets, IList<MatchEntityLight> Matches, 
            IList<BetOddsEntityLight> ValuebetOdds, IList<OddsEntityLight> Odds, 
            IList<MatchParticipantEntityLight> matchParticipants, IList<ParticipantEntityLight> participants, 
            IComparer<OddsEntityLight> comparer)
        {
            // A lazy filter over Bets: the loop and the ToList below each enumerate it and see the
            // same objects, so changes made in the loop are kept.
            var valuebets = Bets.OfType<ValueBetEntityLight>(); 
            
            // ToDictionary throws if two odds share an OddsID.
            var oddsEntities = Odds.ToDictionary(oe => oe.OddsID);
            
            Dictionary<string, ParticipantEntityLight> participantsDict = participants.DistinctBy(pe => pe.ID).ToDictionary(pe => pe.ID);
            // Groups bet-odds links by BetID, one list per distinct ID, filled in the first loop
            // below.
            Dictionary<string, List<BetOddsEntityLight>> betOddsDict = ValuebetOdds
                .Select(aoe => aoe.BetID)
                .Distinct()
                .ToDictionary(aid => aid, aid => new List<BetOddsEntityLight>());

            Dictionary<string, List<MatchParticipantEntityLight>> matchParticipantDict = matchParticipants
                .Select(mpe => mpe.MatchID)
                .Distinct()
                .ToDictionary(mid => mid, mid => new List<MatchParticipantEntityLight>());



            foreach(BetOddsEntityLight betOdds in ValuebetOdds)
            {
                betOddsDict[betOdds.BetID].Add(betOdds);
            }

            foreach (MatchParticipantEntityLight mp in matchParticipants)
            {
                matchParticipantDict[mp.MatchID].Add(mp);
            }

            Dictionary<string, MatchEntityLight> matches = Matches.ToDictionary(me => me.MatchID);
            foreach (ValueBetEntityLight vb in valuebets)
            {
                MatchEntityLight match;
                // Bets whose match or match-participant links are missing are skipped before their
                // odds lists are assigned; the RemoveAll below discards any left with null or
                // empty Odds.
                if (!matches.TryGetValue(vb.MatchID, out match))
                    continue; // Has to be dropped from this/all! (dirty-ish data fix')

                List<MatchParticipantEntityLight> matchParts;
                if (!matchParticipantDict.TryGetValue(match.MatchID, out matchParts))
                    continue; // Has to be dropped from this/all! match without participants. (dirty-ish data fix')

                vb.Match = match;
                match.Participants = new List<ParticipantEntityLight>(Enumerable.Repeat((ParticipantEntityLight)null, 2)); // 2 participants
                // A match without match-participant rows was skipped above.
                foreach (MatchParticipantEntityLight matchPart in matchParts)
                {
                    if (!participantsDict.ContainsKey(matchPart.ParticipantID))
                        continue; // Has to be dropped from this/all! match. 1 participant is not enough information. (dirty-ish data fix')

                    ParticipantEntityLight participant = participantsDict[matchPart.ParticipantID];
                    // Participants are rebuilt for each bet of the same match, with the same
                    // result; Index must be 0 or 1.
                    match.Participants[matchPart.Index] = participant;
                }
                // Fresh lists replace any earlier contents, so a bet with no link rows keeps empty
                // lists and is removed later.
                vb.ReferenceOdds = new List<OddsEntityLight>();
                vb.Odds = new List<OddsEntityLight>();
                vb.TopOutcomes = new OddsEntityLight[1]; //one outcome

                if (!betOddsDict.ContainsKey(vb.ValueBetId))
                    continue; // Has to be dropped from this/all! (still it is possible that the specific Valuebet won't have these odds and will get dropped lateron)

                foreach (BetOddsEntityLight oddsLink in betOddsDict[vb.ValueBetId])
                {
                    // Has to be dropped from this/all! valuebet, since we don't have incomplete odds (odds need at least 2 outcomes to calculate anything). Should be caught and removed by the HasThreeOutcomes-X-checks.
                    if (!oddsEntities.ContainsKey(oddsLink.OddsID))
                        continue; 

                    var oddsEntity = oddsEntities[oddsLink.OddsID];
                    // The odds entity is shared, so setting Sport here affects every bet linked to
                    // the same OddsID.
                    oddsEntity.Sport = match.Sport;

                    if (bookieEnumParser != null)
                    {
                        BookmakerEnum value = bookieEnumParser.ParseToEnum(oddsEntity.Bookmaker);
                        oddsEntity.Bookie = value;
                    }

                    // The link's ReferenceOdds flag decides whether the odds join the reference
                    // set checked below or the bet's own odds.
                    if (oddsLink.ReferenceOdds)
                        vb.ReferenceOdds.Add(oddsEntity);
                    else
                        vb.Odds.Add(oddsEntity);
                }
            }

            var valueBetEntityLights = valuebets.ToList();

            // A bet survives only with at least one odds entity and exactly as many reference odds
            // as its market has outcomes: a three-outcome market with 2 reference odds is removed,
            // a two-outcome market with 2 is kept.
            valueBetEntityLights.RemoveAll(vb => vb.Odds == null || vb.Odds.Count <= 0 ||
                                                 (OddsType.HasThreeOutcomes(vb.MarketType) && vb.ReferenceOdds.Count != 3) ||
                                                 (!OddsType.HasThreeOutcomes(vb.MarketType) &&  vb.ReferenceOdds.Count != 2));
            
            foreach (ValueBetEntityLight item in valueBetEntityLights.Where(vb => vb.Odds.Count > 0))
            {
                if (comparer != null)
                    item.SortOutcomes(comparer);
                // TopOutcomes has one slot, filled with the first entry of the first outcome group
                // after the optional sort.
                item.TopOutcomes[0] = item.Outcomes[0][0];
            }
            
            return valueBetEntityLights;
        }

    }
}
