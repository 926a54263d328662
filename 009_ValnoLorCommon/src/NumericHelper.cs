using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace ValnoLor.Common
{
    public static class NumericHelper
    {
        private static readonly Regex number = new Regex(@"[-+]?\d+([.,]\d+)?", RegexOptions.Compiled);

        /// <summary>
        /// The first number in the text, with a point or a comma as decimal separator, so
        /// "Under 1,75" gives 1.75. Throws FormatException when the text holds no number.
        /// </summary>
        public static decimal GetNumber(this string text)
        {
            Match m = number.Match(text ?? string.Empty);
            if (!m.Success)
                throw new FormatException(string.Format("No number in '{0}'", text));
            return decimal.Parse(m.Value.Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A number in the current culture.
        /// </summary>
        public static bool IsNumeric(this string text)
        {
            decimal d;
            return decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out d);
        }

        /// <summary>
        /// A number with a point as decimal separator, whatever the culture.
        /// </summary>
        public static bool IsBrokenNumeric(string text)
        {
            decimal d;
            return decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out d);
        }

        public static decimal RoundToDecimal(decimal value, int decimals)
        {
            return Math.Round(value, decimals, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Rounds to the nearest multiple of roundTo: 17 to 5 gives 15, 18 gives 20.
        /// </summary>
        public static decimal RoundToInteger(decimal value, int roundTo)
        {
            return Math.Round(value / roundTo, MidpointRounding.AwayFromZero) * roundTo;
        }
    }
}
