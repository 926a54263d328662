/*
 * Options for lay-bet filtering and for how much to hide; None equals Inactive.
 */
namespace ValnoLor.Client.Common
{
    public enum FilterLayEnum
    {
        Inactive = 0,
        HideLay = 1,
        HideNonLay = 2,
        None = Inactive
    }

    public enum HideBetsEnum
    {
        HideAllBetsForMatch = 0,
        HideCurrentBet = 1,
        DontHideAnything = 2
    }
}
