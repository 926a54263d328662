/*
 * Edits the alert options: a balloon, up to three sounds, a window flash and a focus action, each
 * with an on/off checkbox and a threshold level. Each level lives in two places: a trackbar
 * holding an integer in tenths and a text box showing it as a decimal. Slider changes are written
 * into the text box, and leaving a text box parses it back into the slider, so the slider is the
 * value that gets saved. The constructor must set slider bounds before building validation rules,
 * and the load handler must fill the sound lists before settings are loaded. Settings are read
 * from and written to the shared settings instance, which is then saved.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.DXErrorProvider;
using ValnoLor.Client.Core;
using ValnoLor.Client.Properties;
using ValnoLor.Logging;

namespace ValnoLor.Client.Forms.Options
{
    public class OptionsAlerts : OptionsPage
    {
        public static readonly string testBalloon = "[Test balloon]";
        /// <summary>
        /// Parallel to _sliderControls: entry i of each array belongs to sound i + 1, which is how
        /// the shared sound-slider handler finds its text box. Both arrays are filled in the
        /// constructor after InitializeComponent, because the controls do not exist before it runs.
        /// </summary>
        readonly ValnoLor.Client.Controls.RBTextEdit[] _sliderTextControls;
        readonly DevExpress.XtraEditors.TrackBarControl[] _sliderControls;
        /// <summary>
        /// Shared settings object: LoadSettings reads from it and SaveSettings writes to it before
        /// calling Save.
        /// </summary>
        private ValnoLor.Client.Properties.Settings current = ValnoLor.Client.Properties.Settings.Current;
        /// <summary>
        /// Raised by the slider handlers while they rewrite a text box, so that a nested slider
        /// event during that update does not rewrite the text again. Each handler clears it on
        /// exit.
        /// </summary>
        bool preventLooping = false;
        private DevExpress.XtraEditors.SimpleButton btnTestSound1;
        private DevExpress.XtraEditors.SimpleButton btnTestBalloon;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.TrackBarControl alertBalloonLevelSlider;
        private DevExpress.XtraEditors.TrackBarControl alertSoundLevelSlider1;
        private DevExpress.XtraEditors.TrackBarControl alertFocusLevelSlider;
        private DevExpress.XtraEditors.ComboBoxEdit alertSoundChoice1;
        private ValnoLor.Client.Controls.RBTextEdit txtBalloonLevel;
        private ValnoLor.Client.Controls.RBTextEdit txtSoundLevel1;
        private ValnoLor.Client.Controls.RBTextEdit txtFlashLevel;
        private ValnoLor.Client.Controls.RBTextEdit txtFocusLevel;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider dxValidationProvider1;
        private DevExpress.XtraEditors.CheckEdit chkBalloon;
        private DevExpress.XtraEditors.CheckEdit chkFocus;
        private DevExpress.XtraEditors.CheckEdit chkFlash;
        private DevExpress.XtraEditors.CheckEdit chkSound1;
        private DevExpress.XtraEditors.SpinEdit numBalloonSeconds;
        private DevExpress.XtraEditors.LabelControl label4;
        private DevExpress.XtraEditors.CheckEdit chkSound2;
        private ValnoLor.Client.Controls.RBTextEdit txtSoundLevel2;
        private DevExpress.XtraEditors.TrackBarControl alertSoundLevelSlider2;
        private DevExpress.XtraEditors.ComboBoxEdit alertSoundChoice2;
        private DevExpress.XtraEditors.SimpleButton btnTestSound2;
        private DevExpress.XtraEditors.CheckEdit chkHideAlertWhenBetting;
        private DevExpress.XtraEditors.ComboBoxEdit alertSoundChoice3;
        private DevExpress.XtraEditors.SimpleButton btnTestSound3;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.CheckEdit chkSound3;
        private DevExpress.XtraEditors.TrackBarControl alertFlashLevelSlider;
        private DevExpress.XtraEditors.LabelControl lbl1;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl lblSound3Percent;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private ValnoLor.Client.Controls.RBTextEdit txtSoundLevel3;
        private DevExpress.XtraEditors.TrackBarControl alertSoundLevelSlider3;
        private ValnoLor.Client.Controls.HelpButton helpButton1;
        /// <summary>
        /// Container for designer-created components such as the validation provider; it is
        /// disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public OptionsAlerts()
        {
            // Creates every control with the designer bounds; the sliders use a default maximum of
            // 100 tenths, or 10.0.
            InitializeComponent();

            // Must run before InitValidationRules, because the allowed text ranges are read from
            // the slider bounds this may widen.
            ApplyApplicationSpecificSettings();

            // Init validation rules
            InitValidationRules();

            // Built in the same order as _sliderControls, so the two arrays can be indexed
            // together.
            _sliderTextControls = new ValnoLor.Client.Controls.RBTextEdit[] { txtSoundLevel1, txtSoundLevel2, txtSoundLevel3 };
            _sliderControls = new DevExpress.XtraEditors.TrackBarControl[] { alertSoundLevelSlider1, alertSoundLevelSlider2, alertSoundLevelSlider3 };
        }

        /// <summary>
        /// Runs only when the application code is "MB". It widens all six sliders, hides the whole
        /// third sound row, and replaces tooltips and the threshold label with matched-betting
        /// wording.
        /// </summary>
        private void ApplyApplicationSpecificSettings()
        {
            // Make MatchedBetting version discrete

            // Applies to Mb only
            if (Program.ApplicationCode != "MB")
                return;

            int min = 0;
            // 15 * 100 = 1500 tenths, so after InitValidationRules divides by 10 the text boxes
            // accept 0.0 to 150.0 instead of the designer's 10.0 maximum.
            int max = 15 * 100;

            alertBalloonLevelSlider.Properties.Minimum = min;

            alertSoundLevelSlider1.Properties.Minimum = min;
            alertSoundLevelSlider2.Properties.Minimum = min;
            alertSoundLevelSlider3.Properties.Minimum = min;
            alertFlashLevelSlider.Properties.Minimum = min;
            alertFocusLevelSlider.Properties.Minimum = min;

            alertBalloonLevelSlider.Properties.Maximum = max;

            alertSoundLevelSlider1.Properties.Maximum = max;
            alertSoundLevelSlider2.Properties.Maximum = max;
            alertSoundLevelSlider3.Properties.Maximum = max;
            alertFlashLevelSlider.Properties.Maximum = max;
            alertFocusLevelSlider.Properties.Maximum = max;

            // Sound # 3 should not be selectable
            alertSoundLevelSlider3.Visible = false;
            txtSoundLevel3.Visible = false;
            lblSound3Percent.Visible = false;
            alertSoundChoice3.Visible = false;
            btnTestSound3.Visible = false;
            chkSound3.Visible = false;

            // Texts should be tailored for MatchedBetting

            // Alert settings
            chkBalloon.ToolTip = Properties.strings.OptionsAlerts_MB_Baloon;
            txtBalloonLevel.ToolTip = Properties.strings.OptionsAlerts_MB_Baloon_level;
            chkSound1.ToolTip = Properties.strings.OptionsAlerts_MB_Sound_1;
            txtSoundLevel1.ToolTip = Properties.strings.OptionsAlerts_MB_Sound_1_level;
            chkSound2.ToolTip = Properties.strings.OptionsAlerts_MB_Sound_2;
            txtSoundLevel2.ToolTip = Properties.strings.OptionsAlerts_MB_Sound_2_level;
            txtFlashLevel.ToolTip = Properties.strings.OptionsAlerts_MB_Flash;
            txtFocusLevel.ToolTip = Properties.strings.OptionsAlerts_MB_Flash_level;
            alertSoundChoice1.ToolTip = Properties.strings.OptionsAlerts_MB_Sound_1_choice;
            alertSoundChoice2.ToolTip = Properties.strings.OptionsAlerts_MB_Sound_2_choice;
            labelControl3.Text = Properties.strings.OptionsAlerts_MB_When_matched_bet_is_above;
        }

        /// <summary>
        /// The lists must be filled before LoadSettings, because the saved choices are applied as
        /// SelectedIndex values into these lists.
        /// </summary>
        void AlertFormLoad(object sender, EventArgs e)
        {
            CreateDropdowns();
            LoadSettings();

            // Select text field
            txtBalloonLevel.Focus();
        }

        /// <summary>
        /// Replaces the designer's placeholder item with the sound names. All three lists get the
        /// same names in the same order, so a stored index means the same sound in each list.
        /// </summary>
        private void CreateDropdowns()
        {
            // Add sound names to dropdowns
            alertSoundChoice1.Properties.Items.Clear();
            alertSoundChoice2.Properties.Items.Clear();
            alertSoundChoice3.Properties.Items.Clear();
            foreach (string name in Core.Sound.SoundNames)
            {
                alertSoundChoice1.Properties.Items.Add(name);
                alertSoundChoice2.Properties.Items.Add(name);
                alertSoundChoice3.Properties.Items.Add(name);
            }
        }

        /// <summary>
        /// Any slider move ticks its checkbox. LoadSettings sets the sliders before the checkboxes,
        /// so the saved on/off flags overwrite these automatic ticks.
        /// </summary>
        private void alertBalloonLevelSlider_Properties_ValueChanged(object sender, EventArgs e)
        {
            chkBalloon.Checked = true;
            if (!preventLooping)
            {
                preventLooping = true;
                SetSliderValue(txtBalloonLevel, alertBalloonLevelSlider);
            }
            preventLooping = false;
        }

        /// <summary>
        /// Maps the sending slider to sound 1, 2 or 3 (default 1), ticks that sound's checkbox, and
        /// uses soundIndex - 1 to pick the matching text box from the arrays.
        /// </summary>
        private void alertSoundSlider_Properties_ValueChanged(object sender, EventArgs e)
        {
            int soundIndex = 1;
            if (sender == alertSoundLevelSlider1)
                soundIndex = 1;
            if (sender == alertSoundLevelSlider2)
                soundIndex = 2;
            if (sender == alertSoundLevelSlider3)
                soundIndex = 3;

            if (soundIndex == 1)
                chkSound1.Checked = true;
            if (soundIndex == 2)
                chkSound2.Checked = true;
            if (soundIndex == 3)
                chkSound3.Checked = true;

            if (!preventLooping)
            {
                preventLooping = true;

                SetSliderValue(_sliderTextControls[soundIndex - 1], _sliderControls[soundIndex - 1]);
            }

            preventLooping = false;
        }

        /// <summary>
        /// Formats tenths as text with one decimal. The sign is added separately because integer
        /// division truncates toward zero. For example, -5 gives quotient 0 and remainder 5, so the
        /// text becomes "0.5" and then "-0.5"; 37 gives "3.7".
        /// </summary>
        private void SetSliderValue(ValnoLor.Client.Controls.RBTextEdit sliderTextControl, DevExpress.XtraEditors.TrackBarControl sliderControl)
        {
            sliderTextControl.Text = Math.Abs(sliderControl.Value / 10) + "." + Math.Abs(sliderControl.Value % 10);
            if (sliderControl.Value < 0)
                sliderTextControl.Text = "-" + sliderTextControl.Text;
        }

        /// <summary>
        /// Same pattern as the balloon slider, for the flash level.
        /// </summary>
        private void alertFlashLevelSlider_Properties_ValueChanged(object sender, EventArgs e)
        {
            chkFlash.Checked = true;
            if (!preventLooping)
            {
                preventLooping = true;
                SetSliderValue(txtFlashLevel, alertFlashLevelSlider);
            }
            preventLooping = false;
        }

        /// <summary>
        /// Same pattern as the balloon slider, for the focus level.
        /// </summary>
        private void alertFocusLevelSlider_Properties_ValueChanged(object sender, EventArgs e)
        {
            chkFocus.Checked = true;
            if (!preventLooping)
            {
                preventLooping = true;
                SetSliderValue(txtFocusLevel, alertFocusLevelSlider);
            }
            preventLooping = false;
        }

        #region OptionsPage Members

        /// <summary>
        /// Slider values are assigned first and checkboxes after, so the checkboxes end up showing
        /// the stored flags. Any flag greater than 0 counts as on. If an assignment throws, the
        /// error is logged, controls already set keep their new values, and the rest stay
        /// unchanged.
        /// </summary>
        public override void LoadSettings()
        {
            try
            {
                alertBalloonLevelSlider.Value = current.AlertBalloonLevel;
                alertSoundLevelSlider1.Value = current.AlertSoundLevel;
                alertSoundLevelSlider2.Value = current.AlertSoundLevel2;
                alertSoundLevelSlider3.Value = current.AlertSoundLevel3;
                chkSound1.Checked = current.AlertSound > 0;
                chkSound2.Checked = current.AlertSound2 > 0;
                chkSound3.Checked = current.AlertSound3 > 0;
                alertSoundChoice1.SelectedIndex = current.AlertSoundChoice;
                alertSoundChoice2.SelectedIndex = current.AlertSoundChoice2;
                alertSoundChoice3.SelectedIndex = current.AlertSoundChoice3;
                alertFlashLevelSlider.Value = current.AlertFlashLevel;
                alertFocusLevelSlider.Value = current.AlertFocusLevel;
                chkBalloon.Checked = current.AlertBalloon > 0;
                chkFlash.Checked = current.AlertFlash > 0;
                chkFocus.Checked = current.AlertFocus > 0;
                numBalloonSeconds.Text = current.AlertBalloonSeconds.ToString();
                chkHideAlertWhenBetting.Checked = current.HideAlertWhenBetting;

            }
            catch (Exception ex)
            {
                Log.Print("Error when loading settings: " + ex, LogLevel.Error);
            }
        }

        /// <summary>
        /// The provider is in manual mode, so the rules from InitValidationRules are checked only
        /// when this runs.
        /// </summary>
        public override bool ValidateSettings()
        {
            if(!dxValidationProvider1.Validate())
                return false;

            return true;
        }

        /// <summary>
        /// Stores the slider values, not the text, so typed levels count only after a Leave handler
        /// has pushed them into the slider. The checkboxes are stored as 1 or 0, which LoadSettings
        /// reads back with &gt; 0.
        /// </summary>
        public override bool SaveSettings()
        {
            try
            {
                current.AlertBalloon = Convert.ToByte(chkBalloon.Checked);
                current.AlertSound = Convert.ToByte(chkSound1.Checked);
                current.AlertSound2 = Convert.ToByte(chkSound2.Checked);
                current.AlertSound3 = Convert.ToByte(chkSound3.Checked);
                current.AlertSoundLevel = alertSoundLevelSlider1.Value;
                current.AlertSoundLevel2 = alertSoundLevelSlider2.Value;
                current.AlertSoundLevel3 = alertSoundLevelSlider3.Value;
                current.AlertSoundChoice = alertSoundChoice1.SelectedIndex;
                current.AlertSoundChoice2 = alertSoundChoice2.SelectedIndex;
                current.AlertSoundChoice3 = alertSoundChoice3.SelectedIndex;
                current.AlertFlash = Convert.ToByte(chkFlash.Checked);
                current.AlertFocus = Convert.ToByte(chkFocus.Checked);
                current.AlertBalloonLevel = alertBalloonLevelSlider.Value;
                current.AlertFlashLevel = alertFlashLevelSlider.Value;
                current.AlertFocusLevel = alertFocusLevelSlider.Value;
                // int.Parse throws on empty or non-numeric text. The catch then returns false
                // without calling Save, but fields already assigned above stay changed on the
                // shared settings object.
                current.AlertBalloonSeconds = int.Parse(numBalloonSeconds.Text);
                current.HideAlertWhenBetting = chkHideAlertWhenBetting.Checked;

                current.Save();

                return true;
            }
            catch (Exception ex)
            {
                Log.Print("Error when saving settings: " + ex, LogLevel.Error);
                return false;
            }
        }

        /// <summary>
        /// Makes the main window's tray icon visible before showing the sample balloon.
        /// </summary>
        private void btnTestBalloon_Click(object sender, EventArgs e)
        {
            MainForm.Instance.notifyIcon1.Visible = true;
            string title = strings.OptionsAlerts_ExampleBalloonTitle;
            string message = strings.OptionsAlerts_Example_Balloon;
            MainForm.Instance.ShowBalloon(title, message);
        }

        /// <summary>
        /// Plays the sound chosen in the list next to the clicked button. If nothing is selected,
        /// SelectedItem is null and ToString throws; the catch logs that and nothing plays.
        /// </summary>
        private void btnTestSound_Click(object sender, EventArgs e)
        {
            try
            {
                String soundName = String.Empty;
                if (sender == btnTestSound1)
                    soundName = alertSoundChoice1.SelectedItem.ToString();
                else if (sender == btnTestSound2)
                    soundName = alertSoundChoice2.SelectedItem.ToString();
                else if (sender == btnTestSound3)
                    soundName = alertSoundChoice3.SelectedItem.ToString();

                Sound.PlaySound(soundName);
            }
            catch (Exception ex)
            {
                Log.Print("Error when testing sound: " + ex.ToString(), LogLevel.Error);
            }
        }

        #endregion

        private void txtLevel_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Tag keeps the last text that parsed as a decimal in the current culture. Text that does
        /// not parse, including empty text, is replaced by that value. The handler is detached
        /// during the replacement so it does not run again on its own change. Until some text has
        /// parsed, Tag is null and invalid text is left as it is. Example: "1.5" is stored, then
        /// "1.5x" reverts to "1.5".
        /// </summary>
        private void txt_TextChanged(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.TextEdit txt = (DevExpress.XtraEditors.TextEdit)sender;
            decimal value;
            if (!decimal.TryParse(txt.Text, out value))
            {
                if (txt.Tag != null)
                {
                    txt.TextChanged -= new EventHandler(txt_TextChanged);
                    txt.Text = (string)txt.Tag;
                    txt.TextChanged += new EventHandler(txt_TextChanged);
                }
            }
            else
                txt.Tag = txt.Text;
        }

        /// <summary>
        /// Converts the decimal text to tenths; the int cast truncates, so "2.35" becomes 23.
        /// Setting the slider raises its ValueChanged handler, which rewrites the text as "2.3".
        /// </summary>
        private void txtBalloonLevel_Leave(object sender, EventArgs e)
        {
            int sliderValue = (int)(decimal.Parse(txtBalloonLevel.Text) * 10);
            alertBalloonLevelSlider.Value = sliderValue;
        }

        /// <summary>
        /// Works out the sound row from the sender and converts its text the same way as the
        /// balloon level.
        /// </summary>
        private void txtSoundLevel_Leave(object sender, EventArgs e)
        {
            int sliderValue;

            if (sender == txtSoundLevel1)
            {
                sliderValue = (int)(decimal.Parse(txtSoundLevel1.Text) * 10);
                alertSoundLevelSlider1.Value = sliderValue;
            }
            else if (sender == txtSoundLevel2)
            {
                sliderValue = (int)(decimal.Parse(txtSoundLevel2.Text) * 10);
                alertSoundLevelSlider2.Value = sliderValue;
            }
            else if (sender == txtSoundLevel3)
            {
                sliderValue = (int)(decimal.Parse(txtSoundLevel3.Text) * 10);
                alertSoundLevelSlider3.Value = sliderValue;
            }
        }

        /// <summary>
        /// Same conversion as the balloon level, for the flash slider.
        /// </summary>
        private void txtFlashLevel_Leave(object sender, EventArgs e)
        {
            int sliderValue = (int)(decimal.Parse(txtFlashLevel.Text) * 10);
            alertFlashLevelSlider.Value = sliderValue;
        }

        /// <summary>
        /// Same conversion as the balloon level, for the focus slider.
        /// </summary>
        private void txtFocusLevel_Leave(object sender, EventArgs e)
        {
            int sliderValue = (int)(decimal.Parse(txtFocusLevel.Text) * 10);
            alertFocusLevelSlider.Value = sliderValue;
        }

        /// <summary>
        /// Builds a required rule and a range rule for each level text box, with bounds of slider
        /// minimum and maximum divided by 10. By default the balloon allows 0 to 10, and sound 3,
        /// whose designer minimum is -50, allows -5 to 10. In the MB build every level allows 0 to
        /// 150.
        /// </summary>
        private void InitValidationRules()
        {
            // Required
            DevExpress.XtraEditors.DXErrorProvider.ConditionValidationRule requiredRule = new DevExpress.XtraEditors.DXErrorProvider.ConditionValidationRule();
            requiredRule.ConditionOperator = DevExpress.XtraEditors.DXErrorProvider.ConditionOperator.IsNotBlank;
            requiredRule.ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical;
            requiredRule.ErrorText = ValnoLor.Client.Properties.strings.Please_enter_a_value;

            // Validate
            dxValidationProvider1.SetValidationRule(txtBalloonLevel, requiredRule);
            dxValidationProvider1.SetValidationRule(txtBalloonLevel, new BetweenValidationRule((decimal)alertBalloonLevelSlider.Properties.Minimum / 10, (decimal)alertBalloonLevelSlider.Properties.Maximum / 10));
            dxValidationProvider1.SetValidationRule(txtSoundLevel1, requiredRule);
            dxValidationProvider1.SetValidationRule(txtSoundLevel1, new BetweenValidationRule((decimal)alertSoundLevelSlider1.Properties.Minimum / 10, (decimal)alertSoundLevelSlider1.Properties.Maximum / 10));
            dxValidationProvider1.SetValidationRule(txtSoundLevel2, requiredRule);
            dxValidationProvider1.SetValidationRule(txtSoundLevel2, new BetweenValidationRule((decimal)alertSoundLevelSlider2.Properties.Minimum / 10, (decimal)alertSoundLevelSlider2.Properties.Maximum / 10));
            dxValidationProvider1.SetValidationRule(txtSoundLevel3, requiredRule);
            dxValidationProvider1.SetValidationRule(txtSoundLevel3, new BetweenValidationRule((decimal)alertSoundLevelSlider3.Properties.Minimum / 10, (decimal)alertSoundLevelSlider3.Properties.Maximum / 10));
            dxValidationProvider1.SetValidationRule(txtFlashLevel, requiredRule);
            dxValidationProvider1.SetValidationRule(txtFlashLevel, new BetweenValidationRule((decimal)alertFlashLevelSlider.Properties.Minimum / 10, (decimal)alertFlashLevelSlider.Properties.Maximum / 10));
            dxValidationProvider1.SetValidationRule(txtFocusLevel, requiredRule);
            dxValidationProvider1.SetValidationRule(txtFocusLevel, new BetweenValidationRule((decimal)alertFocusLevelSlider.Properties.Minimum / 10, (decimal)alertFocusLevelSlider.Properties.Maximum / 10));
        }

        /// <summary>
        /// Selects the whole text when a level box gets focus, so typing replaces the old value
        /// instead of adding to it.
        /// </summary>
        private void txt_Enter(object sender, EventArgs e)
        {
            if (!(sender is DevExpress.XtraEditors.TextEdit))
                return;

            DevExpress.XtraEditors.TextEdit txt = (DevExpress.XtraEditors.TextEdit)sender;
            txt.SelectAll();
        }

        private void chk_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Disposes the designer component container, including the validation provider, before the
        /// base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsAlerts));
            this.dxValidationProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider(this.components);
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.chkFocus = new DevExpress.XtraEditors.CheckEdit();
            this.chkFlash = new DevExpress.XtraEditors.CheckEdit();
            this.chkSound3 = new DevExpress.XtraEditors.CheckEdit();
            this.chkSound2 = new DevExpress.XtraEditors.CheckEdit();
            this.chkSound1 = new DevExpress.XtraEditors.CheckEdit();
            this.chkBalloon = new DevExpress.XtraEditors.CheckEdit();
            this.helpButton1 = new ValnoLor.Client.Controls.HelpButton();
            this.txtSoundLevel3 = new ValnoLor.Client.Controls.RBTextEdit();
            this.alertSoundLevelSlider3 = new DevExpress.XtraEditors.TrackBarControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.lblSound3Percent = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.lbl1 = new DevExpress.XtraEditors.LabelControl();
            this.alertSoundLevelSlider1 = new DevExpress.XtraEditors.TrackBarControl();
            this.alertBalloonLevelSlider = new DevExpress.XtraEditors.TrackBarControl();
            this.alertSoundLevelSlider2 = new DevExpress.XtraEditors.TrackBarControl();
            this.alertFocusLevelSlider = new DevExpress.XtraEditors.TrackBarControl();
            this.alertFlashLevelSlider = new DevExpress.XtraEditors.TrackBarControl();
            this.alertSoundChoice3 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btnTestSound3 = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.numBalloonSeconds = new DevExpress.XtraEditors.SpinEdit();
            this.label4 = new DevExpress.XtraEditors.LabelControl();
            this.chkHideAlertWhenBetting = new DevExpress.XtraEditors.CheckEdit();
            this.txtSoundLevel2 = new ValnoLor.Client.Controls.RBTextEdit();
            this.txtSoundLevel1 = new ValnoLor.Client.Controls.RBTextEdit();
            this.txtFlashLevel = new ValnoLor.Client.Controls.RBTextEdit();
            this.txtBalloonLevel = new ValnoLor.Client.Controls.RBTextEdit();
            this.txtFocusLevel = new ValnoLor.Client.Controls.RBTextEdit();
            this.alertSoundChoice2 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.alertSoundChoice1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.btnTestSound2 = new DevExpress.XtraEditors.SimpleButton();
            this.btnTestBalloon = new DevExpress.XtraEditors.SimpleButton();
            this.btnTestSound1 = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkFocus.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFlash.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSound3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSound2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSound1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBalloon.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSoundLevel3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertSoundLevelSlider3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertSoundLevelSlider3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertSoundLevelSlider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertSoundLevelSlider1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertBalloonLevelSlider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertBalloonLevelSlider.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertSoundLevelSlider2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertSoundLevelSlider2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertFocusLevelSlider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertFocusLevelSlider.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertFlashLevelSlider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertFlashLevelSlider.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertSoundChoice3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBalloonSeconds.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHideAlertWhenBetting.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSoundLevel2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSoundLevel1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFlashLevel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBalloonLevel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFocusLevel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertSoundChoice2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertSoundChoice1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // dxValidationProvider1
            // 
            this.dxValidationProvider1.ValidationMode = DevExpress.XtraEditors.DXErrorProvider.ValidationMode.Manual;
            // 
            // groupControl1
            // 
            this.groupControl1.AppearanceCaption.Font = ((System.Drawing.Font)(resources.GetObject("groupControl1.AppearanceCaption.Font")));
            this.groupControl1.AppearanceCaption.Options.UseFont = true;
            this.groupControl1.Controls.Add(this.chkFocus);
            this.groupControl1.Controls.Add(this.chkFlash);
            this.groupControl1.Controls.Add(this.chkSound3);
            this.groupControl1.Controls.Add(this.chkSound2);
            this.groupControl1.Controls.Add(this.chkSound1);
            this.groupControl1.Controls.Add(this.chkBalloon);
            this.groupControl1.Controls.Add(this.helpButton1);
            this.groupControl1.Controls.Add(this.txtSoundLevel3);
            this.groupControl1.Controls.Add(this.alertSoundLevelSlider3);
            this.groupControl1.Controls.Add(this.labelControl7);
            this.groupControl1.Controls.Add(this.labelControl6);
            this.groupControl1.Controls.Add(this.lblSound3Percent);
            this.groupControl1.Controls.Add(this.labelControl4);
            this.groupControl1.Controls.Add(this.labelControl2);
            this.groupControl1.Controls.Add(this.lbl1);
            this.groupControl1.Controls.Add(this.alertSoundLevelSlider1);
            this.groupControl1.Controls.Add(this.alertBalloonLevelSlider);
            this.groupControl1.Controls.Add(this.alertSoundLevelSlider2);
            this.groupControl1.Controls.Add(this.alertFocusLevelSlider);
            this.groupControl1.Controls.Add(this.alertFlashLevelSlider);
            this.groupControl1.Controls.Add(this.alertSoundChoice3);
            this.groupControl1.Controls.Add(this.btnTestSound3);
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Controls.Add(this.numBalloonSeconds);
            this.groupControl1.Controls.Add(this.label4);
            this.groupControl1.Controls.Add(this.chkHideAlertWhenBetting);
            this.groupControl1.Controls.Add(this.txtSoundLevel2);
            this.groupControl1.Controls.Add(this.txtSoundLevel1);
            this.groupControl1.Controls.Add(this.txtFlashLevel);
            this.groupControl1.Controls.Add(this.txtBalloonLevel);
            this.groupControl1.Controls.Add(this.txtFocusLevel);
            this.groupControl1.Controls.Add(this.alertSoundChoice2);
            this.groupControl1.Controls.Add(this.alertSoundChoice1);
            this.groupControl1.Controls.Add(this.labelControl3);
            this.groupControl1.Controls.Add(this.btnTestSound2);
            this.groupControl1.Controls.Add(this.btnTestBalloon);
            this.groupControl1.Controls.Add(this.btnTestSound1);
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.TabStop = true;
            // 
            // chkFocus
            // 
            resources.ApplyResources(this.chkFocus, "chkFocus");
            this.chkFocus.Name = "chkFocus";
            this.chkFocus.Properties.Caption = resources.GetString("chkFocus.Properties.Caption");
            this.chkFocus.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkFlash
            // 
            resources.ApplyResources(this.chkFlash, "chkFlash");
            this.chkFlash.Name = "chkFlash";
            this.chkFlash.Properties.Caption = resources.GetString("chkFlash.Properties.Caption");
            this.chkFlash.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkSound3
            // 
            resources.ApplyResources(this.chkSound3, "chkSound3");
            this.chkSound3.Name = "chkSound3";
            this.chkSound3.Properties.Caption = resources.GetString("chkSound3.Properties.Caption");
            this.chkSound3.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkSound2
            // 
            resources.ApplyResources(this.chkSound2, "chkSound2");
            this.chkSound2.Name = "chkSound2";
            this.chkSound2.Properties.Caption = resources.GetString("chkSound2.Properties.Caption");
            this.chkSound2.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkSound1
            // 
            resources.ApplyResources(this.chkSound1, "chkSound1");
            this.chkSound1.Name = "chkSound1";
            this.chkSound1.Properties.Caption = resources.GetString("chkSound1.Properties.Caption");
            this.chkSound1.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // chkBalloon
            // 
            resources.ApplyResources(this.chkBalloon, "chkBalloon");
            this.chkBalloon.Name = "chkBalloon";
            this.chkBalloon.Properties.Caption = resources.GetString("chkBalloon.Properties.Caption");
            this.chkBalloon.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // helpButton1
            // 
            resources.ApplyResources(this.helpButton1, "helpButton1");
            this.helpButton1.BackColor = System.Drawing.Color.Transparent;
            this.helpButton1.Cursor = System.Windows.Forms.Cursors.Help;
            this.helpButton1.HoverEffect = false;
            this.helpButton1.Name = "helpButton1";
            // 
            // txtSoundLevel3
            // 
            resources.ApplyResources(this.txtSoundLevel3, "txtSoundLevel3");
            this.txtSoundLevel3.Name = "txtSoundLevel3";
            this.txtSoundLevel3.Properties.Appearance.Options.UseTextOptions = true;
            this.txtSoundLevel3.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.txtSoundLevel3.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtSoundLevel3.Properties.DisplayFormat.FormatString = "0#.0";
            this.txtSoundLevel3.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtSoundLevel3.Properties.EditFormat.FormatString = "0#.0";
            this.txtSoundLevel3.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtSoundLevel3.Properties.Mask.EditMask = resources.GetString("txtSoundLevel3.Properties.Mask.EditMask");
            this.txtSoundLevel3.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtSoundLevel3.Properties.Mask.MaskType")));
            this.txtSoundLevel3.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtSoundLevel3.Properties.Mask.ShowPlaceHolders")));
            this.txtSoundLevel3.Properties.MaxLength = 4;
            this.txtSoundLevel3.TextChanged += new System.EventHandler(this.txt_TextChanged);
            this.txtSoundLevel3.Enter += new System.EventHandler(this.txt_Enter);
            this.txtSoundLevel3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtLevel_KeyPress);
            this.txtSoundLevel3.Leave += new System.EventHandler(this.txtSoundLevel_Leave);
            // 
            // alertSoundLevelSlider3
            // 
            resources.ApplyResources(this.alertSoundLevelSlider3, "alertSoundLevelSlider3");
            this.alertSoundLevelSlider3.Name = "alertSoundLevelSlider3";
            this.alertSoundLevelSlider3.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("alertSoundLevelSlider3.Properties.Appearance.BackColor")));
            this.alertSoundLevelSlider3.Properties.Appearance.BorderColor = ((System.Drawing.Color)(resources.GetObject("alertSoundLevelSlider3.Properties.Appearance.BorderColor")));
            this.alertSoundLevelSlider3.Properties.Appearance.Options.UseBackColor = true;
            this.alertSoundLevelSlider3.Properties.Appearance.Options.UseBorderColor = true;
            this.alertSoundLevelSlider3.Properties.AutoSize = false;
            this.alertSoundLevelSlider3.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.alertSoundLevelSlider3.Properties.Maximum = 100;
            this.alertSoundLevelSlider3.Properties.Minimum = -50;
            this.alertSoundLevelSlider3.Properties.TickFrequency = 5;
            this.alertSoundLevelSlider3.Properties.TickStyle = System.Windows.Forms.TickStyle.None;
            this.alertSoundLevelSlider3.Properties.ValueChanged += new System.EventHandler(this.alertSoundSlider_Properties_ValueChanged);
            this.alertSoundLevelSlider3.TabStop = false;
            this.alertSoundLevelSlider3.Value = 1;
            // 
            // labelControl7
            // 
            this.labelControl7.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("labelControl7.Appearance.BackColor")));
            this.labelControl7.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl7, "labelControl7");
            this.labelControl7.Name = "labelControl7";
            // 
            // labelControl6
            // 
            this.labelControl6.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("labelControl6.Appearance.BackColor")));
            this.labelControl6.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl6, "labelControl6");
            this.labelControl6.Name = "labelControl6";
            // 
            // lblSound3Percent
            // 
            this.lblSound3Percent.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("lblSound3Percent.Appearance.BackColor")));
            this.lblSound3Percent.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.lblSound3Percent, "lblSound3Percent");
            this.lblSound3Percent.Name = "lblSound3Percent";
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("labelControl4.Appearance.BackColor")));
            this.labelControl4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("labelControl2.Appearance.BackColor")));
            this.labelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // lbl1
            // 
            this.lbl1.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("lbl1.Appearance.BackColor")));
            this.lbl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.lbl1, "lbl1");
            this.lbl1.Name = "lbl1";
            // 
            // alertSoundLevelSlider1
            // 
            resources.ApplyResources(this.alertSoundLevelSlider1, "alertSoundLevelSlider1");
            this.alertSoundLevelSlider1.Name = "alertSoundLevelSlider1";
            this.alertSoundLevelSlider1.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("alertSoundLevelSlider1.Properties.Appearance.BackColor")));
            this.alertSoundLevelSlider1.Properties.Appearance.Options.UseBackColor = true;
            this.alertSoundLevelSlider1.Properties.AutoSize = false;
            this.alertSoundLevelSlider1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.alertSoundLevelSlider1.Properties.Maximum = 100;
            this.alertSoundLevelSlider1.Properties.TickFrequency = 10;
            this.alertSoundLevelSlider1.Properties.TickStyle = System.Windows.Forms.TickStyle.None;
            this.alertSoundLevelSlider1.Properties.ValueChanged += new System.EventHandler(this.alertSoundSlider_Properties_ValueChanged);
            this.alertSoundLevelSlider1.TabStop = false;
            // 
            // alertBalloonLevelSlider
            // 
            resources.ApplyResources(this.alertBalloonLevelSlider, "alertBalloonLevelSlider");
            this.alertBalloonLevelSlider.Name = "alertBalloonLevelSlider";
            this.alertBalloonLevelSlider.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("alertBalloonLevelSlider.Properties.Appearance.BackColor")));
            this.alertBalloonLevelSlider.Properties.Appearance.BorderColor = ((System.Drawing.Color)(resources.GetObject("alertBalloonLevelSlider.Properties.Appearance.BorderColor")));
            this.alertBalloonLevelSlider.Properties.Appearance.Options.UseBackColor = true;
            this.alertBalloonLevelSlider.Properties.Appearance.Options.UseBorderColor = true;
            this.alertBalloonLevelSlider.Properties.AutoSize = false;
            this.alertBalloonLevelSlider.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.alertBalloonLevelSlider.Properties.Maximum = 100;
            this.alertBalloonLevelSlider.Properties.TickFrequency = 10;
            this.alertBalloonLevelSlider.Properties.TickStyle = System.Windows.Forms.TickStyle.None;
            this.alertBalloonLevelSlider.Properties.ValueChanged += new System.EventHandler(this.alertBalloonLevelSlider_Properties_ValueChanged);
            this.alertBalloonLevelSlider.TabStop = false;
            // 
            // alertSoundLevelSlider2
            // 
            resources.ApplyResources(this.alertSoundLevelSlider2, "alertSoundLevelSlider2");
            this.alertSoundLevelSlider2.Name = "alertSoundLevelSlider2";
            this.alertSoundLevelSlider2.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("alertSoundLevelSlider2.Properties.Appearance.BackColor")));
            this.alertSoundLevelSlider2.Properties.Appearance.Options.UseBackColor = true;
            this.alertSoundLevelSlider2.Properties.AutoSize = false;
            this.alertSoundLevelSlider2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.alertSoundLevelSlider2.Properties.Maximum = 100;
            this.alertSoundLevelSlider2.Properties.TickFrequency = 5;
            this.alertSoundLevelSlider2.Properties.TickStyle = System.Windows.Forms.TickStyle.None;
            this.alertSoundLevelSlider2.Properties.ValueChanged += new System.EventHandler(this.alertSoundSlider_Properties_ValueChanged);
            this.alertSoundLevelSlider2.TabStop = false;
            // 
            // alertFocusLevelSlider
            // 
            resources.ApplyResources(this.alertFocusLevelSlider, "alertFocusLevelSlider");
            this.alertFocusLevelSlider.Name = "alertFocusLevelSlider";
            this.alertFocusLevelSlider.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("alertFocusLevelSlider.Properties.Appearance.BackColor")));
            this.alertFocusLevelSlider.Properties.Appearance.Options.UseBackColor = true;
            this.alertFocusLevelSlider.Properties.AutoSize = false;
            this.alertFocusLevelSlider.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.alertFocusLevelSlider.Properties.Maximum = 100;
            this.alertFocusLevelSlider.Properties.TickFrequency = 10;
            this.alertFocusLevelSlider.Properties.TickStyle = System.Windows.Forms.TickStyle.None;
            this.alertFocusLevelSlider.Properties.ValueChanged += new System.EventHandler(this.alertFocusLevelSlider_Properties_ValueChanged);
            this.alertFocusLevelSlider.TabStop = false;
            // 
            // alertFlashLevelSlider
            // 
            resources.ApplyResources(this.alertFlashLevelSlider, "alertFlashLevelSlider");
            this.alertFlashLevelSlider.Name = "alertFlashLevelSlider";
            this.alertFlashLevelSlider.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("alertFlashLevelSlider.Properties.Appearance.BackColor")));
            this.alertFlashLevelSlider.Properties.Appearance.Options.UseBackColor = true;
            this.alertFlashLevelSlider.Properties.AutoSize = false;
            this.alertFlashLevelSlider.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.alertFlashLevelSlider.Properties.Maximum = 100;
            this.alertFlashLevelSlider.Properties.TickFrequency = 10;
            this.alertFlashLevelSlider.Properties.TickStyle = System.Windows.Forms.TickStyle.None;
            this.alertFlashLevelSlider.Properties.ValueChanged += new System.EventHandler(this.alertFlashLevelSlider_Properties_ValueChanged);
            this.alertFlashLevelSlider.TabStop = false;
            // 
            // alertSoundChoice3
            // 
            resources.ApplyResources(this.alertSoundChoice3, "alertSoundChoice3");
            this.alertSoundChoice3.Name = "alertSoundChoice3";
            this.alertSoundChoice3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("alertSoundChoice3.Properties.Buttons"))))});
            this.alertSoundChoice3.Properties.Items.AddRange(new object[] {
            resources.GetString("alertSoundChoice3.Properties.Items")});
            this.alertSoundChoice3.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // btnTestSound3
            // 
            resources.ApplyResources(this.btnTestSound3, "btnTestSound3");
            this.btnTestSound3.Name = "btnTestSound3";
            this.btnTestSound3.Click += new System.EventHandler(this.btnTestSound_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl1.Appearance.Font")));
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // numBalloonSeconds
            // 
            resources.ApplyResources(this.numBalloonSeconds, "numBalloonSeconds");
            this.numBalloonSeconds.Name = "numBalloonSeconds";
            this.numBalloonSeconds.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.numBalloonSeconds.Properties.EditFormat.FormatString = "#";
            this.numBalloonSeconds.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.numBalloonSeconds.Properties.IsFloatValue = false;
            this.numBalloonSeconds.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("numBalloonSeconds.Properties.Mask.ShowPlaceHolders")));
            this.numBalloonSeconds.Properties.MaxLength = 2;
            this.numBalloonSeconds.Properties.MaxValue = new decimal(new int[] {
            14,
            0,
            0,
            0});
            this.numBalloonSeconds.Properties.MinValue = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numBalloonSeconds.Properties.ValidateOnEnterKey = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // chkHideAlertWhenBetting
            // 
            resources.ApplyResources(this.chkHideAlertWhenBetting, "chkHideAlertWhenBetting");
            this.chkHideAlertWhenBetting.Name = "chkHideAlertWhenBetting";
            this.chkHideAlertWhenBetting.Properties.Caption = resources.GetString("chkHideAlertWhenBetting.Properties.Caption");
            // 
            // txtSoundLevel2
            // 
            resources.ApplyResources(this.txtSoundLevel2, "txtSoundLevel2");
            this.txtSoundLevel2.Name = "txtSoundLevel2";
            this.txtSoundLevel2.Properties.Appearance.Options.UseTextOptions = true;
            this.txtSoundLevel2.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.txtSoundLevel2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtSoundLevel2.Properties.DisplayFormat.FormatString = "0#.0";
            this.txtSoundLevel2.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtSoundLevel2.Properties.EditFormat.FormatString = "0#.0";
            this.txtSoundLevel2.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtSoundLevel2.Properties.Mask.EditMask = resources.GetString("txtSoundLevel2.Properties.Mask.EditMask");
            this.txtSoundLevel2.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtSoundLevel2.Properties.Mask.MaskType")));
            this.txtSoundLevel2.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtSoundLevel2.Properties.Mask.ShowPlaceHolders")));
            this.txtSoundLevel2.Properties.MaxLength = 4;
            this.txtSoundLevel2.TextChanged += new System.EventHandler(this.txt_TextChanged);
            this.txtSoundLevel2.Enter += new System.EventHandler(this.txt_Enter);
            this.txtSoundLevel2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtLevel_KeyPress);
            this.txtSoundLevel2.Leave += new System.EventHandler(this.txtSoundLevel_Leave);
            // 
            // txtSoundLevel1
            // 
            resources.ApplyResources(this.txtSoundLevel1, "txtSoundLevel1");
            this.txtSoundLevel1.Name = "txtSoundLevel1";
            this.txtSoundLevel1.Properties.Appearance.Options.UseTextOptions = true;
            this.txtSoundLevel1.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.txtSoundLevel1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtSoundLevel1.Properties.DisplayFormat.FormatString = "0#.0";
            this.txtSoundLevel1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtSoundLevel1.Properties.EditFormat.FormatString = "0#.0";
            this.txtSoundLevel1.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtSoundLevel1.Properties.Mask.EditMask = resources.GetString("txtSoundLevel1.Properties.Mask.EditMask");
            this.txtSoundLevel1.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtSoundLevel1.Properties.Mask.MaskType")));
            this.txtSoundLevel1.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtSoundLevel1.Properties.Mask.ShowPlaceHolders")));
            this.txtSoundLevel1.Properties.MaxLength = 4;
            this.txtSoundLevel1.TextChanged += new System.EventHandler(this.txt_TextChanged);
            this.txtSoundLevel1.Enter += new System.EventHandler(this.txt_Enter);
            this.txtSoundLevel1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtLevel_KeyPress);
            this.txtSoundLevel1.Leave += new System.EventHandler(this.txtSoundLevel_Leave);
            // 
            // txtFlashLevel
            // 
            resources.ApplyResources(this.txtFlashLevel, "txtFlashLevel");
            this.txtFlashLevel.Name = "txtFlashLevel";
            this.txtFlashLevel.Properties.Appearance.Options.UseTextOptions = true;
            this.txtFlashLevel.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.txtFlashLevel.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtFlashLevel.Properties.DisplayFormat.FormatString = "0#.0";
            this.txtFlashLevel.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtFlashLevel.Properties.EditFormat.FormatString = "0#.0";
            this.txtFlashLevel.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtFlashLevel.Properties.Mask.EditMask = resources.GetString("txtFlashLevel.Properties.Mask.EditMask");
            this.txtFlashLevel.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtFlashLevel.Properties.Mask.MaskType")));
            this.txtFlashLevel.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtFlashLevel.Properties.Mask.ShowPlaceHolders")));
            this.txtFlashLevel.Properties.MaxLength = 4;
            this.txtFlashLevel.TextChanged += new System.EventHandler(this.txt_TextChanged);
            this.txtFlashLevel.Enter += new System.EventHandler(this.txt_Enter);
            this.txtFlashLevel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtLevel_KeyPress);
            this.txtFlashLevel.Leave += new System.EventHandler(this.txtFlashLevel_Leave);
            // 
            // txtBalloonLevel
            // 
            resources.ApplyResources(this.txtBalloonLevel, "txtBalloonLevel");
            this.txtBalloonLevel.Name = "txtBalloonLevel";
            this.txtBalloonLevel.Properties.Appearance.Options.UseTextOptions = true;
            this.txtBalloonLevel.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.txtBalloonLevel.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtBalloonLevel.Properties.DisplayFormat.FormatString = "0#.0";
            this.txtBalloonLevel.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtBalloonLevel.Properties.EditFormat.FormatString = "0#.0";
            this.txtBalloonLevel.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtBalloonLevel.Properties.Mask.EditMask = resources.GetString("txtBalloonLevel.Properties.Mask.EditMask");
            this.txtBalloonLevel.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtBalloonLevel.Properties.Mask.MaskType")));
            this.txtBalloonLevel.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtBalloonLevel.Properties.Mask.ShowPlaceHolders")));
            this.txtBalloonLevel.Properties.MaxLength = 4;
            this.txtBalloonLevel.TextChanged += new System.EventHandler(this.txt_TextChanged);
            this.txtBalloonLevel.Enter += new System.EventHandler(this.txt_Enter);
            this.txtBalloonLevel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtLevel_KeyPress);
            this.txtBalloonLevel.Leave += new System.EventHandler(this.txtBalloonLevel_Leave);
            // 
            // txtFocusLevel
            // 
            resources.ApplyResources(this.txtFocusLevel, "txtFocusLevel");
            this.txtFocusLevel.Name = "txtFocusLevel";
            this.txtFocusLevel.Properties.Appearance.Options.UseTextOptions = true;
            this.txtFocusLevel.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.txtFocusLevel.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtFocusLevel.Properties.DisplayFormat.FormatString = "0#.0";
            this.txtFocusLevel.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtFocusLevel.Properties.EditFormat.FormatString = "0#.0";
            this.txtFocusLevel.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtFocusLevel.Properties.Mask.EditMask = resources.GetString("txtFocusLevel.Properties.Mask.EditMask");
            this.txtFocusLevel.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtFocusLevel.Properties.Mask.MaskType")));
            this.txtFocusLevel.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtFocusLevel.Properties.Mask.ShowPlaceHolders")));
            this.txtFocusLevel.Properties.MaxLength = 4;
            this.txtFocusLevel.TextChanged += new System.EventHandler(this.txt_TextChanged);
            this.txtFocusLevel.Enter += new System.EventHandler(this.txt_Enter);
            this.txtFocusLevel.Leave += new System.EventHandler(this.txtFocusLevel_Leave);
            // 
            // alertSoundChoice2
            // 
            resources.ApplyResources(this.alertSoundChoice2, "alertSoundChoice2");
            this.alertSoundChoice2.Name = "alertSoundChoice2";
            this.alertSoundChoice2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("alertSoundChoice2.Properties.Buttons"))))});
            this.alertSoundChoice2.Properties.Items.AddRange(new object[] {
            resources.GetString("alertSoundChoice2.Properties.Items")});
            this.alertSoundChoice2.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // alertSoundChoice1
            // 
            resources.ApplyResources(this.alertSoundChoice1, "alertSoundChoice1");
            this.alertSoundChoice1.Name = "alertSoundChoice1";
            this.alertSoundChoice1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("alertSoundChoice1.Properties.Buttons"))))});
            this.alertSoundChoice1.Properties.Items.AddRange(new object[] {
            resources.GetString("alertSoundChoice1.Properties.Items")});
            this.alertSoundChoice1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl3.Appearance.Font")));
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // btnTestSound2
            // 
            resources.ApplyResources(this.btnTestSound2, "btnTestSound2");
            this.btnTestSound2.Name = "btnTestSound2";
            this.btnTestSound2.Click += new System.EventHandler(this.btnTestSound_Click);
            // 
            // btnTestBalloon
            // 
            resources.ApplyResources(this.btnTestBalloon, "btnTestBalloon");
            this.btnTestBalloon.Name = "btnTestBalloon";
            this.btnTestBalloon.Click += new System.EventHandler(this.btnTestBalloon_Click);
            // 
            // btnTestSound1
            // 
            resources.ApplyResources(this.btnTestSound1, "btnTestSound1");
            this.btnTestSound1.Name = "btnTestSound1";
            this.btnTestSound1.Click += new System.EventHandler(this.btnTestSound_Click);
            // 
            // OptionsAlerts
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl1);
            this.Name = "OptionsAlerts";
            this.Load += new System.EventHandler(this.AlertFormLoad);
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkFocus.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFlash.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSound3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSound2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSound1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBalloon.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSoundLevel3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertSoundLevelSlider3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertSoundLevelSlider3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertSoundLevelSlider1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertSoundLevelSlider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertBalloonLevelSlider.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertBalloonLevelSlider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertSoundLevelSlider2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertSoundLevelSlider2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertFocusLevelSlider.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertFocusLevelSlider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertFlashLevelSlider.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertFlashLevelSlider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertSoundChoice3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBalloonSeconds.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHideAlertWhenBetting.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSoundLevel2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSoundLevel1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFlashLevel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBalloonLevel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFocusLevel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertSoundChoice2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertSoundChoice1.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
