/*
 * Holds everything one auto-surf run needs: credentials, the target page, the event, sport,
 * participants, outcome and odds to find, and run flags such as test mode and login. The
 * constructor only resolves the URL and copies its arguments into properties. Most setters are
 * private. After construction, code in the same assembly can still change the credentials,
 * Participant and DoLogin, and any code can change the two rule strings and DomainInfo.
 */
using System;
using ValnoLor.Common;
using ValnoLor.Logging;
using ValnoLor.AutoSurf;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf
{
    public class AutoSurfInfo
    {
        public string Username { get; internal set; }
        public string Password { get; internal set; }

        /// <summary>
        /// Null when the URL given to the constructor could not be made absolute, so readers must
        /// check it before use.
        /// </summary>
        public Uri Url { get; private set; }
        public string Event { get; private set; }
        public Constants.SportEnum Sport { get; private set; }
        /// <summary>
        /// Unlike most inputs, the participant can be replaced after construction by code in the
        /// same assembly.
        /// </summary>
        public string Participant { get; internal set; }
        public string Opponent { get; private set; }
        public Constants.OutcomeEnum Outcome { get; private set; }
        public decimal Odds { get; private set; }
        public string OddsInfo { get; private set; }
        public string OddsType { get; private set; }
        public string ParticipantHandicap { get; private set; }
        public decimal ParticipantHandicapNorm { get; private set; }
        public DateTime LastBetDate { get; private set; }
        public bool DoLogin { get; internal set; }
        public bool TestMode { get; private set; }
        public bool RunPostTest { get; private set; }
        public int OddsFormat { get; private set; }
        public AutoSurfType AutoSurfType { get; private set; }
        public int BookieNr { get; private set; }
        public AutoSurfBookmaker AutoSurfBookmaker { get; private set; }
        public bool Reversed { get; private set; }
        public string GameInterruptionRule { get; set; }
        public bool IsBack { get; private set; }
        public string GameLengthRule { get; set; }
        public DomainInformation DomainInfo { get; set; }
        
        public AutoSurfInfo(string url, string eventName, Constants.SportEnum sport, string participant, string opponent, Constants.OutcomeEnum outcome, decimal odds, string oddsInfo, string oddsType, string participantHandicap, decimal participantHandicapNorm, DateTime lastBetDate, bool doLogin, bool testMode, bool runPostTest, int oddsFormat, AutoSurfType autoSurfType, int bookieNr, AutoSurfBookmaker bookmaker, bool reversed, string gameInterruptionRule, bool isBack, DomainInformation domain, string gameLengthRule)
        {  
            Uri uri = null;

            //Unfortunately some urls does not start with http://, therefore this check is required.
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                if (domain != null && !Uri.TryCreate("http://" + domain.Domain + url, UriKind.Absolute, out uri))
                {
                }
            }

            Url = uri;
            Event = eventName;
            Sport = sport;
            Participant = participant;
            Opponent = opponent;
            Outcome = outcome;
            Odds = odds;
            OddsInfo = oddsInfo;
            OddsType = oddsType;
            ParticipantHandicap = participantHandicap;
            ParticipantHandicapNorm = participantHandicapNorm;
            LastBetDate = lastBetDate;
            DoLogin = doLogin;
            TestMode = testMode;
            RunPostTest = runPostTest;
            OddsFormat = oddsFormat;
            AutoSurfType = autoSurfType;
            BookieNr = bookieNr;
            AutoSurfBookmaker = bookmaker;
            Reversed = reversed;
            GameInterruptionRule = gameInterruptionRule;
            IsBack = isBack;
            this.DomainInfo = domain;
            GameLengthRule = gameLengthRule; 
        }

    }
}
