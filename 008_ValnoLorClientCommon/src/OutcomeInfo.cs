/*
 * Holds the descriptive strings for one outcome: the outcome, odds type, participant as displayed
 * and as given, opponent and game length rule. All values are set once in the constructor, and
 * their setters are private.
 */
namespace ValnoLor.Client.Common
{
    public class OutcomeInfo
    {
        public OutcomeInfo(string outcome, string oddstype, string participantDisplay, string participant, string opponent, string gameLengthRule)
        {
            Outcome = outcome;
            Oddstype = oddstype;
            ParticipantDisplay = participantDisplay;
            Participant = participant;
            Opponent = opponent;
            GameLengthRule = gameLengthRule;
        }

        public string Outcome { get; private set; }
        public string Oddstype { get; private set; }
        public string ParticipantDisplay { get; private set; }
        public string Participant { get; private set; }
        public string Opponent { get; private set; }
        public string GameLengthRule { get; private set; }
    }
}
