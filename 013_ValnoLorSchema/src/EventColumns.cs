/*
 * Collects the string keys of one wide event record as public constants, so callers can name a
 * column by member instead of by literal. Each value is spelled exactly like its member name,
 * including the mixed ID and Id casing. Most keys come in families that differ only by a number: a
 * trailing Bookie1, Bookie2 or Bookie3 picks one of three bookie slots, and a digit after Odds,
 * LayOdds or ArbOdds picks one of three positions. Because the members are const, the compiler
 * copies their values into every assembly that uses them, so a changed value only reaches callers
 * once they are rebuilt.
 */
namespace ValnoLor.Schema
{
    /// <summary>
    /// The class is static and has only const members, so it holds no state and cannot be
    /// instantiated. Renaming a value changes the key itself, so anything already keyed by the old
    /// string no longer matches it.
    /// </summary>
    public static class EventColumns
    {
        /// <summary>
        /// The bare ID is a separate key from EventID, MatchId and ArbId below. String comparison
        /// with == or Equals is ordinal and case-sensitive, so "ID" and "Id" are different keys
        /// there.
        /// </summary>
        public const string ID = "ID";
        /// <summary>
        /// In these three keys the slot number sits inside the name (ArbBookie1ID to ArbBookie3ID)
        /// instead of being a trailing Bookie suffix.
        /// </summary>
        public const string ArbBookie1ID = "ArbBookie1ID";
        public const string ArbBookie2ID = "ArbBookie2ID";
        public const string ArbBookie3ID = "ArbBookie3ID";
        /// <summary>
        /// BookieMatchID and BookieMatchIdStr differ in the casing of ID as well as in the Str
        /// suffix, so neither name can be made by appending text to the other.
        /// </summary>
        public const string BookieMatchID = "BookieMatchID";
        public const string BookieMatchIdStr = "BookieMatchIdStr";
        public const string Status = "Status";
        public const string Arb = "Arb";
        public const string RetentionRate = "RetentionRate";
        public const string MatchId = "MatchId";
        public const string ArbId = "ArbId";
        /// <summary>
        /// The position digit comes last here, unlike the Odds{n}Bookie{b} keys further down, where
        /// it follows Odds.
        /// </summary>
        public const string OddsId1 = "OddsId1";
        public const string OddsId2 = "OddsId2";
        public const string OddsId3 = "OddsId3";
        public const string Sport = "Sport";
        /// <summary>
        /// EventID has only a Bookie1 variant, with no EventIDBookie2 or EventIDBookie3, whereas
        /// EventName has all three bookie variants.
        /// </summary>
        public const string EventID = "EventID";
        public const string EventIDBookie1 = "EventIDBookie1";
        public const string EventName = "EventName";
        public const string EventNameBookie1 = "EventNameBookie1";
        public const string EventNameBookie2 = "EventNameBookie2";
        public const string EventNameBookie3 = "EventNameBookie3";
        public const string Participant1 = "Participant1";
        public const string Participant2 = "Participant2";
        /// <summary>
        /// Participant keys follow Participant{p}{Kind}Bookie{b}, with p being 1 or 2 and b from 1
        /// to 3, giving six keys per kind. For example, Participant2OriginalBookie3 is p=2, b=3.
        /// </summary>
        public const string Participant1OriginalBookie1 = "Participant1OriginalBookie1";
        public const string Participant2OriginalBookie1 = "Participant2OriginalBookie1";
        public const string Participant1OriginalBookie2 = "Participant1OriginalBookie2";
        public const string Participant2OriginalBookie2 = "Participant2OriginalBookie2";
        public const string Participant1OriginalBookie3 = "Participant1OriginalBookie3";
        public const string Participant2OriginalBookie3 = "Participant2OriginalBookie3";
        public const string Participant1InfoBookie1 = "Participant1InfoBookie1";
        public const string Participant2InfoBookie1 = "Participant2InfoBookie1";
        public const string Participant1InfoBookie2 = "Participant1InfoBookie2";
        public const string Participant2InfoBookie2 = "Participant2InfoBookie2";
        public const string Participant1InfoBookie3 = "Participant1InfoBookie3";
        public const string Participant2InfoBookie3 = "Participant2InfoBookie3";
        public const string Participant1IDBookie1 = "Participant1IDBookie1";
        public const string Participant2IDBookie1 = "Participant2IDBookie1";
        public const string Participant1IDBookie2 = "Participant1IDBookie2";
        public const string Participant2IDBookie2 = "Participant2IDBookie2";
        public const string Participant1IDBookie3 = "Participant1IDBookie3";
        public const string Participant2IDBookie3 = "Participant2IDBookie3";
        /// <summary>
        /// MasterID and Difference have no bookie suffix, so there is one key per participant
        /// instead of three.
        /// </summary>
        public const string Participant1MasterID = "Participant1MasterID";
        public const string Participant2MasterID = "Participant2MasterID";
        public const string Participant1Difference = "Participant1Difference";
        public const string Participant2Difference = "Participant2Difference";
        /// <summary>
        /// Alias keys use the short P1 and P2 form, so a name built as "Participant" plus an index
        /// will not reach them.
        /// </summary>
        public const string AliasP1 = "AliasP1";
        public const string AliasP2 = "AliasP2";
        public const string AliasP1Info = "AliasP1Info";
        public const string AliasP2Info = "AliasP2Info";
        public const string OddsType = "OddsType";
        public const string OddsTypeBookie1 = "OddsTypeBookie1";
        public const string OddsTypeBookie2 = "OddsTypeBookie2";
        public const string OddsTypeBookie3 = "OddsTypeBookie3";
        public const string BetSideBookie1 = "BetSideBookie1";
        public const string BetSideBookie2 = "BetSideBookie2";
        public const string BetSideBookie3 = "BetSideBookie3";
        public const string OddsTypeDescription = "OddsTypeDescription";
        public const string LastBetDate = "LastBetDate";
        public const string LastBetDateBookie1 = "LastBetDateBookie1";
        public const string LastBetDateBookie2 = "LastBetDateBookie2";
        public const string LastBetDateBookie3 = "LastBetDateBookie3";
        public const string Bookie1 = "Bookie1";
        public const string Bookie2 = "Bookie2";
        public const string Bookie3 = "Bookie3";
        /// <summary>
        /// Four parallel ArbOdds families (plain, ForCalculation, Info and MarketDepth) each cover
        /// positions 1 to 3, which makes twelve keys in all.
        /// </summary>
        public const string ArbOdds1 = "ArbOdds1";
        public const string ArbOdds2 = "ArbOdds2";
        public const string ArbOdds3 = "ArbOdds3";
        public const string ArbOddsForCalculation1 = "ArbOddsForCalculation1";
        public const string ArbOddsForCalculation2 = "ArbOddsForCalculation2";
        public const string ArbOddsForCalculation3 = "ArbOddsForCalculation3";
        public const string ArbOddsInfo1 = "ArbOddsInfo1";
        public const string ArbOddsInfo2 = "ArbOddsInfo2";
        public const string ArbOddsInfo3 = "ArbOddsInfo3";
        public const string ArbOddsMarketDepth1 = "ArbOddsMarketDepth1";
        public const string ArbOddsMarketDepth2 = "ArbOddsMarketDepth2";
        public const string ArbOddsMarketDepth3 = "ArbOddsMarketDepth3";
        public const string ArbHomeWin = "ArbHomeWin";
        /// <summary>
        /// Odds{n}Bookie{b} covers n from 1 to 3 and b from 1 to 3, which makes nine keys. The
        /// position digit comes first and the bookie digit second, so Odds2Bookie3 is n=2, b=3.
        /// </summary>
        public const string Odds1Bookie1 = "Odds1Bookie1";
        public const string Odds2Bookie1 = "Odds2Bookie1";
        public const string Odds3Bookie1 = "Odds3Bookie1";
        public const string Odds1Bookie2 = "Odds1Bookie2";
        public const string Odds2Bookie2 = "Odds2Bookie2";
        public const string Odds3Bookie2 = "Odds3Bookie2";
        public const string Odds1Bookie3 = "Odds1Bookie3";
        public const string Odds2Bookie3 = "Odds2Bookie3";
        public const string Odds3Bookie3 = "Odds3Bookie3";
        /// <summary>
        /// LayOdds repeats the same nine-key grid with a Lay prefix.
        /// </summary>
        public const string LayOdds1Bookie1 = "LayOdds1Bookie1";
        public const string LayOdds2Bookie1 = "LayOdds2Bookie1";
        public const string LayOdds3Bookie1 = "LayOdds3Bookie1";
        public const string LayOdds1Bookie2 = "LayOdds1Bookie2";
        public const string LayOdds2Bookie2 = "LayOdds2Bookie2";
        public const string LayOdds3Bookie2 = "LayOdds3Bookie2";
        public const string LayOdds1Bookie3 = "LayOdds1Bookie3";
        public const string LayOdds2Bookie3 = "LayOdds2Bookie3";
        public const string LayOdds3Bookie3 = "LayOdds3Bookie3";
        /// <summary>
        /// There is one Back key per bookie slot, with no position digit.
        /// </summary>
        public const string BackBookie1 = "BackBookie1";
        public const string BackBookie2 = "BackBookie2";
        public const string BackBookie3 = "BackBookie3";
        /// <summary>
        /// The Info grids here and the Limit grids below put their word after the bookie digit
        /// (Odds1Bookie1Info), not before it. Across Odds and LayOdds this adds 36 keys.
        /// </summary>
        public const string Odds1Bookie1Info = "Odds1Bookie1Info";
        public const string Odds2Bookie1Info = "Odds2Bookie1Info";
        public const string Odds3Bookie1Info = "Odds3Bookie1Info";
        public const string Odds1Bookie2Info = "Odds1Bookie2Info";
        public const string Odds2Bookie2Info = "Odds2Bookie2Info";
        public const string Odds3Bookie2Info = "Odds3Bookie2Info";
        public const string Odds1Bookie3Info = "Odds1Bookie3Info";
        public const string Odds2Bookie3Info = "Odds2Bookie3Info";
        public const string Odds3Bookie3Info = "Odds3Bookie3Info";
        public const string LayOdds1Bookie1Info = "LayOdds1Bookie1Info";
        public const string LayOdds2Bookie1Info = "LayOdds2Bookie1Info";
        public const string LayOdds3Bookie1Info = "LayOdds3Bookie1Info";
        public const string LayOdds1Bookie2Info = "LayOdds1Bookie2Info";
        public const string LayOdds2Bookie2Info = "LayOdds2Bookie2Info";
        public const string LayOdds3Bookie2Info = "LayOdds3Bookie2Info";
        public const string LayOdds1Bookie3Info = "LayOdds1Bookie3Info";
        public const string LayOdds2Bookie3Info = "LayOdds2Bookie3Info";
        public const string LayOdds3Bookie3Info = "LayOdds3Bookie3Info";
        public const string Odds1Bookie1Limit = "Odds1Bookie1Limit";
        public const string Odds2Bookie1Limit = "Odds2Bookie1Limit";
        public const string Odds3Bookie1Limit = "Odds3Bookie1Limit";
        public const string Odds1Bookie2Limit = "Odds1Bookie2Limit";
        public const string Odds2Bookie2Limit = "Odds2Bookie2Limit";
        public const string Odds3Bookie2Limit = "Odds3Bookie2Limit";
        public const string Odds1Bookie3Limit = "Odds1Bookie3Limit";
        public const string Odds2Bookie3Limit = "Odds2Bookie3Limit";
        public const string Odds3Bookie3Limit = "Odds3Bookie3Limit";
        public const string LayOdds1Bookie1Limit = "LayOdds1Bookie1Limit";
        public const string LayOdds2Bookie1Limit = "LayOdds2Bookie1Limit";
        public const string LayOdds3Bookie1Limit = "LayOdds3Bookie1Limit";
        public const string LayOdds1Bookie2Limit = "LayOdds1Bookie2Limit";
        public const string LayOdds2Bookie2Limit = "LayOdds2Bookie2Limit";
        public const string LayOdds3Bookie2Limit = "LayOdds3Bookie2Limit";
        public const string LayOdds1Bookie3Limit = "LayOdds1Bookie3Limit";
        public const string LayOdds2Bookie3Limit = "LayOdds2Bookie3Limit";
        public const string LayOdds3Bookie3Limit = "LayOdds3Bookie3Limit";
        /// <summary>
        /// HcpDec and Handicap are separate six-key families on the Participant{p}…Bookie{b}
        /// pattern. Their values differ, so one cannot stand in for the other.
        /// </summary>
        public const string Participant1HcpDecBookie1 = "Participant1HcpDecBookie1";
        public const string Participant2HcpDecBookie1 = "Participant2HcpDecBookie1";
        public const string Participant1HcpDecBookie2 = "Participant1HcpDecBookie2";
        public const string Participant2HcpDecBookie2 = "Participant2HcpDecBookie2";
        public const string Participant1HcpDecBookie3 = "Participant1HcpDecBookie3";
        public const string Participant2HcpDecBookie3 = "Participant2HcpDecBookie3";
        public const string Participant1HandicapBookie1 = "Participant1HandicapBookie1";
        public const string Participant2HandicapBookie1 = "Participant2HandicapBookie1";
        public const string Participant1HandicapBookie2 = "Participant1HandicapBookie2";
        public const string Participant2HandicapBookie2 = "Participant2HandicapBookie2";
        public const string Participant1HandicapBookie3 = "Participant1HandicapBookie3";
        public const string Participant2HandicapBookie3 = "Participant2HandicapBookie3";
        /// <summary>
        /// GameLengthRule and GameInterruptionRule cover Bookie1 to Bookie3, but GameCountRule
        /// appears only with Bookie1.
        /// </summary>
        public const string GameLengthRuleBookie1 = "GameLengthRuleBookie1";
        public const string GameLengthRuleBookie2 = "GameLengthRuleBookie2";
        public const string GameLengthRuleBookie3 = "GameLengthRuleBookie3";
        public const string GameCountRuleBookie1 = "GameCountRuleBookie1";
        public const string GameInterruptionRuleBookie1 = "GameInterruptionRuleBookie1";
        public const string GameInterruptionRuleBookie2 = "GameInterruptionRuleBookie2";
        public const string GameInterruptionRuleBookie3 = "GameInterruptionRuleBookie3";
        /// <summary>
        /// OverUnderLimit1 to 3 end in a bare digit. OverLimit and UnderLimit use a Bookie suffix
        /// instead, and they are listed interleaved by bookie, not grouped by side.
        /// </summary>
        public const string OverUnderLimit1 = "OverUnderLimit1";
        public const string OverUnderLimit2 = "OverUnderLimit2";
        public const string OverUnderLimit3 = "OverUnderLimit3";
        public const string OverLimitBookie1 = "OverLimitBookie1";
        public const string UnderLimitBookie1 = "UnderLimitBookie1";
        public const string OverLimitBookie2 = "OverLimitBookie2";
        public const string UnderLimitBookie2 = "UnderLimitBookie2";
        public const string OverLimitBookie3 = "OverLimitBookie3";
        public const string UnderLimitBookie3 = "UnderLimitBookie3";
        public const string BetType = "BetType";
        public const string MatchingReliability = "MatchingReliability";
        public const string ArbReliability = "ArbReliability";
        public const string ArbReliabilityDescription = "ArbReliabilityDescription";
        public const string Warning = "Warning";
        public const string Created = "Created";
        public const string Updated = "Updated";
        public const string ArbAge = "ArbAge";
        public const string BetPercentBookie1 = "BetPercentBookie1";
        public const string BetPercentBookie2 = "BetPercentBookie2";
        public const string BetPercentBookie3 = "BetPercentBookie3";
        public const string ReverseParticipants = "ReverseParticipants";
        public const string ComparisonOrder = "ComparisonOrder";
        /// <summary>
        /// URL is upper-case in these keys, so under case-sensitive comparison a key put together
        /// as "Url" plus a suffix would not equal them.
        /// </summary>
        public const string URLBookie1 = "URLBookie1";
        public const string URLBookie2 = "URLBookie2";
        public const string URLBookie3 = "URLBookie3";
        /// <summary>
        /// SlaveId, ServerId and WebRequestId use Id casing, unlike ID and BookieMatchID above.
        /// </summary>
        public const string SlaveId = "SlaveId";
        public const string ServerId = "ServerId";
        public const string WebRequestId = "WebRequestId";
        public const string ContainsAutoSurfData = "ContainsAutoSurfData";
        /// <summary>
        /// Declaration order means nothing to the compiler, since each const is referred to by
        /// name, so a new key can go anywhere in the class.
        /// </summary>
        public const string CustomData = "CustomData";
    }
}
