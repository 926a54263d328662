/*
 * Makes an editor select all of its text on the first mouse click after it gains focus. Enter
 * records the focused control in one shared static field, and the next MouseUp from that same
 * control selects everything. Every MouseUp then clears the field, so later clicks place the caret
 * normally.
 */
using System;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace ValnoLor.Client.Controls {
    public static class AutoSelectAll {
        /// <summary>
        /// Shared by every hooked editor; holds the sender of the latest Enter until the next
        /// MouseUp.
        /// </summary>
        private static object lastEdit;

        public static void EnableAutoSelectAll(this TextEdit edit) {
            edit.MaskBox.MouseUp += MaskBox_MouseUp;
            edit.MaskBox.Enter += MaskBox_Enter;
        }

        public static void EnableAutoSelectAll(this SpinEdit edit) {
            edit.MaskBox.MouseUp += MaskBox_MouseUp;
            edit.MaskBox.Enter += MaskBox_Enter;
        }

        public static void EnableAutoSelectAll(this BarEditItem edit) {
            edit.Edit.MouseUp += MaskBox_MouseUp;
            edit.Edit.Enter += MaskBox_Enter;
        }

        private static void MaskBox_Enter(object sender, EventArgs e) {
            lastEdit = sender;
        }

        private static void MaskBox_MouseUp(object sender, MouseEventArgs e) {
            if (lastEdit == sender) {
                var textbox = sender as TextBox;
                if (textbox != null) textbox.SelectAll();
                else {
                    var edit = sender as TextEdit;
                    if (edit != null) edit.SelectAll();
                    else {
                        if (System.Diagnostics.Debugger.IsAttached) System.Diagnostics.Debugger.Break();
                    }
                }
            }
            lastEdit = null;
        }
    }
}
