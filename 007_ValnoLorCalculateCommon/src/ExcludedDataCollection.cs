using System;
using System.Collections.Generic;
using System.Linq;

namespace ValnoLor.Calculate.Common
{
    /// <summary>
    /// The ids hidden from the arb list. Entries past their ValidUntil no longer count.
    /// </summary>
    [Serializable]
    public class ExcludedDataCollection : List<ExcludedData>
    {
        public ExcludedDataCollection(string name, IEnumerable<ExcludedData> items)
        {
            Name = name;
            if (items != null) AddRange(items);
        }

        public string Name { get; private set; }

        /// <summary>
        /// The valid entries of a type; ExclusionType.All gives every valid entry.
        /// </summary>
        public List<ExcludedData> GetExcludedList(ExclusionType type)
        {
            var now = DateTime.Now;
            return this.Where(e => e.ValidUntil > now && (type == ExclusionType.All || e.Type == type)).ToList();
        }

        public bool ContainsId(string id, ExclusionType type)
        {
            var now = DateTime.Now;
            return this.Any(e => e.ValidUntil > now && e.Type == type && e.Id == id);
        }
    }
}
