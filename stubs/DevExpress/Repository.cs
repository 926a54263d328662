// Stands in for DevExpress: the editors' settings (XtraEditors.Repository), their buttons, items and
// event arguments (XtraEditors.Controls), masks and popup window types.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
    public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, OK, Plus, Minus, Redo, Undo, Delete, Search, Clear, Ellipsis, DropDown, SpinUp, SpinDown, SpinRight, SpinLeft, Combo }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum CheckStyles { Standard, Radio, Style1, Style2, Style3, Style4, Style5, Style6, Style7, Style8, Style9, Style10, Style11, Style12, Style13, Style14, Style15, Style16, UserDefined }
    public enum FilterButtonShowMode { Default, SmartTag, Button }

    /// <summary>A list that tells its owner when items are added or removed.</summary>
    public class NotifyList<T> : Collection<T>
    {
        internal event EventHandler Changed;
        public void AddRange(IEnumerable<T> items) { foreach (var i in items) base.InsertItem(Count, i); OnChanged(); }
        internal int FindIndex(Predicate<T> match) { for (int i = 0; i < Count; i++) if (match(this[i])) return i; return -1; }
        protected void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); OnChanged(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); OnChanged(); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); OnChanged(); }
        protected override void ClearItems() { base.ClearItems(); OnChanged(); }
    }

    public class ComboBoxItemCollection : NotifyList<object> { }
    public class RadioGroupItemCollection : NotifyList<RadioGroupItem> { }
    public class EditorButtonCollection : NotifyList<EditorButton> { }
    public class LookUpColumnInfoCollection : NotifyList<LookUpColumnInfo> { }

    /// <summary>A button of an editor; the stand-in's drop-down editors show their list's own button instead.</summary>
    public class EditorButton
    {
        public EditorButton() { }
        /// <summary>
        /// The kind is dropped, and so are all arguments of the longer constructor below, so every
        /// button made here has no settings. The library's EditorButton keeps them as properties
        /// such as Kind and Caption.
        /// </summary>
        public EditorButton(ButtonPredefines kind) { }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation, Image image,
            KeyShortcut shortcut, AppearanceObject appearance, string toolTip, object tag, SuperToolTip superTip, bool enableImageTransparency) { }
    }

    public class RadioGroupItem
    {
        public RadioGroupItem(object value, string description) { Value = value; Description = description; }
        public object Value { get; set; }
        public string Description { get; set; }
    }

    public class LookUpColumnInfo
    {
        public LookUpColumnInfo(string fieldName) { FieldName = fieldName; }
        public string FieldName { get; set; }
        public int Width { get; set; }
    }

    public delegate void OpenLinkEventHandler(object sender, OpenLinkEventArgs e);
    public class OpenLinkEventArgs : EventArgs
    {
        public OpenLinkEventArgs(object editValue) { EditValue = editValue; }
        public object EditValue { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void SpinEventHandler(object sender, SpinEventArgs e);
    public class SpinEventArgs : EventArgs
    {
        public SpinEventArgs(bool isSpinUp) { IsSpinUp = isSpinUp; }
        public bool IsSpinUp { get; }
        public bool Handled { get; set; }
    }

    public delegate void GetNotInListValueEventHandler(object sender, GetNotInListValueEventArgs e);
    public class GetNotInListValueEventArgs : EventArgs
    {
        public GetNotInListValueEventArgs(string fieldName, int recordIndex, object value) { FieldName = fieldName; RecordIndex = recordIndex; Value = value; }
        public string FieldName { get; }
        public int RecordIndex { get; }
        public object Value { get; set; }
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom }

    public class MaskProperties
    {
        public MaskType MaskType { get; set; }
        public string EditMask { get; set; }
        public bool ShowPlaceHolders { get; set; } = true;
        public bool UseMaskAsDisplayFormat { get; set; }
        public bool IgnoreMaskBlank { get; set; } = true;
        public bool SaveLiteral { get; set; } = true;
    }
}

namespace DevExpress.XtraEditors.Popup
{
    // The stand-in's drop-downs are native lists, so these popup windows are never made; the client only tests forms against them.
    public class PopupListBoxForm : Form { }
    public class PopupLookUpEditForm : Form { }
}

namespace DevExpress.XtraEditors.Repository
{
    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; }

        internal string Format(object value)
        {
            if (value == null) return "";
            var f = value as IFormattable;
            if (FormatType == FormatType.None || string.IsNullOrEmpty(FormatString) || f == null) return Convert.ToString(value, CultureInfo.CurrentCulture);
            return FormatString.Contains("{") ? string.Format(CultureInfo.CurrentCulture, FormatString, value) : f.ToString(FormatString, CultureInfo.CurrentCulture);
        }
    }

    /// <summary>The settings of an editor; an editor (or the editors a bar or grid makes from it) raises its events through it.</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        bool initializing;
        public string Name { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public BorderStyles BorderStyle { get; set; }
        public bool AutoHeight { get; set; } = true;
        public bool AllowFocused { get; set; } = true;
        public bool UseParentBackground { get; set; }
        public event EventHandler EditValueChanged;
        public event CancelEventHandler Validating;
        public event EventHandler Enter;
        public event MouseEventHandler MouseUp;
        internal event EventHandler Changed;
        internal virtual BaseEdit CreateEditor() { return null; }
        protected void Set<T>(ref T field, T value) { field = value; if (!initializing) Changed?.Invoke(this, EventArgs.Empty); }
        internal void RaiseEditValueChanged(BaseEdit edit) { EditValueChanged?.Invoke(edit, EventArgs.Empty); }
        internal void RaiseValidating(BaseEdit edit, CancelEventArgs e) { Validating?.Invoke(edit, e); }
        internal void RaiseEnter(BaseEdit edit) { Enter?.Invoke(edit, EventArgs.Empty); }
        internal void RaiseMouseUp(BaseEdit edit, MouseEventArgs e) { MouseUp?.Invoke(edit, e); }
        public void BeginInit() { initializing = true; }
        public void EndInit() { initializing = false; Changed?.Invoke(this, EventArgs.Empty); }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        int maxLength;
        char passwordChar;
        public MaskProperties Mask { get; } = new MaskProperties();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public int MaxLength { get { return maxLength; } set { Set(ref maxLength, value); } }
        public char PasswordChar { get { return passwordChar; } set { Set(ref passwordChar, value); } }
        public string NullText { get; set; }
        /// <summary>
        /// This property has no initializer, so it starts as DefaultBoolean.True, the enum's first
        /// member. The library's text editors start it at DefaultBoolean.Default.
        /// </summary>
        public DefaultBoolean AllowNullInput { get; set; }
        public bool AllowMouseWheel { get; set; } = true;
        public bool ValidateOnEnterKey { get; set; }
        internal override BaseEdit CreateEditor() { return new TextEdit(this); }

        internal string FormatValue(object value)
        {
            if (value == null) return NullText ?? "";
            var f = value as IFormattable;
            if (Mask.UseMaskAsDisplayFormat && Mask.MaskType == MaskType.Numeric && !string.IsNullOrEmpty(Mask.EditMask) && f != null)
                return f.ToString(Mask.EditMask, CultureInfo.CurrentCulture);
            return DisplayFormat.Format(value);
        }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        TextEditStyles textEditStyle;
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public TextEditStyles TextEditStyle { get { return textEditStyle; } set { Set(ref textEditStyle, value); } }
        public BorderStyles ButtonsStyle { get; set; }
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        public decimal MinValue { get; set; }
        public decimal MaxValue { get; set; }
        public decimal Increment { get; set; } = 1;
        public bool IsFloatValue { get; set; } = true;
        internal decimal Clamp(decimal v)
        {
            if (!IsFloatValue) v = Math.Round(v);
            return MinValue == 0 && MaxValue == 0 ? v : Math.Max(MinValue, Math.Min(MaxValue, v));
        }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        bool sorted;
        int dropDownRows = 7;
        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
        public bool Sorted { get { return sorted; } set { Set(ref sorted, value); } }
        public int DropDownRows { get { return dropDownRows; } set { Set(ref dropDownRows, value); } }
        public bool CycleOnDblClick { get; set; } = true;
        public bool ImmediatePopup { get; set; }
        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged;
        internal override BaseEdit CreateEditor() { return new ComboBoxEdit(this); }
        internal void RaiseSelectedIndexChanged(BaseEdit edit)
        {
            SelectedIndexChanged?.Invoke(edit, EventArgs.Empty);
            SelectedValueChanged?.Invoke(edit, EventArgs.Empty);
        }
    }

    public class RepositoryItemLookUpEdit : RepositoryItemButtonEdit
    {
        object dataSource;
        string displayMember, valueMember;
        int dropDownRows = 7, popupWidth;
        public object DataSource { get { return dataSource; } set { Set(ref dataSource, value); } }
        public string DisplayMember { get { return displayMember; } set { Set(ref displayMember, value); } }
        public string ValueMember { get { return valueMember; } set { Set(ref valueMember, value); } }
        public int DropDownRows { get { return dropDownRows; } set { Set(ref dropDownRows, value); } }
        public int PopupWidth { get { return popupWidth; } set { Set(ref popupWidth, value); } }
        public int PopupFormWidth { get; set; }
        public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();
        public bool ImmediatePopup { get; set; }
        public bool ShowHeader { get; set; } = true;
        public bool ShowFooter { get; set; } = true;
        public bool ShowLines { get; set; } = true;
        public bool ShowPopupShadow { get; set; } = true;
    }

    public class RepositoryItemDateEdit : RepositoryItemButtonEdit
    {
        public RepositoryItemButtonEdit VistaTimeProperties { get; } = new RepositoryItemButtonEdit();
    }

    public class RepositoryItemMemoExEdit : RepositoryItemButtonEdit
    {
        public Size PopupFormMinSize { get; set; }
        public Size PopupFormSize { get; set; }
        public ScrollBars ScrollBars { get; set; }
        public bool ShowIcon { get; set; }
        public bool WordWrap { get; set; }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        string caption;
        CheckStyles checkStyle;
        int radioGroupIndex = -1;
        HorzAlignment glyphAlignment;
        bool autoWidth;
        public string Caption { get { return caption; } set { Set(ref caption, value); } }
        public CheckStyles CheckStyle { get { return checkStyle; } set { Set(ref checkStyle, value); } }
        public int RadioGroupIndex { get { return radioGroupIndex; } set { Set(ref radioGroupIndex, value); } }
        public HorzAlignment GlyphAlignment { get { return glyphAlignment; } set { Set(ref glyphAlignment, value); } }
        public bool AutoWidth { get { return autoWidth; } set { Set(ref autoWidth, value); } }
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        int columns;
        public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
        public int Columns { get { return columns; } set { Set(ref columns, value); } }
        public HorzAlignment GlyphAlignment { get; set; }
    }

    public class RepositoryItemTrackBar : RepositoryItem
    {
        int minimum, maximum = 10, tickFrequency = 1;
        TickStyle tickStyle = TickStyle.BottomRight;
        public int Minimum { get { return minimum; } set { Set(ref minimum, value); } }
        public int Maximum { get { return maximum; } set { Set(ref maximum, value); } }
        public int TickFrequency { get { return tickFrequency; } set { Set(ref tickFrequency, value); } }
        public TickStyle TickStyle { get { return tickStyle; } set { Set(ref tickStyle, value); } }
        public bool AutoSize { get; set; } = true;
        public event EventHandler ValueChanged;
        internal void RaiseValueChanged(BaseEdit edit) { ValueChanged?.Invoke(edit, EventArgs.Empty); }
    }

    public class RepositoryItemHyperLinkEdit : RepositoryItemTextEdit
    {
        string caption;
        public string Caption { get { return caption; } set { Set(ref caption, value); } }
    }
}
