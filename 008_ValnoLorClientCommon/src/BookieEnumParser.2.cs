/*
 * Implements IBookmakerEnumParser by passing the bookmaker name straight to
 * Bookmakers.ParseToEnum.
 */
#region Using

using ValnoLor.Bookmaker;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

#endregion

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
