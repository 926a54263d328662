/*
 * Filters a Gecko element collection, keeping, in collection order, each element that has the
 * named attribute and whose value matches the regular expression.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Gecko;
using Gecko.DOM;

namespace ValnoLor.AutoSurf.Bookmaker
{
    public static class GeckoExtension
    {
        public static List<GeckoElement> GetElementsByAttributeMatches(this GeckoElementCollection collection, string attribute, string regex)
        {
            List<GeckoElement> elements = new List<GeckoElement>();
            foreach (GeckoHtmlElement element in collection)
            {
                if (element.HasAttribute(attribute))
                {
                    string value = element.Attributes[attribute].NodeValue;
                    // Regex.IsMatch finds a match anywhere in the value unless the pattern is
                    // anchored with ^ and $.
                    if (Regex.IsMatch(value, regex))
                    {
                        elements.Add(element);
                    }
                }
            }
            return elements;
        }


    }

}
