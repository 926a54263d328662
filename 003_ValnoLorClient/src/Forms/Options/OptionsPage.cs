/*
 * Provides a base options-page control whose load, validate and save methods must be overridden,
 * since the base versions throw. A static event, guarded by one shared lock, lets any page tell
 * other pages that a given option page is affected by its change.
 */
using System;
using System.ComponentModel;

using DevExpress.XtraEditors;

using ValnoLor.Client.Properties;

namespace ValnoLor.Client.Forms.Options
{
    public class OptionsPage : XtraUserControl
    {
        /// <summary>
        /// Read once when each page is constructed, so later reassignment of Settings.Current is
        /// not seen by existing pages.
        /// </summary>
        internal Settings current = Settings.Current;

        private IContainer components = null;

        public OptionsPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Derived pages must override this and the two methods below; calling the base version
        /// throws NotImplementedException.
        /// </summary>
        public virtual void LoadSettings()
        {
            throw new NotImplementedException();
        }

        public virtual bool SaveSettings()
        {
            throw new NotImplementedException();
        }

        public virtual bool ValidateSettings()
        {
            throw new NotImplementedException();
        }

        internal delegate void CrossOptionsPageChangeDelegate(OptionsFormNew.OptionPageEnum affectedOptionspage);

        private static readonly object crossOptionsPageChangeEventLock = new object();

        private static CrossOptionsPageChangeDelegate _crossOptionsPageChange;

        internal static event CrossOptionsPageChangeDelegate CrossOptionsPageChange
        {
            // Adding and removing share one static lock so concurrent subscriptions cannot drop a
            // handler.
            add
            {
                lock (crossOptionsPageChangeEventLock)
                {
                    _crossOptionsPageChange += value;
                }
            }
            remove
            {
                lock (crossOptionsPageChangeEventLock)
                {
                    _crossOptionsPageChange -= value;
                }
            }
        }

        internal static void OnCrossOptionsPageChange(OptionsFormNew.OptionPageEnum affectedOptionspage)
        {
            CrossOptionsPageChangeDelegate eCopy;
            // The handler list is copied under the lock and invoked outside it, so handlers may
            // subscribe or unsubscribe without deadlocking.
            lock (crossOptionsPageChangeEventLock)
            {
                eCopy = _crossOptionsPageChange;
            }
            if (eCopy != null)
                eCopy(affectedOptionspage);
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(OptionsPage));
            SuspendLayout();
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Name = "OptionsPage";
            ResumeLayout(false);
        }
    }
}
