using System;
using System.Web;

namespace ValnoLor.AutoSurf
{
    /// <summary>
    /// Generator for jQuery javascript code
    /// </summary>
    public class JQuery
    {
        /// <summary>
        /// Alias for jQuery in generated code. Callers replace it with "$" when they use the page's
        /// own jQuery.
        /// </summary>
        public static string Shortcut
        {
            get { return "$rb"; } 
        }

        /// <summary>
        /// Simple javascript code generator
        /// </summary>
        /// <param name="selector"></param>
        /// <param name="action"></param>
        /// <returns></returns>
        public static string GetCode(string selector, string action)
        {
            return GetCode(selector, string.Empty, action, false); ;
        }

        /// <summary>
        /// Simple javascript code generator
        /// </summary>
        /// <param name="selector"></param>
        /// <param name="action"></param>
        /// <param name="insideScriptTag"></param>
        /// <returns></returns>
        public static string GetCode(string selector, string action, bool insideScriptTag)
        {
            return GetCode(selector, string.Empty, action, insideScriptTag);
        }

        /// <summary>
        /// More advanced javascript code generator
        /// </summary>
        /// <param name="selector">first parameter in .find function, starting selector</param>
        /// <param name="target">optional parameter, element(DomDocument) to search from</param>
        /// <param name="action">action after selection of element</param>
        public static string GetCode(string selector, string target, string action, bool insideScriptTag)
        {
            // Both null and empty values are rejected.
            if (String.IsNullOrEmpty(selector) || string.IsNullOrEmpty(action))
                throw new ArgumentException("Selector or Action cannot be empty");

            // A non-empty target becomes jQuery's second argument, the search context.
            if(target != string.Empty)
                target = ", " + target;

            string prefix = string.Empty;
            string suffix = string.Empty;
            // A javascript:void(...) URL runs the script without replacing the current page.
            if (!insideScriptTag)
            {
                prefix = "javascript:void( ";
                suffix = " ) ";
            }

            // E.g. GetCode("#a", "click()") gives "javascript:void( $rb('#a').click() ) ".
            string code = String.Format("{0}{1}('{2}'{3}).{4}{5}",prefix, Shortcut, selector, target, action, suffix);

            return code;
        }

        /// <summary>
        /// More advanced javascript code generator
        /// </summary>
        /// <param name="selector">id, name, ...</param>
        /// <param name="target">document, parent, ...</param>
        public static string GetCodeForClick(string selector, string target, bool insideScriptTag)
        {
            // Builds a bubbling, cancelable DOM click event and dispatches it to every matched
            // element.
            string code = "var e = document.createEvent('MouseEvents');";
            code += "e.initEvent( 'click', true, true );";
            if (target != string.Empty)
                target = "," + target;
            code = code + Shortcut + "('" + selector + "'" + target + ").each(function(){this.dispatchEvent(e);});";

            if (!insideScriptTag)
            {
                code = "javascript:void( " + code + " ) ";
            }
            return code;
        }

        /// <summary>
        /// Added because autosurf classes needed it to avoid code duplication
        /// Sends a javascript code to browser that highlights the selected row
        /// </summary>
        /// <param name="browser"></param>
        /// <param name="autoSurfInfo"></param>
        /// <param name="rowTag"></param>
        /// <param name="oddsTag"></param>
        /// <param name="customSelector"></param>
        /// <param name="success"></param>
        public static void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, string rowTag, string oddsTag, string optionalTarget, string customSelector, bool success)
        {
            string backgroundColor = autoSurfInfo.AutoSurfBookmaker.HighlightBackColor;
            string backgroundColor2 = autoSurfInfo.AutoSurfBookmaker.HighlightBackColor2;
            // Failed verification switches to the warning colours.
            if (!success)
            {
                backgroundColor = autoSurfInfo.AutoSurfBookmaker.HighlightWarningBackColor;
                backgroundColor2 = autoSurfInfo.AutoSurfBookmaker.HighlightWarningBackColor2;
            }

           
              string oddsColor = "black";
              // Highlights the participant and then the opponent on the page body. The names are
              // JavaScript-encoded so that quotes in them cannot break the string literals.
              string code = JQuery.GetCode("body", optionalTarget, String.Format("highlight('{0}', '{2}', '{3}').highlight('{1}', '{2}', '{3}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Participant), HttpUtility.JavaScriptStringEncode(autoSurfInfo.Opponent), backgroundColor, oddsColor), false);
              browser.Navigate(code);
            
        }

        /// <summary>
        /// Returns JQuery scroll function to be executed in browser
        /// </summary>
        /// <param name="selector">selector where to scroll into view</param>
        /// <param name="insideScriptTag"></param>
        /// <param name="scrollTimeMs"></param>
        public static string GetScrollToJs(string selector, bool insideScriptTag, int scrollTimeMs)
        {
           return  GetScrollToJs( selector, string.Empty, string.Empty, insideScriptTag,  scrollTimeMs);
        }

        /// <summary>
        /// Returns JQuery scroll function to be executed in browser
        /// </summary>
        /// <param name="selector">selector where to scroll into view</param>
        /// <param name="target">parent element to search for selector</param>
        /// <param name="subSelector">optional selector to filter for detail elements (table, div...) </param>
        /// <param name="insideScriptTag"></param>
        /// <param name="scrollTimeMs"></param>
        /// <returns></returns>
        public static string GetScrollToJs(string selector, string target, string subSelector, bool insideScriptTag, int scrollTimeMs)
        {
            if (String.IsNullOrEmpty(selector))
                throw new ArgumentException("Selector or Action cannot be empty");

            // A negative duration is clamped to 0, so the scroll is instant.
            if (scrollTimeMs < 0)
                scrollTimeMs = 0;

            if (target != string.Empty)
                target = ", " + target;

            if (subSelector != string.Empty)
                subSelector = "." + subSelector;

            string prefix = string.Empty;
            string suffix = string.Empty;
            if (!insideScriptTag)
            {
                prefix = "javascript:void( ";
                suffix = " ) ";
            }

            //this scrolls into view the odds row, but also highlights if we add the HIGHLIGHT class to the css class in the browser
            string code = String.Format("{0} {1}.scrollTo( {1}(\"{2}\"{3}){4}, {5}) {6};", prefix, Shortcut, selector, target, subSelector, scrollTimeMs, suffix);

            return code;
        }
    }
}
