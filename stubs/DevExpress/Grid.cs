// Stands in for DevExpress.XtraGrid: the grid control that shows its main view (and the detail view of an
// expanded master row), its level tree, columns, sorting, format conditions and group summaries.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }
    public enum FormatConditionEnum { None, Equal, NotEqual, Between, NotBetween, Less, Greater, GreaterOrEqual, LessOrEqual, Expression }

    public delegate void ViewOperationEventHandler(object sender, ViewOperationEventArgs e);
    public class ViewOperationEventArgs : EventArgs
    {
        public ViewOperationEventArgs(BaseView view) { View = view; }
        public BaseView View { get; }
    }

    /// <summary>Gives a cell (or its whole row) an appearance when the column's value meets the condition.</summary>
    public class StyleFormatCondition
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public FormatConditionEnum Condition { get; set; }
        public GridColumn Column { get; set; }
        public object Value1 { get; set; }
        public bool ApplyToRow { get; set; }

        /// <summary>
        /// Only Equal and Less are evaluated in this stub, and every other condition, including
        /// Between, Greater and Expression, gives false, unlike DevExpress, which applies each
        /// condition type.
        /// </summary>
        internal bool Matches(object value)
        {
            if (value == null || value == DBNull.Value || Value1 == null) return false;
            int c;
            decimal a, b;
            if (decimal.TryParse(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out a)
                && decimal.TryParse(Convert.ToString(Value1, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out b))
                c = a.CompareTo(b);
            else c = string.Compare(Convert.ToString(value), Convert.ToString(Value1), StringComparison.CurrentCulture);
            return Condition == FormatConditionEnum.Equal ? c == 0 : Condition == FormatConditionEnum.Less && c < 0;
        }
    }

    public class GridSummaryItem
    {
        internal SummaryItemType SummaryType;
        internal string DisplayFormat;
    }

    /// <summary>A summary shown in each group row; the stand-in counts the group's rows.</summary>
    public class GridGroupSummaryItem : GridSummaryItem
    {
        /// <summary>
        /// The fieldName and showInGroupColumnFooter arguments are ignored in this stub, unlike
        /// DevExpress, which computes the summary over the named field and can show it under the
        /// given column.
        /// </summary>
        public GridGroupSummaryItem(SummaryItemType summaryType, string fieldName, GridColumn showInGroupColumnFooter, string displayFormat)
        { SummaryType = summaryType; DisplayFormat = displayFormat; }
    }

    public class GridLevelNodeCollection : Collection<GridLevelNode>
    {
        public void AddRange(GridLevelNode[] nodes) { foreach (var n in nodes) Add(n); }
    }

    public class GridLevelNode
    {
        public BaseView LevelTemplate { get; set; }
        public string RelationName { get; set; }
        public GridLevelNodeCollection Nodes { get; } = new GridLevelNodeCollection();
    }

    public class NavigatorButton { public bool Visible { get; set; } = true; }

    public class NavigatorButtons
    {
        public NavigatorButton Append { get; } = new NavigatorButton();
        public NavigatorButton CancelEdit { get; } = new NavigatorButton();
        public NavigatorButton Edit { get; } = new NavigatorButton();
        public NavigatorButton EndEdit { get; } = new NavigatorButton();
        public NavigatorButton Next { get; } = new NavigatorButton();
        public NavigatorButton Prev { get; } = new NavigatorButton();
        public NavigatorButton Remove { get; } = new NavigatorButton();
    }

    public class ControlNavigator { public NavigatorButtons Buttons { get; } = new NavigatorButtons(); }

    public class ViewCollection : Collection<BaseView>
    {
        public void AddRange(BaseView[] views) { foreach (var v in views) Add(v); }
    }

    /// <summary>Shows its MainView filling it, and below it the detail view of the master row the user expanded.</summary>
    public class GridControl : Control, ISupportInitialize
    {
        public const int InvalidRowHandle = int.MinValue;
        internal const int NewItemRowHandle = int.MinValue + 1;
        readonly Splitter splitter = new Splitter { Dock = DockStyle.Bottom, Visible = false };
        object dataSource;
        BaseView mainView, focusedView;
        public GridControl() { Controls.Add(splitter); }
        public GridLevelNode LevelTree { get; } = new GridLevelNode();
        public ViewCollection ViewCollection { get; } = new ViewCollection();
        public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();
        public ControlNavigator EmbeddedNavigator { get; } = new ControlNavigator();
        /// <summary>The views on show: the main view first, then the open detail view.</summary>
        public List<BaseView> Views { get; } = new List<BaseView>();
        public event ViewOperationEventHandler ViewRegistered;
        public BaseView FocusedView { get { return focusedView ?? mainView; } internal set { focusedView = value; } }

        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; (mainView as ColumnView)?.SetDataSource(value); }
        }

        public BaseView MainView
        {
            get { return mainView; }
            set
            {
                if (mainView != null) { Controls.Remove(mainView.Host); Views.Remove(mainView); }
                mainView = value;
                if (value == null) return;
                value.GridControl = this;
                Views.Insert(0, value);
                var host = value.Host;
                host.Dock = DockStyle.Fill;
                Controls.Add(host);
                host.BringToFront();
                (value as ColumnView)?.SetDataSource(dataSource);
            }
        }

        internal void ShowDetail(ColumnView detail, int height)
        {
            detail.GridControl = this;
            Views.Add(detail);
            var host = detail.Host;
            host.Dock = DockStyle.Bottom;
            host.Height = Math.Max(60, Math.Min(height, Height / 2));
            Controls.Add(host);
            splitter.Visible = true;
            Controls.SetChildIndex(splitter, Controls.GetChildIndex(host));
            mainView?.Host.BringToFront();
            ViewRegistered?.Invoke(this, new ViewOperationEventArgs(detail));
        }

        internal void HideDetail(ColumnView detail)
        {
            Views.Remove(detail);
            if (detail.Host.ContainsFocus) mainView?.Host.Focus(); // a removed host keeping the focus would keep the keys from the form
            Controls.Remove(detail.Host);
            splitter.Visible = Views.Count > 1;
            if (focusedView == detail) focusedView = null;
        }

        /// <summary>
        /// BeginInit does nothing in this stub, unlike DevExpress, which holds back updates to the
        /// grid until EndInit.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { (mainView as ColumnView)?.RefreshData(); }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool FixedWidth { get; set; }
        public bool ReadOnly { get; set; }
        public bool ShowCaption { get; set; } = true;
    }

    /// <summary>A column of a view: the field it shows (or an unbound value), its place, width, format and sorting.</summary>
    public class GridColumn
    {
        string caption;
        bool visible;
        int visibleIndex = -1, width = 75, groupIndex = -1;
        internal ColumnView View;
        public string Name { get; set; }
        public string FieldName { get; set; }
        public string Caption { get { return caption ?? FieldName; } set { caption = value; View?.ColumnLookChanged(this); } }
        public bool Visible { get { return visible; } set { visible = value; if (value && visibleIndex < 0) visibleIndex = View?.Columns.Max(c => c.visibleIndex) + 1 ?? 0; if (!value) visibleIndex = -1; Changed(); } }
        public int VisibleIndex { get { return visibleIndex; } set { visibleIndex = value; visible = value >= 0; Changed(); } }
        public int Width { get { return width; } set { width = value; View?.ColumnLookChanged(this); } }
        public int MinWidth { get; set; }
        public UnboundColumnType UnboundType { get; set; }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public ColumnSortMode SortMode { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public int ColumnHandle { get { return View == null ? -1 : View.Columns.IndexOf(this); } }
        public ColumnSortOrder SortOrder
        {
            get { return View?.SortInfo.FirstOrDefault(s => s.Column == this)?.SortOrder ?? ColumnSortOrder.None; }
            set
            {
                if (View == null || value == SortOrder) return;
                foreach (var s in View.SortInfo.Where(s => s.Column == this).ToList()) View.SortInfo.Remove(s);
                if (value != ColumnSortOrder.None) View.SortInfo.Add(new GridColumnSortInfo(this, value));
            }
        }
        public int GroupIndex { get { return groupIndex; } set { groupIndex = value; Changed(); View?.RefreshData(); } }
        public void Group() { if (groupIndex < 0) GroupIndex = View == null ? 0 : View.Columns.Max(c => c.groupIndex) + 1; }
        public void UnGroup() { if (groupIndex >= 0) GroupIndex = -1; }
        public override string ToString() { return Caption; }
        void Changed() { View?.ColumnsChanged(); }
    }

    public class LayoutViewColumn : GridColumn
    {
        public Views.Layout.LayoutViewField LayoutViewField { get; set; }
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        readonly ColumnView view;
        public GridColumnCollection(ColumnView view) { this.view = view; }
        public GridColumn this[string fieldName] { get { return this.FirstOrDefault(c => c.FieldName == fieldName); } }
        public void AddRange(GridColumn[] columns) { foreach (var c in columns) Add(c); }
        bool Owns { get { return view.Columns == this; } }
        protected override void InsertItem(int index, GridColumn item) { base.InsertItem(index, item); if (Owns) { item.View = view; view.ColumnsChanged(); } }
        protected override void RemoveItem(int index) { if (Owns) this[index].View = null; base.RemoveItem(index); if (Owns) view.ColumnsChanged(); }
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder) { Column = column; SortOrder = sortOrder; }
        public GridColumn Column { get; }
        public ColumnSortOrder SortOrder { get; }
    }

    public class GridColumnSortInfoCollection : Collection<GridColumnSortInfo>
    {
        readonly ColumnView view;
        internal GridColumnSortInfoCollection(ColumnView view) { this.view = view; }
        public void AddRange(GridColumnSortInfo[] infos) { foreach (var i in infos) base.InsertItem(Count, i); view.RefreshData(); }
        protected override void InsertItem(int index, GridColumnSortInfo item) { base.InsertItem(index, item); view.RefreshData(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); view.RefreshData(); }
        protected override void ClearItems() { base.ClearItems(); view.RefreshData(); }
    }
}
