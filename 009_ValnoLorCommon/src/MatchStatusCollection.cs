using System.Collections.Generic;
using System.Linq;
using ValnoLor.Common.Constants;

namespace ValnoLor.Common
{
    /// <summary>
    /// The match statuses of a parse, looked up by status.
    /// </summary>
    public class MatchStatusCollection
    {
        public List<MatchStatus> Items { get; set; } = new List<MatchStatus>();

        public void Add(MatchStatus status)
        {
            Items.Add(status);
        }

        public void AddRange(IEnumerable<MatchStatus> statuses)
        {
            Items.AddRange(statuses);
        }

        /// <summary>
        /// The entries with the status, in the order they were added.
        /// </summary>
        public List<MatchStatus> Get(CrcStatusEnum status)
        {
            return Items.Where(m => m.Status == status).ToList();
        }

        /// <summary>
        /// Updates the stored entry of the same match and web request in place (status, CRC and
        /// sub page); an entry not stored yet is added.
        /// </summary>
        public void UpdateRange(IEnumerable<MatchStatus> statuses)
        {
            foreach (var update in statuses)
            {
                var stored = Items.FirstOrDefault(m => Equals(m.BookmakerMatchId, update.BookmakerMatchId) && Equals(m.WebRequestId, update.WebRequestId));
                if (stored == null)
                {
                    Items.Add(update);
                    continue;
                }
                stored.Status = update.Status;
                stored.Crc = update.Crc;
                stored.SubPage = update.SubPage;
            }
        }
    }
}
