/*
 * Pairs a string interruption value with a SignEnum. In Apply, a Same sign takes the source
 * string, while Inverted and Fixed keep the stored Value. Only a Fixed sign makes Equals and
 * Matches compare values.
 */
using System;

namespace ValnoLor.Calculate.Common.Market
{
	[Serializable]
    public class GameInterruptionOutcome
    {
        public GameInterruptionOutcome()
        {
            Sign = SignEnum.Same;
        }

		public GameInterruptionOutcome(GameInterruptionOutcome gameInterruptionOutcome)
		{
			Value = gameInterruptionOutcome.Value;
			Sign = gameInterruptionOutcome.Sign;
		}

        public string Value { get; set; }

        public SignEnum Sign { get; set; }

        public override bool Equals(object obj)
        {
			if (obj.GetType() != typeof(GameInterruptionOutcome))
				return false;

			var otherGameInterruptionOutcome = (GameInterruptionOutcome)obj;
			if (Sign == SignEnum.Fixed)
			{
				if (Value != otherGameInterruptionOutcome.Value)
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

		/// <summary>
		/// A non-Fixed outcome matches any other outcome. A Fixed one needs string equality, so
		/// values that differ only in case do not match.
		/// </summary>
		public bool Matches(GameInterruptionOutcome gameInterruptionOutcome)
		{
			if (Sign == SignEnum.Fixed)
			{
				if (Value != gameInterruptionOutcome.Value)
					return false;
			}

			return true;
		}
    }
}
