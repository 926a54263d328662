using System.Collections.Generic;

namespace ValnoLor.Common
{
    /// <summary>
    /// Text replacements that turn a path of a bookmaker's main domain into the same page on
    /// another of its domains; they apply in the order added.
    /// </summary>
    [System.Serializable]
    public class PathOperations
    {
        private readonly List<KeyValuePair<string, string>> replacements = new List<KeyValuePair<string, string>>();

        public PathOperations AddStraightReplacement(string from, string to)
        {
            replacements.Add(new KeyValuePair<string, string>(from, to));
            return this;
        }

        public string ApplyReplacements(string url)
        {
            foreach (var r in replacements)
                url = url.Replace(r.Key, r.Value);
            return url;
        }
    }
}
