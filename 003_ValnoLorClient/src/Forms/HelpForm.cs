/*
 * Opens a fixed-size window whose whole client area is a read-only, scrollable text box showing
 * the readme text file from the program's startup folder. When that file is missing, the box is
 * simply left empty.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ValnoLor.Client.Properties;

namespace ValnoLor.Client.Forms
{
    /// <summary>
    /// Shows the readme file that ships beside the program.
    /// </summary>
    public class HelpForm : XtraForm
    {
        public HelpForm()
        {
            Icon = ResourcesHelper.Icon;
            Text = strings.ValnoLor;
            Size = new Size(640, 480);
            string path = Path.Combine(Application.StartupPath, strings.HelpForm_Readme_txt);
            // Dock Fill makes the box resize with the window, and the File.Exists check means a
            // missing file gives no exception.
            Controls.Add(new TextBox
                {
                    Dock = DockStyle.Fill,
                    Multiline = true,
                    ReadOnly = true,
                    ScrollBars = ScrollBars.Both,
                    Text = File.Exists(path) ? File.ReadAllText(path) : string.Empty
                });
        }
    }
}
