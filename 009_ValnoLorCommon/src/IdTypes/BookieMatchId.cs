namespace ValnoLor.Common.IdTypes
{
    /// <summary>
    /// A bookmaker's own id of a match.
    /// </summary>
    public class BookieMatchId : StringId<BookieMatchId>
    {
        public BookieMatchId() { }
        public BookieMatchId(string value) { Value = value; }
        public BookieMatchId(BookieMatchId other) { Value = other.Value; }

        public static implicit operator BookieMatchId(string value) { return new BookieMatchId(value); }
    }
}
