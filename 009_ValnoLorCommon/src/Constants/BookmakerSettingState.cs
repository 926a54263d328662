namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Which checkbox of a bookmaker in the filter settings changed: checked (enabled) or
    /// required. The other spellings are the same values.
    /// </summary>
    public enum BookmakerSettingState
    {
        Checked,
        Required,
        Enabled = Checked,
        ENABLED = Checked,
        REQUIRED = Required,
    }
}
