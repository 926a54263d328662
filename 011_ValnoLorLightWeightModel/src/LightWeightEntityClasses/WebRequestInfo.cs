namespace ValnoLor.LightWeightModel.LightWeightEntityClasses
{
    /// <summary>
    /// What a web request number in the odds table stands for.
    /// </summary>
    public class WebRequestInfo
    {
        public string WebRequestId { get; set; }
    }
}
