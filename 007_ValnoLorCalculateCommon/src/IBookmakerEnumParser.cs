/*
 * Maps a bookmaker name string to its BookmakerEnum value.
 */
using ValnoLor.Common.Constants;

namespace ValnoLor.Calculate.Common
{
    public interface IBookmakerEnumParser
    {
        BookmakerEnum ParseToEnum(string bookieName);
    }
}
