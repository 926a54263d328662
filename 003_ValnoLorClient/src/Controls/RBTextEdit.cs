/*
 * Text editor that selects all its text when focus arrives by keyboard, and does so again on the
 * first plain click after entering the field.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ValnoLor.Client.Controls
{
    public class RBTextEdit : TextEdit
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Set by the first mouse-up select-all and cleared on Leave, so later clicks in the same
        /// visit just place the caret.
        /// </summary>
        private bool alreadyFocused;
        public bool FocusSelectsAll = true;

        public RBTextEdit()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            GotFocus -= textBox1_GotFocus;
            MouseUp -= textBox1_MouseUp;
            Leave -= textBox1_Leave;
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            GotFocus += textBox1_GotFocus;
            MouseUp += textBox1_MouseUp;
            Leave += textBox1_Leave;
        }

        void textBox1_Leave(object sender, EventArgs e)
        {
            alreadyFocused = false;
        }

        void textBox1_GotFocus(object sender, EventArgs e)
        {
            // Select all the text when we tab from field to field, but not when the field is clicked into.
            if (MouseButtons == MouseButtons.None)
            {
                SelectAll();
            }
        }

        void textBox1_MouseUp(object sender, MouseEventArgs e)
        {
            // A zero selection length means a plain click rather than a drag, so a drag keeps its
            // selection and leaves the flag unset.
            if (!alreadyFocused && SelectionLength == 0)
            {
                alreadyFocused = true;
                SelectAll();
            }
        }
    }
}
