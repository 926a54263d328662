// Stands in for DevExpress.XtraEditors: forms, labels, buttons, panels and the editors, each built on
// a plain Windows Forms control, holding an EditValue and raising its change events.
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Editors derived from BaseEdit keep their value in EditValue. Setting it shows the value in
    /// the hosted inner control; during that step a flag makes the control's own change events fall
    /// through SetValueFromUser unheeded. It then raises EditValueChanged and, unless Quiet is set,
    /// the repository item's matching event. Edits by the user come back through SetValueFromUser,
    /// which also sets IsModified. The inner control fills the editor and takes over its focus, tab
    /// stop and key events, and repository appearance changes are copied onto the editor and its
    /// child controls.
    /// </summary>
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
    public enum ImageLocation { Default, TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight }
    public enum SplitPanelVisibility { Both, Panel1, Panel2 }

    public class XtraForm : Form
    {
        public XtraForm() { Appearance.Bind(this); }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        // Mono gives a form without control box a caption once its text is set, out of the client area set before.
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); if (!ControlBox && !IsHandleCreated) SetClientSizeCore(ClientSize.Width, ClientSize.Height); }
    }

    public class XtraUserControl : UserControl
    {
        public XtraUserControl() { Appearance.Bind(this); }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public static class XtraMessageBox
    {
        /// <summary>
        /// This stub hands the call to the standard Windows Forms message box, whereas DevExpress
        /// shows its own skinned dialog.
        /// </summary>
        public static DialogResult Show(string text, string caption = "", MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.None, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1)
        { return MessageBox.Show(text, caption, buttons, icon, defaultButton); }
        public static DialogResult Show(IWin32Window owner, string text, string caption = "", MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.None, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1)
        { return MessageBox.Show(owner, text, caption, buttons, icon, defaultButton); }
    }

    /// <summary>A control with a tool tip shown through a <see cref="ToolTipController"/>.</summary>
    public class BaseControl : Control
    {
        string toolTip;
        public BaseControl() { SetStyle(ControlStyles.SupportsTransparentBackColor, true); }
        ToolTipController controller;
        public string ToolTip { get { return toolTip; } set { toolTip = value; Tips.SetToolTip(this, value); } }
        public ToolTipController ToolTipController { get { return controller; } set { controller = value; Tips.SetToolTip(this, toolTip); } }
        /// <summary>
        /// This stub only stores the value and nothing reads it, whereas a DevExpress style
        /// controller supplies the control's appearance settings.
        /// </summary>
        public object StyleController { get; set; }
        ToolTipController Tips { get { return controller ?? ToolTipController.Default; } }
    }

    public class LabelControl : Label
    {
        string toolTip;
        LabelAutoSizeMode autoSizeMode;
        public LabelControl()
        {
            AutoSize = true;
            Appearance.Bind(this);
            Appearance.Changed += (s, e) => TextAlign = Appearance.ContentAlignment;
            Appearance.ShowImages(this, i => Image = i);
        }
        public ImageAppearance Appearance { get; } = new ImageAppearance();
        public string ToolTip { get { return toolTip; } set { toolTip = value; ToolTipController.Default.SetToolTip(this, value); } }
        public LabelAutoSizeMode AutoSizeMode
        {
            get { return autoSizeMode; }
            set { autoSizeMode = value; AutoSize = value != LabelAutoSizeMode.None && value != LabelAutoSizeMode.Vertical; if (value == LabelAutoSizeMode.Vertical) FitHeight(); }
        }
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); if (autoSizeMode == LabelAutoSizeMode.Vertical) FitHeight(); }
        protected override void OnResize(EventArgs e) { base.OnResize(e); if (autoSizeMode == LabelAutoSizeMode.Vertical) FitHeight(); }
        void FitHeight()
        {
            int h = TextRenderer.MeasureText(Text, Font, new Size(Math.Max(1, Width), int.MaxValue), TextFormatFlags.WordBreak).Height;
            if (h != Height) Height = h;
        }
    }

    public class SimpleButton : Button, IButtonControl
    {
        string toolTip;
        public SimpleButton() { Appearance.Bind(this); Appearance.ShowImages(this, i => Image = i); }
        public ImageAppearance Appearance { get; } = new ImageAppearance();
        public string ToolTip { get { return toolTip; } set { toolTip = value; ToolTipController.Default.SetToolTip(this, value); } }
        public object StyleController { get; set; }
        public bool AllowFocus { get { return GetStyle(ControlStyles.Selectable); } set { SetStyle(ControlStyles.Selectable, value); TabStop = value; } }
        /// <summary>A form's accept or cancel button clicks even when it takes no focus (Button's own skips it then).</summary>
        void IButtonControl.PerformClick() { if (Enabled && Visible) OnClick(EventArgs.Empty); }
        public BorderStyles ButtonStyle { get { return FlatStyle == FlatStyle.Flat ? BorderStyles.Simple : BorderStyles.Default; } set { FlatStyle = value == BorderStyles.Default ? FlatStyle.Standard : FlatStyle.Flat; } }
        public ImageLocation ImageLocation { get { return (ImageLocation)(Array.IndexOf(Locations, ImageAlign) + 1); } set { ImageAlign = value == ImageLocation.Default ? ContentAlignment.MiddleCenter : Locations[(int)value - 1]; } }
        static readonly ContentAlignment[] Locations = { ContentAlignment.TopLeft, ContentAlignment.TopCenter, ContentAlignment.TopRight, ContentAlignment.MiddleLeft, ContentAlignment.MiddleCenter, ContentAlignment.MiddleRight, ContentAlignment.BottomLeft, ContentAlignment.BottomCenter, ContentAlignment.BottomRight };
    }

    /// <summary>An appearance with an image for the normal, hovered and pressed states of a control.</summary>
    public class ImageAppearance : AppearanceObject
    {
        Image image, hoverImage, pressedImage;
        public Image Image { get { return image; } set { image = value; OnChanged(); } }
        public Image HoverImage { get { return hoverImage; } set { hoverImage = value; OnChanged(); } }
        public Image PressedImage { get { return pressedImage; } set { pressedImage = value; OnChanged(); } }

        internal void ShowImages(Control c, Action<Image> show)
        {
            bool hover = false, pressed = false;
            Action update = () => { var i = (pressed ? PressedImage : null) ?? (hover ? HoverImage : null) ?? Image; if (i != null) show(i); };
            Changed += (s, e) => update();
            c.MouseEnter += (s, e) => { hover = true; update(); };
            c.MouseLeave += (s, e) => { hover = pressed = false; update(); };
            c.MouseDown += (s, e) => { pressed = true; update(); };
            c.MouseUp += (s, e) => { pressed = false; update(); };
        }
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        public GroupControl() { AppearanceCaption.Bind(this); }
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
        public bool UseDisabledStatePainter { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        BorderStyles border;
        public PanelControl() { Appearance.Bind(this); }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public new BorderStyles BorderStyle
        {
            get { return border; }
            set { border = value; base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : value == BorderStyles.Style3D ? System.Windows.Forms.BorderStyle.Fixed3D : System.Windows.Forms.BorderStyle.FixedSingle; }
        }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class SplitGroupPanel : Panel
    {
        public int MinSize { get; set; }
    }

    /// <summary>Two panels side by side with a splitter the user drags.</summary>
    public class SplitContainerControl : Control, ISupportInitialize
    {
        readonly Splitter splitter = new Splitter();
        SplitPanelVisibility visibility;
        int position = 100;
        /// <summary>
        /// Panel1 always sits left of Panel2 with a vertical splitter between them; this stub has
        /// no counterpart to the DevExpress Horizontal switch that stacks the panels instead.
        /// </summary>
        public SplitContainerControl()
        {
            Panel1.Dock = DockStyle.Left;
            splitter.Dock = DockStyle.Left;
            Panel2.Dock = DockStyle.Fill;
            Controls.AddRange(new Control[] { Panel2, splitter, Panel1 });
            splitter.SplitterMoved += (s, e) => position = Panel1.Width;
        }
        public SplitGroupPanel Panel1 { get; } = new SplitGroupPanel();
        public SplitGroupPanel Panel2 { get; } = new SplitGroupPanel();
        public int SplitterPosition { get { return position; } set { position = value; Arrange(); } }
        public SplitPanelVisibility PanelVisibility { get { return visibility; } set { visibility = value; Arrange(); } }
        void Arrange()
        {
            Panel1.Dock = DockStyle.Left;
            Panel1.Visible = splitter.Visible = visibility != SplitPanelVisibility.Panel2;
            if (visibility == SplitPanelVisibility.Panel1) { Panel2.Visible = false; Panel1.Dock = DockStyle.Fill; }
            else Panel2.Visible = true;
            if (visibility == SplitPanelVisibility.Both) Panel1.Width = position;
            splitter.MinSize = Panel1.MinSize;
            splitter.MinExtra = Panel2.MinSize;
        }
        public void BeginInit() { }
        public void EndInit() { Arrange(); }
    }

    public delegate void ListBoxDrawItemEventHandler(object sender, ListBoxDrawItemEventArgs e);
    public class ListBoxDrawItemEventArgs : EventArgs
    {
        internal ListBoxDrawItemEventArgs(Graphics g, Rectangle bounds, int index, object item, DrawItemState state, AppearanceObject appearance)
        { Cache = new GraphicsCache(g); Bounds = bounds; Index = index; Item = item; State = state; Appearance = appearance; }
        public GraphicsCache Cache { get; }
        public Rectangle Bounds { get; }
        public int Index { get; }
        public object Item { get; }
        public DrawItemState State { get; }
        public AppearanceObject Appearance { get; }
        public bool Handled { get; set; }
    }

    /// <summary>A list of its data source's items, drawn by the owner when DrawItem is handled.</summary>
    public class ListBoxControl : ListBox, ISupportInitialize
    {
        ListBoxDrawItemEventHandler drawItem;
        public bool IncrementalSearch { get; set; }
        public object GetItemValue(int index) { return index < 0 || index >= Items.Count ? null : FilterItemOnProperty(Items[index], ValueMember); }
        public string GetItemText(int index) { return index < 0 || index >= Items.Count ? null : GetItemText(Items[index]); }
        public new event ListBoxDrawItemEventHandler DrawItem { add { drawItem += value; DrawMode = DrawMode.OwnerDrawFixed; } remove { drawItem -= value; } }
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0) return;
            var a = new AppearanceObject { ForeColor = e.ForeColor, BackColor = e.BackColor, Font = e.Font };
            var args = new ListBoxDrawItemEventArgs(e.Graphics, e.Bounds, e.Index, Items[e.Index], e.State, a);
            drawItem?.Invoke(this, args);
            if (args.Handled) return;
            using (var b = new SolidBrush(a.BackColor)) e.Graphics.FillRectangle(b, e.Bounds);
            TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), a.Font, e.Bounds, a.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
        /// <summary>
        /// Each key press searches on its own for the first item starting with that single
        /// character, beginning after the current item, with FindString wrapping around past the
        /// end. DevExpress incremental search instead builds up the characters typed in a row into
        /// one prefix.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!IncrementalSearch || char.IsControl(e.KeyChar)) return;
            int i = FindString(e.KeyChar.ToString(), SelectedIndex);
            if (i >= 0) SelectedIndex = i;
            e.Handled = true;
        }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>Draws with brushes and pens it creates once per drawn item.</summary>
    public class GraphicsCache
    {
        /// <summary>
        /// This stub only wraps the Graphics it is given and passes each caller's brush straight
        /// through, keeping no cache of brushes or pens and offering only these two drawing calls.
        /// </summary>
        public GraphicsCache(Graphics g) { Graphics = g; }
        public Graphics Graphics { get; }
        public void FillRectangle(Brush brush, Rectangle r) { Graphics.FillRectangle(brush, r); }
        public void DrawString(string s, Font font, Brush brush, Rectangle r, StringFormat format) { Graphics.DrawString(s, font, brush, r, format); }
    }

    /// <summary>An editor: holds an EditValue, shows it in its inner control and raises EditValueChanged.</summary>
    public abstract class BaseEdit : BaseControl
    {
        object editValue;
        bool showing;
        protected BaseEdit() : this(null) { }
        internal BaseEdit(RepositoryItem properties)
        {
            Properties = properties ?? CreateProperties();
            Properties.Appearance.Changed += (s, e) => ApplyAppearance();
            Properties.Changed += (s, e) => OnPropertiesChanged();
        }
        internal abstract RepositoryItem CreateProperties();
        public RepositoryItem Properties { get; }
        public virtual bool IsModified { get; set; }
        /// <summary>Set while a bar puts its value into the editor, which then does not raise its repository item's events.</summary>
        internal bool Quiet;
        public event EventHandler EditValueChanged;
        public virtual object EditValue
        {
            get { return editValue; }
            set
            {
                if (Equals(editValue, value)) return;
                editValue = value;
                showing = true;
                try { ShowValue(); } finally { showing = false; }
                OnEditValueChanged();
            }
        }
        /// <summary>Takes a value the user entered in the inner control.</summary>
        internal void SetValueFromUser(object value)
        {
            if (showing || Equals(editValue, value)) return;
            editValue = value;
            IsModified = true;
            OnEditValueChanged();
        }
        protected virtual void OnEditValueChanged()
        {
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            if (!Quiet) Properties.RaiseEditValueChanged(this);
        }
        protected abstract void ShowValue();
        internal virtual void OnPropertiesChanged() { }
        internal virtual void ApplyAppearance()
        {
            Properties.Appearance.Apply(this);
            // Text boxes and lists cannot show through; they keep their own background then.
            foreach (Control c in Controls) Properties.Appearance.Apply(c, Properties.Appearance.BackColor.A == 255 || c is Label || c is ButtonBase);
        }
        /// <summary>The editor is no tab stop of its own: focus given to it goes on to its inner control, whose focus and TabStop are the editor's.</summary>
        protected void Host(Control inner)
        {
            SetStyle(ControlStyles.Selectable, false);
            inner.Dock = DockStyle.Fill;
            inner.GotFocus += (s, e) => base.OnGotFocus(e);
            inner.Enter += (s, e) => Properties.RaiseEnter(this);
            inner.MouseUp += (s, e) => Properties.RaiseMouseUp(this, e);
            inner.KeyDown += (s, e) => OnKeyDown(e);
            inner.KeyPress += (s, e) => OnKeyPress(e);
            Controls.Add(inner);
        }
        bool passing;
        protected override void OnGotFocus(EventArgs e)
        {
            passing = true;
            try { if (!SelectNextControl(null, true, true, true, false)) base.OnGotFocus(e); }
            finally { passing = false; }
        }
        // Mono enters the editor once more as the focus passes on to its inner control.
        protected override void OnEnter(EventArgs e) { if (!passing) base.OnEnter(e); }
        protected override void OnTabStopChanged(EventArgs e) { base.OnTabStopChanged(e); foreach (Control c in Controls) c.TabStop = TabStop; }
        protected override void OnValidating(CancelEventArgs e) { base.OnValidating(e); Properties.RaiseValidating(this, e); }
    }

    /// <summary>A one-line text editor over a TextBox, with its mask and display format.</summary>
    public class TextEdit : BaseEdit
    {
        internal readonly Control Box;
        string lastValid = "";
        public TextEdit() : this(null) { }
        internal TextEdit(RepositoryItemTextEdit properties) : base(properties)
        {
            Box = CreateBox();
            Host(Box);
            Box.TextChanged += (s, e) => { base.Text = Box.Text; SetValueFromUser(ParseText(Box.Text)); };
            // Only two mask types do anything here: Numeric drops typed characters other than
            // control keys, digits, '.', ',' and '-', and RegEx restores the last matching text
            // when focus leaves. DevExpress masks instead constrain the text as it is typed, for
            // every mask type.
            Box.KeyPress += (s, e) => { if (Properties.Mask.MaskType == Mask.MaskType.Numeric && !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && ".,-".IndexOf(e.KeyChar) < 0) e.Handled = true; };
            Box.Leave += (s, e) => KeepMask();
            Height = Box.PreferredSize.Height;
        }
        internal virtual Control CreateBox() { return new TextBox { BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle }; }
        internal override RepositoryItem CreateProperties() { return new RepositoryItemTextEdit(); }
        public new RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)base.Properties; } }
        public TextBox MaskBox { get { return Box as TextBox; } }
        public override string Text { get { return Box.Text; } set { Box.Text = value; } }
        public int SelectionStart { get { return MaskBox?.SelectionStart ?? 0; } set { if (MaskBox != null) MaskBox.SelectionStart = value; } }
        public int SelectionLength { get { return MaskBox?.SelectionLength ?? 0; } set { if (MaskBox != null) MaskBox.SelectionLength = value; } }
        public void SelectAll() { MaskBox?.SelectAll(); }
        protected override void OnBackColorChanged(EventArgs e) { base.OnBackColorChanged(e); if (BackColor.A == 255) Box.BackColor = BackColor; }
        protected override void ShowValue() { Box.Text = lastValid = Properties.FormatValue(EditValue); }
        internal override void OnPropertiesChanged()
        {
            var tb = MaskBox;
            if (tb == null) return;
            tb.MaxLength = Properties.MaxLength > 0 ? Properties.MaxLength : 32767;
            tb.PasswordChar = Properties.PasswordChar;
            tb.ReadOnly = (Properties as RepositoryItemButtonEdit)?.TextEditStyle == TextEditStyles.DisableTextEditor;
        }
        internal virtual object ParseText(string text)
        {
            if (Properties.Mask.MaskType != Mask.MaskType.Numeric) return text;
            decimal d;
            return decimal.TryParse(text.Replace(",", "."), NumberStyles.Any, CultureInfo.InvariantCulture, out d) ? (object)d : text;
        }
        /// <summary>A regular-expression mask takes back the last matching text when the user leaves a text that does not match.</summary>
        void KeepMask()
        {
            var m = Properties.Mask;
            if (m.MaskType != Mask.MaskType.RegEx || string.IsNullOrEmpty(m.EditMask)) return;
            if (Regex.IsMatch(Box.Text, "^(" + m.EditMask + ")$") || (m.IgnoreMaskBlank && Box.Text.Length == 0)) lastValid = Box.Text;
            else Box.Text = lastValid;
        }
    }

    /// <summary>A text editor with Properties.Buttons (the drop-down editors show theirs through their list control).</summary>
    public class ButtonEdit : TextEdit
    {
        public ButtonEdit() : this(null) { }
        internal ButtonEdit(RepositoryItemButtonEdit properties) : base(properties) { }
        internal override RepositoryItem CreateProperties() { return new RepositoryItemButtonEdit(); }
        public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)base.Properties; } }
    }

    /// <summary>A number editor: up and down buttons, arrow keys and the mouse wheel step it by Increment.</summary>
    public class SpinEdit : ButtonEdit
    {
        public SpinEdit()
        {
            var up = new Button { Text = "\u25B2", Dock = DockStyle.Top, FlatStyle = FlatStyle.Flat, TabStop = false, Font = new Font(Font.FontFamily, 6) };
            var down = new Button { Text = "\u25BC", Dock = DockStyle.Bottom, FlatStyle = FlatStyle.Flat, TabStop = false, Font = up.Font };
            var pair = new Panel { Dock = DockStyle.Right, Width = 16 };
            pair.Controls.Add(up); pair.Controls.Add(down);
            pair.Resize += (s, e) => up.Height = down.Height = pair.Height / 2;
            Controls.Add(pair);
            up.Click += (s, e) => DoSpin(true);
            down.Click += (s, e) => DoSpin(false);
            Box.KeyDown += (s, e) => { if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) { DoSpin(e.KeyCode == Keys.Up); e.Handled = true; } };
            Box.MouseWheel += (s, e) => { if (Properties.AllowMouseWheel) DoSpin(e.Delta > 0); };
            base.EditValue = 0m;
        }
        internal override RepositoryItem CreateProperties() { return new RepositoryItemSpinEdit(); }
        public new RepositoryItemSpinEdit Properties { get { return (RepositoryItemSpinEdit)base.Properties; } }
        public event SpinEventHandler Spin;
        public decimal Value
        {
            get { decimal d; return EditValue == null ? 0 : decimal.TryParse(Convert.ToString(EditValue, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out d) ? d : 0; }
            set { EditValue = Properties.Clamp(value); }
        }
        internal override object ParseText(string text)
        {
            decimal d;
            return decimal.TryParse(text.Replace(",", "."), NumberStyles.Any, CultureInfo.InvariantCulture, out d) ? (object)d : EditValue;
        }
        void DoSpin(bool up)
        {
            var e = new SpinEventArgs(up);
            Spin?.Invoke(this, e);
            if (!e.Handled) Value = Value + (up ? Properties.Increment : -Properties.Increment);
        }
    }

    /// <summary>A drop-down list over a ComboBox, filled from Properties.Items.</summary>
    public class ComboBoxEdit : ButtonEdit
    {
        public ComboBoxEdit() : this(null) { }
        internal ComboBoxEdit(RepositoryItemComboBox properties) : base(properties)
        {
            Combo.SelectedIndexChanged += (s, e) =>
            {
                // Refilling the list is no choice of the user.
                if (loading) return;
                SetValueFromUser(Combo.SelectedItem);
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
                if (!Quiet) Properties.RaiseSelectedIndexChanged(this);
            };
            Properties.Items.Changed += (s, e) => LoadItems();
        }
        ComboBox Combo { get { return (ComboBox)Box; } }
        internal override Control CreateBox() { return new ComboBox(); }
        internal override RepositoryItem CreateProperties() { return new RepositoryItemComboBox(); }
        public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)base.Properties; } }
        public event EventHandler SelectedIndexChanged;
        public int SelectedIndex { get { return Combo.SelectedIndex; } set { Combo.SelectedIndex = value; } }
        public object SelectedItem { get { return EditValue; } set { EditValue = value; } }
        internal override object ParseText(string text) { return Combo.SelectedIndex >= 0 ? Combo.SelectedItem : text; }
        protected override void ShowValue()
        {
            int i = EditValue == null ? -1 : Combo.Items.IndexOf(EditValue);
            if (i >= 0 || Combo.DropDownStyle == ComboBoxStyle.DropDownList) Combo.SelectedIndex = i;
            else Combo.Text = Properties.FormatValue(EditValue);
        }
        internal override void OnPropertiesChanged()
        {
            Combo.DropDownStyle = Properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            Combo.Sorted = Properties.Sorted;
            if (Properties.DropDownRows > 0) Combo.MaxDropDownItems = Properties.DropDownRows;
        }
        bool loading;
        void LoadItems()
        {
            loading = true;
            Combo.BeginUpdate();
            Combo.Items.Clear();
            Combo.Items.AddRange(Properties.Items.Cast<object>().ToArray());
            Combo.EndUpdate();
            ShowValue();
            loading = false;
        }
    }

    /// <summary>A drop-down of the rows of Properties.DataSource; EditValue is the chosen row (or its ValueMember).</summary>
    public class LookUpEdit : ButtonEdit
    {
        /// <summary>
        /// The rows appear as plain drop-down list entries showing their DisplayMember, instead of
        /// the DevExpress lookup popup with its columns; ShowValue selects the last row whose value
        /// equals EditValue, or no row when none does.
        /// </summary>
        public LookUpEdit()
        {
            Combo.DropDownStyle = ComboBoxStyle.DropDownList;
            Combo.Format += (s, e) =>
            {
                if (GetNotInListValue == null || e.ListItem == null || TypeDescriptor.GetProperties(e.ListItem)[Properties.DisplayMember ?? ""] != null) return;
                var a = new GetNotInListValueEventArgs(Properties.DisplayMember, Combo.Items.IndexOf(e.ListItem), e.Value);
                GetNotInListValue(this, a);
                e.Value = a.Value;
            };
            Combo.SelectedIndexChanged += (s, e) => SetValueFromUser(ValueOf(Combo.SelectedItem));
        }
        ComboBox Combo { get { return (ComboBox)Box; } }
        internal override Control CreateBox() { return new ComboBox(); }
        internal override RepositoryItem CreateProperties() { return new RepositoryItemLookUpEdit(); }
        public new RepositoryItemLookUpEdit Properties { get { return (RepositoryItemLookUpEdit)base.Properties; } }
        public event GetNotInListValueEventHandler GetNotInListValue;
        public int ItemIndex { get { return Combo.SelectedIndex; } set { Combo.SelectedIndex = value; } }
        object ValueOf(object item) { return item == null || string.IsNullOrEmpty(Properties.ValueMember) ? item : TypeDescriptor.GetProperties(item)[Properties.ValueMember]?.GetValue(item); }
        protected override void ShowValue()
        {
            int i = Combo.Items.Count - 1;
            while (i >= 0 && !Equals(ValueOf(Combo.Items[i]), EditValue)) i--;
            Combo.SelectedIndex = i;
        }
        internal override void OnPropertiesChanged()
        {
            if (Properties.DropDownRows > 0) Combo.MaxDropDownItems = Properties.DropDownRows;
            if (Properties.PopupWidth > 0) Combo.DropDownWidth = Properties.PopupWidth;
            var rows = Properties.DataSource == null ? null : ListBindingHelper.GetList(Properties.DataSource) as IList;
            Combo.BeginUpdate();
            Combo.Items.Clear();
            if (rows != null) foreach (var r in rows) Combo.Items.Add(r);
            Combo.DisplayMember = Properties.DisplayMember ?? "";
            Combo.EndUpdate();
            ShowValue();
        }
    }

    /// <summary>A check box; with a radio CheckStyle it unchecks the boxes of its RadioGroupIndex beside it.</summary>
    public class CheckEdit : BaseEdit
    {
        readonly CheckBox box = new CheckBox { AutoSize = false };
        public CheckEdit()
        {
            Host(box);
            box.CheckedChanged += (s, e) => SetValueFromUser(box.Checked);
            base.EditValue = false;
            Height = 19;
        }
        internal override RepositoryItem CreateProperties() { return new RepositoryItemCheckEdit(); }
        public new RepositoryItemCheckEdit Properties { get { return (RepositoryItemCheckEdit)base.Properties; } }
        public bool AutoSizeInLayoutControl { get; set; }
        public event EventHandler CheckedChanged;
        public bool Checked { get { return box.Checked; } set { EditValue = value; } }
        public override string Text { get { return box.Text; } set { Properties.Caption = value; } }
        protected override void ShowValue() { box.Checked = EditValue is bool && (bool)EditValue; }
        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            if (Checked && Properties.RadioGroupIndex >= 0 && Parent != null)
                foreach (var other in Parent.Controls.OfType<CheckEdit>())
                    if (other != this && other.Properties.RadioGroupIndex == Properties.RadioGroupIndex) other.Checked = false;
            CheckedChanged?.Invoke(this, EventArgs.Empty);
        }
        internal override void OnPropertiesChanged()
        {
            box.Text = Properties.Caption;
            box.Appearance = System.Windows.Forms.Appearance.Normal;
            box.CheckAlign = Properties.GlyphAlignment == HorzAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
            // Mono measures the glyph and the whole caption only for a box that sizes itself.
            if (Properties.AutoWidth) { box.AutoSize = true; Width = box.PreferredSize.Width; box.AutoSize = false; }
        }
    }

    /// <summary>Radio buttons for Properties.Items; EditValue is the chosen item's value.</summary>
    public class RadioGroup : BaseEdit
    {
        readonly TableLayoutPanel table = new TableLayoutPanel();
        int selected = -1;
        public RadioGroup()
        {
            Host(table);
            Properties.Items.Changed += (s, e) => LoadItems();
        }
        internal override RepositoryItem CreateProperties() { return new RepositoryItemRadioGroup(); }
        public new RepositoryItemRadioGroup Properties { get { return (RepositoryItemRadioGroup)base.Properties; } }
        public event EventHandler SelectedIndexChanged;
        public int SelectedIndex { get { return selected; } set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null; } }
        protected override void ShowValue()
        {
            int i = Properties.Items.FindIndex(it => Equals(it.Value, EditValue));
            for (int k = 0; k < table.Controls.Count; k++) ((RadioButton)table.Controls[k]).Checked = k == i;
            SetSelected(i);
        }
        void SetSelected(int i)
        {
            if (i == selected) return;
            selected = i;
            SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
        }
        internal override void OnPropertiesChanged() { LoadItems(); }
        void LoadItems()
        {
            table.Controls.Clear();
            int cols = Properties.Columns > 0 ? Properties.Columns : 1;
            table.ColumnCount = cols;
            table.ColumnStyles.Clear();
            for (int c = 0; c < cols; c++) table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f / cols));
            for (int i = 0; i < Properties.Items.Count; i++)
            {
                var item = Properties.Items[i];
                var rb = new RadioButton { Text = item.Description, AutoSize = true, Checked = Equals(item.Value, EditValue) };
                int index = i;
                rb.CheckedChanged += (s, e) => { if (rb.Checked) { SetValueFromUser(item.Value); SetSelected(index); } };
                table.Controls.Add(rb);
            }
        }
    }

    /// <summary>A slider over a TrackBar; Value is its position.</summary>
    public class TrackBarControl : BaseEdit, ISupportInitialize
    {
        readonly TrackBar bar = new TrackBar { AutoSize = false };
        public TrackBarControl()
        {
            Host(bar);
            bar.ValueChanged += (s, e) => { SetValueFromUser(bar.Value); if (!initializing) Properties.RaiseValueChanged(this); };
            base.EditValue = 0;
        }
        internal override RepositoryItem CreateProperties() { return new RepositoryItemTrackBar(); }
        public new RepositoryItemTrackBar Properties { get { return (RepositoryItemTrackBar)base.Properties; } }
        public int Value { get { return bar.Value; } set { EditValue = value; } }
        protected override void ShowValue() { bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, Convert.ToInt32(EditValue ?? 0))); }
        internal override void OnPropertiesChanged()
        {
            bar.Minimum = Properties.Minimum;
            bar.Maximum = Math.Max(Properties.Minimum, Properties.Maximum);
            bar.TickStyle = Properties.TickStyle;
            bar.TickFrequency = Properties.TickFrequency;
        }
        bool initializing;
        /// <summary>Between BeginInit and EndInit (the designer's build) no ValueChanged is raised.</summary>
        public void BeginInit() { initializing = true; }
        public void EndInit() { OnPropertiesChanged(); ShowValue(); initializing = false; }
    }

    /// <summary>A link: a click raises OpenLink and, unless handled, opens EditValue.</summary>
    public class HyperLinkEdit : BaseEdit
    {
        readonly LinkLabel link = new LinkLabel { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft };
        public HyperLinkEdit()
        {
            Host(link);
            link.LinkClicked += (s, e) => { OnClick(e); OpenLinkNow(); };
            // An editor's font is its appearance's, not its form's: the designed 18 px fit it, and Mono draws no link line that doesn't fit.
            Font = Properties.Appearance.Font;
            Height = 18;
        }
        internal override RepositoryItem CreateProperties() { return new RepositoryItemHyperLinkEdit(); }
        public new RepositoryItemHyperLinkEdit Properties { get { return (RepositoryItemHyperLinkEdit)base.Properties; } }
        public event OpenLinkEventHandler OpenLink;
        public override string Text { get { return link.Text; } set { EditValue = value; } }
        protected override void ShowValue() { link.Text = string.IsNullOrEmpty(Properties.Caption) ? Convert.ToString(EditValue) : Properties.Caption; }
        internal override void OnPropertiesChanged() { ShowValue(); }
        // Mono draws a middle-aligned link's text the lower the taller the link (in a 39 px one only its underline shows): the link keeps the 18 px, in the editor's middle.
        protected override void OnResize(EventArgs e) { base.OnResize(e); int h = Math.Min(Height, 18); link.Dock = DockStyle.None; link.Bounds = new Rectangle(0, (Height - h) / 2, Width, h); }
        void OpenLinkNow()
        {
            var e = new OpenLinkEventArgs(EditValue);
            OpenLink?.Invoke(this, e);
            // A link text that is no address (the details panel's "Warnings", whose Click opens the page) starts nothing.
            if (!e.Handled && e.EditValue != null) try { Process.Start(Convert.ToString(e.EditValue)); } catch (Win32Exception) { }
        }
    }

}
