namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// How an arb changed since the last update, shown as a marker in the list.
    /// </summary>
    public enum ArbMarkerEnum
    {
        None, New, UP, DOWN, NO_CHANGE, Positive, Positive2, Negative, Unspecified, Red, Green,
        // The list and the alerts read these names for the states the filters write: a new arb, a better one,
        // a worse one.
        Noteworthy = New, Published = UP, Improved = UP, Updated = UP, Unpublished = DOWN,
    }
}
