/*
 * Holds the saved profiles plus the one in use. CurrentProfile is marked XmlIgnore so XML
 * serialization leaves it out, and GetNames lists names in list order with duplicates kept.
 */
namespace ValnoLor.Client.Common.UserProfiles
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;

    public class UserProfileCollection
    {
        public UserProfileCollection()
        {
            Profiles = new List<UserProfile>();
        }

        public List<UserProfile> Profiles { get; set; }

        [XmlIgnore]
        public UserProfile CurrentProfile { get; set; }

        public List<string> GetNames()
        {
            return Profiles.Select(u=>u.Name).ToList();
        }
    }
}
