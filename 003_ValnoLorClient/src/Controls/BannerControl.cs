/*
 * Shows a clickable banner image that switches between a full and a compact picture, and opens the
 * subscribe page when clicked. Callers request visibility through the hidden Visible property, but
 * the control only actually appears once the picture box holds an image. Setting images or
 * switching layout re-applies the last requested visibility, so a banner asked for before its
 * image was loaded shows up later.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ValnoLor.Client.Core;
using ValnoLor.Common.Constants;
using ValnoLor.Common.Delegates;

namespace ValnoLor.Client.Controls
{
    public class BannerControl : UserControl
    {
        /// <summary>
        /// The last visibility a caller asked for, kept separately from the real base visibility.
        /// </summary>
        private bool _shouldBeVisible;
        private Cursor _original;
        private PictureBox pictureBox;
        private IContainer components = null;

        public BannerControl()
        {
            InitializeComponent();
        }

        public void SetFullImage()
        {
            // Only swaps when the shown image differs, avoiding a needless reset of the size mode
            // and image.
            if (pictureBox.Image == null || pictureBox.Image != FullImage)
            {
                pictureBox.SizeMode = PictureBoxSizeMode.Normal;
                pictureBox.Image = FullImage;
                if (_shouldBeVisible) Visible = true;
            }
        }
        
        public void SetCompactImage()
        {
            if (pictureBox.Image == null || pictureBox.Image != CompactImage)
            {
                pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
                pictureBox.Image = CompactImage;
                if (_shouldBeVisible) Visible = true;
            }
        }

        /// <summary>
        /// Hides the base property so every visibility change goes through the image check and
        /// thread marshalling below.
        /// </summary>
        public new bool Visible
        {
            get { return base.Visible; }
            set 
            {
                _shouldBeVisible = value;

                // A show request without an image still hides the control, while the request
                // itself is remembered.
                if (_shouldBeVisible && HasBannerToShow) 
                    SetVisibilityThreadSafe(true);
                else 
                    SetVisibilityThreadSafe(false);
            }
        }

        private void SetVisibilityThreadSafe(bool visible)
        {
            if (InvokeRequired)
            {
                // Queues the call asynchronously on the UI thread, so the change may not be
                // applied yet when this returns.
                BeginInvoke(new BoolDelegate(SetVisibilityThreadSafe), visible);
            }
            else
                base.Visible = visible;
        }
        
        /// <summary>
        /// Expects at least two images, full first and compact second. This only stores them, so
        /// the shown image changes on the next SetFullImage or SetCompactImage call.
        /// </summary>
        internal void SetImages(System.Collections.Generic.List<Image> newBanners)
        {
            FullImage = newBanners[0];
            CompactImage = newBanners[1];

            //Show again, if it has been shown before!
            if (_shouldBeVisible) Visible = true;
        }

        internal bool HasBannerToShow
        {
            get { return pictureBox.Image != null; }
        }

        public Image FullImage { get; set; }
        public Image CompactImage { get; set; }

        public int FullImageWidth
        {
            get { return 850; }
        }

        public int CompactImageWidth
        {
            get { return 300; }
        }

        private void pictureBox_Click(object sender, System.EventArgs e)
        {
            OpenWebPage.OpenSubscribePageAsync(AnalyticsCampaigns.banner);
        }

        private void pictureBox_MouseLeave(object sender, System.EventArgs e)
        {
            Cursor = _original;
        }

        private void pictureBox_MouseEnter(object sender, System.EventArgs e)
        {
            // Saves the cursor so MouseLeave can restore it after the hand cursor.
            _original = Cursor.Current;
            Cursor = Cursors.Hand;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            pictureBox = new PictureBox();
            ((ISupportInitialize)pictureBox).BeginInit();
            SuspendLayout();
            pictureBox.Dock = DockStyle.Fill;
            pictureBox.Location = new Point(0, 0);
            pictureBox.Name = "pictureBox";
            pictureBox.Size = new Size(806, 185);
            pictureBox.TabIndex = 0;
            pictureBox.TabStop = false;
            pictureBox.Click += new System.EventHandler(pictureBox_Click);
            pictureBox.MouseEnter += new System.EventHandler(pictureBox_MouseEnter);
            pictureBox.MouseLeave += new System.EventHandler(pictureBox_MouseLeave);
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(pictureBox);
            Name = "BannerControl";
            Size = new Size(806, 185);
            ((ISupportInitialize)pictureBox).EndInit();
            ResumeLayout(false);
        }
    }
}
