/*
 * Serializable lists of the sports and markets a user selected.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Bookmaker;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;
using ValnoLor.Common;
using ValnoLor.Calculate.Common;
using ValnoLor.Common.Utils;
using static ValnoLor.Bookmaker.Bookmakers;
using System.Xml.Serialization;
using ValnoLor.Common.Properties;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;

namespace ValnoLor.Client.Common.UserProfiles
{
    [Serializable]
    public class MarketSettings
    {
        /// <summary>
        /// Starts both lists empty rather than null, so a fresh instance can be added to without
        /// null checks.
        /// </summary>
        public MarketSettings()
        {
            SelectedSports = new List<string>();
            SelectedMarkets = new List<string>();
        }

        public List<string> SelectedSports { get; set; }
        public List<string> SelectedMarkets { get; set; }
    }
}
