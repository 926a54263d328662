// Stand-in for the bookmakers' web sites: the odds a site shows, from the feed stand-in's odds file
// (sport;event;start;home;away;market;line;bookmaker;outcome;odds;oddsinfo;url). Only lines with an
// address on the asked host count; the others are the feed's business.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace BookmakerSites
{
    public class OddsLine
    {
        public string Event, Home, Away, Market, Line, Bookmaker, Outcome, OddsInfo;
        public decimal Odds;
        public Uri Url;

        public static List<OddsLine> Read(string file, string host)
        {
            var list = new List<OddsLine>();
            foreach (var text in File.ReadAllLines(file))
            {
                var f = text.Split(';').Select(s => s.Trim()).ToArray();
                Uri url;
                decimal odds;
                if (text.TrimStart().StartsWith("#") || f.Length != 12 || !Uri.TryCreate(f[11], UriKind.Absolute, out url) || url.Host != host
                    || !decimal.TryParse(f[9], NumberStyles.Number, CultureInfo.InvariantCulture, out odds)) continue;
                list.Add(new OddsLine { Event = f[1], Home = f[3], Away = f[4], Market = f[5], Line = f[6], Bookmaker = f[7], Outcome = f[8], Odds = odds, Url = url, OddsInfo = f[10] });
            }
            return list;
        }

        public string OddsText { get { return Odds.ToString("0.00", CultureInfo.InvariantCulture); } }

        /// <summary>How a site names the outcome: a participant, X, or Over/Under with the line.</summary>
        public string OutcomeName
        {
            get { return Outcome == "Home" ? Home : Outcome == "Away" ? Away : Outcome == "Draw" ? "X" : Outcome + " " + Line; }
        }
    }
}
