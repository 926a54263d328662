/*
 * Derives two MD5 hash ids from EventTable rows by concatenating chosen column values into one
 * string and passing it to Common.MD5.Calculate. MatchId uses the event id, both master
 * participant ids in ascending order and the last bet date; BookieMatchIdStr uses the first
 * bookmaker slot's bookie, event name, raw participant names and sport, plus that date. Both
 * render the date through GetDateFormatForSport, so its granularity depends on the sport. The
 * casts expect filled values: DBNull in EventID, either master id or LastBetDate throws
 * InvalidCastException, and Sport text that is no SportEnum name makes Enum.Parse throw.
 */
using System;
using System.Data;
using System.Text;
using ValnoLor.Common.Constants;

namespace ValnoLor.Schema
{
    public static class Helper
    {
        public static string CreateMatchId(DataRow row)
        {
            var stringForHashing = GetMatchIdString(row);
            return Common.MD5.Calculate(stringForHashing);
        }

        public static string CreateBookieMatchIdStr(DataRow row)
        {
            var stringForHashing = GetBookieMatchIdStrString(row);
            return Common.MD5.Calculate(stringForHashing);
        }

        /// <summary>
        /// Gives callers holding loose values the same id that the DataRow overload produces from a
        /// row containing them.
        /// </summary>
        public static string CreateBookieMatchIdStr(string bookie, string eventName, string p1, string p2, SportEnum sport, DateTime lastBetDate)
        {
            var stringForHashing = GetBookieMatchIdStrString(bookie, eventName, p1, p2, sport, lastBetDate);
            return Common.MD5.Calculate(stringForHashing);
        }

        private static string GetMatchIdString(DataRow row)
        {
            var eventId = (int)row["EventID"];
            var master1Id = (int)row["Participant1MasterID"];
            var master2Id = (int)row["Participant2MasterID"];
            var lastBetDate = (DateTime)row["LastBetDate"];
            var sport = (SportEnum)Enum.Parse(typeof(SportEnum), row["Sport"].ToString());
            var dateComparison = lastBetDate.ToString(GetDateFormatForSport(sport));

            var b = new System.Text.StringBuilder(200);
            b.Append(eventId);
            // Appending Min before Max makes the id independent of participant order: masters 42
            // and 7 give "7" then "42" either way round.
            b.Append(Math.Min(master1Id, master2Id));
            b.Append(Math.Max(master1Id, master2Id));
            b.Append(dateComparison);
            return b.ToString();
        }

        private static string GetDateFormatForSport(SportEnum sport)
        {
            // Baseball dates use Format.DATE_YMDH and every other sport DATE_YMD, so two dates
            // that render alike under the chosen format produce the same hash input.
            switch (sport)
            {
                case SportEnum.BASEBALL:
                    return Common.Constants.Format.DATE_YMDH;
                default:
                    return Common.Constants.Format.DATE_YMD;
            }
        }

        private static string GetBookieMatchIdStrString(DataRow row)
        {
            var bookie = row["Bookie1"].ToString();
            var eventName = row["EventNameBookie1"].ToString();
            var p1 = row["Participant1OriginalBookie1"].ToString();
            var p2 = row["Participant2OriginalBookie1"].ToString();
            var lastBetDate = (DateTime)row["LastBetDate"];
            var sport = (SportEnum)Enum.Parse(typeof(SportEnum), row["Sport"].ToString());
            return GetBookieMatchIdStrString(bookie, eventName, p1, p2, sport, lastBetDate);
        }

        private static string GetBookieMatchIdStrString(string bookie, string eventName, string p1, string p2, SportEnum sport, DateTime lastBetDate)
        {
            var b = new System.Text.StringBuilder(200);
            b.Append(bookie);
            b.Append(eventName);
            b.Append(p1);
            b.Append(p2);
            // Appends the enum's name, not its numeric value.
            b.Append(sport);
            var lastBetDateStr = lastBetDate.ToString(GetDateFormatForSport(sport));
            b.Append(lastBetDateStr);
            return b.ToString();
        }
    }
}
