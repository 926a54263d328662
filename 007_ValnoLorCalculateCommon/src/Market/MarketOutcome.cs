/*
 * Models a market outcome as a string value paired with a sign mode that controls whether Apply
 * overwrites the value and whether Matches compares it.
 */
namespace ValnoLor.Calculate.Common.Market
{
    [System.Serializable]
    public class MarketOutcome
    {
        public MarketOutcome()
        {
            Sign = SignEnum.Same;
        }

        public MarketOutcome(MarketOutcome oddsType)
        {
            Value = oddsType.Value;
            Sign = oddsType.Sign;
        }

        public string Value { get; set; }

        public SignEnum Sign { get; set; }

        public override bool Equals(object obj)
        {
            // Equality checks the exact runtime type and Value only, so outcomes that differ just
            // in Sign compare equal.
            if (obj == null || obj.GetType() != typeof (MarketOutcome)) return false;

            var mo = (MarketOutcome) obj;

            if (Value != mo.Value) return false;

            return true;
        }

        public void Apply(string m)
        {
            // Only Same takes the new value; Inverted and Fixed keep the current one.
            switch (Sign)
            {
                case SignEnum.Inverted:
                    break;
                case SignEnum.Fixed:
                    break;
                case SignEnum.Same:
                    Value = m;
                    break;
            }
        }

        public bool Matches(MarketOutcome marketOutcome)
        {
            // A Fixed outcome matches only an equal Value; any other sign matches every outcome.
            if (Sign == SignEnum.Fixed)
            {
                if (Value != marketOutcome.Value)
                    return false;
            }

            return true;
        }

        public override string ToString()
        {
            return Value;
        }
    }
}
