/*
 * Builds one reusable modal dialog with a bold title, a message body, an optional subscribe button
 * and an OK button, and offers one method per account situation. Each public Show… method passes
 * its title and text to the private Show, which sets whether the subscribe button appears and
 * blocks in ShowDialog until the user closes the dialog. The subscribe button and
 * ShowSubscriptionLinkOpened both open the subscribe page with the toolbar_upgrade campaign.
 * OpenUserPageAsync opens the user options page without showing any form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ValnoLor.Client.Core;
using ValnoLor.Client.Properties;
using ValnoLor.Common.Constants;

namespace ValnoLor.Client.Forms.SubForm
{
    /// <summary>
    /// Tells the user about the account: created, subscription ended, not verified, or the
    /// subscribe page opened. The subscribe button opens the subscribe page. Closing with [X]
    /// returns Cancel, the OK button returns OK.
    /// </summary>
    public class AccountInfoForm : XtraForm
    {
        /// <summary>
        /// Fixed locations and sizes lay the labels out inside the 420-wide client area; AutoSize
        /// is off so long titles and texts keep these bounds.
        /// </summary>
        private readonly LabelControl lblTitle = new LabelControl { Location = new Point(12, 12), AutoSize = false, Size = new Size(396, 24) };
        private readonly LabelControl lblText = new LabelControl { Location = new Point(12, 44), AutoSize = false, Size = new Size(396, 110) };
        /// <summary>
        /// Kept as a field because Show toggles its visibility on every call.
        /// </summary>
        private readonly SimpleButton btnSubscribe = new SimpleButton { Text = strings.AccountInfoForm_Subscribe_to_ValnoLor_Pro, Location = new Point(12, 165), Width = 200 };

        public AccountInfoForm()
        {
            Icon = ResourcesHelper.Icon;
            ClientSize = new Size(420, 200);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            // Derived from the form's own font family so the title matches the dialog's font, only
            // larger and bold.
            lblTitle.Font = new Font(Font.FontFamily, 12, FontStyle.Bold);
            // The button's DialogResult closes the dialog with OK; Enter does the same through
            // AcceptButton below.
            var btnOk = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(333, 165) };
            // This click has no DialogResult, so the page opens while the dialog stays open.
            btnSubscribe.Click += (s, e) => OpenWebPage.OpenSubscribePageAsync(AnalyticsCampaigns.toolbar_upgrade);
            Controls.AddRange(new Control[] { lblTitle, lblText, btnSubscribe, btnOk });
            AcceptButton = btnOk;
        }

        /// <summary>
        /// Static and independent of the form's controls, so callers can use it without creating or
        /// showing the dialog.
        /// </summary>
        public static void OpenUserPageAsync()
        {
            OpenWebPage.OpenWebPageAsync(URLs.UserOptions(Program.ApplicationCode), false, false);
        }

        /// <summary>
        /// The window caption and the title label get the same text, and the return value is
        /// whatever ShowDialog returns.
        /// </summary>
        private DialogResult Show(IWin32Window owner, string title, string text, bool subscribe)
        {
            Text = lblTitle.Text = title;
            lblText.Text = text;
            btnSubscribe.Visible = subscribe;
            // A dialog closed after ShowDialog is hidden rather than disposed, so the same
            // instance can be shown again with new text.
            return ShowDialog(owner);
        }

        public DialogResult ShowAccountCreated(IWin32Window owner, DateTime expiryDate)
        {
            // Program.IsMB picks the matched-betting text plus its extra line, otherwise the
            // free-mode description.
            string text = Program.IsMB ? strings.AccountInfoForm_MatchedBettingFreeMode + Environment.NewLine + strings.AccountInfoForm_At_valnolor_com_matchedbetting_you_can_find_a_lot_of_useful_information_about_matched_betting_and_how_to_use_the_software_for_best_results__Welcome_to_visit_
                : strings.AccountInfoForm_Freemode_Description;
            // The message ends with the trial expiry time in the DATE_YMDHM format; the subscribe
            // button is shown.
            return Show(owner, strings.AccountInfoForm_ValnoLor_Account_Created, strings.AccountInfoForm_Thank_You_for_registering + Environment.NewLine + text
                + Environment.NewLine + strings.MainForm_Your_trial_expires_in + " " + expiryDate.ToString(Format.DATE_YMDHM), true);
        }

        /// <summary>
        /// Convenience overload for callers that ignore how the dialog was closed.
        /// </summary>
        public void ShowSubscriptionEnd(IWin32Window owner, bool subscriptionJustExpired)
        {
            DialogResult result = DialogResult.OK;
            ShowSubscriptionEnd(owner, ref result, subscriptionJustExpired);
        }

        /// <summary>
        /// The incoming value of result is never read; it is overwritten with the dialog's result.
        /// </summary>
        public void ShowSubscriptionEnd(IWin32Window owner, ref DialogResult result, bool subscriptionJustExpired)
        {
            result = Show(owner, strings.AccountInfoForm_ValnoLor_Subscription_Ended, subscriptionJustExpired
                ? strings.AccountInfoForm_Your_subscription_has_expired__and_you_are_now_running_ValnoLor_in_Free_mode_
                : strings.AccountInfoForm_You_are_running_ValnoLor_in_Free_mode_, true);
        }

        public DialogResult ShowCantVerifySubscription(IWin32Window owner)
        {
            return Show(owner, strings.ValnoLor, strings.AccountInfoForm_Verification_of_subscription_failed, true);
        }

        /// <summary>
        /// Opens the page first and then shows the dialog without the subscribe button; the
        /// dialog's result is discarded.
        /// </summary>
        public void ShowSubscriptionLinkOpened(IWin32Window owner)
        {
            OpenWebPage.OpenSubscribePageAsync(AnalyticsCampaigns.toolbar_upgrade);
            Show(owner, strings.AccountInfoForm_Subscribe_to_ValnoLor_Pro, strings.AccountInfoForm_Subscription_page_opened, false);
        }
    }
}
