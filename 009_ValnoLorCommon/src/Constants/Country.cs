/*
 * Holds country codes as string constants, each equal to its own name.
 */
namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// ISO 3166 alpha-3 country codes.
    /// </summary>
    public static class Country
    {
        /// <summary>
        /// One declaration defines all thirteen constants.
        /// </summary>
        public const string ALB = "ALB", ARM = "ARM", GBR = "GBR", GIB = "GIB", HRV = "HRV", IRL = "IRL", ITA = "ITA",
            MCO = "MCO", MLT = "MLT", MNE = "MNE", SRB = "SRB", SVK = "SVK", SWE = "SWE";
    }
}
