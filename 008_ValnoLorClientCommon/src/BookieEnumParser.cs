/*
 * Wraps the static Bookmakers.ParseToEnum lookup as an instance of IBookmakerEnumParser, so it can
 * be passed to code that expects that interface.
 */
using ValnoLor.Bookmaker;
using ValnoLor.Calculate.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Client.Common
{
    public class BookieEnumParser : IBookmakerEnumParser
    {
        public BookmakerEnum ParseToEnum(string bookieName)
        {
            return Bookmakers.ParseToEnum(bookieName);
        }
    }
}
