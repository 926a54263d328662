/*
 * Base user control for options pages, giving each instance the settings object and a static event
 * that announces which options page a change affects. Adding, removing and reading the event's
 * backing delegate all lock one shared object, and raising copies the delegate under that lock and
 * invokes it afterwards.
 */
using DevExpress.XtraEditors;

namespace ValnoLor.Client.Forms.Options
{
    public partial class OptionsPage : DevExpress.XtraEditors.XtraUserControl
    {
        private static readonly object crossOptionsPageChangeEventLock = new object();
        private static CrossOptionsPageChangeDelegate _crossOptionsPageChange;
        internal delegate void CrossOptionsPageChangeDelegate(OptionsFormNew.OptionPageEnum affectedOptionspage);
        internal static event CrossOptionsPageChangeDelegate CrossOptionsPageChange
        {
            add
            {
                lock (OptionsPage.crossOptionsPageChangeEventLock)
                {
                    OptionsPage._crossOptionsPageChange += value;
                }
            }
            remove
            {
                lock (OptionsPage.crossOptionsPageChangeEventLock)
                {
                    OptionsPage._crossOptionsPageChange -= value;
                }
            }
        }
        internal static void OnCrossOptionsPageChange(OptionsFormNew.OptionPageEnum affectedOptionspage)
        {
            CrossOptionsPageChangeDelegate handler;
            lock (OptionsPage.crossOptionsPageChangeEventLock)
            {
                handler = OptionsPage._crossOptionsPageChange;
            }
            // The copied delegate is invoked outside the lock, so handlers never run while it is
            // held, and a null copy means no subscribers, so nothing runs.
            handler?.Invoke(affectedOptionspage);
        }

        internal ValnoLor.Client.Properties.Settings current = ValnoLor.Client.Properties.Settings.Current;

        public OptionsPage()
        {
            InitializeComponent();
        }
    }
}
