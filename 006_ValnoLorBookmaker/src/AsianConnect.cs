/*
 * Describes one bookmaker to the shared BookmakerBase machinery: fixed identity, affiliate and
 * domain settings, a UTC time zone, a list of supported sports, and three rule methods that each
 * map a sport and a market text to a rule name string. The rule methods read only their arguments
 * and keep no state, so they can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class AsianConnect : BookmakerBase
    {
        #region Implementation of IBookmakerEntity

        public override BookmakerEnum NameEnum { get { return BookmakerEnum.AsianConnect; } }

        public override string AffiliateURL { get { return "https://www.valnolor.com/asianconnect"; } }

        public override bool AffiliateDeal { get { return true; } }

        /// <summary>
        /// Single list instance: KnownDomains hands out this same object on every read, so changes
        /// made through it last for the life of the bookmaker instance.
        /// </summary>
        readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "asianconnect88.com"},
        };

        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }

        public override string Cookies { get { return "lang=GB;"; } }

        #region Implementation of IBrokerBookmakerEntity

        /// <summary>
        /// Is the bookmaker a broker, a person not betting directly himself
        /// </summary>
        public override bool IsBroker { get { return true; } }

        #endregion

        #region Implementation of ISharpBookmakerEntity

        /// <summary>
        /// Is the bookmaker sharp, does many value bets
        /// </summary>
        public override bool IsSharp { get { return true; } }
        #endregion

        public override OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromAbbreviation("UTC"); } }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                // A new list is built on each read, so a caller that adds or removes sports
                // changes only its own copy.
                return new List<SportEnum>
                {
                    SportEnum.Football, SportEnum.Baseball, SportEnum.Hockey, SportEnum.Basketball, SportEnum.Boxing, SportEnum.Soccer,
                    SportEnum.Tennis
                };

            }
        }

        /// <summary>
        /// Only Soccer and Tennis map to RegularTime. oddsType and description are ignored, and
        /// every other sport gives Unknown.
        /// </summary>
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            if (sport == SportEnum.Soccer)
                return GameLengthEnum.RegularTime.ToString();

            if (sport == SportEnum.Tennis)
                return GameLengthEnum.RegularTime.ToString();

            return GameLengthEnum.Unknown.ToString();
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.Unknown.ToString();

            if (sport == SportEnum.Baseball)
            {
                // A baseball info holding both parentheses, in any positions, maps to Five. For
                // example, "Total (x)" gives Five and "Total" gives Nine. info must not be null
                // for baseball, since Contains is called on it.
                if (info.Contains("(") && info.Contains(")"))
                    return BaseballRuleEnum.Five.ToString();

                return BaseballRuleEnum.Nine.ToString();
            }

            // Sports other than Tennis and Baseball get null rather than a rule name.
            return null;
        }

        public override string GetGameCountRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis)
            {
                // Matching is case-sensitive and needs the closing parenthesis, so "Handicap
                // (Sets)" gives Sets while "Handicap (sets)" gives null. Sets is tested before
                // Games, and any other sport returns null.
                if (info.Contains("Sets)"))
                    return "Sets";
                if (info.Contains("Game Handicap)"))
                    return "Games";
            }
            return null;
        }
        #endregion
    }
}
