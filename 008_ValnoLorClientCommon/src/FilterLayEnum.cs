/*
 * Three filter states for lay entries: inactive, hide lay, or hide non-lay.
 */
namespace ValnoLor.Client.Common
{
    public enum FilterLayEnum
    {
        Inactive,
        HideLay,
        HideNonLay
    }
}
