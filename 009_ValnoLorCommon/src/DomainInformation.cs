using System.Collections.Generic;

namespace ValnoLor.Common
{
    /// <summary>
    /// One web domain of a bookmaker: where it is, how its login form is found and how paths on it
    /// are rewritten.
    /// </summary>
    [System.Serializable]
    public class DomainInformation
    {
        public string Domain { get; set; }
        private string _displayName;
        /// <summary>The label shown for the domain; the host name when none is set.</summary>
        public string DisplayName { get { return _displayName ?? Domain; } set { _displayName = value; } }
        public string LoginUrl { get; set; }
        public AutoSurfType SupportedToStep { get; set; }
        public string UsernameIdentifier { get; set; }
        public string PasswordIdentifier { get; set; }
        public string LoginButtonIdentifier { get; set; }
        public bool FullUrlReplace { get; set; }
        public Dictionary<string, string> PostParameters { get; set; }
        public PathOperations PathOperations { get; set; }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
