/*
 * Declares helper members of the partial ArbForm control: a lock object, three delegate signatures
 * and a class holding a pair of strings.
 */
using System;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;

namespace ValnoLor.Client.Forms
{
    public partial class ArbForm : XtraUserControl
    {
        /// <summary>
        /// Because it is static, every ArbForm instance shares this one lock object rather than
        /// having one per control.
        /// </summary>
        private static readonly object newRowsTableLock = new object();
        private delegate void BoolDelegate(Boolean arbsGrouped);
        public delegate void VoidDelegate();

        private class GridCellInfo
        {
            public string Column { get; set; }
            public string Text { get; set; }
        }

        private delegate void OnSelectionCompleteEventHandler(GridView detailView);
    }
}
