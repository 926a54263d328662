/*
 * Derives a bookmaker fixture ID from a data row and stores it on a server match. AssignIds calls
 * GetFixtureId, which yields an ID only when the row's Bookie1 column names Pinnacle. A found ID
 * becomes the match's FixtureId and is added to FixtureIds with a base rule taken from the
 * GameLengthRuleBookie1 column.
 */
using System;
using System.Data;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.Schema.Fixtures.Pinnacle;

namespace ValnoLor.LightWeightModel.Utils
{
    public static class FixtureGenerator
    {
        private static string GetFixtureId(DataRow row)
        {
            // Despite the variable name, this holds the Bookie1 column value, compared with the
            // enum member's name text.
            string sport = row.Field<string>("Bookie1");

            if (sport == BookmakerEnum.Pinnacle.ToString())
            {
                return GetPinnacleFixtureId(row);
            }
            
            return String.Empty;
        }

        /// <summary>
        /// Adds fixtureIds from pinnacle to the match
        /// </summary>
        /// <param name="row"> </param>
        /// <param name="match"></param>
        public static void AssignIds(DataRow row, ServerMatchEntityLight match)
        {
            string fixtureId = GetFixtureId(row);

            // Empty and null both mean no fixture: GetFixtureId returns empty for other
            // bookmakers, and the Pinnacle lookup returns null for an empty BookieMatchID.
            if (!string.IsNullOrEmpty(fixtureId))
            {
                match.FixtureId = fixtureId;
                
                string baseRule = GameLengthRuleHelper.GetFixtureBaseRule(row.Field<string>("GameLengthRuleBookie1"));
                match.FixtureIds.Add(match.FixtureId, baseRule); 
            }
        }
        
        private static string GetBetfairFixtureId(DataRow row)
        {
            string fixtureId = row.Field<string>("BookieMatchID");

            if (String.IsNullOrEmpty(fixtureId))
                return null; // not a fixtureId then...

            return fixtureId;
        }
        
        private static string GetPinnacleFixtureId(DataRow row)
        {
            string fixtureId = row.Field<string>("BookieMatchID");

            if (String.IsNullOrEmpty(fixtureId))
                return null; // not a fixtureId then...

            return fixtureId;
        }

        public static bool RequiresOutcomeId(string referenceBookmaker)
        {
            // The comparison is case-sensitive, and referenceBookmaker must not be null since
            // Equals is called on it.
            if (referenceBookmaker.Equals(BookmakerEnum.Betfair.ToString()))
                return true;
            
            return false;
        }
    }
}
