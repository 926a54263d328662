// Stands in for DevExpress.XtraGrid.Views: the views of a grid. A view reads its data source's rows,
// filters, sorts and groups them, and shows them in the columns set on it through a virtual-mode
// DataGridView it paints itself, raising the custom-data, custom-draw, click, focus and selection events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ScrollVisibility { Auto, Always, Never }
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }

    public class GridCell
    {
        public GridCell(int rowHandle, GridColumn column) { RowHandle = rowHandle; Column = column; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
    }

    public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);
    public class CustomColumnDataEventArgs : EventArgs
    {
        public CustomColumnDataEventArgs(GridColumn column, int listSourceRowIndex, int rowHandle, object row, bool isGetData, object value)
        { Column = column; ListSourceRowIndex = listSourceRowIndex; RowHandle = rowHandle; Row = row; IsGetData = isGetData; Value = value; }
        public GridColumn Column { get; }
        public int ListSourceRowIndex { get; }
        public int RowHandle { get; }
        public object Row { get; }
        public bool IsGetData { get; }
        public object Value { get; set; }
    }

    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);
    public class RowCellCustomDrawEventArgs : EventArgs
    {
        public RowCellCustomDrawEventArgs(Graphics graphics, Rectangle bounds, AppearanceObject appearance, int rowHandle, GridColumn column, object cellValue, string displayText)
        { Graphics = graphics; Bounds = bounds; Appearance = appearance; RowHandle = rowHandle; Column = column; CellValue = cellValue; DisplayText = displayText; }
        public Graphics Graphics { get; }
        public Rectangle Bounds { get; }
        public AppearanceObject Appearance { get; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object CellValue { get; }
        public string DisplayText { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);
    public class CustomColumnSortEventArgs : EventArgs
    {
        public CustomColumnSortEventArgs(GridColumn column, object value1, object value2, object rowObject1, object rowObject2, ColumnSortOrder sortOrder)
        { Column = column; Value1 = value1; Value2 = value2; RowObject1 = rowObject1; RowObject2 = rowObject2; SortOrder = sortOrder; }
        public GridColumn Column { get; }
        public object Value1 { get; }
        public object Value2 { get; }
        public object RowObject1 { get; }
        public object RowObject2 { get; }
        public ColumnSortOrder SortOrder { get; }
        public int Result { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void RowObjectEventHandler(object sender, RowObjectEventArgs e);
    public class RowObjectEventArgs : EventArgs
    {
        public RowObjectEventArgs(int rowHandle, object row) { RowHandle = rowHandle; Row = row; }
        public int RowHandle { get; }
        public object Row { get; }
    }

    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);
    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public CustomColumnDisplayTextEventArgs(GridColumn column, int rowHandle, object value, string displayText) { Column = column; RowHandle = rowHandle; Value = value; DisplayText = displayText; }
        public GridColumn Column { get; }
        public int RowHandle { get; }
        public object Value { get; }
        public string DisplayText { get; set; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value) { RowHandle = rowHandle; Column = column; Value = value; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object Value { get; }
    }

    public delegate void RowFilterEventHandler(object sender, RowFilterEventArgs e);
    public class RowFilterEventArgs : EventArgs
    {
        public RowFilterEventArgs(int listSourceRow) { ListSourceRow = listSourceRow; Visible = true; }
        public int ListSourceRow { get; }
        public bool Visible { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
    public class FocusedRowChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The previous handle is accepted and dropped. DevExpress also exposes it as
        /// PrevFocusedRowHandle, which this stub's event args lack.
        /// </summary>
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle) { FocusedRowHandle = focusedRowHandle; }
        public int FocusedRowHandle { get; }
    }

    public abstract class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public GridControl GridControl { get; set; }
        public BaseView ParentView { get; internal set; }
        public int SourceRowHandle { get; internal set; } = GridControl.InvalidRowHandle;
        public object SourceRow { get; internal set; }
        public BorderStyles BorderStyle { get; set; }
        public event EventHandler GotFocus;
        public event EventHandler DoubleClick;
        public event MouseEventHandler MouseUp;
        internal abstract Control Host { get; }
        public abstract object GetRow(int rowHandle);
        protected void RaiseGotFocus() { GotFocus?.Invoke(this, EventArgs.Empty); }
        protected void RaiseDoubleClick() { DoubleClick?.Invoke(this, EventArgs.Empty); }
        protected void RaiseMouseUp(MouseEventArgs e) { MouseUp?.Invoke(this, e); }
        public virtual void BeginInit() { }
        public virtual void EndInit() { }
    }

    /// <summary>Finds rows of a view by a field's value, and moves its focus.</summary>
    public class ViewDataController
    {
        readonly ColumnView view;
        internal ViewDataController(ColumnView view) { this.view = view; }
        public int FindRowByValue(string fieldName, object value)
        {
            for (int h = 0; h < view.RowCount; h++) if (Equals(view.GetRowCellValue(h, fieldName)?.ToString(), value?.ToString())) return h;
            return GridControl.InvalidRowHandle;
        }
        public object GetRow(int rowHandle) { return view.GetRow(rowHandle); }
        public int CurrentControllerRow { get { return view.FocusedRowHandle; } set { view.FocusedRowHandle = value; } }
    }

    /// <summary>
    /// Most of these view options are only stored here: the stub reads ShowIndicator,
    /// ShowColumnHeaders, ShowGroupedColumns, ColumnAutoWidth, the two line settings and the even
    /// and odd row switches, and ignores the rest. DevExpress acts on the others too, for example
    /// drawing a group panel, an auto filter row and a filter panel.
    /// </summary>
    public class ColumnViewOptionsView
    {
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowAutoFilterRow { get; set; }
        public bool ShowGroupedColumns { get; set; }
        public bool ShowChildrenInGroupPanel { get; set; }
        public bool ShowBands { get; set; } = true;
        public bool ShowCardCaption { get; set; } = true;
        public bool ShowHeaderPanel { get; set; } = true;
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public bool ColumnAutoWidth { get; set; } = true;
        public DefaultBoolean ShowHorizontalLines { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean ShowVerticalLines { get; set; } = DefaultBoolean.Default;
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public FilterButtonShowMode HeaderFilterButtonShowMode { get; set; }
        public Layout.CardsAlignment CardsAlignment { get; set; }
        public ContentAlignment ContentAlignment { get; set; }
        public Layout.FocusRectStyle FocusRectStyle { get; set; }
    }

    /// <summary>
    /// Only Editable is read in this stub. AllowIncrementalSearch, AllowAddRows and AllowDeleteRows
    /// are stored and never consulted, and the host grid is always built with row adding and
    /// deleting turned off.
    /// </summary>
    public class ColumnViewOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool AllowIncrementalSearch { get; set; }
        public DefaultBoolean AllowAddRows { get; set; }
        public DefaultBoolean AllowDeleteRows { get; set; }
    }

    /// <summary>
    /// AllowColumnMoving, AllowColumnResizing and AllowSort take effect in this stub. AllowFilter,
    /// AllowGroup and AllowQuickHideColumns are stored but never read, so users are given no
    /// filter, group or hide actions whatever their values.
    /// </summary>
    public class ColumnViewOptionsCustomization
    {
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowColumnResizing { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
    }

    public class ColumnViewOptionsSelection
    {
        public bool MultiSelect { get; set; }
        public GridMultiSelectMode MultiSelectMode { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool EnableAppearanceHideSelection { get; set; } = true;
    }

    public class ColumnViewOptionsDetail
    {
        public bool AllowOnlyOneMasterRowExpanded { get; set; }
        public bool ShowDetailTabs { get; set; } = true;
        public DetailExpandButtonMode SmartDetailExpandButtonMode { get; set; }
    }

    public class ColumnViewOptionsFilter { public bool UseNewCustomFilterDialog { get; set; } }
    public class ColumnViewOptionsMenu { public bool EnableFooterMenu { get; set; } = true; public bool EnableGroupPanelMenu { get; set; } = true; }
    public class ColumnViewOptionsNavigation { public bool AutoMoveRowFocus { get; set; } = true; }

    public class GridViewAppearances
    {
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject FooterPanel { get; } = new AppearanceObject();
        public AppearanceObject FilterCloseButton { get; } = new AppearanceObject();
        public AppearanceObject FilterPanel { get; } = new AppearanceObject();
        public AppearanceObject ColumnFilterButton { get; } = new AppearanceObject();
        public AppearanceObject ColumnFilterButtonActive { get; } = new AppearanceObject();
        public AppearanceObject GroupRow { get; } = new AppearanceObject();
        public AppearanceObject GroupFooter { get; } = new AppearanceObject();
        public AppearanceObject GroupButton { get; } = new AppearanceObject();
        public AppearanceObject GroupPanel { get; } = new AppearanceObject();
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
        public AppearanceObject Preview { get; } = new AppearanceObject();
        public AppearanceObject VertLine { get; } = new AppearanceObject();
        public AppearanceObject HorzLine { get; } = new AppearanceObject();
        public AppearanceObject RowSeparator { get; } = new AppearanceObject();
        public AppearanceObject FixedLine { get; } = new AppearanceObject();
        public AppearanceObject Empty { get; } = new AppearanceObject();
    }

    /// <summary>The data and display of a view; see the file comment.</summary>
    public class ColumnView : BaseView
    {
        class Group { public object Value; public int Start, Count; public bool Expanded; }

        object dataSource;
        IList list;
        PropertyDescriptorCollection props;
        List<int> data = new List<int>();
        int[] handleOfListRow = new int[0];
        List<Group> groups = new List<Group>();
        readonly Dictionary<string, bool> groupState = new Dictionary<string, bool>();
        List<int> visible = new List<int>();
        readonly List<GridCell> selectedCells = new List<GridCell>();
        readonly HashSet<int> selectedRows = new HashSet<int>();
        int focused = GridControl.InvalidRowHandle;
        int expandedRow = GridControl.InvalidRowHandle;
        ColumnView expandedView;
        bool initializing, syncing, rowModified;
        DataGridView host;

        public ColumnView()
        {
            Columns = new GridColumnCollection(this);
            SortInfo = new GridColumnSortInfoCollection(this);
            DataController = new ViewDataController(this);
        }

        public GridColumnCollection Columns { get; }
        public GridColumnSortInfoCollection SortInfo { get; }
        public ViewDataController DataController { get; }
        public List<StyleFormatCondition> FormatConditions { get; } = new List<StyleFormatCondition>();
        public List<GridSummaryItem> GroupSummary { get; } = new List<GridSummaryItem>();
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public ColumnViewOptionsView OptionsView { get; } = new ColumnViewOptionsView();
        public ColumnViewOptionsBehavior OptionsBehavior { get; } = new ColumnViewOptionsBehavior();
        public ColumnViewOptionsCustomization OptionsCustomization { get; } = new ColumnViewOptionsCustomization();
        public ColumnViewOptionsSelection OptionsSelection { get; } = new ColumnViewOptionsSelection();
        public ColumnViewOptionsDetail OptionsDetail { get; } = new ColumnViewOptionsDetail();
        public ColumnViewOptionsFilter OptionsFilter { get; } = new ColumnViewOptionsFilter();
        public ColumnViewOptionsMenu OptionsMenu { get; } = new ColumnViewOptionsMenu();
        public ColumnViewOptionsNavigation OptionsNavigation { get; } = new ColumnViewOptionsNavigation();
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public ScrollVisibility HorzScrollVisibility { get; set; }
        public ScrollVisibility VertScrollVisibility { get; set; }
        public Rectangle CustomizationFormBounds { get; set; }
        public int BestFitMaxRowCount { get; set; } = -1;
        public int DetailHeight { get; set; } = 350;
        public int GroupRowHeight { get; set; }
        public int LevelIndent { get; set; } = -1;
        public string GroupFormat { get; set; }
        public string NewItemRowText { get; set; }
        public object DataSource { get { return dataSource; } }
        public int RowCount { get { return data.Count; } }

        public event CustomColumnDataEventHandler CustomUnboundColumnData;
        public event CustomColumnSortEventHandler CustomColumnSort;
        public event RowFilterEventHandler CustomRowFilter;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event RowCellClickEventHandler RowCellClick;
        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event SelectionChangedEventHandler SelectionChanged;
        public event CellValueChangedEventHandler CellValueChanged;
        public event RowObjectEventHandler RowUpdated;
        /// <summary>
        /// This stub never raises InitNewRow, because its grid has no new-item row and never adds
        /// rows.
        /// </summary>
        public event InitNewRowEventHandler InitNewRow;
        public event EventHandler ShownEditor;
        public event EventHandler TopRowChanged;
        public event MasterRowCanExpandEventHandler MasterRowExpanding;
        public event CustomMasterRowEventHandler MasterRowExpanded;
        public event CustomMasterRowEventHandler MasterRowCollapsed;

        public override void BeginInit() { initializing = true; }
        public override void EndInit() { initializing = false; ColumnsChanged(); RefreshData(); }

        internal void SetDataSource(object source)
        {
            if (expandedView != null) SetMasterRowExpanded(expandedRow, 0, false);
            var old = dataSource as IBindingList;
            if (old != null) old.ListChanged -= OnListChanged;
            dataSource = source;
            var bl = source as IBindingList;
            if (bl != null) bl.ListChanged += OnListChanged;
            selectedCells.Clear();
            selectedRows.Clear();
            RefreshData();
        }

        void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (host != null && host.IsHandleCreated && host.InvokeRequired) { host.BeginInvoke((MethodInvoker)(() => OnListChanged(sender, e))); return; }
            if (e.ListChangedType == ListChangedType.ItemChanged) host?.Invalidate(); else RefreshData();
        }

        #region rows

        /// <summary>Reads the rows again, then filters, sorts and groups them; focus stays on the same row object.</summary>
        public void RefreshData()
        {
            if (initializing) return;
            object focusedRow = GetRow(focused), expandedSource = expandedView?.SourceRow;
            list = dataSource == null ? null : ListBindingHelper.GetList(dataSource) as IList;
            props = dataSource == null ? null : ListBindingHelper.GetListItemProperties(dataSource);
            if (Columns.Count == 0 && props != null && props.Count > 0) PopulateColumns();
            int n = list?.Count ?? 0;
            var rows = new List<int>();
            for (int i = 0; i < n; i++)
            {
                var f = new RowFilterEventArgs(i);
                CustomRowFilter?.Invoke(this, f);
                if (!f.Handled || f.Visible) rows.Add(i);
            }
            var keys = GroupColumns.Select(c => new GridColumnSortInfo(c, c.SortOrder == ColumnSortOrder.Descending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending))
                .Concat(SortInfo.Where(s => s.Column != null && s.Column.GroupIndex < 0)).ToList();
            if (keys.Count > 0) rows = rows.OrderBy(i => i, Comparer<int>.Create((a, b) => CompareRows(a, b, keys))).ToList();
            data = rows;
            handleOfListRow = Enumerable.Repeat(GridControl.InvalidRowHandle, n).ToArray();
            for (int h = 0; h < data.Count; h++) handleOfListRow[data[h]] = h;
            BuildGroups();
            selectedCells.RemoveAll(c => c.RowHandle >= data.Count);
            selectedRows.RemoveWhere(h => h >= data.Count);
            int newFocus = FindHandle(focusedRow);
            if (newFocus == GridControl.InvalidRowHandle && data.Count > 0) newFocus = Math.Max(0, Math.Min(focused, data.Count - 1));
            SetFocusedRow(newFocus);
            // A master row whose row is gone collapses once the focus is on a row of the new data (none
            // when the list is empty), so MasterRowCollapsed's handlers read the new rows.
            if (expandedView != null)
            {
                int h = FindHandle(expandedSource);
                if (h == GridControl.InvalidRowHandle) SetMasterRowExpanded(expandedRow, 0, false);
                else { expandedRow = h; expandedView.SourceRowHandle = h; expandedView.RefreshData(); }
            }
            ShowRows();
        }

        /// <summary>A view given no columns shows a column per field of its data source, captioned with the field's name split into words.</summary>
        void PopulateColumns()
        {
            bool was = initializing;
            initializing = true;
            int i = 0;
            foreach (PropertyDescriptor p in props) if (p.IsBrowsable) Columns.Add(new GridColumn { FieldName = p.Name, Caption = System.Text.RegularExpressions.Regex.Replace(p.DisplayName, "(?<=[a-z])(?=[A-Z])", " "), VisibleIndex = i++ });
            initializing = was;
            ColumnsChanged();
        }

        int FindHandle(object row)
        {
            if (row == null || list == null) return GridControl.InvalidRowHandle;
            int i = list.IndexOf(row);
            return i >= 0 && i < handleOfListRow.Length ? handleOfListRow[i] : GridControl.InvalidRowHandle;
        }

        IEnumerable<GridColumn> GroupColumns { get { return Columns.Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex); } }

        int CompareRows(int a, int b, List<GridColumnSortInfo> keys)
        {
            foreach (var k in keys)
            {
                object v1 = GetListValue(a, k.Column), v2 = GetListValue(b, k.Column);
                int r;
                var e = new CustomColumnSortEventArgs(k.Column, v1, v2, list[a], list[b], k.SortOrder);
                if (k.Column.SortMode == ColumnSortMode.Custom) CustomColumnSort?.Invoke(this, e);
                r = e.Handled ? e.Result : CompareValues(v1, v2);
                if (k.SortOrder == ColumnSortOrder.Descending) r = -r;
                if (r != 0) return r;
            }
            return a.CompareTo(b);
        }

        static int CompareValues(object a, object b)
        {
            if (a == DBNull.Value) a = null;
            if (b == DBNull.Value) b = null;
            if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
            if (a.GetType() == b.GetType() && a is IComparable) return ((IComparable)a).CompareTo(b);
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
        }

        void BuildGroups()
        {
            groups = new List<Group>();
            // Only the first grouping column forms groups. Further grouping columns only take part
            // in the sort order, whereas DevExpress nests a group level for each grouping column.
            var g = GroupColumns.FirstOrDefault();
            if (g != null)
                for (int h = 0; h < data.Count; h++)
                {
                    var v = GetRowCellValue(h, g);
                    if (groups.Count > 0 && Equals(groups[groups.Count - 1].Value, v)) { groups[groups.Count - 1].Count++; continue; }
                    bool expanded;
                    groupState.TryGetValue(Convert.ToString(v), out expanded);
                    groups.Add(new Group { Value = v, Start = h, Count = 1, Expanded = expanded });
                }
            BuildVisible();
        }

        void BuildVisible()
        {
            visible = new List<int>();
            if (groups.Count == 0) visible.AddRange(Enumerable.Range(0, data.Count));
            for (int i = 0; i < groups.Count; i++)
            {
                visible.Add(-i - 1);
                if (groups[i].Expanded) visible.AddRange(Enumerable.Range(groups[i].Start, groups[i].Count));
            }
            ShowRows();
        }

        /// <summary>Gives the grid as many rows as are visible and puts its current cell on the focused row.</summary>
        void ShowRows()
        {
            if (host == null) return;
            syncing = true;
            try
            {
                host.RowCount = host.ColumnCount > 0 ? visible.Count : 0;
                int vi = GetVisibleIndex(focused);
                if (vi >= 0 && host.ColumnCount > 0) host.CurrentCell = host[Math.Max(0, host.CurrentCell?.ColumnIndex ?? FirstDataColumn), vi];
            }
            catch (InvalidOperationException) { }
            finally { syncing = false; }
            host.Invalidate();
        }

        Group GroupOf(int rowHandle) { int i = -rowHandle - 1; return rowHandle < 0 && i < groups.Count ? groups[i] : null; }

        public override object GetRow(int rowHandle)
        {
            var g = GroupOf(rowHandle);
            int i = rowHandle >= 0 && rowHandle < data.Count ? data[rowHandle] : g == null ? -1 : data[g.Start];
            // Until RefreshData reads a changed list again, an old row index may lie past its end.
            return i >= 0 && i < (list?.Count ?? 0) ? list[i] : null;
        }

        public DataRow GetDataRow(int rowHandle) { return (GetRow(rowHandle) as DataRowView)?.Row; }
        public int ViewRowHandleToDataSourceIndex(int rowHandle) { return rowHandle >= 0 && rowHandle < data.Count ? data[rowHandle] : -1; }
        public int GetVisibleIndex(int rowHandle) { return visible.IndexOf(rowHandle); }
        public object GetGroupRowValue(int rowHandle) { return GroupOf(rowHandle)?.Value; }
        public bool GetRowExpanded(int rowHandle) { return GroupOf(rowHandle)?.Expanded ?? false; }
        public void SetRowExpanded(int rowHandle, bool expanded)
        {
            var g = GroupOf(rowHandle);
            if (g == null) return;
            g.Expanded = expanded;
            groupState[Convert.ToString(g.Value)] = expanded;
            BuildVisible();
        }
        public void ExpandAllGroups() { for (int i = 0; i < groups.Count; i++) { groups[i].Expanded = true; groupState[Convert.ToString(groups[i].Value)] = true; } BuildVisible(); }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            return rowHandle >= 0 && rowHandle < data.Count && column != null ? GetListValue(data[rowHandle], column) : null;
        }

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            var c = Columns[fieldName];
            if (c != null) return GetRowCellValue(rowHandle, c);
            var p = props?[fieldName];
            return p == null || rowHandle < 0 || rowHandle >= data.Count ? null : p.GetValue(list[data[rowHandle]]);
        }

        object GetListValue(int listRow, GridColumn column)
        {
            if (column.UnboundType == UnboundColumnType.Bound)
            {
                var p = props?[column.FieldName ?? ""];
                return p?.GetValue(list[listRow]);
            }
            int h = listRow < handleOfListRow.Length ? handleOfListRow[listRow] : GridControl.InvalidRowHandle;
            var e = new CustomColumnDataEventArgs(column, listRow, h, list[listRow], true, null);
            CustomUnboundColumnData?.Invoke(this, e);
            return e.Value;
        }

        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            if (rowHandle < 0 || rowHandle >= data.Count) return;
            int listRow = data[rowHandle];
            var p = props?[column.FieldName ?? ""];
            if (column.UnboundType != UnboundColumnType.Bound) CustomUnboundColumnData?.Invoke(this, new CustomColumnDataEventArgs(column, listRow, rowHandle, list[listRow], false, value));
            else if (p != null && !p.IsReadOnly)
            {
                var target = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                var s = value as string;
                if (s != null && target != typeof(string)) value = s.Length == 0 ? null : TypeDescriptor.GetConverter(target).ConvertFromString(s);
                p.SetValue(list[listRow], value ?? (p.PropertyType.IsValueType && Nullable.GetUnderlyingType(p.PropertyType) == null ? Activator.CreateInstance(p.PropertyType) : (object)DBNull.Value));
            }
            rowModified = true;
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value));
        }

        string DisplayText(int rowHandle, GridColumn column, object value)
        {
            var format = column.DisplayFormat.FormatType != FormatType.None ? column.DisplayFormat : (column.ColumnEdit as RepositoryItemTextEdit)?.DisplayFormat ?? column.DisplayFormat;
            var e = new CustomColumnDisplayTextEventArgs(column, rowHandle, value, value == DBNull.Value ? "" : format.Format(value));
            CustomColumnDisplayText?.Invoke(this, e);
            return e.DisplayText ?? "";
        }

        #endregion

        #region focus and selection

        public int FocusedRowHandle { get { return focused; } set { SetFocusedRow(value); } }
        GridColumn FocusedColumn;

        void SetFocusedRow(int handle)
        {
            if (handle != GridControl.InvalidRowHandle && GetVisibleIndex(handle) < 0 && (handle < 0 || handle >= data.Count)) handle = GridControl.InvalidRowHandle;
            if (handle == focused) return;
            int prev = focused;
            focused = handle;
            ShowRows();
            FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(prev, handle));
        }

        int FirstDataColumn { get { return host == null ? 0 : host.Columns.Cast<DataGridViewColumn>().Where(c => c.Tag is GridColumn).Select(c => c.Index).DefaultIfEmpty(0).First(); } }

        public int TopRowIndex
        {
            get { return host == null || host.RowCount == 0 ? 0 : Math.Max(0, host.FirstDisplayedScrollingRowIndex); }
            set { if (host != null && host.RowCount > 0 && host.IsHandleCreated && host.DisplayedRowCount(false) > 0) host.FirstDisplayedScrollingRowIndex = Math.Max(0, Math.Min(value, host.RowCount - 1)); }
        }

        public int LeftCoord { get { return host?.HorizontalScrollingOffset ?? 0; } set { if (host != null) host.HorizontalScrollingOffset = Math.Max(0, value); } }

        public void MoveLast() { if (data.Count > 0) FocusedRowHandle = data.Count - 1; }

        bool CellMode { get { return OptionsSelection.MultiSelect && OptionsSelection.MultiSelectMode == GridMultiSelectMode.CellSelect; } }

        public int[] GetSelectedRows()
        {
            if (!OptionsSelection.MultiSelect) return focused == GridControl.InvalidRowHandle ? new int[0] : new[] { focused };
            return (CellMode ? selectedCells.Select(c => c.RowHandle) : selectedRows).Distinct().OrderBy(h => h).ToArray();
        }

        public GridCell[] GetSelectedCells() { return selectedCells.ToArray(); }

        bool IsSelected(int rowHandle, GridColumn column)
        {
            if (CellMode) return selectedCells.Any(c => c.RowHandle == rowHandle && c.Column == column);
            return OptionsSelection.MultiSelect ? selectedRows.Contains(rowHandle) : rowHandle == focused;
        }

        void SelectionDone(CollectionChangeAction action, int row)
        {
            host?.Invalidate();
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(action, row));
        }

        public void ClearSelection() { selectedCells.Clear(); selectedRows.Clear(); SelectionDone(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle); }
        public void SelectCell(GridCell cell) { SelectCell(cell.RowHandle, cell.Column); }
        public void SelectCell(int rowHandle, GridColumn column)
        {
            if (column == null || rowHandle < 0 || rowHandle >= data.Count) return;
            if (!selectedCells.Any(c => c.RowHandle == rowHandle && c.Column == column)) selectedCells.Add(new GridCell(rowHandle, column));
            SelectionDone(CollectionChangeAction.Add, rowHandle);
        }
        public void UnselectCell(GridCell cell)
        {
            selectedCells.RemoveAll(c => c.RowHandle == cell.RowHandle && c.Column == cell.Column);
            SelectionDone(CollectionChangeAction.Remove, cell.RowHandle);
        }
        public void SelectCells(int startRowHandle, GridColumn startColumn, int endRowHandle, GridColumn endColumn)
        {
            var cols = VisibleColumns.ToList();
            int c1 = cols.IndexOf(startColumn), c2 = cols.IndexOf(endColumn);
            if (c1 < 0 || c2 < 0) return;
            for (int h = Math.Min(startRowHandle, endRowHandle); h <= Math.Max(startRowHandle, endRowHandle); h++)
                for (int c = Math.Min(c1, c2); c <= Math.Max(c1, c2); c++)
                    if (h >= 0 && h < data.Count && !selectedCells.Any(x => x.RowHandle == h && x.Column == cols[c])) selectedCells.Add(new GridCell(h, cols[c]));
            // A range is selected at once, which the grid reports as Refresh (as ClearSelection); only
            // SelectCell and UnselectCell report the one cell they add or remove.
            SelectionDone(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle);
        }

        #endregion

        #region master-detail

        /// <summary>
        /// The relation index is ignored here, because at most one detail view is open at a time.
        /// </summary>
        public ColumnView GetDetailView(int rowHandle, int relationIndex) { return rowHandle == expandedRow ? expandedView : null; }
        public bool GetMasterRowExpanded(int rowHandle) { return rowHandle == expandedRow && expandedView != null; }
        /// <summary>
        /// Only relation 0 is checked. A row whose only child relation is at another index reports
        /// that it cannot expand.
        /// </summary>
        public bool CanExpandMasterRow(int rowHandle) { return ChildList(rowHandle, 0) != null; }
        public void ExpandMasterRow(int rowHandle) { SetMasterRowExpanded(rowHandle, 0, true); }
        bool IsMaster { get { return GridControl?.MainView == this && GridControl.LevelTree.Nodes.Count > 0; } }

        /// <summary>Opens the level template as the detail view of a master row, on the row's child list (the relation of that name).</summary>
        internal void SetMasterRowExpanded(int rowHandle, int relationIndex, bool expand)
        {
            if (!expand)
            {
                if (expandedView == null || rowHandle != expandedRow) return;
                var d = expandedView;
                expandedView = null;
                expandedRow = GridControl.InvalidRowHandle;
                GridControl?.HideDetail(d);
                host?.Invalidate();
                MasterRowCollapsed?.Invoke(this, new CustomMasterRowEventArgs(rowHandle, relationIndex));
                return;
            }
            var detail = Level(relationIndex)?.LevelTemplate as ColumnView;
            var row = rowHandle >= 0 ? GetRow(rowHandle) : null;
            var children = ChildList(rowHandle, relationIndex);
            if (detail == null || children == null || rowHandle == expandedRow) return;
            // MasterRowExpanding here has no way to refuse. Its args carry no Allow flag, unlike
            // DevExpress, so the expansion always goes ahead once a detail template and child list
            // exist.
            MasterRowExpanding?.Invoke(this, new MasterRowCanExpandEventArgs(rowHandle, relationIndex));
            // Opening a master row always closes any other open one, whatever
            // OptionsDetail.AllowOnlyOneMasterRowExpanded says. DevExpress lets several master
            // rows stay open unless that option is set.
            if (expandedView != null) SetMasterRowExpanded(expandedRow, relationIndex, false);
            detail.ParentView = this;
            detail.SourceRowHandle = rowHandle;
            detail.SourceRow = row;
            expandedRow = rowHandle;
            expandedView = detail;
            detail.SetDataSource(children);
            GridControl.ShowDetail(detail, DetailHeight);
            host?.Invalidate();
            MasterRowExpanded?.Invoke(this, new CustomMasterRowEventArgs(rowHandle, relationIndex));
        }

        GridLevelNode Level(int relationIndex) { return GridControl != null && relationIndex < GridControl.LevelTree.Nodes.Count ? GridControl.LevelTree.Nodes[relationIndex] : null; }

        /// <summary>The rows of a master row's relation: a DataRowView's child view, or a list property of that name.</summary>
        object ChildList(int rowHandle, int relationIndex)
        {
            var node = Level(relationIndex);
            var row = rowHandle >= 0 ? GetRow(rowHandle) : null;
            if (node == null || row == null) return null;
            var rv = row as DataRowView;
            if (rv != null) return rv.Row.Table.ChildRelations.Contains(node.RelationName) ? rv.CreateChildView(node.RelationName) : null;
            return TypeDescriptor.GetProperties(row)[node.RelationName ?? ""]?.GetValue(row) as IList;
        }

        #endregion

        #region display

        internal override Control Host { get { if (host == null) CreateHost(); return host; } }

        IEnumerable<GridColumn> VisibleColumns
        {
            get { return Columns.Where(c => c.Visible && (c.GroupIndex < 0 || OptionsView.ShowGroupedColumns)).OrderBy(c => c.VisibleIndex); }
        }

        void CreateHost()
        {
            host = new DataGridView
            {
                VirtualMode = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, AllowUserToResizeRows = false, AutoGenerateColumns = false,
                SelectionMode = DataGridViewSelectionMode.CellSelect, MultiSelect = false, EnableHeadersVisualStyles = false,
                EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2, BackgroundColor = SystemColors.Window, RowHeadersWidth = 24,
            };
            typeof(Control).GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(host, true, null);
            host.CellValueNeeded += (s, e) => { int h = HandleAt(e.RowIndex); var c = ColumnAt(e.ColumnIndex); if (h >= 0 && c != null) e.Value = GetRowCellValue(h, c); };
            host.CellValuePushed += (s, e) => { int h = HandleAt(e.RowIndex); var c = ColumnAt(e.ColumnIndex); if (h >= 0 && c != null) SetRowCellValue(h, c, e.Value); };
            host.RowValidated += (s, e) =>
            {
                if (!rowModified) return;
                rowModified = false;
                int h = HandleAt(e.RowIndex);
                (GetRow(h) as IEditableObject)?.EndEdit();
                RowUpdated?.Invoke(this, new RowObjectEventArgs(h, GetRow(h)));
            };
            host.EditingControlShowing += (s, e) => ShownEditor?.Invoke(this, EventArgs.Empty);
            host.CellPainting += PaintCell;
            host.RowPostPaint += PaintGroupRow;
            host.CellMouseDown += OnCellMouseDown;
            host.CellMouseClick += (s, e) =>
            {
                int h = HandleAt(e.RowIndex);
                var c = ColumnAt(e.ColumnIndex);
                if (h >= 0 && c != null) RowCellClick?.Invoke(this, new RowCellClickEventArgs(e, h, c, GetRowCellValue(h, c)));
            };
            host.ColumnHeaderMouseClick += (s, e) =>
            {
                var c = ColumnAt(e.ColumnIndex);
                if (c == null || !OptionsCustomization.AllowSort || e.Button != MouseButtons.Left) return;
                var order = c.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
                SortInfo.Clear();
                SortInfo.Add(new GridColumnSortInfo(c, order));
            };
            host.CurrentCellChanged += (s, e) => { if (!syncing && host.CurrentCell != null) { int h = HandleAt(host.CurrentCell.RowIndex); FocusedColumn = ColumnAt(host.CurrentCell.ColumnIndex) ?? FocusedColumn; if (h != GridControl.InvalidRowHandle) SetFocusedRow(h); } };
            host.ColumnWidthChanged += (s, e) => { var c = ColumnAt(e.Column.Index); if (c != null && !syncing) c.Width = e.Column.Width; };
            host.Scroll += (s, e) => { if (e.ScrollOrientation == ScrollOrientation.VerticalScroll) TopRowChanged?.Invoke(this, EventArgs.Empty); };
            host.Enter += (s, e) => { if (GridControl != null) GridControl.FocusedView = this; RaiseGotFocus(); };
            host.DoubleClick += (s, e) => RaiseDoubleClick();
            host.MouseUp += (s, e) => RaiseMouseUp(e);
            foreach (var a in new[] { Appearance.HorzLine, Appearance.VertLine, Appearance.Empty }) a.Changed += (s, e) => ApplyLines();
            BuildColumns();
        }

        void ApplyLines()
        {
            var line = Appearance.HorzLine.BackColor.IsEmpty ? Appearance.VertLine.BackColor : Appearance.HorzLine.BackColor;
            if (!line.IsEmpty) host.GridColor = line;
            if (!Appearance.Empty.BackColor.IsEmpty) host.BackgroundColor = Appearance.Empty.BackColor;
        }

        internal void ColumnsChanged() { if (!initializing && host != null) BuildColumns(); }

        /// <summary>Shows a column's new width or caption without rebuilding the columns.</summary>
        internal void ColumnLookChanged(GridColumn c)
        {
            var col = host?.Columns.Cast<DataGridViewColumn>().FirstOrDefault(x => x.Tag == c);
            if (col == null || syncing) return;
            syncing = true;
            try { col.Width = Math.Max(col.MinimumWidth, c.Width); col.FillWeight = Math.Max(1, c.Width); col.HeaderText = c.OptionsColumn.ShowCaption ? c.Caption : ""; }
            finally { syncing = false; }
        }

        void BuildColumns()
        {
            int top = TopRowIndex;
            syncing = true;
            try
            {
                host.RowCount = 0;
                host.Columns.Clear();
                host.ReadOnly = !OptionsBehavior.Editable;
                host.RowHeadersVisible = OptionsView.ShowIndicator;
                host.ColumnHeadersVisible = OptionsView.ShowColumnHeaders;
                host.AllowUserToOrderColumns = OptionsCustomization.AllowColumnMoving;
                host.BorderStyle = BorderStyle == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
                host.ScrollBars = HorzScrollVisibility == ScrollVisibility.Never ? (VertScrollVisibility == ScrollVisibility.Never ? ScrollBars.None : ScrollBars.Vertical)
                    : VertScrollVisibility == ScrollVisibility.Never ? ScrollBars.Horizontal : ScrollBars.Both;
                bool h = OptionsView.ShowHorizontalLines != DefaultBoolean.False, v = OptionsView.ShowVerticalLines != DefaultBoolean.False;
                host.CellBorderStyle = h && v ? DataGridViewCellBorderStyle.Single : h ? DataGridViewCellBorderStyle.SingleHorizontal : v ? DataGridViewCellBorderStyle.SingleVertical : DataGridViewCellBorderStyle.None;
                ApplyLines();
                if (IsMaster) host.Columns.Add(new DataGridViewTextBoxColumn { Width = 18, AutoSizeMode = DataGridViewAutoSizeColumnMode.None, Resizable = DataGridViewTriState.False, ReadOnly = true, HeaderText = "" });
                host.AutoSizeColumnsMode = OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
                foreach (var c in VisibleColumns)
                {
                    var col = new DataGridViewTextBoxColumn
                    {
                        Tag = c, Name = c.Name, HeaderText = c.OptionsColumn.ShowCaption ? c.Caption : "", Width = Math.Max(c.Width, Math.Max(2, c.MinWidth)), MinimumWidth = Math.Max(2, c.MinWidth),
                        FillWeight = Math.Max(1, c.Width), SortMode = DataGridViewColumnSortMode.Programmatic,
                        ReadOnly = !c.OptionsColumn.AllowEdit || c.OptionsColumn.ReadOnly || c.UnboundType != UnboundColumnType.Bound,
                        Resizable = OptionsCustomization.AllowColumnResizing && c.OptionsColumn.AllowSize && !c.OptionsColumn.FixedWidth ? DataGridViewTriState.True : DataGridViewTriState.False,
                    };
                    if (c.OptionsColumn.FixedWidth) col.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    host.Columns.Add(col);
                }
                host.Visible = host.ColumnCount > 0;
            }
            finally { syncing = false; }
            ShowRows();
            if (top > 0) TopRowIndex = top;
        }

        int HandleAt(int visibleIndex) { return visibleIndex >= 0 && visibleIndex < visible.Count ? visible[visibleIndex] : GridControl.InvalidRowHandle; }
        GridColumn ColumnAt(int index) { return index >= 0 && index < host.ColumnCount ? host.Columns[index].Tag as GridColumn : null; }

        /// <summary>
        /// BestFitMaxRowCount is ignored. Each non-fixed column is measured over all of its cells,
        /// whereas DevExpress limits the rows it measures to that count when it is positive.
        /// </summary>
        public void BestFitColumns()
        {
            if (host == null) return;
            // A fixed-width column keeps its width; the others fit their cells.
            foreach (DataGridViewColumn c in host.Columns) { var gc = c.Tag as GridColumn; if (gc != null && !gc.OptionsColumn.FixedWidth) { host.AutoResizeColumn(c.Index, DataGridViewAutoSizeColumnMode.AllCells); gc.Width = c.Width; } }
        }

        public void ShowEditor() { if (host?.CurrentCell != null) host.BeginEdit(true); }
        public BaseEdit ActiveEditor { get { return host != null && host.IsCurrentCellInEditMode ? new CellEditor(host) : null; } }
        public bool IsNewItemRow(int rowHandle) { return rowHandle == GridControl.NewItemRowHandle; }

        void OnCellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            int h = HandleAt(e.RowIndex);
            if (e.RowIndex < 0 || e.Button != MouseButtons.Left) return;
            if (h < 0) { SetRowExpanded(h, !GetRowExpanded(h)); return; }
            var c = ColumnAt(e.ColumnIndex);
            if (c == null) { if (IsMaster) SetMasterRowExpanded(h, 0, !GetMasterRowExpanded(h)); return; }
            SetFocusedRow(h);
            if (!OptionsSelection.MultiSelect) return;
            bool ctrl = (Control.ModifierKeys & Keys.Control) != 0;
            if (CellMode)
            {
                bool was = IsSelected(h, c);
                if (!ctrl) selectedCells.Clear();
                if (ctrl && was) selectedCells.RemoveAll(x => x.RowHandle == h && x.Column == c); else selectedCells.Add(new GridCell(h, c));
            }
            else
            {
                if (!ctrl) selectedRows.Clear();
                if (ctrl && selectedRows.Contains(h)) selectedRows.Remove(h); else selectedRows.Add(h);
            }
            SelectionDone(CollectionChangeAction.Add, h);
        }

        /// <summary>Paints a data cell with the merged appearances, letting CustomDrawCell change them or draw the cell itself.</summary>
        void PaintCell(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex < 0) return;
            if (e.RowIndex < 0)
            {
                var hc = ColumnAt(e.ColumnIndex);
                var ha = new AppearanceObject();
                Appearance.HeaderPanel.CopySetValuesTo(ha);
                hc?.AppearanceHeader.CopySetValuesTo(ha);
                if (!ha.BackColor.IsEmpty) e.CellStyle.BackColor = ha.BackColor;
                if (!ha.ForeColor.IsEmpty) e.CellStyle.ForeColor = ha.ForeColor;
                if (ha.HasFont) e.CellStyle.Font = ha.Font;
                return;
            }
            int h = HandleAt(e.RowIndex);
            var column = ColumnAt(e.ColumnIndex);
            e.Handled = true;
            var a = new AppearanceObject { BackColor = host.DefaultCellStyle.BackColor, ForeColor = host.DefaultCellStyle.ForeColor, Font = host.Font };
            if (h < 0) { a.BackColor = SystemColors.ControlLight; Appearance.GroupRow.CopySetValuesTo(a); }
            else
            {
                Appearance.Row.CopySetValuesTo(a);
                if (OptionsView.EnableAppearanceEvenRow && e.RowIndex % 2 == 0) Appearance.EvenRow.CopySetValuesTo(a);
                if (OptionsView.EnableAppearanceOddRow && e.RowIndex % 2 == 1) Appearance.OddRow.CopySetValuesTo(a);
                column?.AppearanceCell.CopySetValuesTo(a);
                foreach (var f in FormatConditions)
                    if (f.Column != null && (f.ApplyToRow || f.Column == column) && f.Matches(GetRowCellValue(h, f.Column))) f.Appearance.CopySetValuesTo(a);
                if (column != null && IsSelected(h, column)) { a.BackColor = SystemColors.Highlight; a.ForeColor = SystemColors.HighlightText; Appearance.SelectedRow.CopySetValuesTo(a); }
                if (h == focused && OptionsSelection.EnableAppearanceFocusedRow) { if (!OptionsSelection.MultiSelect) { a.BackColor = SystemColors.Highlight; a.ForeColor = SystemColors.HighlightText; } Appearance.FocusedRow.CopySetValuesTo(a); }
                if (h == focused && column == FocusedColumn && OptionsSelection.EnableAppearanceFocusedCell) Appearance.FocusedCell.CopySetValuesTo(a);
            }
            using (var b = new SolidBrush(a.BackColor)) e.Graphics.FillRectangle(b, e.CellBounds);
            e.Paint(e.CellBounds, DataGridViewPaintParts.Border);
            if (h < 0) return;
            if (column == null)
            {
                if (IsMaster) TextRenderer.DrawText(e.Graphics, GetMasterRowExpanded(h) ? "\u2212" : "+", host.Font, e.CellBounds, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                return;
            }
            var value = e.Value;
            var args = new RowCellCustomDrawEventArgs(e.Graphics, e.CellBounds, a, h, column, value, DisplayText(h, column, value));
            CustomDrawCell?.Invoke(this, args);
            if (args.Handled) return;
            using (var format = a.GetStringFormat())
            using (var brush = new SolidBrush(a.ForeColor))
            {
                if (a.TextOptions.VAlignment == VertAlignment.Default) format.LineAlignment = StringAlignment.Center;
                var r = Rectangle.Inflate(e.CellBounds, -2, 0);
                e.Graphics.DrawString(args.DisplayText, a.Font, brush, r, format);
            }
        }

        void PaintGroupRow(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            int h = HandleAt(e.RowIndex);
            var g = GroupOf(h);
            if (g == null) return;
            var col = GroupColumns.First();
            var text = (g.Expanded ? "\u25BC " : "\u25B6 ") + col.Caption + ": " + DisplayText(h, col, g.Value);
            // Only Count summaries are drawn in group rows. Items of any other SummaryItemType,
            // such as Sum or Average, are skipped, though DevExpress shows them as well.
            foreach (var s in GroupSummary.Where(s => s.SummaryType == SummaryItemType.Count))
                text += " " + string.Format(string.IsNullOrEmpty(s.DisplayFormat) ? "(Count={0})" : s.DisplayFormat, g.Count);
            var a = new AppearanceObject { ForeColor = SystemColors.ControlText, Font = host.Font };
            Appearance.GroupRow.CopySetValuesTo(a);
            var bounds = new Rectangle(e.RowBounds.X + (host.RowHeadersVisible ? host.RowHeadersWidth : 0) + 4, e.RowBounds.Y, e.RowBounds.Width, e.RowBounds.Height);
            TextRenderer.DrawText(e.Graphics, text, a.Font, bounds, a.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }

        /// <summary>The editor of the cell being edited.</summary>
        class CellEditor : BaseEdit
        {
            readonly DataGridView grid;
            public CellEditor(DataGridView grid) { this.grid = grid; }
            internal override RepositoryItem CreateProperties() { return new RepositoryItemTextEdit(); }
            protected override void ShowValue() { }
            public override bool IsModified { get { return grid.IsCurrentCellDirty; } set { grid.NotifyCurrentCellDirty(value); } }
        }

        #endregion
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle { CellFocus, RowFocus, RowFullFocus, None }
    public enum GridMultiSelectMode { RowSelect, CellSelect }
    public enum DetailExpandButtonMode { Default, AlwaysEnabled, CheckAllDetails, CheckDefaultDetail }

    public delegate void RowCellClickEventHandler(object sender, RowCellClickEventArgs e);
    public class RowCellClickEventArgs : MouseEventArgs
    {
        public RowCellClickEventArgs(MouseEventArgs e, int rowHandle, Columns.GridColumn column, object cellValue) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        { RowHandle = rowHandle; Column = column; CellValue = cellValue; }
        public int RowHandle { get; }
        public Columns.GridColumn Column { get; }
        public object CellValue { get; }
    }

    public delegate void CustomMasterRowEventHandler(object sender, CustomMasterRowEventArgs e);
    public class CustomMasterRowEventArgs : EventArgs
    {
        /// <summary>
        /// The relation index is dropped, so these args have no RelationIndex as the DevExpress
        /// ones do.
        /// </summary>
        public CustomMasterRowEventArgs(int rowHandle, int relationIndex) { RowHandle = rowHandle; }
        public int RowHandle { get; }
    }

    public delegate void MasterRowCanExpandEventHandler(object sender, MasterRowCanExpandEventArgs e);
    public class MasterRowCanExpandEventArgs : CustomMasterRowEventArgs
    {
        public MasterRowCanExpandEventArgs(int rowHandle, int relationIndex) : base(rowHandle, relationIndex) { }
    }

    public delegate void InitNewRowEventHandler(object sender, InitNewRowEventArgs e);
    public class InitNewRowEventArgs : EventArgs
    {
        public InitNewRowEventArgs(int rowHandle) { RowHandle = rowHandle; }
        public int RowHandle { get; }
    }

    public class GridView : Base.ColumnView
    {
        // Opens or closes a master row's detail as a user's click does; callers reach it by reflection.
        void VisualSetMasterRowExpandedEx(int rowHandle, int relationIndex, bool expand) { SetMasterRowExpanded(rowHandle, relationIndex, expand); }
    }
}

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class GridBandOptions { public bool AllowMove { get; set; } = true; }

    public class GridBand
    {
        public string Caption { get; set; }
        public string Name { get; set; }
        public int Width { get; set; }
        public GridBandOptions OptionsBand { get; } = new GridBandOptions();
    }

    public class GridBandCollection : List<GridBand> { }

    public class AdvBandedGridView : Grid.GridView
    {
        /// <summary>
        /// Bands are only stored. The view draws its columns exactly as a GridView does, with no
        /// band header row above them.
        /// </summary>
        public GridBandCollection Bands { get; } = new GridBandCollection();
    }
}

namespace DevExpress.XtraGrid.Views.Layout
{
    public enum FocusRectStyle { Default, None }
    public enum CardsAlignment { Near, Center, Far }

    public class LayoutViewField : XtraLayout.LayoutControlItem
    {
        public int EditorPreferredWidth { get; set; }
    }

    public class LayoutViewCard : XtraLayout.LayoutControlGroup
    {
        public GroupElementLocation ExpandButtonLocation { get; set; }
        public bool GroupBordersVisible { get; set; } = true;
    }

    /// <summary>A card view; the stand-in lists its cards as rows of their fields.</summary>
    public class LayoutView : Base.ColumnView
    {
        /// <summary>
        /// These card settings, the template card and the hidden items are only stored and never
        /// read by the stub.
        /// </summary>
        public int CardHorzInterval { get; set; }
        public int CardVertInterval { get; set; }
        public Size CardMinSize { get; set; }
        public LayoutViewCard TemplateCard { get; set; }
        public List<XtraLayout.BaseLayoutItem> HiddenItems { get; } = new List<XtraLayout.BaseLayoutItem>();
    }
}
