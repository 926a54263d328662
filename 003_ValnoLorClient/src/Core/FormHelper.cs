/*
 * Extension checks for whether a control or form can still be used: null, disposed and disposing
 * all count as unusable.
 */
using System.Windows.Forms;

namespace ValnoLor.Client.Core
{
    public static class FormHelper
    {
        public static bool ControlIsNullOrDisposed(this Control control)
        {
            return control == null || control.IsDisposed || control.Disposing;
        }

        public static bool FormIsNullOrDisposed(this Form form)
        {
            return ControlIsNullOrDisposed(form);
        }
    }
}
