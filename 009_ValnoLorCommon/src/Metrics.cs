/*
 * Holds metric names as static strings whose values equal their field names, so callers can share
 * one label instead of repeating literals.
 */
namespace ValnoLor.Common
{
    public static class Metrics 
    {
        public static string GetUpdatedBets = "GetUpdatedBets";
        public static string GetOdds = "GetOdds";
        public static string Login = "Login";
        public static string GetArbsForMatches = "GetArbsForMatches";
        public static string ApplyDataChanges = "ApplyDataChanges";
        public static string GetArbData = "GetArbData";

        public static string Denormalize = "Denormalize";
        public static string WriteToCurrentOdds = "WriteToCurrentOdds"; 
    }
}
