/*
 * Shows a drop-down of supported languages. When the user picks one, it stores the language's code
 * in the settings and switches the UI language. The list comes from a static field that is filled
 * once and shared by all instances. The languageHasChanged flag is also static, and the
 * LanguageHasChanged property reads and clears it. The Language property maps between a language
 * code and a list position. A selection change runs comboBox1_EditValueChanged, which then raises
 * ValueChanged for the host.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using ValnoLor.Client.Properties;
using static ValnoLor.Common.Localization;

namespace ValnoLor.Client.Controls
{
    public partial class LanguagePicker : UserControl
    {
        public LanguagePicker()
        {
            InitializeComponent();
            FillData();
        }

        private void FillData()
        {
            lookUpEdit1.Properties.DataSource = languages;

            lookUpEdit1.Properties.DisplayMember = "Language";

            LookUpColumnInfo col = new LookUpColumnInfo("Language");
            lookUpEdit1.Properties.PopupFormWidth = lookUpEdit1.Width;

            lookUpEdit1.Properties.PopupWidth = lookUpEdit1.Width;

            // Column width follows the editor width with a floor of 100: a 140-pixel editor gives
            // 140, and an 80-pixel one gives 100.
            col.Width = lookUpEdit1.Width > 100 ? lookUpEdit1.Width : 100;
            lookUpEdit1.Properties.Columns.Add(col);
        }

        public string Language
        {
            get
            {
                // Yields the Code of the selected Language, or null when EditValue does not hold a
                // Language.
                Language lang = lookUpEdit1.EditValue as Language;
                if (lang != null)
                    return lang.Code;

                return null;
            }
            set
            {
                // A null code, a missing data source, a data source that is not a List<Language>
                // and a code not found in the list all leave the selection unchanged.
                if (value != null && lookUpEdit1.Properties.DataSource != null)
                {
                    List<Language> list = lookUpEdit1.Properties.DataSource as List<Language>;
                    if (list == null) return;

                    int index = -1;
                    // Linear, case-sensitive match on Code; if codes repeat, the first one wins.
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i].Code == value)
                        {
                            index = i;
                            break;
                        }
                    }
                    if (index == -1) return;

                    // Any exception from setting ItemIndex is swallowed, so a failed selection
                    // passes silently.
                    try
                    {
                        lookUpEdit1.ItemIndex = index;
                    }
                    catch { }
                }
            }
        }

        public event EventHandler ValueChanged;
        /// <summary>
        /// Static, so a change made through any picker is seen by every instance until one reads
        /// LanguageHasChanged.
        /// </summary>
        private static bool languageHasChanged = false;
        static List<Language> languages = Languages.GetSupported();

        public bool LanguageHasChanged
        {
            get
            {
                // Read-and-clear: the first read after a change returns true, and later reads
                // return false until the next change.
                var v = languageHasChanged;
                languageHasChanged = false;
                return v;
            }
        }

        void comboBox1_EditValueChanged(object sender, EventArgs e)
        {
            string lang = Language;
            if (!string.IsNullOrEmpty(lang))
            {
                // Save is called only when the code differs from the stored one, so reselecting
                // the current language does not save.
                bool lastSettingDifferent = Settings.Current.Language != lang;
                Settings.Current.Language = lang;
                if (lastSettingDifferent)
                    Settings.Current.Save();

                languageHasChanged = global::ValnoLor.Common.Localization.SetUILanguage(lang);
            }

            // ValueChanged is raised even when no language code is selected.
            if (ValueChanged != null)
            {
                ValueChanged(this, new EventArgs());
            }
        }

        private void lookUpEdit1_GetNotInListValue(object sender, GetNotInListValueEventArgs e)
        {
            // RecordIndex indexes the static list directly, which lines up with the rows because
            // that same list is the DataSource.
            Language lang = languages[e.RecordIndex];
            if (lang != null)
                e.Value = lang.Name;
        }
    }
}
