/*
 * Gives a match entity a settable sport name as text.
 */
namespace ValnoLor.Common
{
    public interface IMatchEntity
    {
        string Sport { get; set; }
    }
}
