using System.Collections.Generic;

namespace ValnoLor.Common
{
    /// <summary>
    /// One web domain of a bookmaker: where it is, how its login form is found and how paths on it
    /// are rewritten.
    /// </summary>
    public class DomainInformation
    {
        public string Domain { get; set; }
        public string DisplayName { get; set; }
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
            return DisplayName ?? Domain;
        }
    }
}
