/*
 * Shows captions for odds, stake, liability and arb rows; the "MB" application code renames the
 * arb caption, and SetLay toggles the lay and back captions.
 */
using System.Windows.Forms;

namespace ValnoLor.Client.Controls
{
    public partial class BetfairOddsCaptions : UserControl
    {
        private static readonly string layString = "Lay";
        private static readonly string backString = "Back";

        public BetfairOddsCaptions()
        {
            InitializeComponent();

            if (Program.ApplicationCode == "MB")
            {
                labelArb.Text = "RR";
                labelProfit.Visible = false;
            }
        }
        public void SetLay(bool lay)
        {
            labelBet.Text = lay ? layString : backString;
                        // Back mode hides the liability caption; only lay mode shows it.
                        labelLiability.Visible = lay;
        }

    }
}
