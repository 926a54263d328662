using System;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Windows.Forms;

namespace ValnoLor.AutoUpdate
{
    /// <summary>
    /// The Windows Forms side of the update check: the icon of its dialog and the dialog itself.
    /// </summary>
    public class AutoUpdateWinForms : Calculate.Common.AutoUpdate
    {
        public AutoUpdateWinForms(string applicationName, string applicationCode, string customerType, string updateURL, IWebProxy proxy,
            string releaseNotesURL, string username, string password, CultureInfo cultureInfo, bool updatesRequired)
            : base(applicationName, applicationCode, customerType, updateURL, proxy, releaseNotesURL, username, password, cultureInfo, updatesRequired)
        {
        }

        /// <summary>The dialog's icon; null shows the application icon of this library.</summary>
        public Icon Icon { get; set; }

        /// <summary>Checks for a new version in the dialog and returns how it was closed.</summary>
        public DialogResult ShowAutoUpdateForm(IWin32Window owner)
        {
            return ShowAutoUpdateForm(owner, String.Empty, String.Empty);
        }

        /// <summary>Offers the downloaded setup file of the given version, without a new check.</summary>
        public DialogResult ShowAutoUpdateForm(IWin32Window owner, String fileName, String newVersion)
        {
            using (var form = new AutoUpdateForm(this, fileName, newVersion))
            {
                return form.ShowDialog(owner);
            }
        }
    }
}
