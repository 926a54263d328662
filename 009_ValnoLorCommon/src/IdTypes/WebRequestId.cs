namespace ValnoLor.Common.IdTypes
{
    /// <summary>
    /// The id of one web request to a bookmaker.
    /// </summary>
    public class WebRequestId : StringId<WebRequestId>
    {
        public WebRequestId() { }
        public WebRequestId(string value) { Value = value; }
        public WebRequestId(WebRequestId other) { Value = other.Value; }

        public static implicit operator WebRequestId(string value) { return new WebRequestId(value); }
    }
}
