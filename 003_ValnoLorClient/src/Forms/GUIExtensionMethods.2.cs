/*
 * Flashes a control's BackColor through the Transitions library's
 * TransitionType_FlashSlowFadeAway. All three Highlight overloads call Transition.Run the same
 * way, and the shorter two fill in the shared default color and timings.
 */
using System.Drawing;
using System.Windows.Forms;
using Transitions;

namespace ValnoLor.Client.Forms
{
    public static class GUIExtensionMethods
    {
        /// <summary>
        /// An alpha of 75 out of 255 makes the default highlight a partly transparent white.
        /// </summary>
        static Color defaultHighlightColor = Color.FromArgb(255, 255, 255, 75);
        static int defaultFadeInMs = 10;
        static int defaultFadeOutMs = 4000;

        public static void Highlight(this Control control)
        {
            Transition.Run(control,
                "BackColor", defaultHighlightColor,
                new TransitionType_FlashSlowFadeAway(defaultFadeInMs, defaultFadeOutMs)
            );
        }

        public static void Highlight(this Control control, Color color)
        {
            Transition.Run(control,
                "BackColor", color,
                new TransitionType_FlashSlowFadeAway(defaultFadeInMs, defaultFadeOutMs)
            );
        }

        /// <summary>
        /// Only this overload lets the caller set both fade timings.
        /// </summary>
        public static void Highlight(this Control control, Color color, int fadeInMs, int fadeOutMs)
        {
            Transition.Run(control,
                "BackColor", color,
                new TransitionType_FlashSlowFadeAway(fadeInMs, fadeOutMs)
            );
        }
    }
}
