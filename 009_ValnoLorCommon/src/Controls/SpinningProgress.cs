/*
 * Draws twelve spokes around the control's centre, painting the one at TransistionSegment in
 * ForeColor and the rest light gray; a WinForms timer moves that index on and repaints, Start and
 * Stop switch the timer, and Stop also clears the highlight.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ValnoLor.Common.Controls
{
    /// <summary>
    /// A busy wheel of twelve spokes; while running, the highlighted spoke moves on every
    /// AutoIncrementFrequency ms.
    /// </summary>
    public class SpinningProgress : Control
    {
        private const int Segments = 12;
        private readonly Timer timer = new Timer();

        public SpinningProgress()
        {
            DoubleBuffered = true;
            // Wraps modulo 12, so from the stopped value -1 the first tick lights spoke 0, and
            // spoke 11 is followed by spoke 0.
            timer.Tick += (s, e) => { TransistionSegment = (TransistionSegment + 1) % Segments; Invalidate(); };
            AutoIncrementFrequency = 100;
        }

        /// <summary>
        /// The highlighted spoke; -1 when stopped.
        /// </summary>
        public int TransistionSegment { get; set; } = -1;

        public double AutoIncrementFrequency
        {
            get { return timer.Interval; }
            // Fractions are cut off and values below 1 become 1 ms, the smallest interval the
            // timer accepts.
            set { timer.Interval = Math.Max(1, (int)value); }
        }

        public bool AutoIncrement
        {
            get { return timer.Enabled; }
            set { timer.Enabled = value; }
        }

        public void Start()
        {
            AutoIncrement = true;
        }

        public void Stop()
        {
            AutoIncrement = false;
            TransistionSegment = -1;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // For a 40×40 control: centre 20,20, outer radius 18, inner radius 9, pen width 3.6.
            float cx = Width / 2f, cy = Height / 2f, outer = Math.Min(cx, cy) - 2, inner = outer / 2;
            for (int i = 0; i < Segments; i++)
            {
                // Spoke i sits i × 30 degrees from the right, turning clockwise on screen because
                // y grows downward.
                double a = 2 * Math.PI * i / Segments;
                using (var pen = new Pen(i == TransistionSegment ? ForeColor : Color.LightGray, Math.Max(2, outer / 5)))
                    e.Graphics.DrawLine(pen, cx + inner * (float)Math.Cos(a), cy + inner * (float)Math.Sin(a), cx + outer * (float)Math.Cos(a), cy + outer * (float)Math.Sin(a));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
