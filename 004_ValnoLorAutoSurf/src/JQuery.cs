/*
 * Builds JavaScript snippets that call through the $rb shortcut, either as plain script or wrapped
 * in a javascript:void( ... ) URL that can be passed to a browser's Navigate. GetCode builds a
 * selector-plus-action call, GetCodeForClick dispatches one synthetic click event to each matched
 * element, and GetScrollToJs builds a scrollTo call. HighlightOddsRow takes its colours from the
 * AutoSurfInfo's bookmaker and navigates the browser to script that highlights the participant and
 * opponent names.
 */
using System;
using System.Web;
using ValnoLor.Logging;
using system = System.Threading;
using ValnoLor.Common;

namespace ValnoLor.AutoSurf
{
    public class JQuery
    {
        public static string Shortcut { get { return "$rb"; } }

        public static string GetCode(string selector, string action)
        {
            return GetCode(selector, string.Empty, action, false);
        }
        public static string GetCode(string selector, string action, bool insideScriptTag)
        {
            return GetCode(selector, string.Empty, action, insideScriptTag);
        }

        /// <summary>
        /// The selector goes between single quotes without escaping, so it must not contain one; a
        /// non-empty target becomes a second argument. Example: GetCode("#bet", "", "click()",
        /// false) gives "javascript:void( $rb('#bet').click() ) ".
        /// </summary>
        public static string GetCode(string selector, string target, string action, bool insideScriptTag)
        {
            if (string.IsNullOrEmpty(selector) || string.IsNullOrEmpty(action))
                throw new ArgumentException("Selector or Action cannot be empty");

            if (target != string.Empty)
                target = ", " + target;

            string prefix = string.Empty;
            string suffix = string.Empty;
            if (!insideScriptTag)
            {
                //add javascript tags
                prefix = "javascript:void( "; //using javascript void notation to avoid visible redirect
                suffix = " ) ";
            }
         
            string code = string.Format("{0}{1}('{2}'{3}).{4}{5}", prefix, Shortcut, selector, target, action, suffix);
            return code;
        }

        /// <summary>
        /// Unlike GetCode this checks no arguments, and the target is joined with a comma and no
        /// space; one event object is created and dispatched to every element the selector matches.
        /// </summary>
        public static string GetCodeForClick(string selector, string target, bool insideScriptTag)
        {
            string code = "var e = document.createEvent('MouseEvents');";
            code += "e.initEvent( 'click', true, true );";

            if (target != string.Empty)
                target = "," + target;

            code += Shortcut + "('" + selector + "'" + target + ").each(function(){this.dispatchEvent(e);});";

            if (!insideScriptTag)
                code = "javascript:void( " + code + " ) ";

            return code;
        }

        public static void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, string rowTag, string oddsTag, string optionalTarget, string customSelector, bool success)
        {
            string backColor = autoSurfInfo.AutoSurfBookmaker.HighlightBackColor;
            string backColor2 = autoSurfInfo.AutoSurfBookmaker.HighlightBackColor2;
            if (!success)
            {
                backColor = autoSurfInfo.AutoSurfBookmaker.HighlightWarningBackColor;
                backColor2 = autoSurfInfo.AutoSurfBookmaker.HighlightWarningBackColor2;
            }

            string foreColor = "black";

            // Participant and opponent are JavaScript-escaped before insertion; both highlight
            // calls use the chosen background colour and black text.
            string code = GetCode("body", optionalTarget, string.Format("highlight('{0}', '{2}', '{3}').highlight('{1}', '{2}', '{3}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Participant), HttpUtility.JavaScriptStringEncode(autoSurfInfo.Opponent), backColor, foreColor), false);
            browser.Navigate(code);
        }

        public static string GetScrollToJs(string selector, bool insideScriptTag, int scrollTimeMs)
        {
            return GetScrollToJs(selector, string.Empty, string.Empty, insideScriptTag, scrollTimeMs);
        }
        /// <summary>
        /// The selector goes between double quotes, a negative scroll time becomes 0, and a
        /// sub-selector is appended as a method call. Example: selector "#row", sub-selector
        /// "first()", 300 ms, inside a script tag gives " $rb.scrollTo( $rb(\"#row\").first(), 300)
        /// ;".
        /// </summary>
        public static string GetScrollToJs(string selector, string target, string subSelector, bool insideScriptTag, int scrollTimeMs)
        {
            if (string.IsNullOrEmpty(selector))
                throw new ArgumentException("Selector or Action cannot be empty");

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
                //add javascript tags
                prefix = "javascript:void( "; //using javascript void notation to avoid visible redirect
                suffix = " ) ";
            }
            string code = string.Format("{0} {1}.scrollTo( {1}(\"{2}\"{3}){4}, {5}) {6};", prefix, Shortcut, selector, target, subSelector, scrollTimeMs, suffix);
            return code;
        }
    }
}
