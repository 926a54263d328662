namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Outcome of a check for a new program version: a new version is there (Needed and its other
    /// names), the program is the latest, or the check failed.
    /// </summary>
    public enum UpdateResultEnum
    {
        Error, Latest, Needed,
        CouldNotConnect = Error, NoUpdates = Latest, NewVersion = Needed, NewRelease = Needed, UpdateExists = Needed,
    }
}
