/*
 * Holds one exclusion for ExcludedDataCollection: the id, its type, the reason, and the moment
 * after which the collection stops counting it.
 */
using System;

namespace ValnoLor.Calculate.Common
{
    /// <summary>
    /// One id hidden from the arb list until ValidUntil.
    /// </summary>
    [Serializable]
    public class ExcludedData
    {
        /// <summary>
        /// All values are fixed here; the private setters leave no other way to change them.
        /// </summary>
        public ExcludedData(string id, ExclusionType type, DateTime validUntil, ExclusionReason reason)
        {
            Id = id;
            Type = type;
            ValidUntil = validUntil;
            Reason = reason;
        }

        public string Id { get; private set; }
        public ExclusionType Type { get; private set; }
        public DateTime ValidUntil { get; private set; }
        public ExclusionReason Reason { get; private set; }
    }
}
