/*
 * Holds one arbitrage record: its identifiers, timestamps, ROI, reliability and, for each outcome,
 * a list of odds entries. ROI is recomputed by taking one odds entry per outcome, extracting odds,
 * commission and back values in the same order, and passing them to Arb.CalculateROI with the type
 * parsed from CalculationGroup. CalculationGroup must be set before Outcomes is sized or read,
 * because the number of outcomes comes from it. Only properties marked [DataField] take part in
 * the base class's reflection-driven field access, cloning, equality and XML writing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.Transport;
using ProtoBuf;
using ValnoLor.LightWeightModel.Utils;

namespace ValnoLor.LightWeightModel.LightWeightEntityClasses
{
    [ProtoContract]
    [DataContract]
    [Serializable]
    public class ArbEntityLight : EntityLightBase<ArbEntityLight>
    {
  
        /// <summary>
        /// Uses entry 0 of each outcome list, so every list must be non-empty or indexing throws.
        /// </summary>
        public void RecalculateRoi()
        {
            var outcomes = GetTopOutcomes();

            var odds = outcomes.Select(o => o.Odds).ToArray();
            var commissions = outcomes.Select(o => o.Commission).ToArray();
            var backs = outcomes.Select(o => o.Back).ToArray();

            var type = ArbTypes.ParseToEnum(CalculationGroup);

            ROI = Arb.CalculateROI(odds, type, commissions, backs);
        }

        /// <summary>
        /// Entry i of rowIndexes selects a row within Outcomes[i]; for example, [0, 2] picks
        /// Outcomes[0][0] and Outcomes[1][2]. rowIndexes must not be longer than Outcomes.
        /// </summary>
        public void RecalculateRoi(List<int> rowIndexes)
        {
            var outcomes = new List<OddsEntityLight>(rowIndexes.Count);

            for (int idx = 0; idx < rowIndexes.Count; idx++)
            {
                outcomes.Add(Outcomes[idx][rowIndexes[idx]]);
            }

            var odds = outcomes.Select(o => o.Odds).ToArray();
            var commissions = outcomes.Select(o => o.Commission).ToArray();
            var backs = outcomes.Select(o => o.Back).ToArray();

            var type = ArbTypes.ParseToEnum(CalculationGroup);

            ROI = Arb.CalculateROI(odds, type, commissions, backs);
        }

        /// <summary>
        /// -1 marks the value as not yet parsed. After the first read the value stays cached, so
        /// later changes to CalculationGroup do not update it. Enum.Parse throws if
        /// CalculationGroup is not an ArbTypeID name.
        /// </summary>
        private ArbTypeID _calculationGroupId = (ArbTypeID)(-1);
        public ArbTypeID CalculationGroupId
        {
            get
            {
                if (_calculationGroupId == (ArbTypeID)(-1))
                    _calculationGroupId = (ArbTypeID)Enum.Parse(typeof(ArbTypeID), CalculationGroup);

                return _calculationGroupId;
            }
        }

        #region Serializable fields

        private string _matchId;
        [DataField]
        [ProtoMember(1)]
        [DataMember]
        public string MatchID { get { return _matchId; } set { _matchId = value; } }

        private string _arbId;
        /// <summary>
        /// Constant = true puts this field in the set that ConstantFieldsEquals compares; fields
        /// without it are left to MutableFieldsEquals.
        /// </summary>
        [DataField(Constant = true)]
        [ProtoMember(2)]
        [DataMember]
        public string ArbID { get { return _arbId; } set { _arbId = value; } }
        
        private DateTime _created;
        [DataField]
        [ProtoMember(3)]
        [DataMember]
        public DateTime Created { get { return _created; } set { _created = value; } }

        private DateTime _updated;
        [DataField]
        [ProtoMember(4)]
        [DataMember]
        public DateTime Updated { get { return _updated; } set { _updated = value; } }

        private decimal roi;

        /// <summary>
        /// In percent
        /// </summary>
        [DataField]
        [DataMember]
        public decimal ROI
        {
            get
            {
                return roi;
            }
            set
            {
                roi = value;
            }
        }

        /// <summary>
        /// ROI carries no ProtoMember, so protobuf sends it through this property as member 5,
        /// converting to and from DecimalDto.
        /// </summary>
        [ProtoMember(5)]
        public DecimalDto ROIDto
        {
            get { return (DecimalDto)this.ROI; }
            set { this.ROI = (decimal)value; }
        }

        private string _calculationGroup;
        [DataField(Constant = true)]
        [ProtoMember(6)]
        [DataMember]
        public string CalculationGroup { get { return _calculationGroup; } set { _calculationGroup = value; } }

        private string _arbType;
        [DataField(Constant = true)]
        [ProtoMember(7)]
        [DataMember]
        public string ArbType { get { return _arbType; } set { _arbType = value; } }

        private decimal _reliability;
  
        [DataField]
        [DataMember]
        public decimal Reliability { get { return _reliability; } set { _reliability = value; } }

        /// <summary>
        /// Reliability reaches protobuf only through this member 8 conversion.
        /// </summary>
        [ProtoMember(8)]
        public DecimalDto ReliabilityDto
        {
            get { return (DecimalDto)this.Reliability; }
            set { this.Reliability = (decimal)value; }
        }

        [DataField]
        [DataMember]
        [ProtoMember(9)]
        public string ReliabilityDescription { get; set;}

        private string _marketType;
        [DataField(Constant = true)]
        [DataMember]
        [ProtoMember(10)]
        public string MarketType { get { return _marketType; } set { _marketType = value; } }

        private string _warning;

        [ProtoMember(11)]
        [DataField]
        [DataMember]
        public string Warning { get { return _warning; } set { _warning = value; } }

        /// <summary>
        /// Outcomes, Match, BookiesForOutcome and TopOutcomes have no [DataField], so copying,
        /// Equals and WriteXml all skip them.
        /// </summary>
        [DataMember]
        public List<OddsEntityLight>[] Outcomes { get; set; }

        [DataMember]
        public MatchEntityLight Match { get; set; }

        public HashSet<BookmakerEnum>[] BookiesForOutcome { get; set; }

        public OddsEntityLight[] TopOutcomes { get; set; }

        #endregion

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ArbEntityLight()
        {
        }


        /// <summary>
        /// The base constructor copies only [DataField] properties through their setters. Outcomes,
        /// Match and the other collections stay null on the copy.
        /// </summary>
        public ArbEntityLight(ArbEntityLight other)
            : base(other)
        {
        }


        public override EntityLightBase Clone()
        {
            return new ArbEntityLight(this);
        }


        /// <summary>
        /// Constructor for empty arbs
        /// </summary>
        /// <param name="calculationGroup"></param>
        public ArbEntityLight(string calculationGroup)
        {
            this.CalculationGroup = calculationGroup;
            // One list is created per outcome of the calculation group, and each list starts
            // empty.
            Outcomes = new List<OddsEntityLight>[ArbTypes.NumOutcomes(this.CalculationGroup)];

            for (int idx = 0; idx < Outcomes.Length; idx++)
            {
                Outcomes[idx] = new List<OddsEntityLight>();
            }
        }

        /// <summary>
        /// Takes the median over every odds entry in every outcome list, not only the first entry
        /// of each list.
        /// </summary>
        public DateTime GetMedianLastBetDate()
        {
            var dates = Outcomes.SelectMany(o => o).Select(oo => oo.LastBetDate).ToList();
            DateTime median = MedianCalculator.Median(dates);
            return median;
        }

        public OddsEntityLight[] GetTopOutcomes()
        {
            // Indexing entry 0 needs Outcomes to hold at least num lists, each with at least one
            // entry.
            var num = ArbTypes.NumOutcomes(CalculationGroup);
            var result = new OddsEntityLight[num];

            for (int idx = 0; idx < num; idx++)
            {
                result[idx] = Outcomes[idx][0];
            }

            return result;
        }

        public override string ID
        {
            // The base class uses ID for CompareTo and GetHashCode, so arbs are ordered and hashed
            // by ArbID.
            get { return this.ArbID; }
        }

        /// <summary>
        /// Because this method hides the base ToString rather than overriding it, a call made
        /// through an EntityLightBase reference runs the base field concatenation instead. The
        /// output starts with the ROI and a percent sign, followed by the top outcomes separated by
        /// commas.
        /// </summary>
        public string ToString()
        {
            string s = "";
            foreach (OddsEntityLight o in GetTopOutcomes())
            {
                if (s.Length > 0) s += ", ";
                s += o.ToString();
            }
            return string.Format("{0}% ", ROI.ToString(Format.ARBFORMAT_1DECIMAL)) + s;
        }
    }
}
