/*
 * Describes one price from one bookmaker on one market: type, outcome, limits, rule strings, and
 * back or lay side. It is serialized both by DataContract and by protobuf, and the protobuf
 * contract includes subclass ServerOddsEntityLight. Its ID is OddsID, which the static
 * CreateOddsId overloads build by formatting the market keys the same way, prefixing the match ID
 * and passing the text to MD5.Calculate. Reverse flips an entry in place to the other participant
 * orientation. ToString renders a short label that ValueBetEntityLight.ToCsv uses.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using ProtoBuf;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.Transport;

namespace ValnoLor.LightWeightModel.LightWeightEntityClasses
{
    [Serializable, DataContract]
    [ProtoContract]
    [ProtoInclude(30, typeof(ServerOddsEntityLight))]
    public class OddsEntityLight : EntityLightBase<OddsEntityLight>, IOddsEntity
    {
        /// <summary>
        /// Sets the limit text inside every OddsID key: at most two decimals, no trailing zeros,
        /// and the current culture's separator. For example, 2.50 gives "2.5" and 2 gives "2".
        /// Because it is a mutable static, changing it changes every ID built afterwards.
        /// </summary>
        public static string LimitFormat = "0.##";

        /// <summary>
        /// Toggles Reversed and swaps the two original participant names. OddsID is left unchanged.
        /// </summary>
        public void Reverse()
        {
            Reversed = !Reversed;

            string temp = Participant1Original;
            Participant1Original = Participant2Original;
            Participant2Original = temp;

            // Every type except OverUnder has its outcome parsed, passed to Outcomes.Invert and
            // stored back as the enum name.
            if (OddsType != "OverUnder")
                Outcome = Outcomes.Invert(Outcomes.Parse(Outcome)).ToString();
            
            //Invert handicaps
            if (OddsType == "EuropeanHandicap" && Outcome == OutcomeEnum.Outcome2.ToString())
                Limit1 = Limit1* -1;
        }

        #region ID
        #region OddsID
        public static string CreateOddsId(OddsEntityLight odds, string matchId)
        {
            string oddsIdString = GetOddsIdString(odds);
            return CalculateOddsID(matchId, oddsIdString);
        }

        public static string CreateOddsId(string matchId, string bookie, string oddsType, string betSide, decimal? limit,
            string lengthRule, string interruptionRule, string countRule, bool isBack)
        {
            string oddsIdString = GetOddsIdString(bookie, oddsType, betSide,
                            limit.HasValue ? limit.Value.ToString(LimitFormat) : "",
                            lengthRule, interruptionRule, countRule, isBack.ToString());
            return CalculateOddsID(matchId, oddsIdString);
        }

        /// <summary>
        /// matchId must not be null, since its Length sizes the builder. It is written before the
        /// key string.
        /// </summary>
        private static string CalculateOddsID(string matchId, string oddsIdString)
        {
            StringBuilder sb = new StringBuilder(matchId.Length + oddsIdString.Length);
            sb.Append(matchId);
            sb.Append(oddsIdString);

            return MD5.Calculate(sb.ToString());
        }

        /// <summary>
        /// Reads the eight key values off an entity and formats them exactly as the parameter
        /// overload does. The limit uses LimitFormat or "" when null, and Back becomes "True" or
        /// "False". So an entity and its loose values yield the same OddsID.
        /// </summary>
        private static string GetOddsIdString(OddsEntityLight odds)
        {
             string bookie = odds.Bookmaker;
             string oddsType = odds.OddsType;
             string betSide = odds.Outcome;
             string limit = odds.Limit1.HasValue ? odds.Limit1.Value.ToString(LimitFormat) : "";
             string lengthRule = odds.GameLengthRule;
             string interruptionRule = odds.GameInterruptionRule;
             string countRule = odds.GameCountRule;
             string isBack = odds.Back.ToString();

             return GetOddsIdString(bookie, oddsType, betSide, limit, lengthRule, interruptionRule, countRule, isBack);
        }

        /// <summary>
        /// Appends the parts in a fixed order with no separator, and a null part appends nothing,
        /// like "". Changing the order or the text of any part changes every OddsID built
        /// afterwards.
        /// </summary>
        private static string GetOddsIdString(string bookie, string oddsType, string betSide, string limit,
            string lengthRule, string interruptionRule, string countRule, string isBack)
        {
            StringBuilder sb = new StringBuilder(200);
            sb.Append(bookie);
            sb.Append(oddsType);
            sb.Append(betSide);
            sb.Append(limit);
            sb.Append(lengthRule);
            sb.Append(interruptionRule);
            sb.Append(countRule);
            sb.Append(isBack);

            return sb.ToString();
        }
        #endregion
        #endregion

        #region Properties
        /// <summary>
        /// Bookmaker and each other input of the OddsID key (OddsType, Outcome, Limit1, Back and
        /// the three rule strings) carry DataField(Constant = true).
        /// </summary>
        [DataField(Constant = true), DataMember]
        [ProtoMember(1)]
        public string Bookmaker { get; set; }

        [DataField(Constant = true), DataMember]
        [ProtoMember(2)]
        public string OddsID { get; set; }

        [DataField, DataMember]
        public decimal Odds { get; set; }
        /// <summary>
        /// Protobuf carries decimals through these DecimalDto wrappers, converting on each get and
        /// set. DataContract serializes the plain decimal property. The same pairing is used for
        /// Limit1, Limit2 and MarketDepth.
        /// </summary>
        [ProtoMember(3)]
        public DecimalDto OddsDto { get { return Odds; } set { Odds = value; } }

        [DataField, DataMember]
        [ProtoMember(4)]
        public string OddsInfo { get; set; }

        [DataField(Constant = true), DataMember]
        [ProtoMember(5)]
        public bool Back { get; set; }

        [DataField(Constant = true), DataMember]
        public decimal? Limit1 { get; set; }
        [ProtoMember(6)]
        public DecimalDto Limit1Dto { get { return Limit1; } set { Limit1 = value; } }

        [DataField, DataMember]
        [ProtoMember(7)]
        public string Limit1Original { get; set; }

        [DataField(Constant = true), DataMember]
        public decimal? Limit2 { get; set; }
        [ProtoMember(8)]
        public DecimalDto Limit2Dto { get { return Limit2; } set { Limit2 = value; } }

        [DataField, DataMember]
        [ProtoMember(9)]
        public string Limit2Original { get; set; }

        [DataField(Constant = true), DataMember]
        [ProtoMember(10)]
        public string OddsType { get; set; }

        [DataField, DataMember]
        [ProtoMember(11)]
        public DateTime LastBetDate { get; set; }

        [DataField, DataMember]
        public decimal? MarketDepth { get; set; }
        [ProtoMember(12)]
        public DecimalDto MarketDepthDto { get { return MarketDepth; } set { MarketDepth = value; } }

        [DataField, DataMember]
        [ProtoMember(13)]
        public string Participant1Original { get; set; }

        [DataField(Constant = true), DataMember]
        [ProtoMember(14)]
        public string GameLengthRule { get; set;}

        [DataField(Constant = true), DataMember]
        [ProtoMember(15)]
        public string GameCountRule { get; set; }

        [DataField(Constant = true), DataMember]
        [ProtoMember(16)]
        public string GameInterruptionRule { get; set; }

        [DataField(Constant = true), DataMember]
        [ProtoMember(17)]
        public string Outcome { get; set; }

        [DataField, DataMember]
        [ProtoMember(18)]
        public string Url { get; set; }

        [DataField, DataMember]
        [ProtoMember(19)]
        public string EventNameOriginal { get; set; }

        [DataField, DataMember]
        [ProtoMember(20)]
        public string Participant2Original { get; set; }

        [DataField, DataMember]
        [ProtoMember(21)]
        public bool Reversed { get; set; }

        [DataField, DataMember]
        [ProtoMember(22)]
        public string MatchID { get; set; }

        [DataField, DataMember]
        [ProtoMember(23)]
        public string CloneInfo { get; set; }

        [DataField, DataMember]
        [ProtoMember(24)]
        public string OutcomeId { get; set; }

        [DataField, DataMember]
        [ProtoMember(25)]
        public string MarketId { get; set; }
        #endregion

        public OddsEntityLight()
        {
            
        }

        public OddsEntityLight(OddsEntityLight other) : base(other)
        {
            //Ignore params
        }

        public override EntityLightBase Clone()
        {
            return new OddsEntityLight(this);
        }

        /// <summary>
        /// Copies this entry under another bookmaker and replaces Url only when one is given.
        /// OddsID is copied, not recomputed, so the clone reports the source's ID.
        /// </summary>
        public IOddsEntity Clone(string bookmaker, string url = null)
        {
            OddsEntityLight ole = new OddsEntityLight(this);
            ole.Bookmaker = bookmaker;
            if(url != null) ole.Url = url;

            return ole;
        }

        /// <summary>
        /// From here on the members have neither DataMember nor ProtoMember, so neither serializer
        /// carries them. Commission and OddsForCalculation are also flagged HashIgnore.
        /// </summary>
        public decimal OddsWithCommission { get; set; }
        [DataField(HashIgnore = true)]
        public decimal Commission { get; set; }

        public int SourceRowIdx { get; set; }
        [DataField(HashIgnore = true)]
        public decimal OddsForCalculation { get; set; }

        public string Sport { get; set; }

        public BookmakerEnum Bookie { get; set; }
        
        /// <summary>
        /// Returns OddsID itself, which is null until assigned.
        /// </summary>
        public override string ID
        {
            get { return OddsID; }
        }

        /// <summary>
        /// Declared without override, so it runs only through an OddsEntityLight-typed reference,
        /// as in ToCsv. It builds the bookmaker, a space, "~" for a lay entry, an outcome code, the
        /// limit in parentheses when HasLimit is true, then "@" and the price in
        /// ODDSFORMAT_3DECIMALS.
        /// </summary>
        public string ToString()
        {
            string retVal = Bookmaker + " ";

            if (!Back)
                retVal += "~";

            // Threeway and Win map Outcome1, Outcome2 and Outcome3 to 1, X and 2. OverUnder reads
            // Outcome1 or Outcome4 as O and Outcome3 or Outcome5 as U. Any pair not listed, such
            // as AsianHandicap with Outcome2, adds no code.
            switch (OddsType)
            {
                case "Threeway":
                case "Win":
                    if (Outcome == OutcomeEnum.Outcome1.ToString())
                        retVal += "1";
                    else if (Outcome == OutcomeEnum.Outcome2.ToString())
                        retVal += "X";
                    else if (Outcome == OutcomeEnum.Outcome3.ToString())
                        retVal += "2";
                    break;
                case "EuropeanHandicap":
                    if (Outcome == OutcomeEnum.Outcome1.ToString())
                        retVal += "EH1";
                    else if (Outcome == OutcomeEnum.Outcome2.ToString())
                        retVal += "EHX";
                    else if (Outcome == OutcomeEnum.Outcome3.ToString())
                        retVal += "EH2";
                    break;
                case "AsianHandicap":
                    if (Outcome == OutcomeEnum.Outcome1.ToString())
                        retVal += "AH1";
                    else if (Outcome == OutcomeEnum.Outcome3.ToString())
                        retVal += "AH2";
                    break;
                case "OverUnder":
                    if (Outcome == OutcomeEnum.Outcome1.ToString() || Outcome == OutcomeEnum.Outcome4.ToString())
                        retVal += "O";
                    else if (Outcome == OutcomeEnum.Outcome3.ToString() || Outcome == OutcomeEnum.Outcome5.ToString())
                        retVal += "U";
                    break;
                case "DoubleChance":
                    if (Outcome == OutcomeEnum.Outcome1.ToString())
                        retVal += "1X";
                    else if (Outcome == OutcomeEnum.Outcome2.ToString())
                        retVal += "12";
                    else if (Outcome == OutcomeEnum.Outcome3.ToString())
                        retVal += "X2";
                    break;
            }

            // Limit1 must hold a value whenever HasLimit is true for the type, because .Value is
            // read without a check.
            if (OddsType.HasLimit())
            {
                retVal += "(" + Limit1.Value.ToString(Format.ARBFORMAT_1DECIMAL) + ")";
            }

            retVal += " @" + Odds.ToString(Format.ODDSFORMAT_3DECIMALS);

            return retVal;
        }

        public bool Cloned { get; set; }
    }
}
