/*
 * Registers a bookmaker entry that takes all of its behaviour from BetFair and overrides only its
 * identity, display name, UTC time zone, limiting flag and list of covered sports.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class BetFairHorseAPI : BetFair
    {
        public override BookmakerEnum NameEnum => BookmakerEnum.BetFairHorseAPI;
        public override string DisplayName => "BetfairHorse";
        public override OlsonTimeZone TimeZone => OlsonTimeZone.GetInstanceFromAbbreviation("UTC");
        public override bool IsLimiting => true;

        /// <summary>
        /// A new list is built on every read, so a caller that edits the returned list does not
        /// change what later reads return.
        /// </summary>
        public override List<SportEnum> SupportedSports => new List<SportEnum>
        {
            SportEnum.Horse,
            SportEnum.Tennis,
            SportEnum.Darts,
            SportEnum.Basketball,
            SportEnum.Handball,
            SportEnum.MMA,
            SportEnum.Hockey,
            SportEnum.Football,
            SportEnum.Baseball,
            SportEnum.Soccer
        };
    }
}
