using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ValnoLor.Client.Controls
{
    public partial class RBTextEdit : TextEdit
    {
        /// <summary>
        /// Set after the first mouse-up selects all, cleared on Leave, so later clicks in the same
        /// visit can place the caret.
        /// </summary>
        bool alreadyFocused;

        /// <summary>
        /// Public flag; the handlers shown here select all whatever its value.
        /// </summary>
        public bool FocusSelectsAll = true;

        /// <summary>
        /// The constructor. 
        /// </summary>
        public RBTextEdit()
        {
            InitializeComponent();
        }

        /// <summary>
        /// All the clean up stuff.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Remove the event handlers.
            GotFocus -= new EventHandler(textBox1_GotFocus);
            // Unhooks the handlers wired in InitializeComponent; removing them when not attached
            // does nothing.
            MouseUp -= new MouseEventHandler(textBox1_MouseUp);
            Leave -= new EventHandler(textBox1_Leave);

            // Clean up the components.
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }

            // Do the base Disposeing.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Fires when the component gets the focus.
        /// </summary>
        private void textBox1_GotFocus(object sender, EventArgs e)
        {
            // Skip the select all if the mouse is down.
            if( MouseButtons == MouseButtons.None )
                SelectAll();
        }

        /// <summary>
        /// A click that focuses the box is skipped by GotFocus, so the select-all happens here,
        /// once per focus visit and only when the click left no selection.
        /// </summary>
        private void textBox1_MouseUp (object sender, MouseEventArgs e)
        {
            // Select All()
            if (!alreadyFocused && SelectionLength == 0)
            {
                alreadyFocused = true;
                SelectAll();
            }
        }

        /// <summary>
        /// Re-arms the first-click select-all for the next time focus arrives.
        /// </summary>
        private void textBox1_Leave (object sender, EventArgs e)
        {
            // Deselect.
            alreadyFocused = false;
        }
    }
}
