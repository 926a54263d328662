/*
 * Helpers for flashing a control's color and for writing stake values into the selected column's
 * data record. Flash runs on its own thread and sends each color change to the UI thread through
 * UpdateTextbox.
 */
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using ValnoLor.Logging;

namespace ValnoLor.Client.Controls
{
    public partial class BetfairBet
    {
        public void Flash(Control control, int interval, Color color, int flashes)
        {
            new Thread(() => FlashInternal(control, interval, color, flashes)).Start();
        }

        private delegate void UpdateTextboxDelegate(Control control, Color originalColor);

        /// <summary>
        /// When called off the UI thread it calls itself again through Invoke, so the BackColor
        /// write happens on this control's thread.
        /// </summary>
        public void UpdateTextbox(Control textBox, Color color)
        {
            if (textBox.InvokeRequired)
            {
                Invoke(new UpdateTextboxDelegate(UpdateTextbox), new object[] { textBox, color });
                return;
            }

            textBox.BackColor = color;
        }

        /// <summary>
        /// Example: interval 400 and 3 flashes give three pairs of 200 ms flash and 200 ms original
        /// color, about 1.2 seconds, ending on the original color.
        /// </summary>
        private void FlashInternal(Control control, int interval, Color flashColor, int flashes)
        {
            var originalColor = control.BackColor;

            for (int i = 0; i < flashes; i++)
            {
                UpdateTextbox(control, flashColor);
                Thread.Sleep(interval / 2);
                UpdateTextbox(control, originalColor);
                Thread.Sleep(interval / 2);
            }
        }

        /// <summary>
        /// Only the selected column's record changes; nothing is redrawn here.
        /// </summary>
        public void SetSelectedStake(decimal stake)
        {
            m_Odds.Where(o => o.SelectedBet).ToList()
                .ForEach(o => o.LastData.SetStake(stake));
        }

        public void SetSelectedLiability(decimal liability)
        {
            m_Odds.Where(o => o.SelectedBet).ToList()
                .ForEach(o => o.LastData.SetLiability(liability));
        }

        internal void SetSelectedTotalStake(decimal totalStake)
        {
            m_Odds.Where(o => o.SelectedBet).ToList()
                .ForEach(o => o.LastData.SetTotalStake(totalStake));
        }
    }
}
