/*
 * Models a numeric limit derived from a source number: Value is the source times the numeric value
 * of Sign, plus Offset. Calculate works on a copy, so the template keeps its settings. Range
 * records a comparison direction that Toggle can mirror, but Equals looks only at Value, and
 * Matches checks Value only for a Fixed sign.
 */
using System;
using ValnoLor.Common.Constants;

namespace ValnoLor.Calculate.Common.Market
{
	[Serializable]
    public class LimitOutcome
    {
        public LimitOutcome()
        {
            Sign = SignEnum.Same;
            Range = LimitRangeEnum.Same;
        }

		public LimitOutcome(LimitOutcome limit)
		{
			Value = limit.Value;
			OriginalValue = limit.OriginalValue;
			Sign = limit.Sign;
			Offset = limit.Offset;
			Range = limit.Range;
		}

        public decimal Value { get; set; }
        public string OriginalValue { get; set; }
        public SignEnum Sign { get; set; }
        public decimal Offset { get; set; }
        public LimitRangeEnum Range { get; set; }

        public override bool Equals(object obj)
        {
			if (obj.GetType() != typeof(LimitOutcome))
			    return false;

			var otherLimit = (LimitOutcome)obj;
			if (Value != otherLimit.Value)
			    return false;

			return true;
        }

        /// <summary>
        /// Returns a new outcome; the passed limit is copied first, so its Value is not
        /// overwritten.
        /// </summary>
        public static LimitOutcome Calculate(decimal sourceValue, LimitOutcome limit)
        {
			var limit2 = new LimitOutcome(limit);
			limit2.CalculateValue(sourceValue);
			return limit2;
        }
        
		private void CalculateValue(decimal h)
		{
			// The enum's underlying integer is the multiplier, so the result depends on how
			// SignEnum is numbered.
			Value = h*(int)Sign + Offset;
		}

		public void Apply(decimal h)
        {
			CalculateValue(h);
        }

		public bool Matches(LimitOutcome limitOutcome)
		{
			if (Sign == SignEnum.Fixed)
			{
				if (Value != limitOutcome.Value)
					return false;
			}

			return true;
		}

		public static LimitRangeEnum Toggle(LimitRangeEnum range)
		{
			switch(range)
			{
				case LimitRangeEnum.Same:
					return LimitRangeEnum.Same;

				case LimitRangeEnum.GreaterThan:
					return LimitRangeEnum.SmallerThan;

				case LimitRangeEnum.GreaterOrEqualThan:
					return LimitRangeEnum.SmallerOrEqualThan;

				case LimitRangeEnum.SmallerThan:
					return LimitRangeEnum.GreaterThan;

				case LimitRangeEnum.SmallerOrEqualThan:
					return LimitRangeEnum.GreaterOrEqualThan;
			}

			// Reached for any LimitRangeEnum value without a case above.
			throw new ArgumentOutOfRangeException("range");
		}
	}
}
