/*
 * Plain data holders for a cancellation code plus corrected scores for both teams, all held as
 * strings.
 */
namespace ValnoLor.Schema.Fixtures.Pinnacle 
{
    public class CancellationReason
    
    {
        public string code { get; set; }
        public Details details { get; set; }
    }

    public class Details
    {
        public string correctTeam1Score { get; set; }
        public string correctTeam2Score { get; set; }
    }
}
