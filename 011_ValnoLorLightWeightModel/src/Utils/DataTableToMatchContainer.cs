/*
 * Turns the rows of a DataTable into ServerMatchEntityLight objects, each with its back and lay
 * odds, and collects them in a MatchContainer keyed by bookmaker match id. The public Convert
 * walks the rows and hands each to the private row converter. That converter copies the match
 * fields, lets FixtureGenerator assign ids, builds the odds through GetOdds, and stamps web
 * request ids and custom data on them. GetOdds fills a template of shared fields and asks GetOdd
 * for each outcome index, back before lay. GetOdd finds its column names in the static ColumnNames
 * table by lay flag and index.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ValnoLor.Calculate.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.Transport;

namespace ValnoLor.LightWeightModel.Utils
{
    /// <summary>
    /// Converts data table with the structure of data returned from dbo.selectBookieGamesBySport (server side version of the database)
    /// to MatchContainer that can be then used as the basis of the calculation 
    /// </summary>
    public static class DataTableToMatchContainer
    {
        /// <summary>
        /// Each row is converted on its own and added only after its conversion returns, so a
        /// failing row is dropped whole and never half added. When webRequestMapping is null, the
        /// raw WebRequestId column value is used instead of a mapped one.
        /// </summary>
        public static MatchContainer Convert(DataTable table, IBookmakerEnumParser bookieEnumParser, Dictionary<int, WebRequestInfo> webRequestMapping, string applicationCode, Action<string> logError = null)
        {
            // Counts logged failures so that a table full of bad rows cannot flood the log.
            var errorsReported = 0;

            var matchContainer = new MatchContainer(MatchContainerKey.BookmakerMatchId, applicationCode);
            foreach (DataRow row in table.Rows)
            {
                try
                {
                    ServerMatchEntityLight match = Convert(row, bookieEnumParser, webRequestMapping);
                    matchContainer.Add(match);
                }
                catch (Exception exc)
                {
                    // The postfix increment compares before it adds, so failures 0 to 4 are
                    // logged: five messages at most. Short-circuiting means the counter only moves
                    // when logError is set. Later failures are still skipped, just silently.
                    if (logError != null && errorsReported++ < 5)
                    {
                        logError("Failed to convert DataRow. Exception follows: " + exc);
                    }
                }
            }

            return matchContainer;
        }

        /// <summary>
        /// Needs at least one odd in the row. Without one, ElementAt(0) below throws and the caller
        /// skips the row.
        /// </summary>
        private static ServerMatchEntityLight Convert(DataRow row, IBookmakerEnumParser bookieEnumParser, Dictionary<int, WebRequestInfo> webRequestMapping)
        {
            var match = new ServerMatchEntityLight();

            match.Sport = row.Field<string>("Sport");

            match.EventID = row.Field<int>("EventID");
            match.EventIdBookie = row.Field<int>("EventIDBookie1");
            // EventTier may be null, and Field<int> throws on DBNull, so the column is checked
            // first. The other non-nullable fields have no such check, and a null in them fails
            // the whole row.
            if (row["EventTier"] != DBNull.Value)
                match.EventTier = row.Field<int>("EventTier");
            match.EventName = row.Field<string>("EventName");
            match.EventNameBookie = row.Field<string>("EventNameBookie1");
            match.BookmakerMatchId = row.Field<string>("BookieMatchIdStr");
            match.LastBetDate = row.Field<DateTime>("LastBetDate");
            match.Created = row.Field<DateTime>("Created");
            // No separate update time is read, so Updated starts equal to Created.
            match.Updated = match.Created;
            match.CustomData = row.Field<string>("CustomData");
            FixtureGenerator.AssignIds(row, match);

            List<ServerOddsEntityLight> odds = GetOdds(row);
            AssignWebRequestId(row, odds, webRequestMapping);
            // Non-empty match CustomData overwrites both CloneInfo and CustomData on every odd.
            // When it is empty, the odds keep whatever the template copy gave them.
            if (!string.IsNullOrEmpty(match.CustomData))
            {
                odds.ForEach(o => o.CloneInfo = o.CustomData = match.CustomData);
            }
            match.Odds.AddRange(odds);

            // Every odd is copied from the same template, so the first odd's original participant
            // names hold for all of them. Participant 1 becomes Home and participant 2 becomes
            // Away.
            match.Participants.Add(new ServerParticipantEntityLight() { Sport = match.Sport, Name = match.Odds.ElementAt(0).Participant1Original, Outcome = OutcomeEnum.Home.ToString() });
            match.Participants.Add(new ServerParticipantEntityLight() { Sport = match.Sport, Name = match.Odds.ElementAt(0).Participant2Original, Outcome = OutcomeEnum.Away.ToString() });

            // The bookmaker comes from the Bookie1 column through the first odd.
            match.Bookmaker = match.Odds.ElementAt(0).Bookmaker;

            return match;
        }

        /// <summary>
        /// With a mapping, the integer WebRequestId is looked up. If the id is not in the mapping,
        /// the odds keep their WebRequestId unchanged. Without a mapping, the column value's text
        /// form is used directly.
        /// </summary>
        private static void AssignWebRequestId(DataRow row, List<ServerOddsEntityLight> odds, Dictionary<int, WebRequestInfo> webRequestMapping)
        {
            if (webRequestMapping != null)
            {
                // Field<int> throws on a null column, which makes the caller skip the row.
                var webRequestId = row.Field<int>("WebRequestId");
                if (webRequestMapping.ContainsKey(webRequestId))
                    odds.ForEach(o => o.WebRequestId = (string)webRequestMapping[webRequestId].WebRequestId);
            }
            else
            {
                var webRequestId = row.Field<object>("WebRequestId").ToString();
                odds.ForEach(o => o.WebRequestId = webRequestId);
            }
        }

        /// <summary>
        /// The template holds the fields shared by every odd, and each odd is copied from it. Odds
        /// come out in the order index 0 back, 0 lay, 1 back, 1 lay, 2 back, 2 lay, skipping any
        /// missing one. For example, a two-outcome type with only back prices yields two odds.
        /// </summary>
        private static List<ServerOddsEntityLight> GetOdds(DataRow row)
        {
            var odds = new List<ServerOddsEntityLight>();

            var template = new ServerOddsEntityLight();
            template.Bookmaker = row.Field<string>("Bookie1");
            template.Sport = row.Field<string>("Sport");
            template.EventNameOriginal = row.Field<string>("EventNameBookie1");
            template.Participant1Original = row.Field<string>("Participant1OriginalBookie1");
            template.Participant2Original = row.Field<string>("Participant2OriginalBookie1");
            template.Participant1Normalized = row.Field<string>("Participant1");
            template.Participant2Normalized = row.Field<string>("Participant2");
            template.Participant1Info = row.Field<string>("Participant1InfoBookie1");
            template.Participant2Info = row.Field<string>("Participant2InfoBookie1");
            template.LastBetDate = row.Field<DateTime>("LastBetDate");
            template.OddsType = row.Field<string>("OddsTypeBookie1");
            template.GameLengthRule = row.Field<string>("GameLengthRuleBookie1");
            template.GameCountRule = row.Field<string>("GameCountRuleBookie1");
            template.GameInterruptionRule = row.Field<string>("GameInterruptionRuleBookie1");
            template.Url = row.Field<string>("URLBookie1");

            // Indexes 0 to 2 cover the first, second and third outcome columns of the row.
            for (int i = 0; i < 3; i++)
            {
                var odd = GetOdd(row, template, i, false);
                if (odd != null)
                {
                    odds.Add(odd);
                }
                odd = GetOdd(row, template, i, true);
                if (odd != null)
                {
                    odds.Add(odd);
                }
            }

            return odds;
        }

        /// <summary>
        /// Maps an outcome index to its outcome name. OverUnder gives Over, Under, Push, and every
        /// other type gives Home, Away, Draw. Any index past 2 throws.
        /// </summary>
        private static string GetOutcome(int index, string oddsType)
        {
            switch (index)
            {
                case 0:
                    return (oddsType == "OverUnder" ? OutcomeEnum.Over : OutcomeEnum.Home).ToString();
                case 1:
                    return (oddsType == "OverUnder" ? OutcomeEnum.Under : OutcomeEnum.Away).ToString();
                case 2:
                    return (oddsType == "OverUnder" ? OutcomeEnum.Push : OutcomeEnum.Draw).ToString();
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Returns null when this outcome and side has no price, so the caller just leaves it out.
        /// </summary>
        private static ServerOddsEntityLight GetOdd(DataRow row, ServerOddsEntityLight template, int index, bool lay)
        {
            // Used to negate the shared European handicap line for the away outcome.
            int backLayMultiplier = -1;

            // The third outcome exists only for types that OddsType reports as having three
            // outcomes.
            if (!OddsType.HasThreeOutcomes(template.OddsType) && index == 2)
            {
                return null;
            }
            // A null price column means the bookmaker offered nothing on this side, so no odd is
            // made.
            if (row[ColumnNames[lay][index]["Odds1Bookie1"]] == DBNull.Value)
            {
                return null;
            }
            var odd = new ServerOddsEntityLight(template);
            odd.Back = !lay;
            odd.Odds = row.Field<decimal>(ColumnNames[lay][index]["Odds1Bookie1"]);
            odd.OddsInfo = row.Field<string>(ColumnNames[lay][index]["Odds1Bookie1Info"]);
            // The limit column is read through ToString and TryParse so any stored type is
            // accepted. A value that does not parse leaves MarketDepth unset.
            if (row[ColumnNames[lay][index]["Odds1Bookie1Limit"]] != DBNull.Value)
            {
                decimal parsed;
                if (decimal.TryParse(row[ColumnNames[lay][index]["Odds1Bookie1Limit"]].ToString(), out parsed))
                    odd.MarketDepth = parsed;
            }
            odd.Outcome = GetOutcome(index, odd.OddsType);

            if (OddsType.HasLimit(odd.OddsType))
            {
                if (OddsType.IsHandicap(odd.OddsType))
                {
                    // European handicap keeps one line, held in the index 0 columns, for all
                    // outcomes. Away (index 1) negates it and draw (index 2) keeps it. Example: a
                    // home line of -1 gives away +1 and draw -1.
                    if (odd.OddsType == "EuropeanHandicap" && index > 0)
                    {
                        odd.Limit1 = row.Field<decimal?>(ColumnNames[lay][0]["Participant1HcpDecBookie1"]);
                        odd.Limit1Original = row.Field<string>(ColumnNames[lay][0]["Participant1HandicapBookie1"]);
                        if (index == 1)
                        {
                            odd.Limit1 *= backLayMultiplier;
                        }
                    }
                    else
                    {
                        // For other handicap types each index reads its own column: index 1 uses
                        // the Participant2 columns, and index 2 falls back to Participant1.
                        odd.Limit1 = row.Field<decimal?>(ColumnNames[lay][index]["Participant1HcpDecBookie1"]);
                        odd.Limit1Original = row.Field<string>(ColumnNames[lay][index]["Participant1HandicapBookie1"]);
                    }
                }
                else
                {
                    // Over and under share the OverUnderLimit1 value. Only the original text
                    // differs: OverLimitBookie1 for index 0 and UnderLimitBookie1 for index 1.
                    odd.Limit1 = row.Field<decimal?>(ColumnNames[lay][index]["OverUnderLimit1"]);
                    odd.Limit1Original = row.Field<string>(ColumnNames[lay][index]["OverLimitBookie1"]);
                }
            }

            return odd;
        }

        /// <summary>
        /// Column lookup keyed first by the lay flag, then by outcome index. The innermost map
        /// turns a logical name, spelled as the index 0 back column, into the real column name. Lay
        /// changes only the price, info and limit columns, while handicap and over/under columns
        /// are the same for back and lay. Index 2 defines no over/under keys.
        /// </summary>
        private static Dictionary<bool, Dictionary<int, Dictionary<string, string>>> ColumnNames =
            new Dictionary<bool, Dictionary<int, Dictionary<string, string>>>() { 
                { false, new Dictionary<int, Dictionary<string, string>>() {

                    { 0, new Dictionary<string, string>() { 
                        { "Odds1Bookie1", "Odds1Bookie1" }, 
                        { "Odds1Bookie1Info", "Odds1Bookie1Info" }, 
                        { "Odds1Bookie1Limit", "Odds1Bookie1Limit" }, 
                        { "Participant1HcpDecBookie1", "Participant1HcpDecBookie1" }, 
                        { "Participant1HandicapBookie1", "Participant1HandicapBookie1" }, 
                        { "OverUnderLimit1", "OverUnderLimit1" }, 
                        { "OverLimitBookie1", "OverLimitBookie1" } } },

                    { 1, new Dictionary<string, string>() { 
                        { "Odds1Bookie1", "Odds2Bookie1" }, 
                        { "Odds1Bookie1Info", "Odds2Bookie1Info" }, 
                        { "Odds1Bookie1Limit", "Odds2Bookie1Limit" }, 
                        { "Participant1HcpDecBookie1", "Participant2HcpDecBookie1" }, 
                        { "Participant1HandicapBookie1", "Participant2HandicapBookie1" },
                        { "OverUnderLimit1", "OverUnderLimit1" }, 
                        { "OverLimitBookie1", "UnderLimitBookie1" } } },

                    { 2, new Dictionary<string, string>() { 
                        { "Odds1Bookie1", "Odds3Bookie1" }, 
                        { "Odds1Bookie1Info", "Odds3Bookie1Info" }, 
                        { "Odds1Bookie1Limit", "Odds3Bookie1Limit" }, 
                        { "Participant1HcpDecBookie1", "Participant1HcpDecBookie1" }, 
                        { "Participant1HandicapBookie1", "Participant1HandicapBookie1" } } }
                } },

                { true, new Dictionary<int, Dictionary<string, string>>() {
                    { 0, new Dictionary<string, string>() { 
                        { "Odds1Bookie1", "LayOdds1Bookie1" }, 
                        { "Odds1Bookie1Info", "LayOdds1Bookie1Info" }, 
                        { "Odds1Bookie1Limit", "LayOdds1Bookie1Limit" }, 
                        { "Participant1HcpDecBookie1", "Participant1HcpDecBookie1" }, 
                        { "Participant1HandicapBookie1", "Participant1HandicapBookie1" }, 
                        { "OverUnderLimit1", "OverUnderLimit1" }, 
                        { "OverLimitBookie1", "OverLimitBookie1" } } },

                    { 1, new Dictionary<string, string>() { 
                        { "Odds1Bookie1", "LayOdds2Bookie1" }, 
                        { "Odds1Bookie1Info", "LayOdds2Bookie1Info" }, 
                        { "Odds1Bookie1Limit", "LayOdds2Bookie1Limit" }, 
                        { "Participant1HcpDecBookie1", "Participant2HcpDecBookie1" }, 
                        { "Participant1HandicapBookie1", "Participant2HandicapBookie1" },
                        { "OverUnderLimit1", "OverUnderLimit1" }, 
                        { "OverLimitBookie1", "UnderLimitBookie1" } } },

                    { 2, new Dictionary<string, string>() { 
                        { "Odds1Bookie1", "LayOdds3Bookie1" }, 
                        { "Odds1Bookie1Info", "LayOdds3Bookie1Info" }, 
                        { "Odds1Bookie1Limit", "LayOdds3Bookie1Limit" }, 
                        { "Participant1HcpDecBookie1", "Participant1HcpDecBookie1" }, 
                        { "Participant1HandicapBookie1", "Participant1HandicapBookie1" } } }
                } }
            };
    }
}
