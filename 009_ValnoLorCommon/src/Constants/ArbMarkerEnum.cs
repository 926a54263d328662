namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// How an arb changed since the last update, shown as a marker in the list.
    /// </summary>
    public enum ArbMarkerEnum
    {
        None, New, UP, DOWN, NO_CHANGE, Noteworthy, Published, Unpublished, Positive, Positive2,
        Negative, Improved, Updated, Unspecified, Red, Green,
    }
}
