// Stands in for DevExpress.XtraBars: a bar manager that turns its bars and items into Windows Forms tool
// strips and menus raising ItemClick, popup menus, and the alert control's small notification window.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }
    public enum BarItemLinkAlignment { Default, Left, Right }
    public enum BarLinkUserDefines { None, Caption, Glyph, PaintStyle, Width, KeyTip, LargeGlyph }
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }
    [Flags] public enum BarCanDockStyle { None = 0, Floating = 1, Left = 2, Top = 4, Right = 8, Bottom = 16, Standalone = 32, All = 63 }
    public enum MenuDrawMode { Default, SmallImagesText, LargeImagesText, LargeImagesTextRecent }
    public enum BarStaticItemSize { None, Content, Spring }
    public enum BarButtonStyle { Default, Check, DropDown, CheckDropDown }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
    /// <summary>
    /// ItemClickEventArgs carries only the item in this stub; DevExpress's ItemClickEventArgs also
    /// gives the Link that was clicked.
    /// </summary>
    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    public class BarShortcut
    {
        public BarShortcut(Keys key) { Key = key; }
        public Keys Key { get; }
    }

    [Serializable]
    public class BarManagerCategory
    {
        public string Name { get; set; }
        public Guid Guid { get; set; }
    }

    /// <summary>One entry of a bar or menu: its item, and whether a separator goes before it.</summary>
    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false) { }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, BarItemPaintStyle paintStyle) : this(item) { UserDefine = userDefine; PaintStyle = paintStyle; }
        /// <summary>
        /// The visible argument here, and caption, visible and mostRecentlyUsed in the next
        /// constructor, are dropped in this stub, so a link's own caption or visibility never
        /// shows; DevExpress's LinkPersistInfo keeps these settings for the link.
        /// </summary>
        public LinkPersistInfo(BarLinkUserDefines userDefine, bool beginGroup, BarItem item, bool visible) : this(item, beginGroup) { UserDefine = userDefine; }
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string caption, bool beginGroup, bool visible, bool mostRecentlyUsed, int width)
            : this(item, beginGroup) { UserDefine = userDefine; Width = width; }
        internal BarItem Item { get; }
        internal bool BeginGroup { get; }
        internal BarLinkUserDefines UserDefine { get; }
        internal BarItemPaintStyle PaintStyle { get; }
        internal int Width { get; }

        internal static IEnumerable<ToolStripItem> Build(IEnumerable<LinkPersistInfo> links, bool inMenu)
        {
            foreach (var l in links)
            {
                if (l?.Item == null) continue;
                if (l.BeginGroup) yield return new ToolStripSeparator();
                foreach (var t in l.Item.CreateLinks(inMenu, l)) yield return t;
            }
        }
    }

    public class BarItemAppearances
    {
        public AppearanceObject Normal { get; } = new AppearanceObject();
    }

    /// <summary>An item of bars and menus; each place it shows in is a ToolStripItem kept in step with it.</summary>
    public class BarItem : Component
    {
        internal readonly List<ToolStripItem> Links = new List<ToolStripItem>();
        string caption, hint;
        bool enabled = true;
        BarItemVisibility visibility;
        int imageIndex = -1, imageIndexDisabled = -1;
        SuperToolTip superTip;
        public BarItem() { ItemAppearance.Normal.Changed += (s, e) => UpdateLinks(); }
        internal BarManager Manager { get; set; }
        public int Id { get; set; }
        public string Name { get; set; } = string.Empty;
        public object Tag { get; set; }
        public Guid CategoryGuid { get; set; }
        public BarItemPaintStyle PaintStyle { get; set; }
        public BarItemLinkAlignment Alignment { get; set; }
        public BarShortcut ItemShortcut { get; set; }
        public BarItemAppearances ItemAppearance { get; } = new BarItemAppearances();
        public virtual string Caption { get { return caption; } set { caption = value; UpdateLinks(); } }
        public string Hint { get { return hint; } set { hint = value; UpdateLinks(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; UpdateLinks(); } }
        public BarItemVisibility Visibility { get { return visibility; } set { visibility = value; UpdateLinks(); } }
        public int ImageIndex { get { return imageIndex; } set { imageIndex = value; UpdateLinks(); } }
        public int ImageIndexDisabled { get { return imageIndexDisabled; } set { imageIndexDisabled = value; UpdateLinks(); } }
        public SuperToolTip SuperTip { get { return superTip; } set { superTip = value; UpdateLinks(); } }
        public bool IsDisposing { get; private set; }
        public event ItemClickEventHandler ItemClick;

        internal void PerformClick() { if (enabled) OnClick(); }
        internal virtual void OnClick() { ItemClick?.Invoke(this, new ItemClickEventArgs(this)); }

        internal virtual IEnumerable<ToolStripItem> CreateLinks(bool inMenu, LinkPersistInfo info)
        {
            ToolStripItem t = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
            t.Click += (s, e) => PerformClick();
            yield return Track(t, inMenu ? BarItemPaintStyle.CaptionGlyph : info.UserDefine == BarLinkUserDefines.PaintStyle ? info.PaintStyle : PaintStyle);
        }

        protected ToolStripItem Track(ToolStripItem t, BarItemPaintStyle style)
        {
            t.Tag = style;
            t.Disposed += (s, e) => Links.Remove(t);
            Links.Add(t);
            UpdateLink(t);
            return t;
        }

        /// <summary>Shows the item's current caption, image, state and tip on every place it is shown.</summary>
        protected void UpdateLinks()
        {
            foreach (var l in Links.ToArray())
            {
                var owner = l.Owner;
                if (owner != null && owner.IsHandleCreated && owner.InvokeRequired) owner.BeginInvoke((MethodInvoker)(() => UpdateLink(l)));
                else UpdateLink(l);
            }
        }

        internal virtual void UpdateLink(ToolStripItem l)
        {
            var style = (BarItemPaintStyle)l.Tag;
            // Only an ImageCollection gives images in this stub, so an ImageList set as Images
            // leaves every link without an image; DevExpress's BarManager takes an ImageList there
            // too.
            var images = Manager?.Images as ImageCollection;
            var image = images?[!enabled && imageIndexDisabled >= 0 ? imageIndexDisabled : imageIndex];
            // Mono places a right-aligned item by its width before the layout a new caption starts, and gives a
            // split button with a new caption a width without its arrow: a second layout places it within the bar.
            if (l.Text != Caption) { l.Text = Caption; l.Owner?.PerformLayout(); }
            l.Image = style == BarItemPaintStyle.Caption ? null : image;
            l.DisplayStyle = style == BarItemPaintStyle.Caption || image == null ? ToolStripItemDisplayStyle.Text
                : style == BarItemPaintStyle.Standard && !(l is ToolStripMenuItem) ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText;
            l.Enabled = enabled;
            ShowLink(l);
            l.ToolTipText = superTip != null ? superTip.Text : hint;
            l.Alignment = Alignment == BarItemLinkAlignment.Right ? ToolStripItemAlignment.Right : ToolStripItemAlignment.Left;
            if (ItemAppearance.Normal.HasFont) l.Font = ItemAppearance.Normal.Font;
            if (!ItemAppearance.Normal.ForeColor.IsEmpty) l.ForeColor = ItemAppearance.Normal.ForeColor;
            var menuItem = l as ToolStripMenuItem;
            if (menuItem != null && ItemShortcut != null && ItemShortcut.Key != Keys.None) menuItem.ShortcutKeys = ItemShortcut.Key;
        }

        /// <summary>Shows or hides a link by the item's visibility. A tool strip lays itself out again only for an
        /// item it shows, so one that it hid and that comes back has its bar laid out here, twice (Mono places the items
        /// after it by its width from before the first layout); Mono's Available leaves a
        /// hosted control as it was, so an editor's box goes and comes with its link.</summary>
        internal void ShowLink(ToolStripItem l)
        {
            bool available = visibility == BarItemVisibility.Always || visibility == BarItemVisibility.OnlyInRuntime;
            if (l.Available == available) return;
            l.Available = available;
            var host = l as ToolStripControlHost;
            if (host != null) host.Control.Visible = available;
            l.Owner?.PerformLayout();
            l.Owner?.PerformLayout();
        }

        public void Refresh() { foreach (var l in Links) l.Invalidate(); }

        protected override void Dispose(bool disposing)
        {
            IsDisposing = true;
            if (disposing) foreach (var l in Links.ToArray()) l.Dispose();
            base.Dispose(disposing);
        }
    }

    public class BarButtonItem : BarItem
    {
        public BarButtonStyle ButtonStyle { get; set; }
        public PopupMenu DropDownControl { get; set; }

        internal override IEnumerable<ToolStripItem> CreateLinks(bool inMenu, LinkPersistInfo info)
        {
            // Only DropDown with a DropDownControl gets a split button in this stub; Check and
            // CheckDropDown make plain buttons that never stay pressed, unlike DevExpress, where
            // those styles toggle the button's Down state.
            if (ButtonStyle != BarButtonStyle.DropDown || DropDownControl == null) return base.CreateLinks(inMenu, info);
            var t = new ToolStripSplitButton();
            t.ButtonClick += (s, e) => PerformClick();
            t.DropDownOpening += (s, e) => DropDownControl.Fill(t.DropDownItems);
            return new[] { Track(t, PaintStyle) };
        }
    }

    public class BarSubItem : BarItem
    {
        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();
        /// <summary>
        /// MenuDrawMode and ShowMenuCaption are only stored in this stub and change nothing, unlike
        /// DevExpress, where they set the menu's image size and show a caption at the menu's top.
        /// </summary>
        public MenuDrawMode MenuDrawMode { get; set; }
        public bool ShowMenuCaption { get; set; }

        internal override IEnumerable<ToolStripItem> CreateLinks(bool inMenu, LinkPersistInfo info)
        {
            ToolStripDropDownItem t = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
            t.DropDownItems.AddRange(XtraBars.LinkPersistInfo.Build(LinksPersistInfo, true).ToArray());
            yield return Track(t, inMenu ? BarItemPaintStyle.CaptionGlyph : PaintStyle);
        }
    }

    public class BarStaticItem : BarItem
    {
        public StringAlignment TextAlignment { get; set; }
        public BarStaticItemSize AutoSize { get; set; }
        public BorderStyles Border { get; set; }

        internal override IEnumerable<ToolStripItem> CreateLinks(bool inMenu, LinkPersistInfo info)
        {
            var t = new ToolStripStatusLabel { Spring = AutoSize == BarStaticItemSize.Spring, BorderSides = Border == BorderStyles.NoBorder ? ToolStripStatusLabelBorderSides.None : ToolStripStatusLabelBorderSides.All };
            t.TextAlign = TextAlignment == StringAlignment.Near ? ContentAlignment.MiddleLeft : TextAlignment == StringAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleCenter;
            t.Click += (s, e) => PerformClick();
            yield return Track(t, BarItemPaintStyle.Caption);
        }
    }

    public class BarCheckItem : BarItem
    {
        bool isChecked;
        public bool CloseSubMenuOnClick { get; set; } = true;
        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                UpdateLinks();
                CheckedChanged?.Invoke(this, new ItemClickEventArgs(this));
            }
        }
        public event ItemClickEventHandler CheckedChanged;
        internal override void OnClick() { Checked = !Checked; base.OnClick(); }

        internal override IEnumerable<ToolStripItem> CreateLinks(bool inMenu, LinkPersistInfo info)
        {
            foreach (var t in base.CreateLinks(inMenu, info))
            {
                var m = t as ToolStripMenuItem;
                if (m != null && !CloseSubMenuOnClick) m.DropDown.Closing += (s, e) => { if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked) e.Cancel = true; };
                yield return t;
            }
        }

        internal override void UpdateLink(ToolStripItem l)
        {
            base.UpdateLink(l);
            var m = l as ToolStripMenuItem;
            if (m != null) m.Checked = isChecked;
            var b = l as ToolStripButton;
            if (b != null) b.Checked = isChecked;
        }
    }

    /// <summary>An editor on a bar, made from its repository item; EditValue is kept in step with the editors shown.</summary>
    public class BarEditItem : BarItem
    {
        object editValue;
        readonly List<BaseEdit> editors = new List<BaseEdit>();
        public RepositoryItem Edit { get; set; }
        public int Width { get; set; } = 100;
        public bool CausesValidation { get; set; }
        public event EventHandler EditValueChanged;
        public object EditValue
        {
            get { return editValue; }
            set
            {
                if (Equals(editValue, value)) return;
                editValue = value;
                foreach (var e in editors) { e.Quiet = true; e.EditValue = value; e.Quiet = false; }
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal override IEnumerable<ToolStripItem> CreateLinks(bool inMenu, LinkPersistInfo info)
        {
            var editor = Edit?.CreateEditor();
            if (editor == null) yield break;
            if (!string.IsNullOrEmpty(Caption)) yield return Track(new ToolStripLabel(), BarItemPaintStyle.Caption);
            editor.Quiet = true;
            editor.EditValue = editValue;
            editor.Quiet = false;
            editor.Width = info.UserDefine == BarLinkUserDefines.Width && info.Width > 0 ? info.Width : Width;
            editor.EditValueChanged += (s, e) => EditValue = editor.EditValue;
            // Mono's tool strip keeps Tab from the form: (Shift+)Tab leaves the editor for the form's next control.
            editor.KeyDown += (s, e) =>
            {
                if (e.KeyCode != Keys.Tab || (e.Modifiers & ~Keys.Shift) != 0) return;
                var inner = editor.Controls.Cast<Control>().FirstOrDefault(c => c.ContainsFocus) ?? editor;
                e.Handled = editor.FindForm()?.SelectNextControl(inner, !e.Shift, true, true, true) == true;
            };
            editors.Add(editor);
            var host = new ToolStripControlHost(editor) { AutoSize = false, Width = editor.Width, Height = editor.Height };
            host.Disposed += (s, e) => editors.Remove(editor);
            yield return Track(host, BarItemPaintStyle.Caption);
        }

        internal override void UpdateLink(ToolStripItem l)
        {
            if (l is ToolStripControlHost) { l.Enabled = Enabled; ShowLink(l); }
            else base.UpdateLink(l);
        }
    }

    /// <summary>A menu listing the child windows of the manager's MDI form; picking one activates it.</summary>
    public class BarMdiChildrenListItem : BarItem
    {
        internal override IEnumerable<ToolStripItem> CreateLinks(bool inMenu, LinkPersistInfo info)
        {
            ToolStripDropDownItem t = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
            t.DropDownItems.Add(new ToolStripMenuItem());
            t.DropDownOpening += (s, e) =>
            {
                t.DropDownItems.Clear();
                var form = Manager?.Form?.FindForm();
                if (form == null) return;
                foreach (var child in form.MdiChildren)
                {
                    var c = child;
                    t.DropDownItems.Add(new ToolStripMenuItem(c.Text, null, (o, a) => c.Activate()) { Checked = c == form.ActiveMdiChild });
                }
            };
            yield return Track(t, inMenu ? BarItemPaintStyle.CaptionGlyph : PaintStyle);
        }
    }

    public class BarItems : Collection<BarItem>
    {
        readonly BarManager manager;
        internal BarItems(BarManager manager) { this.manager = manager; }
        public BarItem this[string name] { get { return this.FirstOrDefault(i => i.Name == name); } }
        public void AddRange(BarItem[] items) { foreach (var i in items) Add(i); }
        protected override void InsertItem(int index, BarItem item) { item.Manager = manager; base.InsertItem(index, item); }
    }

    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; } = true;
        public bool DrawDragBorder { get; set; } = true;
        public bool DrawSizeGrip { get; set; }
        public bool UseWholeRow { get; set; }
    }

    public class Bar
    {
        bool visible = true;
        internal ToolStrip Strip;
        public bool Visible { get { return visible; } set { visible = value; if (Strip != null) Strip.Visible = value; } }
        public string BarName { get; set; }
        public string Text { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; } = BarCanDockStyle.All;
        public BarOptions OptionsBar { get; } = new BarOptions();
        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();
    }

    /// <summary>The place at a form's edge where the manager docks its bars' tool strips.</summary>
    public class BarDockControl : Control
    {
        internal void Fit()
        {
            int size = Controls.Cast<Control>().Sum(c => Dock == DockStyle.Left || Dock == DockStyle.Right ? c.Width : c.Height);
            if (Dock == DockStyle.Left || Dock == DockStyle.Right) Width = size; else Height = size;
        }
    }

    public class BarAndDockingControllerPropertiesBar
    {
        public bool AllowLinkLighting { get; set; } = true;
    }

    public class BarAndDockingController : Component, ISupportInitialize
    {
        public BarAndDockingController() { }
        public BarAndDockingController(IContainer container) { container.Add(this); }
        public BarAndDockingControllerPropertiesBar PropertiesBar { get; } = new BarAndDockingControllerPropertiesBar();
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>Builds the bars of its form as tool strips at EndInit and runs the items' shortcuts.</summary>
    public class BarManager : Component, ISupportInitialize
    {
        public BarManager() { Items = new BarItems(this); }
        public BarManager(IContainer container) : this() { container.Add(this); }
        public List<Bar> Bars { get; } = new List<Bar>();
        public List<BarManagerCategory> Categories { get; } = new List<BarManagerCategory>();
        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
        public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();
        public BarItems Items { get; }
        public Control Form { get; set; }
        public object Images { get; set; }
        public Bar StatusBar { get; set; }
        public BarAndDockingController Controller { get; set; }
        public int MaxItemId { get; set; }
        /// <summary>
        /// These customization flags, ShowFullMenus and TransparentEditors are only stored in this
        /// stub and change nothing; in DevExpress they turn on run-time customization and change
        /// how menus and bar editors show.
        /// </summary>
        public bool AllowCustomization { get; set; } = true;
        public bool AllowQuickCustomization { get; set; } = true;
        public bool AllowMoveBarOnToolbar { get; set; } = true;
        public bool AllowShowToolbarsPopup { get; set; } = true;
        public bool ShowFullMenus { get; set; }
        public bool TransparentEditors { get; set; }

        public void BeginInit() { }
        public void EndInit()
        {
            var edges = new[] { DockStyle.Top, DockStyle.Bottom, DockStyle.Left, DockStyle.Right };
            for (int i = 0; i < DockControls.Count && i < edges.Length; i++)
                if (DockControls[i].Dock == DockStyle.None) DockControls[i].Dock = edges[i];
            foreach (var bar in Bars.OrderByDescending(b => b.DockRow).ThenBy(b => b.DockCol))
            {
                var dock = DockControls.FirstOrDefault(d => d.Dock.ToString() == bar.DockStyle.ToString());
                // In this stub a bar whose DockStyle names no dock control's edge, such as
                // Standalone or a floating bar, is left out altogether; DevExpress shows floating
                // bars in their own window and standalone bars in their own dock control.
                if (dock == null) continue;
                ToolStrip strip = bar == StatusBar ? new StatusStrip() : new ToolStrip { GripStyle = bar.OptionsBar.DrawDragBorder ? ToolStripGripStyle.Visible : ToolStripGripStyle.Hidden };
                strip.Text = bar.Text ?? bar.BarName;
                strip.Visible = bar.Visible;
                bar.Strip = strip;
                strip.Dock = dock.Dock == DockStyle.Left || dock.Dock == DockStyle.Right ? DockStyle.Left : DockStyle.Top;
                if (strip is StatusStrip) ((StatusStrip)strip).SizingGrip = bar.OptionsBar.DrawSizeGrip;
                strip.Items.AddRange(LinkPersistInfo.Build(bar.LinksPersistInfo, false).ToArray());
                dock.Controls.Add(strip);
                strip.SizeChanged += (s, e) => dock.Fit();
            }
            foreach (var d in DockControls) d.Fit();
            var form = Form as Form;
            if (form != null)
            {
                // Shortcuts are taken before the key reaches the form: a key an item runs raises no KeyDown.
                var filter = new ShortcutFilter(this, form);
                Application.AddMessageFilter(filter);
                form.Disposed += (s, e) => Application.RemoveMessageFilter(filter);
            }
        }

        internal bool RunShortcut(Keys key)
        {
            var item = Items.FirstOrDefault(i => i.ItemShortcut != null && i.ItemShortcut.Key == key && i.Enabled
                && (i.Visibility == BarItemVisibility.Always || i.Visibility == BarItemVisibility.OnlyInRuntime));
            if (item == null) return false;
            item.PerformClick();
            return true;
        }

        /// <summary>Runs the bar items' shortcuts for key presses in the manager's form.</summary>
        class ShortcutFilter : IMessageFilter
        {
            const int WM_KEYDOWN = 0x100, WM_SYSKEYDOWN = 0x104;
            readonly BarManager manager;
            readonly Form form;
            public ShortcutFilter(BarManager manager, Form form) { this.manager = manager; this.form = form; }
            public bool PreFilterMessage(ref Message m)
            {
                if (m.Msg != WM_KEYDOWN && m.Msg != WM_SYSKEYDOWN) return false;
                var target = Control.FromChildHandle(m.HWnd);
                if (target == null || (target != form && !form.Contains(target))) return false;
                return manager.RunShortcut((Keys)(m.WParam.ToInt64() & 0xFFFF) | Control.ModifierKeys);
            }
        }
    }

    /// <summary>A context menu of its links, rebuilt each time it pops up.</summary>
    public class PopupMenu : Component, ISupportInitialize
    {
        readonly ContextMenuStrip menu = new ContextMenuStrip();
        public PopupMenu() { }
        public PopupMenu(IContainer container) { container.Add(this); }
        public BarManager Manager { get; set; }
        public string Name { get; set; }
        public bool AllowRibbonQATMenu { get; set; }
        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();
        public event CancelEventHandler BeforePopup;

        internal bool Fill(ToolStripItemCollection items)
        {
            var e = new CancelEventArgs();
            BeforePopup?.Invoke(this, e);
            foreach (ToolStripItem old in items.Cast<ToolStripItem>().ToArray()) old.Dispose();
            items.Clear();
            if (e.Cancel) return false;
            items.AddRange(XtraBars.LinkPersistInfo.Build(LinksPersistInfo, true).ToArray());
            return true;
        }

        public void ShowPopup(Point screenPoint) { if (Fill(menu.Items)) menu.Show(screenPoint); }
        public void BeginInit() { }
        public void EndInit() { }
        protected override void Dispose(bool disposing) { if (disposing) menu.Dispose(); base.Dispose(disposing); }
    }
}

namespace DevExpress.XtraBars.Alerter
{
    public delegate void AlertFormEventHandler(object sender, AlertFormEventArgs e);
    public delegate void AlertClickEventHandler(object sender, AlertClickEventArgs e);

    public class AlertFormEventArgs : EventArgs
    {
        public AlertFormEventArgs(AlertForm form) { AlertForm = form; }
        public AlertForm AlertForm { get; }
    }

    public class AlertClickEventArgs : EventArgs
    {
        public AlertClickEventArgs(AlertInfo info, AlertForm form) { Info = info; AlertForm = form; }
        public AlertInfo Info { get; }
        public AlertForm AlertForm { get; }
    }

    public class AlertInfo
    {
        public AlertInfo(string caption, string text, string hotTrackedText, Image image, object tag)
        { Caption = caption; Text = text; HotTrackedText = hotTrackedText; Image = image; Tag = tag; }
        public string Caption { get; }
        public string Text { get; }
        internal string HotTrackedText { get; }
        public Image Image { get; }
        public object Tag { get; }
    }

    public class AlertButton
    {
        internal readonly CheckBox Box;
        internal AlertButton(string text, bool toggle) { Box = new CheckBox { Text = text, Appearance = Appearance.Button, AutoCheck = toggle, Size = new Size(20, 20), FlatStyle = FlatStyle.Flat, TextAlign = ContentAlignment.MiddleCenter }; }
        public bool Down { get { return Box.Checked; } }
    }

    /// <summary>The small window an alert shows in the screen's lower right corner: image, caption, text, a close and a pin button.</summary>
    public class AlertForm : Form
    {
        internal AlertForm(AlertInfo info)
        {
            AlertInfo = info;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            BackColor = SystemColors.Info;
            Size = new Size(300, 90);
            Buttons = new[] { new AlertButton("x", false), new AlertButton("\u2022", true) };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Right, FlowDirection = FlowDirection.TopDown, Width = 24 };
            buttons.Controls.AddRange(Buttons.Select(b => (Control)b.Box).ToArray());
            Buttons[0].Box.Click += (s, e) => Close();
            var text = new Label { Dock = DockStyle.Fill, Text = info.Text, Cursor = Cursors.Hand, AutoSize = false, Padding = new Padding(4) };
            var caption = new Label { Dock = DockStyle.Top, Text = info.Caption, Font = new Font(Font, FontStyle.Bold), Height = 20, Padding = new Padding(4, 4, 4, 0) };
            var picture = new PictureBox { Dock = DockStyle.Left, Image = info.Image, Width = info.Image == null ? 0 : 40, SizeMode = PictureBoxSizeMode.CenterImage };
            text.MouseEnter += (s, e) => { if (!string.IsNullOrEmpty(info.HotTrackedText)) text.Font = new Font(Font, FontStyle.Underline); };
            text.MouseLeave += (s, e) => text.Font = Font;
            text.Click += (s, e) => Clicked?.Invoke(this, EventArgs.Empty);
            Controls.AddRange(new Control[] { text, caption, picture, buttons });
        }
        public AlertInfo AlertInfo { get; }
        public AlertButton[] Buttons { get; }
        public double OpacityLevel { get { return Opacity; } set { Opacity = value; } }
        internal event EventHandler Clicked;
    }

    /// <summary>Shows an <see cref="AlertForm"/> per call, closing it after AutoFormDelay unless it is pinned.</summary>
    public class AlertControl : Component
    {
        public AlertControl() { }
        public AlertControl(IContainer container) { container.Add(this); }
        public int AutoFormDelay { get; set; } = 7000;
        public event AlertClickEventHandler AlertClick;
        public event AlertFormEventHandler BeforeFormShow;

        public void Show(Form owner, string caption, string text, string hotTrackedText, Image image, object tag)
        {
            var form = new AlertForm(new AlertInfo(caption, text, hotTrackedText, image, tag));
            form.Clicked += (s, e) => AlertClick?.Invoke(this, new AlertClickEventArgs(form.AlertInfo, form));
            BeforeFormShow?.Invoke(this, new AlertFormEventArgs(form));
            var area = Screen.FromControl(owner ?? (Control)form).WorkingArea;
            // Every alert window goes to the same corner spot and appears at once, so a second
            // alert covers the first; DevExpress stacks the open alert windows and by default
            // fades them in.
            form.Location = new Point(area.Right - form.Width - 8, area.Bottom - form.Height - 8);
            var timer = new Timer { Interval = Math.Max(1, AutoFormDelay) };
            timer.Tick += (s, e) => { if (!form.Buttons[1].Down) { timer.Dispose(); form.Close(); } };
            form.FormClosed += (s, e) => { timer.Dispose(); form.Dispose(); };
            form.Show();
            timer.Start();
        }
    }
}
