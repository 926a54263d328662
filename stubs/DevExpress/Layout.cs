// Stands in for DevExpress.XtraLayout (a layout control placing its items' controls and labels at the
// items' positions) and DevExpress.XtraNavBar (a navigation bar of groups of links), on Windows Forms.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout.Utils
{
    public enum LayoutVisibility { Always, Never, OnlyInCustomization, OnlyInRuntime }

    public class Padding
    {
        public Padding(int left, int right, int top, int bottom) { Left = left; Right = right; Top = top; Bottom = bottom; }
        public int Left { get; }
        public int Right { get; }
        public int Top { get; }
        public int Bottom { get; }
    }
}

namespace DevExpress.XtraLayout
{
    public enum SizeConstraintsType { Default, SupportHorzAlignment, Custom }

    public class OptionsToolTip
    {
        string toolTip;
        internal event EventHandler Changed;
        public string ToolTip { get { return toolTip; } set { toolTip = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public ToolTipIconType ToolTipIconType { get; set; }
        public string IconToolTipTitle { get; set; }
        public ToolTipIconType IconToolTipIconType { get; set; }
    }

    public class OptionsItemText { public int TextToControlDistance { get; set; } }

    /// <summary>An item of a layout, placed at its Location with its Size inside its group.</summary>
    public abstract class BaseLayoutItem : ISupportInitialize
    {
        string text;
        LayoutVisibility visibility;
        internal LayoutControl Owner;
        protected BaseLayoutItem()
        {
            AppearanceItemCaption.Changed += (s, e) => Update();
            OptionsToolTip.Changed += (s, e) => Update();
        }
        public string Name { get; set; }
        public string Text { get { return text; } set { text = value; Update(); } }
        public string CustomizationFormText { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public Size MinSize { get; set; }
        public Size MaxSize { get; set; }
        public SizeConstraintsType SizeConstraintsType { get; set; }
        public Size TextSize { get; set; }
        public bool TextVisible { get; set; } = true;
        public int TextToControlDistance { get; set; }
        public Locations TextLocation { get; set; }
        public Utils.Padding Padding { get; set; }
        public bool AllowHotTrack { get; set; }
        public LayoutVisibility Visibility { get { return visibility; } set { visibility = value; Update(); } }
        public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject();
        public OptionsToolTip OptionsToolTip { get; } = new OptionsToolTip();
        public event EventHandler Click;
        internal bool Shown { get { return visibility == LayoutVisibility.Always || visibility == LayoutVisibility.OnlyInRuntime; } }
        internal void RaiseClick() { Click?.Invoke(this, EventArgs.Empty); }
        /// <summary>Puts the item's controls at its place, offset by its group's origin.</summary>
        internal virtual void Place(LayoutControl owner, Point origin, bool shown) { Owner = owner; }
        void Update() { Owner?.Arrange(); }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>Places a control (with its caption to the left when TextVisible).</summary>
    public class LayoutControlItem : BaseLayoutItem
    {
        Label caption;
        public Control Control { get; set; }
        public ContentAlignment ControlAlignment { get; set; }
        public ContentAlignment ImageAlignment { get; set; }
        internal override void Place(LayoutControl owner, Point origin, bool shown)
        {
            base.Place(owner, origin, shown);
            var r = new Rectangle(origin + (Size)Location, Size);
            bool hasText = TextVisible && !string.IsNullOrEmpty(Text);
            if (hasText && caption == null) { caption = new Label { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft }; owner.Controls.Add(caption); }
            if (caption != null)
            {
                caption.Visible = shown && hasText;
                caption.Text = Text;
                caption.Bounds = new Rectangle(r.X, r.Y, TextSize.Width, r.Height);
            }
            if (hasText) { int w = TextSize.Width + TextToControlDistance; r.X += w; r.Width -= w; }
            if (Control == null) return;
            if (Control.Parent != owner) owner.Controls.Add(Control);
            Control.Bounds = r;
            Control.Visible = shown;
        }
    }

    /// <summary>A label showing the item's Text, appearance and tool tip; clicking it raises the item's Click.</summary>
    public class SimpleLabelItem : BaseLayoutItem
    {
        Label label;
        internal override void Place(LayoutControl owner, Point origin, bool shown)
        {
            base.Place(owner, origin, shown);
            if (label == null)
            {
                label = new Label { AutoSize = false, AutoEllipsis = true };
                label.Click += (s, e) => RaiseClick();
                owner.Controls.Add(label);
            }
            label.Bounds = new Rectangle(origin + (Size)Location, Size);
            label.Text = Text;
            label.Visible = shown;
            label.TextAlign = AppearanceItemCaption.TextOptions.HAlignment == HorzAlignment.Default ? ContentAlignment.MiddleLeft : AppearanceItemCaption.ContentAlignment;
            label.ForeColor = AppearanceItemCaption.ForeColor.IsEmpty ? owner.ForeColor : AppearanceItemCaption.ForeColor;
            label.BackColor = AppearanceItemCaption.BackColor.IsEmpty ? Color.Transparent : AppearanceItemCaption.BackColor;
            label.Font = AppearanceItemCaption.HasFont ? AppearanceItemCaption.Font : owner.Font;
            owner.Tips.SetToolTip(label, OptionsToolTip.ToolTip);
        }
    }

    public class EmptySpaceItem : BaseLayoutItem { }

    /// <summary>A thin etched line.</summary>
    public class SimpleSeparator : BaseLayoutItem
    {
        Label line;
        internal override void Place(LayoutControl owner, Point origin, bool shown)
        {
            base.Place(owner, origin, shown);
            if (line == null) { line = new Label { BorderStyle = BorderStyle.Fixed3D, AutoSize = false }; owner.Controls.Add(line); }
            var r = new Rectangle(origin + (Size)Location, Size);
            line.Bounds = r.Width >= r.Height ? new Rectangle(r.X, r.Y + r.Height / 2 - 1, r.Width, 2) : new Rectangle(r.X + r.Width / 2 - 1, r.Y, 2, r.Height);
            line.Visible = shown;
        }
    }

    public class LayoutItems : Collection<BaseLayoutItem>
    {
        public void AddRange(BaseLayoutItem[] items) { foreach (var i in items) Add(i); }
    }

    /// <summary>A group of items, placed relative to the group's Location.</summary>
    public class LayoutControlGroup : BaseLayoutItem
    {
        public LayoutItems Items { get; } = new LayoutItems();
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public OptionsItemText OptionsItemText { get; } = new OptionsItemText();
        internal override void Place(LayoutControl owner, Point origin, bool shown)
        {
            base.Place(owner, origin, shown);
            var inner = origin + (Size)Location + new Size(Padding?.Left ?? 0, Padding?.Top ?? 0);
            foreach (var i in Items) i.Place(owner, inner, shown && i.Shown);
        }
    }

    public class OptionsCustomizationForm { public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; } }

    /// <summary>Lays out the items of its Root group, again whenever an item changes.</summary>
    public class LayoutControl : Control, ISupportInitialize
    {
        bool initializing;
        internal readonly ToolTip Tips = new ToolTip();
        public LayoutControlGroup Root { get; set; }
        /// <summary>
        /// AllowCustomizationMenu is only stored in this stub, which has no right-click
        /// customization menu, unlike DevExpress, whose layout control offers that menu at run time
        /// when the property is true.
        /// </summary>
        public bool AllowCustomizationMenu { get; set; } = true;
        public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();
        internal void Arrange()
        {
            if (initializing || Root == null) return;
            SuspendLayout();
            Root.Place(this, Point.Empty, Root.Shown);
            ResumeLayout();
        }
        public void BeginInit() { initializing = true; }
        public void EndInit() { initializing = false; Arrange(); }
        protected override void Dispose(bool disposing) { if (disposing) Tips.Dispose(); base.Dispose(disposing); }
    }
}

namespace DevExpress.XtraNavBar
{
    public enum NavBarViewKind { Default, ExplorerBar, SideBar, NavigationPane }
    [Flags] public enum NavBarDragDrop { None = 0, Default = 1, AllowDrag = 2, AllowDrop = 4, AllowOuterDrop = 8 }

    public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);
    public class NavBarLinkEventArgs : EventArgs
    {
        public NavBarLinkEventArgs(NavBarItemLink link) { Link = link; }
        public NavBarItemLink Link { get; }
    }

    public class NavBarItem
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public int SmallImageIndex { get; set; } = -1;
        public bool Visible { get; set; } = true;
    }

    public class NavBarItemLink
    {
        public NavBarItemLink(NavBarItem item) { Item = item; }
        public NavBarItem Item { get; }
        public NavBarGroup Group { get; internal set; }
    }

    public class NavBarItemLinkCollection : Collection<NavBarItemLink>
    {
        readonly NavBarGroup group;
        internal NavBarItemLinkCollection(NavBarGroup group) { this.group = group; }
        public void AddRange(NavBarItemLink[] links) { foreach (var l in links) Add(l); }
        protected override void InsertItem(int index, NavBarItemLink item) { item.Group = group; base.InsertItem(index, item); }
    }

    public class NavBarGroup
    {
        int selected = -1;
        internal NavBarControl Owner;
        public NavBarGroup() { ItemLinks = new NavBarItemLinkCollection(this); }
        public string Name { get; set; }
        public string Caption { get; set; }
        public bool Expanded { get; set; }
        public bool NavigationPaneVisible { get; set; } = true;
        public NavBarItemLinkCollection ItemLinks { get; }
        public int SelectedLinkIndex { get { return selected; } set { selected = value; Owner?.ShowSelection(); } }
        public NavBarItemLink SelectedLink { get { return selected >= 0 && selected < ItemLinks.Count ? ItemLinks[selected] : null; } set { SelectedLinkIndex = ItemLinks.IndexOf(value); } }
    }

    public class NavBarAppearances
    {
        public AppearanceObject GroupHeader { get; } = new AppearanceObject();
        public AppearanceObject GroupHeaderActive { get; } = new AppearanceObject();
        public AppearanceObject GroupHeaderHotTracked { get; } = new AppearanceObject();
        public AppearanceObject GroupHeaderPressed { get; } = new AppearanceObject();
        public AppearanceObject Item { get; } = new AppearanceObject();
        public AppearanceObject ItemHotTracked { get; } = new AppearanceObject();
        public AppearanceObject ItemPressed { get; } = new AppearanceObject();
    }

    public class OptionsNavPane
    {
        public int ExpandedWidth { get; set; }
        public bool ShowExpandButton { get; set; } = true;
        public bool ShowOverflowPanel { get; set; } = true;
        public bool ShowSplitter { get; set; } = true;
    }

    /// <summary>Lists each group's caption and its links; pressing a link raises LinkPressed and, if SelectLinkOnPress, selects it.</summary>
    public class NavBarControl : FlowLayoutPanel, ISupportInitialize
    {
        readonly Dictionary<NavBarItemLink, Label> labels = new Dictionary<NavBarItemLink, Label>();
        public NavBarControl() { FlowDirection = FlowDirection.TopDown; WrapContents = false; AutoScroll = true; }
        public NavBarGroup ActiveGroup { get; set; }
        public bool AllowSelectedLink { get; set; }
        public bool SelectLinkOnPress { get; set; } = true;
        public bool StoreDefaultPaintStyleName { get; set; }
        public string ContentButtonHint { get; set; }
        public NavBarDragDrop DragDropFlags { get; set; }
        /// <summary>
        /// PaintStyleKind, DragDropFlags, ActiveGroup and OptionsNavPane are only stored in this
        /// stub, and every group is drawn as the same flat top-down list whatever the view kind,
        /// unlike DevExpress, which draws each view kind differently and honours those options.
        /// </summary>
        public NavBarViewKind PaintStyleKind { get; set; }
        public object SmallImages { get; set; }
        public NavBarAppearances Appearance { get; } = new NavBarAppearances();
        public OptionsNavPane OptionsNavPane { get; } = new OptionsNavPane();
        /// <summary>
        /// Groups and Items are plain lists in this stub, so groups or links added after EndInit
        /// stay off screen until EndInit runs again, unlike DevExpress, whose collections refresh
        /// the control as they change.
        /// </summary>
        public List<NavBarGroup> Groups { get; } = new List<NavBarGroup>();
        public List<NavBarItem> Items { get; } = new List<NavBarItem>();
        public event NavBarLinkEventHandler LinkPressed;

        public void BeginInit() { }
        public void EndInit()
        {
            Controls.Clear();
            labels.Clear();
            foreach (var g in Groups)
            {
                g.Owner = this;
                Controls.Add(new Label { Text = g.Caption, AutoSize = true, Font = Appearance.GroupHeader.HasFont ? Appearance.GroupHeader.Font : new Font(Font, FontStyle.Bold), Margin = new System.Windows.Forms.Padding(3, 6, 3, 3) });
                // A group's links are listed whether or not the group is Expanded, and its header
                // label cannot be clicked to collapse it, unlike the DevExpress Explorer-bar view,
                // where a collapsed group hides its links.
                foreach (var link in g.ItemLinks.Where(l => l.Item.Visible))
                {
                    var l = new Label { Text = link.Item.Caption, AutoSize = true, Cursor = Cursors.Hand, ImageAlign = ContentAlignment.MiddleLeft, Padding = new System.Windows.Forms.Padding(18, 2, 2, 2) };
                    l.Image = (SmallImages as ImageCollection)?[link.Item.SmallImageIndex];
                    var pressed = link;
                    l.Click += (s, e) =>
                    {
                        LinkPressed?.Invoke(this, new NavBarLinkEventArgs(pressed));
                        if (SelectLinkOnPress) pressed.Group.SelectedLink = pressed;
                    };
                    labels[link] = l;
                    Controls.Add(l);
                }
            }
            ShowSelection();
        }

        internal void ShowSelection()
        {
            foreach (var p in labels)
            {
                bool selected = AllowSelectedLink && p.Key.Group.SelectedLink == p.Key;
                p.Value.Font = new Font(Appearance.Item.HasFont ? Appearance.Item.Font : Font, selected ? FontStyle.Bold : FontStyle.Regular);
                p.Value.ForeColor = selected && !Appearance.ItemPressed.ForeColor.IsEmpty ? Appearance.ItemPressed.ForeColor : ForeColor;
            }
        }
    }
}
