using System;
using System.Collections.Generic;

namespace ValnoLor.LightWeightModel.LightWeightEntityClasses
{
	/// <summary>
	/// Outcomes holds one list of odds per outcome index, and TopOutcomes keeps one entry per
	/// index.
	/// </summary>
	public interface IBetEntityLight
	{
		String MatchID { get; set; }

		/// <summary>
		/// ID, ReliabilityDescription and LastBetDate have no setter here, so callers cannot assign
		/// them through this interface.
		/// </summary>
		String ID { get; }

		DateTime Created { get; set; }

		DateTime Updated { get; set; }

		Decimal Reliability { get; set; }

		String ReliabilityDescription { get; }

		String Warning { get; set; }

		Decimal SuggestedStake { get; set; }

		Decimal Value { get; set; }

		String BetType { get; set; }

		DateTime LastBetDate { get; }

		MatchEntityLight Match { get; set; }

        String MarketType { get; set; }
		
        /// <summary>
		/// The default way to group outcomes for calculations etc. The format depend on the type, but its always a bookmaker.
		/// </summary>
		String CalculationGroup { get; }

		/// <summary>
		/// All list of outcomes for this event.
		/// </summary>
		List<OddsEntityLight>[] Outcomes { get; }

		/// <summary>
		/// Returns top odds for all outcomes as calculated by the denormalizer. The first index in the array is OutcomeIndex, and each item in the array is an outcome in mathindex1, etc.
		/// </summary>
		OddsEntityLight[] TopOutcomes { get; set; }

		IEnumerable<OddsEntityLight> AllOutcomes {get;}

		void SortOutcomes(IComparer<OddsEntityLight> comparer);

		DateTime GetMedianLastBetDate();
	}
}
