/*
 * Formats dates, betting terms and free text for display, and provides small string search, trim
 * and conversion helpers as static and extension methods. The date methods read DateTime.Now on
 * each call and take their words from the strings resource class. SmartDate hands the remaining
 * time to Eta, which chooses between hours and minutes or whole days. The odds and rule formatters
 * map fixed type names to compact or long resource texts, and FormatOddsTypeDescription builds on
 * FormatOddsType before adding a description. Slug and keyword building run as a chain: Normalize
 * strips accents, SeoFriendlyUrl builds the hyphenated slug, and Keywords passes that through
 * RemoveNoiseWords.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ValnoLor.Common.Properties;

namespace ValnoLor.Common
{
    /// <summary>
    /// All members are static, and several are extension methods on string, so they can be called
    /// as text.Left(3) as well as StringHelper.Left(text, 3).
    /// </summary>
    public static class StringHelper
    {
        /// <summary>
        /// Same as SmartDate(date, false, string.Empty): no ETA and no time zone label.
        /// </summary>
        public static string SmartDate(DateTime date)
        {
            return SmartDate(date, false, string.Empty);
        }

        /// <summary>
        /// Adds no time zone label.
        /// </summary>
        public static string SmartDate(DateTime date, bool showETA)
        {
            return SmartDate(date, showETA, string.Empty);
        }

        /// <summary>
        /// Picks a label by calendar day: today or tomorrow with the time, otherwise a date whose
        /// detail shrinks with distance. Example: now is 10:00 and date is 14:50 the same day, with
        /// showETA true. The result is the today text, 14:50 in the TIME_HM format, and, in
        /// brackets, the Eta text for 5 hours, since 4.83 hours rounds to 5.
        /// </summary>
        public static string SmartDate(DateTime date, bool showETA, string showSpecificTimeZone)
        {
            string showTimeZone = string.Empty;
            // A non-blank zone label is appended after the time with one leading space; blank or
            // whitespace-only input adds nothing.
            if (showSpecificTimeZone.Trim() != string.Empty)
            {
                showTimeZone = " " + showSpecificTimeZone;
            }
            DateTime now = DateTime.Now;
            string returnstr = string.Empty;
            // DateTime.MinValue is treated as no date at all and gets the never text before any
            // comparison.
            if (date == DateTime.MinValue)
            {
                return strings.SmartDate_never;
            }

            // DayOfYear ignores the year, so the extra test also requires the whole-day difference
            // from now, truncated toward zero, to be under 2. The tomorrow branch that follows
            // adds no ETA even when showETA is set.
            if (now.DayOfYear.CompareTo(date.DayOfYear) == 0 && date.Subtract(now).Days < 2)
            {
                returnstr = strings.SmartDate_today + " " + date.ToString(ValnoLor.Common.Constants.Format.TIME_HM) + showTimeZone;
                if (showETA)
                {
                    // Today passes lessThanTwoDays as true, so Eta counts hours and minutes rather
                    // than days.
                    returnstr = returnstr + " (" + Eta(date, now, true) + ")";
                }
                
            }
            else if (now.AddDays(1).DayOfYear.CompareTo(date.DayOfYear) == 0 && date.Subtract(now).Days < 2)
                returnstr = strings.SmartDate_tomorrow + " " + date.ToString(ValnoLor.Common.Constants.Format.TIME_HM) + showTimeZone;
            else
            {
                // The default format, for other dates this year within a week either way, shows
                // weekday, day, month and time. A different year gives day, month and year without
                // time. Seven or more days away in the same year gives only day and month.
                string timeformat = "ddd d MMM HH:mm";
                if (date.Year != now.Year) timeformat = "d MMM yyyy";
                else if ((date - now).TotalDays >= 7 || (date - now).TotalDays <= -7) timeformat = "d MMM";
                // Formats with the culture from Localization and then lowercases, so month and
                // weekday names come out in small letters, such as "tue 5 mar 14:50" in an English
                // culture.
                returnstr = date.ToString(timeformat, Localization.GetCultureInfo).ToLower() + showTimeZone;
                if (showETA)
                {
                    // Other days pass false, so Eta counts whole days.
                    returnstr = returnstr + " (" + Eta(date, now, false) + ")";
                }
            }

            return returnstr;
        }
        /// <summary>
        /// Chooses hour-based or day-based wording from the whole-day difference, then delegates;
        /// DateTime.Now is read a second time for the delegated call.
        /// </summary>
        public static string Eta(DateTime date)
        {
            DateTime now = DateTime.Now;
            bool twoDays = date.Subtract(now).Days < 2;
            return Eta(date, DateTime.Now, twoDays);
        }

        /// <summary>
        /// Returns a bare number and unit from the resource strings, with future or ago wording
        /// chosen by the sign of date minus now. With lessThanTwoDays: 120 minutes or more gives
        /// rounded total hours, over 60 gives hours plus minutes, over 1 gives minutes, and
        /// anything less gives seconds. Example: 90 minutes ahead gives 1 hour 30 min, while
        /// exactly 60 minutes gives 60 min.
        /// </summary>
        public static string Eta(DateTime date, DateTime now, bool lessThanTwoDays)
        {
            string returnstr;
            if (lessThanTwoDays)
            {
                // The thresholds use total minutes, while the printed values come from total
                // hours, total seconds, or the Hours and Minutes parts of the span. Math.Round on
                // a decimal rounds halves to even, so 4.5 hours shows as 4.
                double minutes = (date - now).TotalMinutes;
                if (minutes >= 0)
                    if (minutes >= 120)
                        returnstr = string.Format("{0} " + strings.SmartDate_hours, Math.Round((decimal)(date - now).TotalHours, 0));
                    else if (minutes > 60)
                        returnstr = string.Format("{0} " + strings.SmartDate_hour + " {1} " + strings.SmartDate_min, (date - now).Hours, (date - now).Minutes);
                    else if (minutes > 1)
                        returnstr = string.Format("{0:0} " + strings.SmartDate_min, minutes);
                    else
                        returnstr = string.Format("{0:0} " + strings.SmartDate_sec, (date - now).TotalSeconds);
                else
                {
                    // Past times are flipped positive for the threshold tests. The span parts stay
                    // negative and are negated when printed, so 90 minutes ago gives 1 hour 30 min
                    // ago.
                    minutes *= -1;
                    if (minutes >= 120)
                        returnstr = string.Format("{0} " + strings.SmartDate_hours_ago, Math.Round((decimal)(date - now).TotalHours, 0) * -1);
                    else if (minutes > 60)
                        returnstr = string.Format(strings.SmartDate__0__hour__1__min_ago, (date - now).Hours * -1, (date - now).Minutes * -1);
                    else if (minutes > 1)
                        returnstr = string.Format("{0:0} " + strings.SmartDate_min_ago, minutes);
                    else
                        returnstr = string.Format("{0:0} " + strings.SmartDate_sec_ago, (date - now).TotalSeconds * -1);
                }
            }
            else
            {
                // The {0:0} format rounds to a whole number, but the label is chosen from the raw
                // value. So 1.6 days prints as 2 with the under-two-days label, and 2.0 days or
                // more uses the plural label.
                double days = (date - now).TotalDays;
                if (days >= 0 && days < 2)
                    returnstr = string.Format("{0:0} " + strings.SmartDate_day, (double)days);
                else if (days >= 2)
                    returnstr = string.Format("{0:0} " + strings.SmartDate_days, (double)days);
                else
                {
                    // Negative day counts are made positive and use the days-ago text, so 3 days
                    // back gives 3 days ago.
                    days *= -1;
                    returnstr = string.Format("{0:0} " + strings.SmartDate_days_ago, days);
                }
            }
            return returnstr;
        }
        /// <summary>
        /// Describes how long ago a date was in coarse steps, each using a single unit. Seconds are
        /// used under a minute, minutes under 45 minutes, a fixed phrase up to 90 minutes, hours
        /// under a day, yesterday under two days, days under 30 days, months under 360 days, and
        /// years beyond that. Future dates give the not-yet text.
        /// </summary>
        public static string SmartDateTimeAgo(DateTime theDate)
        {
            // Subtracting ticks gives now minus theDate, so a later date makes the span negative.
            TimeSpan tmpSpan = new TimeSpan(DateTime.Now.Ticks - theDate.Ticks);

            double totalSeconds = tmpSpan.TotalSeconds;

            if (totalSeconds < 0)
            {
                return strings.SmartDate_not_yet;
            }
            if (totalSeconds < 60)
            {
                // Under a minute, the Seconds part equals the whole span in seconds.
                return tmpSpan.Seconds + " " + strings.SmartDate_sec_ago;
            }
            if (totalSeconds < 45 * 60)
            {
                return tmpSpan.Minutes + " " + strings.SmartDate_min_ago;
            }
            if (totalSeconds < 90 * 60)
            {
                // From 45 to 90 minutes, the text is a fixed an-hour-ago phrase rather than a
                // count.
                return strings.SmartDate_an_hour_ago;
            }
            if (totalSeconds < 24 * 60 * 60)
            {
                // Hours is the whole-hour part, so 5 hours 50 minutes shows 5.
                return tmpSpan.Hours + " " + strings.SmartDate_hours_ago;
            }
            if (totalSeconds < 48 * 60 * 60)
            {
                return strings.SmartDate_yesterday;
            }
            if (totalSeconds < 30 * 24 * 60 * 60)
            {
                return tmpSpan.Days + " " + strings.SmartDate_days_ago;
            }
            if (totalSeconds < 12 * 30 * 24 * 60 * 60)
            {
                // Months are whole 30-day blocks: 75 days gives 2, and anything from 30 to 59 days
                // gives the one-month phrase.
                int months = System.Convert.ToInt32(Math.Floor((double)tmpSpan.Days / 30));
                return months <= 1 ? strings.SmartDate_one_month_ago : months + " " + strings.SmartDate_months_ago;
            }
            else
            {
                // Years are whole 365-day blocks: from 360 to 729 days the count is 0 or 1, and
                // both give the one-year phrase.
                int years = System.Convert.ToInt32(Math.Floor((double)tmpSpan.Days / 365));
                return years <= 1 ? strings.SmartDate_one_year_ago : years + " " + strings.SmartDate_years_ago;
            }
        }

        /// <summary>
        /// Example + " X hours and Y minutes", 
        /// will not calculate diff in such a way that it will end up ex: 1 hour and 90 minutes.
        /// </summary>
        public static string SmartDateTimeAgoExact(DateTime created, DateTime now, bool includeSeconds)
        {
            // A created time later than now makes diff negative and lands in the final branch.
            var diff = now - created;
            string msg;
            // Any positive diff counts here, even one second, because TotalMinutes is fractional.
            // Over 24 hours gives whole days plus the Hours part, over 60 minutes gives whole
            // hours plus the Minutes part, over 10 minutes gives whole minutes, and 10 minutes or
            // less gives minutes with optional seconds. Example: 1 day 2 hours 15 minutes gives 1
            // with the days text and 2 with the short hours text.
            if (diff.TotalMinutes > 0)
                if (diff.TotalHours > 24)
                    msg = string.Format("{0} " + strings.SmartDate_days + " {1} " + strings.SmartDate_hours_short, (int)diff.TotalDays, diff.Hours);
                else if (diff.TotalMinutes > 60)
                    msg = string.Format("{0} " + strings.SmartDate_hours_short + " {1} " + strings.SmartDate_min, (int)diff.TotalHours, diff.Minutes);
                else if (diff.TotalMinutes > 10)
                    msg = string.Format("{0} " + strings.SmartDate_min, (int)diff.TotalMinutes);
                else
                {
                    if (includeSeconds)
                        msg = string.Format("{0} " + strings.SmartDate_min + " {1} " + strings.SmartDate_sec, (int)diff.TotalMinutes, diff.Seconds);
                    else
                        msg = string.Format("{0} " + strings.SmartDate_min, (int)diff.TotalMinutes);
                }
            else
            {
                // Zero or negative diffs land here. With seconds requested, the result is the
                // truncated total seconds, which may be negative; otherwise it is a fixed 0 min.
                if (includeSeconds)
                    msg = string.Format("{0} " + strings.SmartDate_sec, (int)diff.TotalSeconds);
                else
                    msg = "0 " + strings.SmartDate_min;
            }
                    
            return msg;
        }



        /// <summary>
        /// Null becomes the literal text NULL, unlike ToStringHandleNull, which gives an empty
        /// string.
        /// </summary>
        public static string NullNotExpected(object o)
        {
            if (o == null)
                return "NULL";
            else
            {
                return o.ToString();
            }
        }

        public static string ToStringHandleNull(object o)
        {
            if (o == null)
                return string.Empty;
            else
            {
                return o.ToString();
            }
        }

        /// <summary>
        /// Takes the last numChars characters. Null input or a count below 1 gives an empty string,
        /// and a count past the length gives the whole string. Example: Right("abcdef", 2) is "ef".
        /// </summary>
        public static string Right(this string inString, int numChars)
        {
            if (inString == null) return string.Empty;
            if (numChars < 1) return string.Empty;
            if (numChars > inString.Length) return inString;
            return inString.Substring(inString.Length - numChars, numChars);
        }
        /// <summary>
        /// Uses the same guards as Right but takes from the start: Left("abcdef", 2) is "ab".
        /// </summary>
        public static string Left(this string inString, int numChars)
        {
            if (inString == null) return string.Empty;
            if (numChars < 1) return string.Empty;
            if (numChars > inString.Length) return inString;
            return inString.Substring(0, numChars);
        }
        /// <summary>
        /// TextInfo.ToTitleCase leaves all-uppercase words alone as acronyms, so the text is
        /// lowercased first; "PREMIER LEAGUE" becomes "Premier League". The lowering uses the
        /// current culture, and the casing uses the fixed English culture.
        /// </summary>
        public static string ToTitleCase(this string s)
        {
            TextInfo ti = Localization.CultureInfoHardcodedEnglish.TextInfo;
            return ti.ToTitleCase(s.ToLower());
        }

        /// <summary>
        /// Cuts at the last newline through TrimStringAfterAndIncluding, which also trims
        /// whitespace from both ends of the result. Only the final newline goes, so "a\nb\n" gives
        /// "a\nb". Text not ending in a newline comes back unchanged.
        /// </summary>
        public static string TrimTrailingNewlines(this string inputString)
        {
            if (inputString.EndsWith("\r\n"))
                return inputString.TrimStringAfterAndIncluding("\r\n");
            if (inputString.EndsWith("\n"))
                return inputString.TrimStringAfterAndIncluding("\n");

            return inputString;
        }

        /// <summary>
        /// Defaults to cutting at the last occurrence.
        /// </summary>
        public static string TrimStringAfterAndIncluding(this string inputString, string searchFor)
        {
            return inputString.TrimStringAfterAndIncluding(searchFor, false);
        }

        /// <summary>
        /// Finds searchFor regardless of case by lowering both strings, then keeps the text before
        /// it, trimmed. firstOccurance picks the first match; otherwise the last match is used.
        /// Without a match, the input returns untrimmed. Example: "Team A VS Team B" with "vs" and
        /// firstOccurance true gives "Team A".
        /// </summary>
        public static string TrimStringAfterAndIncluding(this string inputString, string searchFor, bool firstOccurance)
        {
            int foundPos = 0;
            if (firstOccurance)
                foundPos = inputString.ToLower().IndexOf(searchFor.ToLower());
            else
                foundPos = inputString.ToLower().LastIndexOf(searchFor.ToLower());

            if (foundPos != -1)
            {
                string retStr = inputString.Substring(0, foundPos);
                return retStr.Trim();
            }

            return inputString;
        }
        /// <summary>
        /// Keeps the text after the first case-insensitive match of searchFor, trimmed; without a
        /// match, the input returns as is. Example: "Score: 2-1" with ":" gives "2-1".
        /// </summary>
        public static string TrimStringBeforeAndIncluding(this string inputString, string searchFor)
        {
            int foundPos = inputString.ToLower().IndexOf(searchFor.ToLower());
            if (foundPos != -1)
            {
                string retStr = inputString.Substring(foundPos + searchFor.Length, inputString.Length - (foundPos + searchFor.Length));
                return retStr.Trim();
            }
            return inputString;
        }
        /// <summary>
        /// Removes tabs and line breaks outright, which joins lines without a space, then trims and
        /// collapses runs of spaces to one.
        /// </summary>
        public static string SanitizeHtml(this string html)
        {
            html = html.Replace("\t", "").Replace("\n", "").Replace("\r", "").Trim();
            if (html.IndexOf("  ") > -1)
                while (html.IndexOf("  ") > -1)
                {
                    // Each pass halves the runs, so the loop repeats until no double space is
                    // left: four spaces become two, then one.
                    html = html.Replace("  ", " ");
                }
            return html;
        }


        /// <summary>
        /// Translates Latin characters into equivalent 7bit asci characters.
        /// </summary>
        public static String StripAccents(String input)
        {
            // Each character of replace is swapped for the character at the same index in find, so
            // both strings must keep the same length and matching order. Characters not listed,
            // including other accented letters, pass through unchanged.
            String replace = "àÀâÂäÄáÁéÉèÈêÊëËìÌîÎïÏòÒôÔöÖùÙûÛüÜçÇ’ñ";
            String find = "aAaAaAaAeEeEeEeEiIiIiIoOoOoOuUuUuUcC'n";

            StringBuilder sb = new StringBuilder(input);

            for (int j = 0; j < replace.Length; j++)
            {
                char replacechar = replace[j];
                char findchar = find[j];

                sb.Replace(replacechar, findchar);
            }

            // Ligatures map to two letters, so they are handled as string replacements after the
            // one-to-one loop.
            sb.Replace("œ", "oe");
            sb.Replace("Æ", "ae");
            return sb.ToString();
        }
        /// <summary>
        /// Abbreviates the two known length rules; any other value, null included, returns
        /// unchanged.
        /// </summary>
        public static string FormatGameLengthRule(string lengthRule)
        {
            if (lengthRule == "RegularTime")
                return "RT";
            else if (lengthRule == "OvertimeIncluded")
                return "OT";
            else
                return lengthRule;
        }
        /// <summary>
        /// Verbose gives the rule's name in words, otherwise the abbreviation (RT, OT).
        /// </summary>
        public static string FormatGameLengthRule(this string lengthRule, bool verbose)
        {
            return verbose ? ValnoLor.Common.Constants.Rules.GetGameLengthRuleName(lengthRule) : FormatGameLengthRule(lengthRule);
        }
        /// <summary>
        /// What a line counts: verbose as the rule's name, otherwise its first letter (G, S); an
        /// empty or unknown rule gives an empty string.
        /// </summary>
        public static string FormatGameCountRule(this string countRule, bool verbose)
        {
            if (string.IsNullOrEmpty(countRule) || countRule == ValnoLor.Common.Constants.GameCountRule.Unknown)
                return string.Empty;
            // The short form keeps the first character's case as given.
            return verbose ? countRule : countRule.Substring(0, 1);
        }
        /// <summary>
        /// The text between the first start marker and the next end marker; empty when either is
        /// missing.
        /// </summary>
        public static string Between(string text, string start, string end)
        {
            // Both searches are ordinal and case-sensitive, and the end marker is only sought
            // after the start marker. Example: Between("a[b]c[d]", "[", "]") gives "b"; null text
            // gives an empty string.
            int from = text == null ? -1 : text.IndexOf(start, StringComparison.Ordinal);
            if (from < 0) return string.Empty;
            from += start.Length;
            int to = text.IndexOf(end, from, StringComparison.Ordinal);
            return to < 0 ? string.Empty : text.Substring(from, to - from);
        }
        /// <summary>
        /// Abreviates the rule. Ex BallServed = BS
        /// </summary>
        public static string FormatGameInterruptionRule(this string interruptionRule)
        {
            // Tennis and baseball rule names are compared with the enum member names from
            // ToString, so the input must match case exactly. Unmatched values return unchanged.
            if (string.IsNullOrEmpty(interruptionRule))
                return string.Empty;
            else if (interruptionRule == ValnoLor.Common.Constants.TennisRuleEnum.BallServed.ToString())
                return "BS";
            else if (interruptionRule == ValnoLor.Common.Constants.TennisRuleEnum.OneSetCompleted.ToString())
                return "1S";
            else if (interruptionRule == ValnoLor.Common.Constants.TennisRuleEnum.TwoSetsCompleted.ToString())
                return "2S";
            else if (interruptionRule == ValnoLor.Common.Constants.TennisRuleEnum.MatchCompleted.ToString())
                return "MC";
            else if (interruptionRule == ValnoLor.Common.Constants.BaseballRuleEnum.Action.ToString())
                return "A";
            else if (interruptionRule == ValnoLor.Common.Constants.BaseballRuleEnum.Listed.ToString())
                return "L";
            else
                return interruptionRule;
        }

        /// <summary>
        /// In this extension form the odds count as back, and empty input yields an empty string.
        /// </summary>
        public static string FormatOddsType(this string oddsType, bool compact)
        {
            return FormatOddsType(oddsType, true, compact, false);
        }
        /// <summary>
        /// Here empty input becomes a single space, unlike in the extension overload.
        /// </summary>
        public static string FormatOddsType(string oddsType, bool isBack, bool compact)
        {
            return FormatOddsType(oddsType, isBack, compact, true);
        }
        /// <summary>
        /// Maps a known odds type name to its compact or long resource text, and for a lay bet
        /// appends the LAY text in brackets. Example: "Win", compact and not back, gives the ML
        /// text followed by a space and the LAY text in brackets.
        /// </summary>
        public static string FormatOddsType(string oddsType, bool isBack, bool compact, bool insertSpaceIfEmpty)
        {
            // if string is emtpy/null, replace with a space to ensure list heights are equal :D
            if (string.IsNullOrEmpty(oddsType))
            {
                if (insertSpaceIfEmpty)
                    return " ";
                else
                    return string.Empty;
            }
            
            string result = oddsType;
            if (oddsType == "Threeway")
            {
                if (compact)
                    result = strings.OddsType_3W;
                else
                    result = strings.OddsType_3_Way;
            }
            else if (oddsType == "Win")
            {
                if (compact)
                    result = strings.OddsType_ML;
                else
                    result = strings.OddsType_Moneyline;
            }
            else if (oddsType == "AsianHandicap")
            {
                if (compact)
                    result = strings.OddsType_AH;
                else
                    result = strings.OddsType_Asian_Handicap;
            }
            else if (oddsType == "OverUnder")
            {
                if (compact)
                    result = strings.OddsType_OU;
                else
                    result = strings.OddsType_Over_Under;
            }
            else if (oddsType == "CrossMarket")
            {
                if (compact)
                    result = strings.OddsType_CM;
                else
                    result = strings.OddsType_Cross_Market;
            }
            else if (oddsType == "EuropeanHandicap")
            {
                if (compact)
                    result = strings.OddsType_EH;
                else
                    result = strings.OddsType_European_Handicap;
            }
            else if (oddsType == "DoubleChance")
            {
                if (compact)
                    result = strings.OddsType_DC;
                else
                    result = strings.OddsType_Double_Chance;
            }
            else
            {
                // An unknown type keeps its raw name; with a debugger attached, execution stops
                // here first.
                if (System.Diagnostics.Debugger.IsAttached)
                    System.Diagnostics.Debugger.Break();
            }

            if (! isBack)
            {
                result = result + " (" + strings.LAY + ")";
            }
            return result;
        }
        /// <summary>
        /// Uses the same name mapping as FormatOddsType, but has no empty-input handling and no
        /// debugger stop; unknown names return unchanged.
        /// </summary>
        public static string FormatMarket(string market, bool isBack, bool compact, bool threeway)
        {
            string result = market;

            if (market == "Threeway")
            {
                if (compact)
                    result = strings.OddsType_3W;
                else
                    result = strings.OddsType_3_Way;
            }
            else if (market == "Win")
            {
                if (compact)
                    result = strings.OddsType_ML;
                else
                    result = strings.OddsType_Moneyline;
            }
            else if (market == "AsianHandicap")
            {
                if (compact)
                    result = strings.OddsType_AH;
                else
                    result = strings.OddsType_Asian_Handicap;
            }
            else if (market == "OverUnder")
            {
                if (compact)
                    result = strings.OddsType_OU;
                else
                    result = strings.OddsType_Over_Under;
            }
            else if (market == "EuropeanHandicap")
            {
                if (compact)
                    result = strings.OddsType_EH;
                else
                    result = strings.OddsType_European_Handicap;
            }
            else if (market == "CrossMarket")
            {
                if (compact)
                    result = strings.OddsType_CM;
                else
                    result = strings.OddsType_Cross_Market;
            }
            else if (market == "DoubleChance")
            {
                if (compact)
                    result = strings.OddsType_DC;
                else
                    result = strings.OddsType_Double_Chance;
            }


            // For a lay side outside threeway and CrossMarket, the whole result is replaced by the
            // LAY text alone rather than suffixed. Example: "Win", not back and not threeway,
            // gives just the LAY text.
            if (!isBack && !threeway && market != "CrossMarket")
                result = strings.LAY;
            return result;
        }
        public static string FormatOddsTypeDescription(string oddsType)
        {
            return FormatOddsTypeDescription(oddsType, true);
        }

        /// <summary>
        /// Builds on FormatOddsType with the long name and no space padding, so a lay bet already
        /// carries the bracketed LAY text before the description is added. Example: "Win" as a lay
        /// gives the Moneyline text, the bracketed LAY text, a colon with the win description, and
        /// then a full stop and the lay-bet text.
        /// </summary>
        public static string FormatOddsTypeDescription(string oddsType, bool isBack)
        {
            if (string.IsNullOrEmpty(oddsType))
                return string.Empty;

            string result = FormatOddsType(oddsType, isBack, false, false);

            if (oddsType == "Threeway")
                result = result + ": " + strings.MarketType_Threeway;
            else if (oddsType == "Win")
                result = result + ": " + strings.MarketType_Win;
            else if (oddsType == "AsianHandicap")
                result = result + ": " + strings.MarketType_AsianHandicap;
            else if (oddsType == "OverUnder")
                result = result + ": " + strings.MarketType_OverUnder;
            else if (oddsType == "CrossMarket")
                result = result + ": " + strings.MarketType_CrossMarket;
            else if (oddsType == "EuropeanHandicap")
                result = result + ": " + strings.MarketType_European_Handicap;
            else if (oddsType == "DoubleChance")
                result = result + strings.MarketType_Double_Chance;
            else
            {
                // Unknown types keep only the name from FormatOddsType, and a debugger stop
                // happens here as well as the one inside FormatOddsType.
                if (System.Diagnostics.Debugger.IsAttached)
                    System.Diagnostics.Debugger.Break();
            }

            if (!isBack)
            {
                result = result + ". " + strings.MarketType_LayBet;
            }

            return result;
        }


        /// <summary>
        /// Counts non-overlapping matches by restarting the search just past each match, so "aaaa"
        /// with "aa" counts 2. IndexOf(string, int) compares using the current culture.
        /// </summary>
        public static int CountStringOccurrences(string text, string pattern)
        {
            // Loop through all instances of the string 'text'.
            int count = 0;
            int i = 0;
            while ((i = text.IndexOf(pattern, i)) != -1)
            {
                i += pattern.Length;
                count++;
            }
            return count;
        }

        /// <summary>
        /// Joins pairs as key=value separated by &amp;, in the dictionary's enumeration order. Keys
        /// and values are appended as given, and an empty dictionary gives an empty string.
        /// </summary>
        public static string StringToPostData(Dictionary<string, string> postData)
        {
            StringBuilder sb = new StringBuilder();
            if (postData.Count > 0)
            {
                foreach (KeyValuePair<string, string> keyVal in postData)
                {
                    sb.Append(keyVal.Key).Append('=').Append(keyVal.Value).Append('&');
                }
                // Removes the & added after the last pair; the Count check keeps this from running
                // on an empty builder.
                sb.Remove(sb.Length - 1, 1);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Encoding.ASCII turns any character outside ASCII into a question mark.
        /// </summary>
        public static byte[] StringToPostData(string postData)
        {
            return Encoding.ASCII.GetBytes(postData);
        }

        /// <summary>
        /// Returns true as soon as any haystack contains needle, using ordinal comparison that
        /// ignores case; an empty array gives false.
        /// </summary>
        public static bool ContainsAnyCaseInsensitive(string[] haystacks, string needle)
        {
            bool inString = false;
            foreach (string haystack in haystacks)
            {
                inString = ContainsCaseInsensitive(haystack, needle);
                if (inString)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Mirrors the overload above: one haystack is tested against each needle in turn.
        /// </summary>
        public static bool ContainsAnyCaseInsensitive(this string haystack, string[] needles)
        {
            bool inString = false;
            foreach (string needle in needles)
            {
                inString = ContainsCaseInsensitive(haystack, needle);
                if (inString)
                    return true;
            }
            return false;
        }

        public static bool ContainsCaseInsensitive(string haystack, string needle)
        {
            return haystack.IndexOf(needle, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// The case-sensitive path uses string.Contains, which is ordinal, so both paths compare
        /// ordinally apart from case.
        /// </summary>
        public static bool Contains(string haystack, string needle, bool caseInsensitive)
        {
            if (caseInsensitive)
                return haystack.IndexOf(needle, StringComparison.OrdinalIgnoreCase) >= 0;
            else
                return haystack.Contains(needle);
        }

        /// <summary>
        /// Returns the position of the first needle, in enumeration order, found at or after
        /// startIndex, not the smallest position among all needles. Example: "abcabc" with needles
        /// "c" then "a" gives 2, even though "a" occurs at 0. No match, or no needles, gives -1.
        /// </summary>
        public static int IndexOfAny(this string haystack, IEnumerable<string> needles, int startIndex)
        {
            if (haystack == null)
            {
                throw new ArgumentNullException("haystack");
            }
            if (needles == null)
            {
                throw new ArgumentNullException("needles");
            }
            if (startIndex < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex", "Start index must be >= 0");
            }

            int firstLocation = -1;
            foreach (var needle in needles)
            {
                firstLocation = haystack.IndexOf(needle, startIndex);
                if (firstLocation != -1)
                {
                    break;
                }
            }
            return firstLocation;
        }

        public static int IndexOfAny(this string haystack, IEnumerable<string> needles)
        {
            return IndexOfAny(haystack, needles, 0);
        }


        /// <summary>
        /// Replaces fraction characters and their named and numeric HTML entities with decimal
        /// suffixes, so "2½" becomes "2.5". A fraction with no whole number before it becomes a
        /// bare ".5".
        /// </summary>
        public static string HtmlFractionsToDecimal(string text)
        {
            text = text.Replace("¼", ".25");
            text = text.Replace("½", ".5");
            text = text.Replace("¾", ".75");
            text = text.Replace("&frac14;", ".25");
            text = text.Replace("&frac12;", ".5");
            text = text.Replace("&frac34;", ".75");
            text = text.Replace("&#189;", ".5");
            return text;
        }


        public static string Link(string link, bool html)
        {
            return Link(link, html, false, "");
        }
        public static string Link(string link, bool html, bool button, string buttonText)
        {
            string text = string.IsNullOrEmpty(buttonText) ? link : buttonText;
            string url = link;
            string returnStr;

            if (html)
            {
                if (!url.ToLower().StartsWith("http"))
                    url = "http://" + url;

                if (button)
                    returnStr = string.Format("<a class=\"btn btnPRICE\" target=\"_blank\" href=\"{0}\">{1}</a>", url, text);
                else 
                    returnStr = string.Format("<a target=\"_blank\" href=\"{0}\">{1}</a>", url, text);
            }
            else
                returnStr = link;

            return returnStr;

        }

        /// <summary>
        /// UTF-8 is the default encoding in both directions.
        /// </summary>
        public static byte[] StringToByteArray(string str)
        {
            return StringToByteArray(str, Encoding.UTF8);
        }

        public static string ByteArrayToString(byte[] bytes)
        {
            return ByteArrayToString(bytes, Encoding.UTF8);
        }

        public static byte[] StringToByteArray(string str, Encoding encoding)
        {
            return encoding.GetBytes(str);
        }

        public static string ByteArrayToString(byte[] bytes, Encoding encoding)
        {
            return encoding.GetString(bytes);
        }

        /// <summary>
        /// One regex removes, as alternatives, whole style and script elements with their content,
        /// any opening or closing tag, and comments. Singleline lets the dot span line breaks, and
        /// the lazy .*? stops at the first matching close. Text between tags stays, so
        /// "&lt;p&gt;Hi&lt;script&gt;x&lt;/script&gt;&lt;/p&gt;" gives "Hi".
        /// </summary>
        public static string StripHTML(string input)
        {
            return Regex.Replace(input, "<(style|script)[^<>]*>.*?</\\1>|</?[a-z][a-z0-9]*[^<>]*>|<!--.*?-->", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }

        /// <summary>
        /// Uppercases only the first character with invariant rules; the rest keeps its case, and
        /// null or empty input returns unchanged.
        /// </summary>
        public static string CapitalizeFirst(string input)
        {
            if (!String.IsNullOrEmpty(input))
                if (input.Length > 1)
                    input = input.Substring(0, 1).ToUpperInvariant() + input.Substring(1, input.Length - 1);
                else
                    input = input.ToUpperInvariant();
            return input;
        }

        public static string SeoFriendlyUrl(string text)
        {
            return SeoFriendlyUrl(text, 80);
        }


        /// <summary>
        /// Builds a lowercase, hyphen-separated slug. Normalize strips accents, each character that
        /// is not a letter or digit becomes a space, space runs become one hyphen, one edge hyphen
        /// is removed at each end, and the result is cut to maxlen. Example: "Real Madrid vs. F.C.
        /// Barcelona!" gives "real-madrid-vs-f-c-barcelona". Null or empty input returns unchanged.
        /// </summary>
        public static string SeoFriendlyUrl(string text, int maxlen)
        {
            if (!String.IsNullOrEmpty(text))
            {
                
                text = Normalize(text);
                text = text.ToLowerInvariant();

                // invalid chars           
                var sb = new StringBuilder();
                int count = text.Length;
                // Scanning stops at maxlen + 40 characters, which is 120 with the default of 80.
                if (count > maxlen + 40)
                    count = maxlen + 40; // we'll plan on shrinking it to 100 max and need a little foot room
                for (int i = 0; i < count; i++)
                {
                    // Char.IsLetterOrDigit accepts letters from any script, so non-Latin letters
                    // stay in the slug.
                    sb.Append(Char.IsLetterOrDigit(text[i]) ? text[i] : ' ');
                }

                text = sb.ToString();
                // Collapsing first means each end can hold at most one hyphen, so the
                // single-hyphen trims below are enough.
                text = Regex.Replace(text, @"[ ]{1,}", "-", RegexOptions.None);

                // trim leading & trailing chars
                text = Regex.Replace(text, @"\A[-]", "", RegexOptions.None);
                text = Regex.Replace(text, @"[-]\z", "", RegexOptions.None);




                if (text.Length > maxlen)
                {
                    text = text.Substring(0, maxlen);
                    // The cut to maxlen can split a word, so the text is cut back again to the
                    // last hyphen to drop the partial word. With no hyphen the text cut to maxlen
                    // is kept. Example: maxlen 10 on "manchester-united" gives "manchester".
                    if (text.LastIndexOf('-') > 0) text = text.Substring(0, text.LastIndexOf('-'));
                }


            }
            return text;
        }


        /// <summary>
        /// Decomposes to FormD so accents become separate combining marks, drops those
        /// NonSpacingMark characters, and recomposes to FormC, so "é" becomes "e". Letters with no
        /// decomposition, such as ø, stay as they are.
        /// </summary>
        private static string Normalize(string value)
        {
            string normalized = value.Normalize(NormalizationForm.FormD);
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < normalized.Length; i++)
            {
                UnicodeCategory uc = CharUnicodeInfo.GetUnicodeCategory(normalized[i]);
                if (uc != UnicodeCategory.NonSpacingMark)
                {
                    sb.Append(normalized[i]);
                }
            }

            return (sb.ToString().Normalize(NormalizationForm.FormC));
        }

        /// <summary>
        /// Performs the same steps as Normalize.
        /// </summary>
        private static string Normalize2(string text)
        {
            // Normalize the string
            var normalized = text.Normalize(NormalizationForm.FormD);

            // Filter out diacritics
            var sb = new StringBuilder();
            for (int i = 0; i < normalized.Length; i++)
            {
                var uc = CharUnicodeInfo.GetUnicodeCategory(normalized[i]);
                if (uc != UnicodeCategory.NonSpacingMark)
                {
                    sb.Append(normalized[i]);
                }
            }

            return (sb.ToString().Normalize(NormalizationForm.FormC));
        }

        /// <summary>
        /// These are the alternatives used by RemoveNoiseWords. The first, \w{1}, matches any
        /// single word character, so once wrapped in word boundaries every one-letter word counts
        /// as noise.
        /// </summary>
        static string NoiseWords = "\\w{1}|a|s|isn|wasn|hasn|off|about|after|all|also|an|and|another|any|are|as|at|be|because|been|before|being|between|both|but|by|came|can|come|could|did|do|each|for|from|get|got|has|had|he|have|her|here|him|himself|his|how|if|in|into|is|it|like|make|many|me|might|more|most|much|must|my|never|now|of|on|only|or|other|our|out|over|said|same|see|should|since|some|still|such|take|than|that|the|their|them|then|there|these|they|this|those|through|to|too|under|up|very|was|way|we|well|were|what|where|which|while|who|with|would|you|your";
        public static string RemoveNoiseWords(string s)
        {
            string noiseWordsRegex = Regex.Replace(StringHelper.NoiseWords, @"\s+", "|");// converts our list of words into a regex "or" statement of all the words
            // Each word is bounded by \b so that parts of longer words are not hit, and one
            // optional whitespace on each side is consumed. Alternatives are tried in order with
            // backtracking, so "an" is found after "a" fails its trailing boundary.
            noiseWordsRegex = string.Format(@"\s?\b(?:{0})\b\s?", noiseWordsRegex);
            string noiseFilteredString = Regex.Replace(s, noiseWordsRegex, " ", RegexOptions.IgnoreCase); // replace our found items with a single space
            // Replacing each match with a space leaves runs of spaces, which this collapses. A
            // leading or trailing space is not trimmed: "the score of the game" becomes " score
            // game".
            noiseFilteredString = Regex.Replace(noiseFilteredString, @"\s+", " ");
            return (noiseFilteredString);
        }


        /// <summary>
        /// Turns text into up to seven comma-separated keywords: slug cleanup with a 500-character
        /// cap, hyphens back to spaces, noise words removed, then a split. Example: "The Final
        /// Score of the Game" gives "final, score, game". Null or empty input returns unchanged.
        /// </summary>
        public static string Keywords(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;

            string result = SeoFriendlyUrl(text, 500);
            result = result.Replace("-", " ");
            result = RemoveNoiseWords(result);

            // Splitting with RemoveEmptyEntries drops the leading or doubled spaces left by
            // RemoveNoiseWords.
            string[] filteredArr = result.Split(new[] { ' ', '-', ',' }, StringSplitOptions.RemoveEmptyEntries);
            int count = filteredArr.Length;
            if (count > 7)
                count = 7;

            return string.Join(", ", filteredArr, 0, count);
        }


        /// <summary>
        /// Returns true if input contains any item. string.Contains is ordinal and case-sensitive,
        /// and an empty list gives false.
        /// </summary>
        public static bool ContainsAny(this string input, params string[] searchList)
        {
            return searchList.Any(input.Contains);
        }
        public static bool ContainsAny(this string input, IEnumerable<string> searchList)
        {
            return searchList.Any(input.Contains);
        }
        
        /// <summary>
        /// Binds to string.Equals(string), an ordinal, case-sensitive comparison.
        /// </summary>
        public static bool EqualsAny(this string input, params string[] searchList)
        {
            return searchList.Any(input.Equals);
        }
        /// <summary>
        /// StartsWith(string) compares using the current culture, unlike the ordinal Contains and
        /// Equals helpers above.
        /// </summary>
        public static bool StartsWithAny(this string input, params string[] candidates)
        {
            return candidates.Any(input.StartsWith);
        }


        /// <summary>
        /// Deletes every character the platform lists as invalid in file names or paths, collapses
        /// space runs to one space, then shortens long names. A name of 151 characters or more is
        /// cut to 149; a name of up to 150 is kept.
        /// </summary>
        public static string FileOrDirectoryNameRemoveIllegalCharacters(string path)
        {
            // Escaping the combined set makes each character literal inside the regex character
            // class built below.
            string invalidChars = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());

            var regexSearch = new Regex(string.Format("[{0}]", Regex.Escape(invalidChars)));
            path = regexSearch.Replace(path, "");
            
            path = Regex.Replace(path, @"[ ]{1,}", " ", RegexOptions.None);

            //win 32 has a 260 chars max restriction, that requirement should be kept outside of this function - to get what this returns we probably need an original folder, the its possible to check the --currentfullpath-- + --new directory name--, together with a slash- for a max-size-trimmed-directory-name 
            if (path.Length > 150)
                path = path.Substring(0, 149);

            return path;

        }




        /// <summary>
        /// Returns false when path holds any character invalid in a file name; empty text is valid
        /// because nothing can match.
        /// </summary>
        public static bool DirectoryNameIsValid(string path)
        {
            string invalidChars = new string(Path.GetInvalidFileNameChars());
            var regexSearch = new Regex("[" + Regex.Escape(invalidChars) + "]");
            if (regexSearch.IsMatch(path))
            {
                return false;
            }
            return true;
        }

        /// <summary>  
        /// Checks if the string contains any unicode, rather than ascii.  
        /// </summary>  
        /// <param name="input">The string to check.</param>  
        /// <returns><c>true</c> if contains nonascii characters; otherwise, <c>false</c>.</returns>  
        public static bool ContainsUnicode(string input)
        {
            // Any character above 255 counts. Latin-1 characters such as é (233) do not, so
            // accented Western text gives false.
            return input.Any(c => c > 255);
        }
    }
}
