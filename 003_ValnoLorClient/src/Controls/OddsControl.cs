using DevExpress.XtraEditors;

namespace ValnoLor.Client.Controls
{
    /// <summary>
    /// One of the three odds displays an OddsPanel stacks.
    /// </summary>
    public class OddsControl : XtraUserControl
    {
    }
}
