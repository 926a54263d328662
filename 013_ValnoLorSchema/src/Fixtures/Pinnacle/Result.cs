/*
 * Plain data models for settled results: Result groups leagues under a sport id and a last value,
 * and Period holds one period's settlement details and scores.
 */
using System.Collections.Generic;

namespace ValnoLor.Schema.Fixtures.Pinnacle
{
    public class Period
    {

        public int number { get; set; }
        public int status { get; set; }
        public int settlementId { get; set; }
        public System.DateTime settledAt { get; set; }
        public int team1Score { get; set; }
        public int team2Score { get; set; }
        /// <summary>
        /// The set scores are nullable, so a period without sets can leave them null.
        /// </summary>
        public int? team1ScoreSets { get; set; }
        public int? team2ScoreSets { get; set; }
        public CancellationReason cancellationReason { get; set; }

    }

    public class Result
    {
        public int sportId { get; set; }
        public int last { get; set; }
        public List<League> leagues { get; set; }
    }
}
