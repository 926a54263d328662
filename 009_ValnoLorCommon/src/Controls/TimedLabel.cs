/*
 * Colours a label by the age of its latest text: the setter stamps the time and starts a 100 ms
 * timer, and UpdateColor picks the flash, normal or idle colour, stopping the timer once Time has
 * passed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ValnoLor.Common.Controls
{
    /// <summary>
    /// A label whose new text shows in FlashColor for FlashTime ms, then in its ForeColor, and
    /// after Time ms in IdleColor.
    /// </summary>
    public class TimedLabel : Label
    {
        private readonly Timer timer = new Timer { Interval = 100 };
        private DateTime changed;
        private Color textColor;

        public TimedLabel()
        {
            timer.Tick += (s, e) => UpdateColor();
        }

        public Color FlashColor { get; set; } = Color.Red;
        public Color IdleColor { get; set; } = Color.Gray;
        public int FlashTime { get; set; } = 500;
        public int Time { get; set; } = 1500;

        public override string Text
        {
            get { return base.Text; }
            set
            {
                // UpdateColor overwrites ForeColor, so the normal colour is saved only while no
                // timer runs; mid-flash it would save FlashColor instead.
                if (!timer.Enabled) textColor = ForeColor;
                base.Text = value;
                changed = DateTime.Now;
                timer.Start();
                UpdateColor();
            }
        }

        private void UpdateColor()
        {
            double ms = (DateTime.Now - changed).TotalMilliseconds;
            // With the defaults: red at 300 ms, the saved colour at 800 ms, gray from 1500 ms on.
            base.ForeColor = ms < FlashTime ? FlashColor : ms < Time ? textColor : IdleColor;
            if (ms >= Time) timer.Stop();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
