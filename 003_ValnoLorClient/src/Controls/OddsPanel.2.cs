/*
 * Stacks three equal-sized OddsControl instances vertically, laid out by the designer code that
 * the constructor runs.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ValnoLor.Client.Controls
{
    public partial class OddsPanel : DevExpress.XtraEditors.XtraUserControl
    {
        public OddsPanel()
        {
            InitializeComponent();
        }
    }
}
