namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Campaign names sent with the subscribe page, telling which button led there.
    /// </summary>
    public static class AnalyticsCampaigns
    {
        public const string banner = "banner";
        public const string toolbar_upgrade = "toolbar_upgrade";
        public const string user_options_subscribe = "user_options_subscribe";
    }
}
