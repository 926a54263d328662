using DevExpress.XtraEditors;

namespace ValnoLor.Client.Controls
{
    /// <summary>
    /// A link drawn as a label: EditValue is the link text, and a click raises OpenLink.
    /// </summary>
    public class HyperLinkLabel : HyperLinkEdit
    {
    }
}
