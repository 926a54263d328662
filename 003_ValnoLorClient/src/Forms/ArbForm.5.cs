/*
 * Declares members shared by the ArbForm control: an empty view over a new EventTable, a static
 * lock object, delegate types for a bool flag, a grid detail view and a no-argument call, and a
 * holder pairing a column with cell text.
 */
using System.Data;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using ValnoLor.Bookmaker;
using ValnoLor.Client.Common.DTOs;
using ValnoLor.Common;
using ValnoLor.Common.Controls;
using ValnoLor.Common.Helpers;
using ValnoLor.LightWeightModel;
using ValnoLor.Schema;
using Utilities = ValnoLor.Bookmaker.Utilities;
using DevExpress.XtraGrid.Views.Grid;
using ValnoLor.Client.Config;
using ValnoLor.Client.Common.Services;
using DevExpress.XtraGrid.Views.Base;
using ValnoLor.BetfairAPI.API;
using ValnoLor.BetfairAPI;

namespace ValnoLor.Client.Forms
{
    public partial class ArbForm : XtraUserControl
    {
        /// <summary>
        /// Built once, when the class is first initialized, and shared by every ArbForm instance.
        /// </summary>
        private static readonly DataView emptyData = new EventTable().DefaultView;
        /// <summary>
        /// Because it is static, locking on it serializes work across all ArbForm instances, not
        /// only within one control.
        /// </summary>
        private static readonly object newRowsTableLock = new object();

        private delegate void BoolDelegate(bool arbsGrouped);

        private delegate void OnSelectionCompleteEventHandler(GridView detailView);

        /// <summary>
        /// Pairs a column name with the text of one grid cell.
        /// </summary>
        private class GridCellInfo
        {
            public string Column { get; set; }
            public string Text { get; set; }
        }

        public delegate void VoidDelegate();
    }
}
