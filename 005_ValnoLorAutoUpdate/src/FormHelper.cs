using System.Windows.Forms;

namespace ValnoLor.AutoUpdate
{
    /// <summary>
    /// Checks made before a form or control is touched from a callback that may come late.
    /// </summary>
    internal static class FormHelper
    {
        public static bool FormIsNullOrDisposed(Form form)
        {
            return ControlIsNullOrDisposed(form);
        }

        public static bool ControlIsNullOrDisposed(Control control)
        {
            return control == null || control.IsDisposed || control.Disposing;
        }
    }
}
