/*
 * Provides a user control with a question-mark image and a link caption, both of which open the
 * configured help Url in a web browser. Clicks on the image and the link's OpenLink event both go
 * to OpenLink, which reports a missing Url or a failed browser start in a message box. The caption
 * text is kept in m_Caption and pushed into the link by UpdateCaption from the constructor, the
 * Caption and Tooltip setters and every Paint. HoverEffect decides whether the image swaps between
 * grey and coloured icons as the mouse enters and leaves.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using ValnoLor.Client.Core;
using ValnoLor.Client.Properties;

namespace ValnoLor.Client.Controls
{
    public partial class HelpButton : UserControl
    {
        public HelpButton()
        {
            // InitializeComponent must run first, because UpdateCaption writes into linkCaption,
            // which it creates.
            InitializeComponent();

            UpdateCaption();
        }

        [Localizable(true)]
        [Category("HelpButton")]
        public string Caption
        {
            // The placeholder is returned when Url is null or empty, but UpdateCaption reads
            // m_Caption directly. The link therefore never shows this placeholder; only callers of
            // this getter see it.
            get
            {
                if (string.IsNullOrEmpty(Url))
                    return "[No Url defined!]";

                return m_Caption;
            }
            set
            {
                m_Caption = value;
                UpdateCaption();
            }
        }

        /// <summary>
        /// Default caption shown until Caption is assigned.
        /// </summary>
        private string m_Caption = "Help";

        private void UpdateCaption()
        {
            linkCaption.EditValue = m_Caption;
        }

        [Localizable(true)]
        [Category("HelpButton")]
        public string Tooltip
        {
            get { return m_Tooltip; }
            set
            {
                m_Tooltip = value;
                linkCaption.ToolTip = value;
                imageButton.ToolTip = value;
                // Refreshes the shown caption from m_Caption; the tooltip text has already been
                // given to both child controls above.
                UpdateCaption();
            }
        }

        private string m_Tooltip = string.Empty;

        [Localizable(true)]
        [Category("HelpButton")]
        public string Url { get; set; }

        private bool m_HoverEffect = true;

        [Category("HelpButton")]
        public bool HoverEffect
        {
            get { return m_HoverEffect; }
            set
            {
                m_HoverEffect = value;
                // With the effect on, the image rests grey and the mouse handlers swap in the
                // coloured icon. With it off, the coloured icon stays, because those handlers test
                // HoverEffect.
                if (m_HoverEffect)
                    imageButton.Image = Properties.Resources.question16_grey;
                else
                    imageButton.Image = Properties.Resources.question16;
            }
        }

        private void imageButton_Click(object sender, EventArgs e)
        {
            OpenLink();
        }

        private void linkCaption_OpenLink(object sender, OpenLinkEventArgs e)
        {
            OpenLink();
            // Marks the event handled so the link label does no default link processing of its own
            // after OpenLink has run.
            e.Handled = true;
        }

        private void OpenLink()
        {
            if (!string.IsNullOrEmpty(Url))
            {
                try
                {
                    // Any exception from starting the browser is logged with its full text. The
                    // user is then shown the Url so it can be opened by hand.
                    OpenWebPage.OpenWebPageSync(Url);
                }
                catch (Exception ex)
                {
                    Log.Print(string.Format("Error when clicking help URL: {0} ERROR: {1}", Url, ex.ToString()), Logging.LogLevel.Error);
                    XtraMessageBox.Show(string.Format(strings.HelpButton_Could_not_start_your_web_browser + "\n" +
                                                      strings.HelpButton_Please_browse_to_this_address +
                                                      ":\n{0}", Url),
                                        strings.HelpButton_Could_not_start_your_web_browser, MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning);
                }
            }
            else
            {
                XtraMessageBox.Show("No help information defined for this page, please contact support!",
                                    "No help information found", MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
            }
        }

        private void imageButton_MouseEnter(object sender, EventArgs e)
        {
            if (HoverEffect)
                imageButton.Image = Properties.Resources.question16;
        }

        private void imageButton_MouseLeave(object sender, EventArgs e)
        {
            if (HoverEffect)
                imageButton.Image = Properties.Resources.question16_grey;
        }

        private void HelpButton_Paint(object sender, PaintEventArgs e)
        {
            // Pushes m_Caption into the link on every repaint of the control.
            UpdateCaption();
        }
    }
}
