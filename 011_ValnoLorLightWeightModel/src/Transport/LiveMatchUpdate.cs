/*
 * Provides a serializable message carrying a batch of match entities together with its update
 * kind, data type and creation time.
 */
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using System;
using System.Collections.Generic;

namespace ValnoLor.LightWeightModel.Transport
{
    [Serializable]
    public class LiveMatchUpdate
    {
        public List<MatchEntityLight> Matches { get; set; }

        public LiveUpdateTypeEnum UpdateType { get; set; }

        public DataTypeEnum DataType { get; set; }

        public DateTime TimeStamp { get; set; }

        public decimal Ms
        {
            // Milliseconds from TimeStamp to now on the local clock; a TimeStamp set 250 ms ago
            // gives about 250.
            get { return (decimal)DateTime.Now.Subtract(TimeStamp).TotalMilliseconds; }
        }

        override public string ToString()
        {
            // Serializes the public properties to JSON, so Ms is included and reflects the moment
            // of the call.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public LiveMatchUpdate() { }
    }
}
