using ValnoLor.Common.Constants;
using ValnoLor.Common.IdTypes;

namespace ValnoLor.Common
{
    /// <summary>
    /// Whether a match on a bookmaker's page changed in a web request, by the CRC of its data.
    /// </summary>
    public class MatchStatus
    {
        public BookieMatchId BookmakerMatchId { get; set; }
        public WebRequestId WebRequestId { get; set; }
        public uint Crc { get; set; }
        public CrcStatusEnum Status { get; set; }
        public bool SubPage { get; set; }

        public override bool Equals(object obj)
        {
            var o = obj as MatchStatus;
            return o != null && Equals(BookmakerMatchId, o.BookmakerMatchId) && Equals(WebRequestId, o.WebRequestId)
                && Crc == o.Crc && Status == o.Status && SubPage == o.SubPage;
        }

        public override int GetHashCode()
        {
            return (BookmakerMatchId == null ? 0 : BookmakerMatchId.GetHashCode()) ^ (int)Crc ^ (int)Status;
        }
    }
}
