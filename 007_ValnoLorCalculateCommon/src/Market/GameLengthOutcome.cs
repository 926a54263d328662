/*
 * Stores a string game-length value and a SignEnum. Apply replaces Value only under Same, and
 * Equals and Matches check Value only when this instance is Fixed, so a Same or Inverted instance
 * equals any other.
 */
using System;

namespace ValnoLor.Calculate.Common.Market
{
	[Serializable]
    public class GameLengthOutcome
    {
        public GameLengthOutcome()
        {
            Sign = SignEnum.Same;
        }

		/// <summary>
		/// Copies both Value and Sign, leaving the source untouched.
		/// </summary>
		public GameLengthOutcome(GameLengthOutcome gameLengthOutcome)
		{
			Value = gameLengthOutcome.Value;
			Sign = gameLengthOutcome.Sign;
		}

        public string Value { get; set; }

        public SignEnum Sign { get; set; }

        public override bool Equals(object obj)
        {
			if (obj.GetType() != typeof(GameLengthOutcome))
				return false;

			var otherGameLengthOutcome = (GameLengthOutcome)obj;
			if (Sign == SignEnum.Fixed)
			{
				if (Value != otherGameLengthOutcome.Value)
					return false;
			}

			return true;
        }

        /// <summary>
        /// Inverted is accepted but, like Fixed, leaves Value as it was.
        /// </summary>
        public void Apply(string l)
        {
            switch (Sign)
            {
                case SignEnum.Inverted:
                    break;
                case SignEnum.Fixed:
                    break;
                case SignEnum.Same:
                    Value = l;
                    break;
            }
        }

		public bool Matches(GameLengthOutcome gameLengthOutcome)
		{
			if (Sign == SignEnum.Fixed)
			{
				if (Value != gameLengthOutcome.Value)
					return false;
			}

			return true;
		}
    }
}
