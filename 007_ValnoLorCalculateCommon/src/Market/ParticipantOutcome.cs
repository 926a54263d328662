/*
 * Represents which side an outcome favors, as an OutcomeEnum plus a SignEnum that says how it
 * follows a source side. Calculate builds a new outcome from a source side and a template, while
 * Apply updates this instance in place. ValueString caches the enum's name each time Value is set.
 * Equals and GetHashCode both use Value alone, while Matches compares values only for a Fixed
 * sign.
 */
using System;
using ValnoLor.Common.Constants;

namespace ValnoLor.Calculate.Common.Market
{
	[Serializable]
    public class ParticipantOutcome
    {
        /// <summary>
        /// Null until Value is first assigned, since the default constructor sets only Sign.
        /// </summary>
        private string _valueString;

        public ParticipantOutcome()
        {
            Sign = SignEnum.Same;
        }

		public ParticipantOutcome(ParticipantOutcome participantSide)
		{
			// Assigning through the property also fills ValueString.
			Value = participantSide.Value;
			Sign = participantSide.Sign;
		}

        public string ValueString
        {
            get { return _valueString; }
        }

        private OutcomeEnum _value;

        public OutcomeEnum Value
        {
            get { return _value; }
            set
            {
                _value = value;
                _valueString = _value.ToString();
            }
        }

        public SignEnum Sign { get; set; }

        public override bool Equals(object obj)
        {
			if (obj.GetType() != typeof(ParticipantOutcome))
				return false;

            var otherParticipantOutcome = (ParticipantOutcome)obj;
			if (Value != otherParticipantOutcome.Value)
			    return false;

			return true;
        }

        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }

        public static ParticipantOutcome Calculate(OutcomeEnum sourceSide, ParticipantOutcome participantSide)
        {
            var participantOutcome = new ParticipantOutcome();

            // A Fixed template ignores the source. Otherwise Side1 and Side2 are kept under Same
            // and swapped under any other sign; for example, source Side2 with Inverted yields
            // Side1.
            if (participantSide.Sign == SignEnum.Fixed) participantOutcome.Value = participantSide.Value;
            else
            {
                switch (sourceSide)
                {
                    case OutcomeEnum.Side1:
                        if (participantSide.Sign == SignEnum.Same) participantOutcome.Value = OutcomeEnum.Side1;
                        else participantOutcome.Value = OutcomeEnum.Side2;
                        break;
                    case OutcomeEnum.Side2:
                        if (participantSide.Sign == SignEnum.Same) participantOutcome.Value = OutcomeEnum.Side2;
                        else participantOutcome.Value = OutcomeEnum.Side1;
                        break;
                    // Side3 stays Side3 whatever the sign. A source without a case leaves Value at
                    // its default and ValueString null.
                    case OutcomeEnum.Side3:
                        participantOutcome.Value = OutcomeEnum.Side3;
                        break;
                }
            }

            return participantOutcome;
        }

        public void Apply(OutcomeEnum s)
        {
            switch (Sign)
            {
                case SignEnum.Inverted:
                    Value = s.Invert();
                    break;
                case SignEnum.Fixed:
                    break;
                case SignEnum.Same:
                    Value = s;
                    break;
            }
        }

		public bool Matches(ParticipantOutcome participantOutcome)
		{
			if (Sign == SignEnum.Fixed)
			{
				if (Value != participantOutcome.Value)
					return false;
			}

			return true;
		}
    }
}
