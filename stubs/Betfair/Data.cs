// Stand-in for the Betfair exchange: the data file it serves (accounts, markets, runners, offered prices).
// Its fields are described in README.md; sample-data.json is a sample.
using System;
using System.Collections.Generic;

namespace BetfairStandIn
{
    class DataFile
    {
        public decimal MinimumStake = 2;
        public decimal Commission;
        public int SessionMinutes = 240;
        public List<string> SubscriptionTokens = new List<string>();
        public List<UserData> Users = new List<UserData>();
        public List<MarketData> Markets = new List<MarketData>();
    }

    class UserData
    {
        public string Username, Password, FirstName, LastName, VendorClientId;
        public string CurrencyCode = "EUR";
        public decimal Balance;
    }

    class MarketData
    {
        public string MarketId, MarketName, EventName;
        public DateTime? OpenDate;
        public string Status = "OPEN";
        public List<long> Winners = new List<long>();
        public List<RunnerData> Runners = new List<RunnerData>();
    }

    class RunnerData
    {
        public long SelectionId;
        public string RunnerName;
        public decimal Handicap;
        /// <summary>[price, size] pairs: the prices one can back at (others' lay offers) and lay at.</summary>
        public List<decimal[]> Back = new List<decimal[]>(), Lay = new List<decimal[]>();
    }

    /// <summary>A placed order of a user; fills are at the offered prices.</summary>
    class Order
    {
        public string BetId, User, MarketId;
        public long SelectionId;
        public decimal Handicap, Price, Size, Matched, MatchedValue, Lapsed;
        public ValnoLor.BetfairAPI.TO.Side Side;
        public DateTime Placed;
        public DateTime? MatchedDate;
        public bool Done;
        public decimal Remaining { get { return Size - Matched - Lapsed; } }
    }

    /// <summary>An answer of the exchange's error kind (APINGException's errorCode).</summary>
    class ApiError : Exception
    {
        public ApiError(string code, string details = null) : base(details ?? code) { Code = code; }
        public string Code { get; private set; }
    }
}
