/*
 * Converts betting odds between decimal (EU), fractional (UK) and American (US) notation, using
 * decimal as the pivot. Parsing detects the notation with one regular expression and converts to
 * decimal, and the UK and US strings are produced from decimal. The Try methods report failure as
 * false, while the Parse methods throw or return NA. The commission helpers scale only the profit
 * part, odds minus 1, by a percentage.
 */
using System;
using System.Text.RegularExpressions;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;

namespace ValnoLor.Common
{
	public class Odds
	{
		public static OddsFormat DetectOddsFormat(string oddsString)
		{
			decimal odds = 0;
			return DetectOddsFormat(oddsString, out odds);
		}

		public static OddsFormat DetectOddsFormat(string oddsString, out decimal odds)
		{
			// A null string throws here, outside the try, so the exception reaches the caller
			// instead of returning Unknown.
			oddsString = oddsString.Trim();
			OddsFormat oddsFormat = OddsFormat.Unknown;
			// Input that matches nothing leaves odds at NA and returns Unknown.
			odds = NA ;

			try
			{
				// The alternatives are tried in the order UK, then US, then EU, so a bare number
				// of three to six digits is read as US. "150" gives US 2.5, "-110" gives US about
				// 1.91, and "2.50" gives EU. "100.5" is EU only because it has a decimal point.
				const string ukOddsRegex =
					@"
						(?<UKOdds>
							(?<UK1>
							  [0-9]+?         #Nominator
							)
							  \s*?            #ev Whitespace
							  [/\-//]         #Slash
							  \s*?            #ev Whitespace
							(?<UK2>
							  [0-9]+)+        #Denominator
							)
						|
						(?<USOdds>[+-]*[0-9]{3,6})$           #US Odds tre siffror
						|
						(?<EUOdds>
							  (
								[+-]*[0-9]{3}\.+[0-9]+$           #EU Odds tre siffror KRÄVER decimalpunkt och minst en decimal
							  )
							  |
							  (
								[+-]*[0-9]{1,2}(\.*[0-9]*)?$      #EU Odds två siffror ev utan decimalpunkt
							  )
							)
						";

				//Check if string matches value 1/1 or 3/4
				Match match = Regex.Match(oddsString, ukOddsRegex, RegexOptions.Multiline |
					RegexOptions.IgnorePatternWhitespace	                                       
					);

				if (match.Success)
				{
					if (match.Groups["UKOdds"].Success)
					{
						odds = ParseUKToEU(match.Groups["UKOdds"].Value.Trim());
						return OddsFormat.UK;
					} 
					else if (match.Groups["USOdds"].Success)
					{
						odds = ParseUSToEU(int.Parse(match.Groups["USOdds"].Value));
						return OddsFormat.US;
					} 
					else if (match.Groups["EUOdds"].Success)
					{
						// A slash that the UK group did not take makes the string invalid, rather
						// than letting it be read as decimal odds.
						if (oddsString.Contains("/"))
							return OddsFormat.Unknown;

						odds = Decimal.Parse(match.Groups["EUOdds"].Value );
						// A value below 1, such as "0.5", returns Unknown but leaves the parsed
						// value in odds.
						if (odds < 1.0M)
							return OddsFormat.Unknown; //Ignore

						return OddsFormat.EU;
					}
				}
				else
				{
					// Only these whole words, in any letter case, count as evens and map to 2.0.
					if (oddsString.ToLower().Equals("even") || oddsString.ToLower().Equals("evens") || oddsString.ToLower().Equals("ev") || oddsString.ToLower().Equals("evs"))
					{ 
						odds = 2.0M;
						return OddsFormat.UK;
					}
				}
				
			}
			catch
			{
				// This is reached when a conversion throws. For example, "5/0" fails in
				// ParseUKToEU, which logs and rethrows; odds keeps NA and Unknown is returned.
				oddsFormat = OddsFormat.Unknown;
			}

			return oddsFormat;
		}

		/// <summary>
		/// Converts an odds string to EU
		/// </summary>
		/// <param name="oddsString"></param>
		/// <param name="odds"></param>
		/// <returns></returns>
		public static bool TryParseToEU( string oddsString, out decimal odds )
		{
			oddsString = oddsString.Trim();
			// DetectOddsFormat overwrites this. On failure, odds holds NA or the rejected value,
			// not 1.
			odds = new decimal(1);
			try
			{
				OddsFormat format = DetectOddsFormat(oddsString, out odds );
				return !(format == OddsFormat.Unknown);
			}
			catch (Exception)
			{
				return false;
			}
		}


		public static bool TryParseToUK(string oddsString, out string odds)
		{
			oddsString = oddsString.Trim();
			// This value is returned unchanged when parsing fails, and TryParseToUS does the same
			// with "+100".
			odds = "1/1";
			try
			{
				decimal euOdds = 0;
				bool success = TryParseToEU(oddsString, out euOdds);
				if (!success)
					return false;

				odds = ParseEUToUK(euOdds);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public static bool TryParseToUS(string oddsString, out string odds)
		{
			oddsString = oddsString.Trim();
			odds = "+100";
			try
			{
				decimal euOdds = 0;
				bool success = TryParseToEU(oddsString, out euOdds);
				if (!success)
					return false;

				odds = ParseEUToUS(euOdds);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}


		public static bool IsOddsEU(string value)
		{
			bool isNumeric = NumericHelper.IsBrokenNumeric(value);
			if (!isNumeric)
				return false;

			// Whole numbers pass only from 2 to 99, so "150" is rejected and "5" is accepted. A
			// numeric string with a dot passes.
			if ( ! value.Contains(".") )
			{
				int odds = int.Parse(value);
				if (odds < 2 || odds >= 100)
					return false;
				else
					return true;
			}

			return true;
		}




		public static string ParseEUToUK(decimal decimalOdds)
		{
			// The odds are rounded to the configured decimals before the fraction is built, so the
			// result reflects the rounded value.
			decimalOdds = Math.Round(decimalOdds, Constants.Default.NrDecimals);

			// Convert EU market odds to UK market odds using Fraction class
			return new Fraction(Convert.ToDouble(decimalOdds - 1), Convert.ToDouble((decimalOdds * Default.MaxDeltaPercentage)), 100).ToString();
		}

		public static string ParseUSToUK(int usOdds)
		{
			// The conversion goes through decimal: +150 becomes 2.5, so 1.5 is passed as the first
			// fraction value.
			return new Fraction(Convert.ToDouble(ParseUSToEU(usOdds) - 1), Convert.ToDouble(Default.MaxDenominator)).ToString();
		}

		public static string ParseEUToUS(decimal decimalOdds)
		{
			// 2.5 gives "+150" and exactly 2 gives "+100". 1.5 gives 100 / 0.5 = "-200". Odds of 1
			// or less give a fixed "-10000", because ###0 rounds 9999.99999999 up.
			if (decimalOdds >= 2)
			{
				return string.Format("+{0:###0}", (decimalOdds - 1) * 100);
			}
			else
			{ 
				if (decimalOdds > 1)
					return string.Format( "-{0:###0}", 100 / (decimalOdds-1) ); 
				else
					return string.Format("-{0:###0}", 9999.99999999);
			}	
		}

		public static string ParseUKToUS(string fractionOdds)
		{
			decimal eu = ParseUKToEU(fractionOdds);
			return ParseEUToUS(eu);
		}

		public static decimal ParseUSToEU(string usOdds)
		{
			string ev = usOdds.ToLower().Trim();
			int parsed;

			// Any text containing "ev" counts as evens, which is +100 or decimal 2.0. Other
			// non-numeric text is rethrown as a FormatException that carries the input.
			if (ev.Contains("ev"))
			{
				parsed = 100;
			}
			else
			{
				try
				{
					parsed = int.Parse(usOdds);
				}
				catch (FormatException fe)
				{
					throw new FormatException(string.Format("Invalid parse format: {0}. [{1}]", usOdds, fe.Message));
				}

			}
			return ParseUSToEU(parsed);
		}

		public static decimal ParseUSToEU(int usOdds)
		{
			// Zero matches neither branch and returns NA. +150 gives 2.5, and -200 gives 100 / 200
			// + 1 = 1.5.
			decimal eu = NA ;

			// Convert to EU market odds
			if (usOdds > 0)
			{
				eu = Convert.ToDecimal(usOdds) / 100 + 1;
			}
			else if (usOdds < 0)
			{
				eu = Convert.ToDecimal(100) / ((Convert.ToDecimal(usOdds)) * -1) + 1;
			}

			eu = Decimal.Round(eu, Constants.Default.NrDecimals);
			return eu;
		}

		public static decimal ParseUKToEU(string fractionOdds)
		{
			try
			{
				
				//Hantera evens
				if (fractionOdds.Equals("EVS") || fractionOdds.Equals("EV"))
				{
					// Only the upper-case "EVS" and "EV" match here, so "evs" reaches the final
					// throw.
					return 2;
				}
				else if (fractionOdds.Contains("/") || fractionOdds.Contains("-"))
				{
					// Only the first two separator parts are used: "5/2" gives 5/2 + 1 = 3.5. A zero
					// denominator throws, and the exception is logged and rethrown.
					string[] split = fractionOdds.Split(fractionOdds.Contains("/") ? '/' : '-');
					return Decimal.Round(Decimal.Parse(split[0]) / Decimal.Parse(split[1]) + 1.0m, Constants.Default.NrDecimals);
				}
				else
				{
					throw new Exception("Expected UK fraction odds, got: " + fractionOdds);
				}
			}
			catch (Exception ex)
			{
				// Every failure, including the throw above, is logged to the Client logger and
				// then rethrown.
				LogEngine.Log(LogName.Client, "",string.Format("ParseUKToEU exception when trying to parse [{0}]: {1}",fractionOdds,ex.Message), NLog.LogLevel.Error, true);
				throw;
			}
		}

		/// <summary>
		/// Formats an odd as a string
		/// </summary>
		/// <param name="odds"></param>
		/// <param name="format"></param>
		/// <returns></returns>
		public static string Format(decimal odds, OddsFormat format)
		{
			return Format(odds, format, false);
		}

		/// <summary>
		/// Formats an odd as a string
		/// </summary>
		/// <param name="odds"></param>
		/// <param name="format"></param>
		/// <param name="threeDecimals"></param>
		/// <returns></returns>
		public static string Format(decimal odds, OddsFormat format, bool threeDecimals)
		{
			if (threeDecimals)
				return Format(odds, (int)format, Constants.Format.ODDSFORMAT_3DECIMALS);
			else
				return Format(odds, (int)format, Constants.Format.ODDSFORMAT);
		}

		/// <summary>
		/// The format is taken as an int. Any value other than UK or US, Unknown included, is
		/// formatted as decimal with the given pattern.
		/// </summary>
		public static string Format( decimal odds, int format, string oddsDecimalFormat)
		{
			if (format == (int)OddsFormat.UK)
				return ParseEUToUK(odds);
			else if (format == (int)OddsFormat.US)
				return ParseEUToUS(odds);
			else
			{
				return odds.ToString(oddsDecimalFormat);
			}

		}

		public static bool TryParseOdds( string o1text, string o2text, ref decimal o1, ref decimal o2)
		{
			decimal dummyOdds=0;
			// Passing null for the third odds skips it.
			return TryParseOdds(o1text,o2text,null,ref o1,ref o2,ref dummyOdds);
		}

		/// <summary>
		/// Tries to convert bookie odds to decimal odds.
		/// </summary>
		/// <param name="o1text"></param>
		/// <param name="o2text"></param>
		/// <param name="o3text"></param>
		/// <param name="o1"></param>
		/// <param name="o2"></param>
		/// <param name="o3"></param>
		/// <returns></returns>
		public static bool TryParseOdds(string o1text, string o2text, string o3text, ref decimal o1, ref decimal o2, ref decimal o3)
		{
			// Parsing stops at the first failure, leaving the later odds as they were passed in.
			if (!TryParseToEU(o1text, out o1))
				return false;

			if (!TryParseToEU(o2text, out o2))
				return false;

			// A null or empty third string leaves o3 untouched, so two-way markets succeed.
			if (o3text != null && o3text.Length > 0)
			{
				if (!TryParseToEU(o3text, out o3))
					return false;
			}

			return true;
		}

		public static decimal AddCommission(decimal odds, decimal commission, bool isBack)
		{
			// Commission is a percentage applied to the profit part. 3.0 at 5% becomes 1 + 2 ×
			// 0.95 = 2.9 for back and 1 + 2 × 1.05 = 3.1 for lay.
			if (commission == 0)
				return odds;

			else if (isBack)
				return 1+(odds - 1) * (1 - commission / 100);
			else // lay
				return 1+(odds - 1) * (1 + commission / 100);	
		}

		public static decimal RemoveCommission(decimal oddsWithCommission, decimal commission, bool isBack)
		{
			// This is the inverse of AddCommission: back 2.9 at 5% gives 1 + 1.9 / 0.95 = 3.0. A
			// back commission of 100 divides by zero.
			if (commission == 0)
				return oddsWithCommission;

			else if (isBack)
				return 1 + (oddsWithCommission - 1) / (1 - commission / 100);
			else // lay
				return 1+(oddsWithCommission - 1) / (1 + commission / 100);	
			
		}

		public static decimal ChangeCommission(decimal odds, decimal commission, decimal previouslyUsedCommission)
		{
			// Strips the old back commission and applies the new one: 2.9 moved from 5% to 2%
			// gives 1 + 2 × 0.98 = 2.96. There is no lay form.
			return 1+(odds - 1) / (1 - previouslyUsedCommission / 100) * (1 - commission / 100);
		}

		/// <summary>
		/// The conversion is its own inverse: 3.0 gives 1.5 and 1.5 gives 3.0. Odds of exactly 1
		/// return 1 instead of dividing by zero.
		/// </summary>
		public static decimal BackToLay(decimal odds)
		{
			//Same as LayToBack
			if (odds == 1)
				return 1;
			else
				return 1 + 1 / (odds - 1);
		}

		public static decimal LayToBack(decimal odds)
		{
			//Same as BackToLay
			return BackToLay(odds);
		}


		/// <summary>
		/// This is the sentinel for missing odds, returned by DetectOddsFormat and ParseUSToEU when
		/// no value applies.
		/// </summary>
		public static decimal NA = -666;


	}
}
