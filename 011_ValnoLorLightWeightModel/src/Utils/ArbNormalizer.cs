/*
 * Flattens graphs of arbs, matches, participants and odds into one flat sequence of light
 * entities, adding each arb, match, participant and odds object the first time its ID is seen.
 * Link rows are built along the way: a MatchParticipantEntityLight holds a participant's position
 * in a match, and a BetOddsEntityLight holds an odds entry's outcome column within an arb. Each
 * call keeps its own ID sets, so duplicates are removed only within one call. The keyed overload
 * yields lazily and writes a key into each odds object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;

namespace ValnoLor.LightWeightModel.Utils
{
	public class ArbNormalizer : INormalizer
	{
		public IEnumerable<EntityLightBase> Normalize(IEnumerable<IBetEntityLight> bets)
		{
			// Bets that are not ArbEntityLight are dropped, so input with no arbs gives an empty
			// list.
			IEnumerable<ArbEntityLight> arbs = bets.OfType<ArbEntityLight>();
			return NormalizeArbs(arbs);
		}

		private IEnumerable<EntityLightBase> NormalizeArbs(IEnumerable<ArbEntityLight> arbs)
		{
			HashSet<string> arbIds = new HashSet<string>();
			HashSet<string> matchIds = new HashSet<string>();
			HashSet<string> oddsIds = new HashSet<string>();
			HashSet<string> participantIds = new HashSet<string>();
			HashSet<string> matchParticipantIds = new HashSet<string>();
			List<EntityLightBase> ret = new List<EntityLightBase>(100000);
			foreach (ArbEntityLight arb in arbs)
			{
				if (!arbIds.Contains(arb.ID))
				{
					arbIds.Add(arb.ID);
					ret.Add(arb);
				}
				if (!matchIds.Contains(arb.Match.ID))
				{
					matchIds.Add(arb.Match.ID);
					ret.Add(arb.Match);
				}
				MatchEntityLight match = arb.Match;
				for (int i = 0; i < match.Participants.Count; i++)
				{
					ParticipantEntityLight participant = match.Participants[i];
					if (!participantIds.Contains(participant.ID))
					{
						participantIds.Add(participant.ID);
						ret.Add(participant);
					}
					// Index is the participant's position in match.Participants, so a
					// two-participant match gives Index 0 and 1.
					MatchParticipantEntityLight mp = new MatchParticipantEntityLight()
																		 {
																			 MatchID = match.ID,
																			 ParticipantID = participant.ID,
																			 Index = i
																		 };
					// The link is filtered by its ID here, so a match reached through several arbs
					// should get its participant links once.
					if (!matchParticipantIds.Contains(mp.ID))
					{
						matchParticipantIds.Add(mp.ID);
						ret.Add(mp);
					}
				}
				for (int i = 0; i < arb.Outcomes.Length; i++)
				{
					foreach (OddsEntityLight odds in arb.Outcomes[i])
					{
						if (!oddsIds.Contains(odds.ID))
						{
							oddsIds.Add(odds.ID);
							ret.Add(odds);
						}
						// ColumnIndex is the outcome array slot i, so odds in arb.Outcomes[1] get
						// ColumnIndex 1.
						BetOddsEntityLight betOdds = new BetOddsEntityLight()
						                             	{
						                             		BetID = arb.ID,
						                             		OddsID = odds.ID,
						                             		ColumnIndex = i
						                             	};
						// No ID check, so an odds entry listed twice under one outcome gives two
						// links.
						ret.Add(betOdds);
					}
				}
			}
			return ret;
		}

		public IEnumerable<EntityLightBase> NormalizeMatches(IEnumerable<MatchEntityLight> matches)
		{
			HashSet<string> matchIds = new HashSet<string>();
			HashSet<string> participantIds = new HashSet<string>();
			HashSet<string> arbIds = new HashSet<string>();
			HashSet<string> oddsIds = new HashSet<string>();
			List<EntityLightBase> ret = new List<EntityLightBase>(100000);
			foreach (MatchEntityLight match in matches)
			{
				if (!matchIds.Contains(match.ID))
				{
					matchIds.Add(match.ID);
					ret.Add(match);
				}
				for (int i = 0; i < match.Participants.Count; i++)
				{
					ParticipantEntityLight q = match.Participants[i];
					if (!participantIds.Contains(q.ID))
					{
						participantIds.Add(q.ID);
						ret.Add(q);
					}
					MatchParticipantEntityLight mp = new MatchParticipantEntityLight()
					{
						MatchID = match.ID,
						ParticipantID = q.ID,
						Index = i
					};
					// Added unchecked, so a match appearing twice in the input repeats its
					// participant links.
					ret.Add(mp);
				}
				foreach (ArbEntityLight arb in match.Arbs)
				{
					if (!arbIds.Contains(arb.ID))
					{
						arbIds.Add(arb.ID);
						ret.Add(arb);
					}
					for (int i = 0; i < arb.Outcomes.Length; i++)
					{
						foreach (OddsEntityLight odds in arb.Outcomes[i])
						{
							if (!oddsIds.Contains(odds.ID))
							{
								oddsIds.Add(odds.ID);
								ret.Add(odds);
							}
							BetOddsEntityLight betOdds = new BetOddsEntityLight()
							{
								BetID = arb.ID,
								OddsID = odds.ID,
								ColumnIndex = i
							};
							ret.Add(betOdds);
						}
					}
				}
			}
			return ret;
		}

		public IEnumerable<EntityLightBase> NormalizeMatches(IEnumerable<MatchEntityLight> matches, Func<MatchEntityLight, string> keySelector)
		{
			HashSet<string> participantIds = new HashSet<string>();
			foreach (MatchEntityLight match in matches)
			{
				// The match is not deduplicated, and nothing runs until enumeration; each
				// enumeration starts with an empty participant set.
				yield return match;
				for (int i = 0; i < match.Participants.Count; i++)
				{
					ParticipantEntityLight q = match.Participants[i];
					if (!participantIds.Contains(q.ID))
					{
						participantIds.Add(q.ID);
						yield return q;
					}
					yield return new MatchParticipantEntityLight()
										 	   {
										 	   	MatchID = keySelector(match),
										 	   	ParticipantID = q.ID,
										 	   	Index = i
										 	   };
				}
				foreach (OddsEntityLight odds in match.Odds)
				{
					// This changes the caller's odds object, so the key stays on it afterwards.
					odds.MatchID = keySelector(match);
					yield return odds;
				}
			}
		}
	}
}
