/*
 * Shows one short-lived message at a time. Warning and Info each hide the other label, log the
 * text under this bet's Nr, highlight their label and restart the shared timer, so HideMessages
 * clears both labels three seconds after the latest message. The test buttons only run these paths
 * and are hidden in the designer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ValnoLor.Logging;
using ValnoLor.AutoSurf;
using ValnoLor.Client.Forms;
using ValnoLor.Client.Extensions;

namespace ValnoLor.Client.Controls
{
    public partial class BetfairBet
    {
        private void Warning(string msg)
        {
            lblInfo.Visible = false;
            lblWarning.Visible = true;
            lblWarning.Text = msg;
            Log(msg, ValnoLor.Logging.LogLevel.ERROR);
            lblWarning.Highlight();

            // Stop followed by Start restarts the countdown, so each new message gets the full
            // delay.
            m_MessageTimer.Stop();
            m_MessageTimer.Start();
        }

        private void Info(string msg)
        {
            lblInfo.Visible = true;
            lblInfo.Text = msg;
            Log(msg, ValnoLor.Logging.LogLevel.INFO);
            lblWarning.Visible = false;
            lblInfo.Highlight(Color.LightGray);

            m_MessageTimer.Stop();
            m_MessageTimer.Start();
        }

        private void HideMessages(Object source, EventArgs e)
        {
            lblInfo.Visible = false;
            lblWarning.Visible = false;
            m_MessageTimer.Stop();
        }

        private void Log(string msg, LogLevel level)
        {
            // Log entries are keyed by the controller's bet number.
            int nr = m_Controller.BetInfo.Nr;
            AutoSurfBookmaker.Log(nr, msg, level);
        }

        private void btnTest1_Click(object sender, EventArgs e)
        {
            Warning("Test warning!");
        }

        private void btnTest2_Click(object sender, EventArgs e)
        {
            Info("Test information!");
        }

        private void btnTest3_Click(object sender, EventArgs e)
        {
            betfairOdds1.Highlight();
            betfairOdds2.Highlight();
            betfairOdds3.Highlight();
        }

        private void btnTest4_Click(object sender, EventArgs e)
        {
            betfairOdds2.Highlight(Color.OrangeRed);
            Warning("Selected odds disappeared");
        }
    }
}
