using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    /// <summary>
    /// The bookmakers by BookmakerEnum. Served are the NameEnum values of the bookmaker classes of
    /// this assembly that BookmakerFactory builds; every other value is discontinued.
    /// </summary>
    public static class Bookmakers
    {
        private static readonly Lazy<List<BookmakerEnum>> all = new Lazy<List<BookmakerEnum>>(() =>
            Enum.GetValues(typeof(BookmakerEnum)).Cast<BookmakerEnum>().Distinct().Where(b => b != BookmakerEnum.Unknown).ToList());
        private static readonly Lazy<List<BookmakerEnum>> served = new Lazy<List<BookmakerEnum>>(() =>
            all.Value.Select(BookmakerFactory.Get).Where(b => b != null).Select(b => b.NameEnum).Distinct().Where(all.Value.Contains).ToList());
        private static readonly Lazy<List<BookmakerEnum>> discontinued = new Lazy<List<BookmakerEnum>>(() =>
            all.Value.Except(served.Value).ToList());

        /// <summary>
        /// Every BookmakerEnum value except Unknown, discontinued ones included.
        /// </summary>
        public static IEnumerable<BookmakerEnum> GetAll()
        {
            return all.Value;
        }

        public static List<BookmakerEnum> DiscontinuedBookmakers => discontinued.Value;

        /// <summary>
        /// A new list of the served bookmakers, or of all of them (GetAll) when servedOnly is false.
        /// </summary>
        public static List<BookmakerEnum> GetNames(bool servedOnly = true)
        {
            return (servedOnly ? served.Value : all.Value).ToList();
        }

        public static int NumberOfBookies => served.Value.Count;

        public static List<BookmakerEnum> SharpBookmakers => served.Value.Where(b => BookmakerFactory.Get(b).IsSharp).ToList();

        public static List<BookmakerEnum> NonLimitingBookies => served.Value.Where(b => !BookmakerFactory.Get(b).IsLimiting).ToList();

        public static string GetDisplayName(BookmakerEnum bookie)
        {
            BookmakerBase bookmaker = BookmakerFactory.Get(bookie);
            return bookmaker == null ? bookie.ToString() : bookmaker.DisplayName;
        }

        /// <summary>
        /// The display name of a bookmaker given by enum name or display name; an unknown name is
        /// returned as it is.
        /// </summary>
        public static string GetDisplayName(string bookie)
        {
            BookmakerEnum bookmaker = ParseToEnum(bookie);
            return bookmaker == BookmakerEnum.None ? bookie : GetDisplayName(bookmaker);
        }

        /// <summary>
        /// Reads an enum name or a display name; BookmakerEnum.None when neither matches.
        /// </summary>
        public static BookmakerEnum ParseToEnum(string bookie)
        {
            if (!String.IsNullOrEmpty(bookie) && Enum.IsDefined(typeof(BookmakerEnum), bookie))
                return (BookmakerEnum)Enum.Parse(typeof(BookmakerEnum), bookie);
            foreach (BookmakerEnum b in served.Value)
                if (BookmakerFactory.Get(b).DisplayName == bookie)
                    return b;
            return BookmakerEnum.None;
        }

        /// <summary>
        /// No bookmaker of this build is offered only with a particular service, so the list stays
        /// as it is.
        /// </summary>
        public static void AddServiceSpecificBookmakers(List<BookmakerEnum> bookies, ServiceEnum service)
        {
        }

        /// <summary>
        /// No bookmaker of this build is kept out of a particular application, so the list stays
        /// as it is.
        /// </summary>
        public static void RemoveApplicationSpecificBookmakers(List<BookmakerEnum> bookies, string applicationCode)
        {
        }
    }
}
