/*
 * Serializable holder for alert options: a balloon, three sound slots, window flash and focus,
 * each with a byte switch and an int level, plus an option to hide alerts while betting. It has no
 * logic or validation, and every property starts at zero or false.
 */
using System;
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
    public class AlertSettings
    {
        public byte AlertBalloon { get; set; }
        public int AlertBalloonLevel { get; set; }
        public int AlertBalloonSeconds { get; set; }

        /// <summary>
        /// The three sound slots share one shape, a byte switch, a level and a sound choice, with 2
        /// and 3 as name suffixes.
        /// </summary>
        public byte AlertSound { get; set; }
        public int AlertSoundLevel { get; set; }
        public int AlertSoundChoice { get; set; }

        public byte AlertSound2 { get; set; }
        public int AlertSoundLevel2 { get; set; }
        public int AlertSoundChoice2 { get; set; }

        public byte AlertSound3 { get; set; }
        public int AlertSoundLevel3 { get; set; }
        public int AlertSoundChoice3 { get; set; }

        public byte AlertFlash { get; set; }
        public int AlertFlashLevel { get; set; }
        public byte AlertFocus { get; set; }
        public int AlertFocusLevel { get; set; }

        public bool HideAlertWhenBetting { get; set; }        
    }
}
