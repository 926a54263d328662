/*
 * Turns flat lightweight entity rows into linked arb objects. The input is split by runtime type
 * and the rows are indexed by ID. Each arb then gets its match, the match's two participant slots
 * and one odds list per outcome, plus a bookmaker set per outcome when a parser is present. Only
 * arbs in which every outcome received at least one odds row are returned, and each outcome's
 * first entry, after optional sorting, becomes its top outcome. The entities passed in are
 * modified in place.
 */
using System.Collections.Generic;
using System.Linq;
using LinqExtensions;
using ValnoLor.Calculate.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;

namespace ValnoLor.LightWeightModel.Utils
{
	public class ArbDenormalizer : DenormalizerBase
	{
		internal ArbDenormalizer() : this(null)
		{
		}

		internal ArbDenormalizer(IBookmakerEnumParser bookieEnumParser)
		{
			this.bookieEnumParser = bookieEnumParser;
		}

	    private readonly IBookmakerEnumParser bookieEnumParser;


		/// <summary>
		/// Built without a bookmaker parser, so denormalizing through this instance never fills
		/// Bookie or BookiesForOutcome.
		/// </summary>
		private static readonly IDenormalizer defaultInstance = new ArbDenormalizer();

		public static IDenormalizer Default
		{
			get { return defaultInstance; }
		}

	    public override IEnumerable<IBetEntityLight> Denormalize(IEnumerable<EntityLightBase> entities)
	    {
	        return Denormalize(entities, null);
	    }

	    public override IEnumerable<IBetEntityLight> Denormalize(IEnumerable<EntityLightBase> entities, IComparer<OddsEntityLight> comparer)
	    {
	        var entityList = entities.ToList();

	        // OfType routes rows by runtime type, so a row matching several of these types lands
	        // in each matching list.
	        var Bets = entityList.OfType<IBetEntityLight>().ToList();
	        var Matches = entityList.OfType<MatchEntityLight>().ToList();
	        var matchParticipants = entityList.OfType<MatchParticipantEntityLight>().ToList();
	        var ArbOdds = entityList.OfType<BetOddsEntityLight>().ToList();
	        var Odds = entityList.OfType<OddsEntityLight>().ToList();
	        var participants = entityList.OfType<ParticipantEntityLight>().ToList();

	        return Denormalize(Bets, Matches, ArbOdds, Odds, matchParticipants, participants, comparer);
	    }

        public override IEnumerable<IBetEntityLight> Denormalize(
            IList<IBetEntityLight> Bets,
            IList<MatchEntityLight> Matches,
            IList<BetOddsEntityLight> ArbOdds,
            IList<OddsEntityLight> Odds,
            IList<MatchParticipantEntityLight> matchParticipants,
            IList<ParticipantEntityLight> participants,
            IComparer<OddsEntityLight> comparer)
        {
            // This filter is lazy and is enumerated twice, here and at the result filter, so both
            // passes see the same arb objects.
            var arbList = Bets.OfType<ArbEntityLight>();

            // ToDictionary throws on a duplicate OddsID, whereas participants are first
            // deduplicated by ID.
            var oddsDict = Enumerable.ToDictionary(Odds, oe => oe.OddsID);
            var participantDict = participants.DistinctBy(pe => pe.ID).ToDictionary(pe => pe.ID);
            // Link rows are grouped by BetID, and each group keeps the input order.
            var arbToOddsMap = ArbOdds.Select(aoe => aoe.BetID).Distinct().ToDictionary(aid => aid, aid => new List<BetOddsEntityLight>());

            foreach (var betOdds in ArbOdds)
            {
                arbToOddsMap[betOdds.BetID].Add(betOdds);
            }

            var matchToParticipantMap = matchParticipants.Select(mpe => mpe.MatchID).Distinct().ToDictionary(mid => mid, mid => new List<MatchParticipantEntityLight>());

            foreach (var matchParticipant in matchParticipants)
            {
                matchToParticipantMap[matchParticipant.MatchID].Add(matchParticipant);
            }

            var matchDict = Enumerable.ToDictionary(Matches, me => me.MatchID);

            foreach (ArbEntityLight arb in arbList)
            {
                MatchEntityLight match;

                // An arb without a matching match row keeps its Outcomes unset, so the result
                // filter drops it.
                if (!matchDict.TryGetValue(arb.MatchID, out match))
                    continue;

                arb.Match = match;

                // Two null slots are created, so a participant row's Index must be 0 or 1.
                match.Participants = new List<ParticipantEntityLight>(Enumerable.Repeat((ParticipantEntityLight)null, 2));

                // A linked match without participant rows keeps both slots null.
                if (matchToParticipantMap.ContainsKey(match.MatchID))
                foreach (MatchParticipantEntityLight matchParticipant in matchToParticipantMap[match.MatchID])
                {
                    // Links to participants that are not present leave their slot null.
                    if (!participantDict.ContainsKey(matchParticipant.ParticipantID))
                        continue;

                    ParticipantEntityLight participant = participantDict[matchParticipant.ParticipantID];

                    match.Participants[matchParticipant.Index] = participant;
                }

                // The outcome count depends on the arb's calculation group and sizes the three
                // per-outcome arrays.
                int numOutcomes = ArbTypes.NumOutcomes(arb.CalculationGroup);

                arb.Outcomes = new List<OddsEntityLight>[numOutcomes];
                arb.BookiesForOutcome = new HashSet<BookmakerEnum>[numOutcomes];
                arb.TopOutcomes = new OddsEntityLight[numOutcomes];

                for (int i = 0; i < arb.Outcomes.Length; i++)
                {
                    arb.Outcomes[i] = new List<OddsEntityLight>();
                    arb.BookiesForOutcome[i] = new HashSet<BookmakerEnum>();
                }

                if (arbToOddsMap.ContainsKey(arb.ArbID))
                {
                    foreach (BetOddsEntityLight arbOdds in arbToOddsMap[arb.ArbID])
                    {
                        // Links to odds rows that are not present are skipped.
                        if (!oddsDict.ContainsKey(arbOdds.OddsID))
                            continue;

                        var odds = oddsDict[arbOdds.OddsID];
                        odds.Sport = match.Sport;

                        // ColumnIndex selects the outcome column and must be below numOutcomes.
                        arb.Outcomes[arbOdds.ColumnIndex].Add(odds);

                        // Without a parser, odds keep their Bookie value and the bookmaker sets
                        // stay empty.
                        if (bookieEnumParser != null)
                        {
                            var bookie = bookieEnumParser.ParseToEnum(odds.Bookmaker);
                            odds.Bookie = bookie;
                            arb.BookiesForOutcome[arbOdds.ColumnIndex].Add(bookie);
                        } 
                    }
                }
            }

            // For example, a three-outcome arb with odds only in columns 0 and 2 is excluded.
            var toReturn = arbList.Where(ae => ae.Outcomes != null && ae.Outcomes.All(list => list.Count > 0)).ToList();

            foreach (var arb in toReturn)
            {
                if (comparer != null)
                    arb.Outcomes.ToList().ForEach(l => l.Sort(comparer));

                // Every list is nonempty after the filter, so index 0 exists: it is the comparer's
                // first element, or the first linked row in input order when no comparer is given.
                for (int i = 0; i < arb.Outcomes.Length; i++ )
					arb.TopOutcomes[i] = arb.Outcomes[i][0];
            }

            return toReturn;
	    }
	}
}
