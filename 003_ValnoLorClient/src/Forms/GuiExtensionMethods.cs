/*
 * Adds Highlight extension methods that make any WinForms control flash a background colour and
 * fade back, run through the Transitions library on the BackColor property.
 */
using System.Drawing;
using System.Windows.Forms;
using Transitions;

namespace ValnoLor.Client.Forms
{
    public static class GUIExtensionMethods
    {
        #region Private variables

        /// <summary>
        /// Shared defaults for the shorter overloads; they are static but not readonly, so a change
        /// here affects every later call.
        /// </summary>
        private static Color defaultHighlightColor = Color.FromArgb(255, 255, 255, 75);
        /// <summary>
        /// A 10 ms fade-in against a 4000 ms fade-out gives a near-instant flash that lingers for
        /// about four seconds.
        /// </summary>
        private static int defaultFadeInMs = 10;
        private static int defaultFadeOutMs = 4000;

        #endregion

        #region Methods

        /// <summary>
        /// Uses the default colour and timings.
        /// </summary>
        public static void Highlight(this Control control)
        {

            //use Transition.Run(Control,PropertuGetterAndSetterName(ex: "Backcolor"),Property(ex: Color.Red),trasitiontype) method to transite the control 
            Transition.Run(control, "BackColor", defaultHighlightColor,
                new TransitionType_FlashSlowFadeAway(defaultFadeInMs, defaultFadeOutMs));
        }

        /// <summary>
        /// Custom colour, default timings.
        /// </summary>
        public static void Highlight(this Control control, Color color)
        {
            //use Transition.Run(Control,PropertuGetterAndSetterName(ex: "Backcolor"),Property(ex: Color.Red),trasitiontype) method to transite the control 
            Transition.Run(control, "BackColor", color,
                new TransitionType_FlashSlowFadeAway(defaultFadeInMs, defaultFadeOutMs));
        }

        /// <summary>
        /// Fade durations are in milliseconds and go straight to the transition type.
        /// </summary>
        public static void Highlight(this Control control, Color color, int fadeInMs, int fadeOutMs)
        {
            //use Transition.Run(Control,PropertuGetterAndSetterName(ex: "Backcolor"),Property(ex: Color.Red),trasitiontype) method to transite the control 
            Transition.Run(control, "BackColor", color, new TransitionType_FlashSlowFadeAway(fadeInMs, fadeOutMs));
        }


        #endregion
    }
}
