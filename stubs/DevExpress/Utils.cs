// Stands in for DevExpress: appearances, tool tips, image collections and shortcuts (DevExpress.Utils),
// the data enums (DevExpress.Data), skins and look-and-feel, written on plain Windows Forms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum FormatType { None, Numeric, DateTime, Custom }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum VertAlignment { Default, Top, Center, Bottom }
    public enum DefaultBoolean { True, False, Default }
    public enum Trimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }
    public enum WordWrap { Default, Wrap, NoWrap }
    public enum ToolTipType { Default, Standard, SuperTip }
    public enum ToolTipIconType { None, Application, Error, Exclamation, Hand, Information, Question, Warning }
    public enum Locations { Default, Left, Top, Right, Bottom }
    public enum GroupElementLocation { Default, BeforeText, AfterText }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public Trimming Trimming { get; set; }
        public WordWrap WordWrap { get; set; }
    }

    /// <summary>Colours, font and text layout of a piece of a control; owners repaint on Changed.</summary>
    public class AppearanceObject
    {
        Color backColor, backColor2, foreColor, borderColor;
        Font font;
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
        internal event EventHandler Changed;
        public Color BackColor { get { return backColor; } set { backColor = value; Options.UseBackColor = true; OnChanged(); } }
        public Color BackColor2 { get { return backColor2; } set { backColor2 = value; OnChanged(); } }
        public Color ForeColor { get { return foreColor; } set { foreColor = value; Options.UseForeColor = true; OnChanged(); } }
        public Color BorderColor { get { return borderColor; } set { borderColor = value; Options.UseBorderColor = true; OnChanged(); } }
        public Font Font { get { return font ?? Control.DefaultFont; } set { font = value; Options.UseFont = value != null; OnChanged(); } }
        public LinearGradientMode GradientMode { get; set; }
        internal bool HasFont { get { return font != null; } }
        protected void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }

        public StringFormat GetStringFormat()
        {
            var f = new StringFormat();
            f.Alignment = Align(TextOptions.HAlignment);
            f.LineAlignment = TextOptions.VAlignment == VertAlignment.Top ? StringAlignment.Near : TextOptions.VAlignment == VertAlignment.Bottom ? StringAlignment.Far : StringAlignment.Center;
            f.Trimming = TextOptions.Trimming == Trimming.None ? StringTrimming.None : TextOptions.Trimming == Trimming.Character ? StringTrimming.Character
                : TextOptions.Trimming == Trimming.Word ? StringTrimming.Word : TextOptions.Trimming == Trimming.EllipsisWord ? StringTrimming.EllipsisWord
                : TextOptions.Trimming == Trimming.EllipsisPath ? StringTrimming.EllipsisPath : StringTrimming.EllipsisCharacter;
            if (TextOptions.WordWrap != WordWrap.Wrap) f.FormatFlags |= StringFormatFlags.NoWrap;
            return f;
        }

        static StringAlignment Align(HorzAlignment h) { return h == HorzAlignment.Center ? StringAlignment.Center : h == HorzAlignment.Far ? StringAlignment.Far : StringAlignment.Near; }

        internal ContentAlignment ContentAlignment
        {
            get
            {
                int col = TextOptions.HAlignment == HorzAlignment.Center ? 1 : TextOptions.HAlignment == HorzAlignment.Far ? 2 : 0;
                int row = TextOptions.VAlignment == VertAlignment.Top ? 0 : TextOptions.VAlignment == VertAlignment.Bottom ? 2 : 1;
                return (ContentAlignment)(1 << (row * 4 + col));
            }
        }

        /// <summary>Copies the colours and font this appearance sets over the ones of <paramref name="to"/>.</summary>
        internal void CopySetValuesTo(AppearanceObject to)
        {
            if (!backColor.IsEmpty) to.BackColor = backColor;
            if (!foreColor.IsEmpty) to.ForeColor = foreColor;
            if (!borderColor.IsEmpty) to.BorderColor = borderColor;
            if (font != null) to.Font = font;
            if (TextOptions.HAlignment != HorzAlignment.Default) to.TextOptions.HAlignment = TextOptions.HAlignment;
            if (TextOptions.VAlignment != VertAlignment.Default) to.TextOptions.VAlignment = TextOptions.VAlignment;
        }

        /// <summary>Puts the set colours and font on a control, and keeps them there as they change.</summary>
        internal void Bind(Control c) { Apply(c); Changed += (s, e) => Apply(c); }

        internal void Apply(Control c, bool withBackColor = true)
        {
            if (!backColor.IsEmpty && withBackColor) c.BackColor = backColor;
            if (!foreColor.IsEmpty) c.ForeColor = foreColor;
            if (font != null) c.Font = font;
        }
    }

    public class SerializableAppearanceObject : AppearanceObject { }

    public class KeyShortcut
    {
        public KeyShortcut(Keys key) { Key = key; }
        public Keys Key { get; }
    }

    public class ToolTipItem
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public string Text { get; set; }
    }


    public class ToolTipItemCollection : List<ToolTipItem>
    {
        public void Add(string text) { Add(new ToolTipItem { Text = text }); }
    }

    public class SuperToolTip
    {
        public ToolTipItemCollection Items { get; } = new ToolTipItemCollection();
        internal string Text { get { return string.Join(Environment.NewLine, Items.ConvertAll(i => i.Text)).TrimEnd(); } }
    }

    /// <summary>Shows the tool tips of the controls it is given, through a Windows Forms ToolTip.</summary>
    public class ToolTipController : Component
    {
        internal static readonly ToolTipController Default = new ToolTipController();
        readonly ToolTip tip = new ToolTip();
        public ToolTipController() { }
        public ToolTipController(IContainer container) { container.Add(this); }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// ToolTipType and AllowHtmlText are only stored here; the tips always show as plain
        /// Windows Forms ToolTip text. In DevExpress they choose between standard tips and super
        /// tips and turn on HTML formatting.
        /// </summary>
        public ToolTipType ToolTipType { get; set; }
        public bool AllowHtmlText { get; set; }
        public int InitialDelay { get { return tip.InitialDelay; } set { tip.InitialDelay = value; } }
        public int AutoPopDelay { get { return tip.AutoPopDelay; } set { tip.AutoPopDelay = value; } }
        internal void SetToolTip(Control c, string text) { tip.SetToolTip(c, text); }
        protected override void Dispose(bool disposing) { if (disposing) tip.Dispose(); base.Dispose(disposing); }
    }

    /// <summary>Gives the controls without a controller of their own the shared one.</summary>
    public class DefaultToolTipController : Component
    {
        public DefaultToolTipController() { }
        public DefaultToolTipController(IContainer container) { container.Add(this); }
        public ToolTipController DefaultController { get { return ToolTipController.Default; } }
        // Windows Forms tool tips show plain text only, so there is nothing to switch.
        public void SetAllowHtmlText(Control control, DefaultBoolean value) { }
    }

    /// <summary>Images by index, filled from a stored <see cref="ImageCollectionStreamer"/>; keys name them.</summary>
    public class ImageCollection : Component, ISupportInitialize
    {
        public ImageCollection() { }
        public ImageCollection(IContainer container) { container.Add(this); }
        public Images Images { get; } = new Images();
        public ImageCollectionStreamer ImageStream
        {
            get { var s = new ImageCollectionStreamer(); s.Images.AddRange(Images); return s; }
            set { Images.Clear(); if (value != null) Images.AddRange(value.Images); }
        }
        public void BeginInit() { }
        public void EndInit() { }
        internal Image this[int index] { get { return index >= 0 && index < Images.Count ? Images[index] : null; } }
    }

    /// <summary>The images of a collection; the client finds them by index, so key names are not kept.</summary>
    public class Images : List<Image>
    {
        public void SetKeyName(int index, string name) { }
    }

    [Serializable]
    public class ImageCollectionStreamer
    {
        public List<Image> Images { get; } = new List<Image>();
    }

    public class SuperToolTipWindow : Form { }
}

namespace DevExpress.Data
{
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
    public enum ColumnSortOrder { None, Ascending, Descending }
    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
    public class SelectionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// controllerRow is dropped in this stub. The library's arguments also expose it as
        /// ControllerRow.
        /// </summary>
        public SelectionChangedEventArgs(System.ComponentModel.CollectionChangeAction action, int controllerRow) { Action = action; }
        public System.ComponentModel.CollectionChangeAction Action { get; }
    }
}

// The client's files import these namespaces but use nothing from them.
namespace DevExpress.Data.Filtering { internal class NamespaceMarker { } }
namespace DevExpress.XtraTab { internal class NamespaceMarker { } }
namespace DevExpress.XtraBars.ViewInfo { internal class NamespaceMarker { } }
namespace DevExpress.XtraSplashScreen { internal class NamespaceMarker { } }

namespace DevExpress.Skins
{
    /// <summary>Keeps the skins registered by name.</summary>
    public class SkinManager
    {
        public static SkinManager Default { get; } = new SkinManager();
        readonly Dictionary<string, Info.SkinBlobXmlCreator> skins = new Dictionary<string, Info.SkinBlobXmlCreator>();
        // Forms keep the system's window frame in the stand-in.
        public static void EnableFormSkins() { }
        public void RegisterSkin(Info.SkinBlobXmlCreator creator) { skins[creator.SkinName] = creator; }
    }
}

namespace DevExpress.Skins.Info
{
    /// <summary>A skin to register; the stand-in draws no skins, so it keeps only the skin's name.</summary>
    public class SkinBlobXmlCreator
    {
        public SkinBlobXmlCreator(string skinName, string resourcePrefix, System.Reflection.Assembly assembly, string baseSkinName) { SkinName = skinName; }
        internal string SkinName { get; }
    }
}

namespace DevExpress.LookAndFeel
{
    /// <summary>Keeps the skin the user chose.</summary>
    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();
        string skinName;
        /// <summary>
        /// The name is kept but nothing in this stub reads it, so forms are only invalidated and
        /// their look does not change. DevExpress applies the named skin to its skinned controls.
        /// </summary>
        public void SetSkinStyle(string skinName) { this.skinName = skinName; LookAndFeelHelper.ForceDefaultLookAndFeelChanged(); }
    }

    public static class LookAndFeelHelper
    {
        /// <summary>Repaints the open forms after the look-and-feel changed.</summary>
        public static void ForceDefaultLookAndFeelChanged() { foreach (Form f in Application.OpenForms) f.Invalidate(true); }
    }
}
