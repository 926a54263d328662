namespace ValnoLor.BetfairAPI.TO
{
    /// <summary>
    /// Names a runner of a catalogued market, keyed by selection id and handicap.
    /// </summary>
    public class RunnerDescription
    {
        public long SelectionId { get; set; }
        public string RunnerName { get; set; }
        public double Handicap { get; set; }
    }
}
