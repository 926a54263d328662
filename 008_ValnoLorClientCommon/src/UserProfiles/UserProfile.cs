/*
 * Holds a named user profile whose constructor gives it a fresh GUID Id and empty alert, filter
 * and market settings.
 */
using System;

namespace ValnoLor.Client.Common.UserProfiles
{
    [Serializable]
    public class UserProfile
    {
        public UserProfile()
        {
			// Both brace strings are replaced away, so Id is the bare hyphenated GUID text without
			// braces.
			Id="{".Replace("{",System.Guid.NewGuid().ToString())+"}".Replace("}","");
			AlertSettings = new AlertSettings();
			FilterSettings = new FilterSettings();
			MarketSettings = new MarketSettings();
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public AlertSettings AlertSettings { get; set; }
        public FilterSettings FilterSettings { get; set; }
        public MarketSettings MarketSettings { get; set; }

        /// <summary>
        /// Returns Name, which stays null until assigned.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
