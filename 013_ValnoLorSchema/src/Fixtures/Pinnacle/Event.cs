/*
 * Maps one event object from a fixtures JSON feed onto typed properties, with JsonProperty binding
 * the feed's lowercase keys. A few read-only values are derived rather than read: MatchId is Id as
 * text, P1 and P2 are the home and away names with every "(n)" marker removed, and IsResult
 * reports whether any periods came with the event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ValnoLor.Common.Constants;

namespace ValnoLor.Schema.Fixtures.Pinnacle
{
    public class Event
    {
        [JsonProperty(PropertyName = "id")]
        public long Id { get; set; }

        public string MatchId
        {
            get
            {
                return Id.ToString();
            }
        }

        [JsonProperty(PropertyName = "starts")]
        public DateTime Starts { get; set; }

        [JsonProperty(PropertyName = "home")]
        public string Home { get; set; } //Name of contestant assigned as home

        /// <summary>
        /// Null stays null; otherwise each "(n)" is removed without trimming, so "Team A (n)"
        /// becomes "Team A " with its trailing space.
        /// </summary>
        public string P1
        {
            get
            {
                return Home == null ? Home : (Home.Replace("(n)", ""));
            }
        }

        [JsonProperty(PropertyName = "away")]
        public string Away { get; set; } //Name of contestant assigned as away

        /// <summary>
        /// Same rule as P1, applied to Away.
        /// </summary>
        public string P2
        {
            get
           {
               return Away == null ? Away : (Away.Replace("(n)", ""));
           }
        }

         [JsonProperty(PropertyName = "homePitcher")]
        public string HomePitcher { get; set; }

        [JsonProperty(PropertyName = "awayPitcher")]
        public string AwayPitcher { get; set; }

        
        [JsonProperty(PropertyName = "rotNum")]
        public string RotNum { get; set; }

        [JsonProperty(PropertyName = "liveStatus")]
        public int LiveStatus { get; set; }

        [JsonProperty(PropertyName = "status")]
        public string Status { get; set; }

        [JsonProperty(PropertyName = "parentId")]
        public long? ParentId { get; set; } //only set if this event has a parent event

        [JsonProperty(PropertyName = "parlayRestriction")]
        public int ParlayRestriction { get; set; }

        [JsonProperty(PropertyName = "resultingUnit")]
        public string ResultingUnit { get; set; }

        [JsonProperty(PropertyName = "periods")]
        public List<Period> Periods { get; set; }

        /// <summary>
        /// False when periods are missing or the list is empty; one or more periods make it true.
        /// </summary>
        public bool IsResult
        {
            get
            {
                return Periods != null && Periods.Any();
            }
        }
    }
}
