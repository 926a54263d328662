/*
 * Holds a string game-count value together with a SignEnum that decides how the value follows a
 * source. Apply copies the source only under Same. Equals and Matches compare Value only when this
 * instance is Fixed.
 */
using System;

namespace ValnoLor.Calculate.Common.Market
{
	[Serializable]
    public class GameCountOutcome
    {
        public GameCountOutcome()
        {
            Sign = SignEnum.Same;
        }

		public GameCountOutcome(GameCountOutcome gameCountOutcome)
		{
			Value = gameCountOutcome.Value;
			Sign = gameCountOutcome.Sign;
		}

        public string Value { get; set; }

        public SignEnum Sign { get; set; }

        public override bool Equals(object obj)
        {
			if (obj.GetType() != typeof(GameCountOutcome))
				return false;

			// When this instance's Sign is not Fixed, any other GameCountOutcome counts as equal,
			// whatever its Value.
			var otherGameCountOutcome = (GameCountOutcome)obj;
			if (Sign == SignEnum.Fixed)
			{
				if (Value != otherGameCountOutcome.Value)
					return false;
			}

			return true;
        }

        public void Apply(string i)
        {
            switch (Sign)
            {
                case SignEnum.Inverted:
                    break;
                case SignEnum.Fixed:
                    break;
                case SignEnum.Same:
                    Value = i;
                    break;
            }
        }

		public bool Matches(GameCountOutcome gameCountOutcome)
		{
			if (Sign == SignEnum.Fixed)
			{
				if (Value != gameCountOutcome.Value)
					return false;
			}

			return true;
		}
    }
}
