/*
 * Runs the alert options page, where each alert kind has a check box, a level slider and a text
 * box showing that level in tenths. Construction sets slider ranges and tooltips per build, then
 * builds validation rules from those ranges; on Load the sound lists are filled before the stored
 * profile values are read into the controls. Sliders and text boxes stay in step: slider
 * ValueChanged writes formatted text, and leaving a text box writes the parsed value back to its
 * slider. SaveSettings copies control state into the current profile's alert settings and saves
 * it, logging and returning false on any failure.
 */
using System;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Mask;
using ValnoLor.Client.Core;


namespace ValnoLor.Client.Forms.Options
{
    public partial class OptionsAlerts : OptionsPage
    {
        /// <summary>
        /// Sound level text boxes in the same order as _sliderControls, so index n-1 pairs box n
        /// with slider n in alertSoundSlider_Properties_ValueChanged.
        /// </summary>
        private readonly Controls.RBTextEdit[] _sliderTextControls;
        /// <summary>
        /// Sound level sliders, index-aligned with _sliderTextControls.
        /// </summary>
        private readonly TrackBarControl[] _sliderControls;

        public static readonly string testBalloon = "[Test balloon]";

        /// <summary>
        ///   Default constructor
        /// </summary>
        public OptionsAlerts()
        {
            // InitValidationRules reads slider Minimum and Maximum, so it must run after
            // ApplyApplicationSpecificSettings has changed them; swapping these two calls would
            // validate against the designer ranges.
            InitializeComponent();
            ApplyApplicationSpecificSettings();
            InitValidationRules();

            // Initialize arrays
            _sliderTextControls = new[] { txtSoundLevel1, txtSoundLevel2, txtSoundLevel3 };
            _sliderControls = new[] { alertSoundLevelSlider1, alertSoundLevelSlider2, alertSoundLevelSlider3 };
        }


        private void ApplyApplicationSpecificSettings()
        {
            // In this build every slider runs 0 to 1500, which the text boxes show as 0.0 to
            // 150.0.
            if (Program.IsMB)
            {
                // Slider min and max
                const int minimum = 0;
                const int maximum = 1500;

                alertBalloonLevelSlider.Properties.Minimum = minimum;
                alertSoundLevelSlider1.Properties.Minimum = minimum;
                alertSoundLevelSlider2.Properties.Minimum = minimum;
                alertSoundLevelSlider3.Properties.Minimum = minimum;
                alertFlashLevelSlider.Properties.Minimum = minimum;
                alertFocusLevelSlider.Properties.Minimum = minimum;

                alertBalloonLevelSlider.Properties.Maximum = maximum;
                alertSoundLevelSlider1.Properties.Maximum = maximum;
                alertSoundLevelSlider2.Properties.Maximum = maximum;
                alertSoundLevelSlider3.Properties.Maximum = maximum;
                alertFlashLevelSlider.Properties.Maximum = maximum;
                alertFocusLevelSlider.Properties.Maximum = maximum;

                // Tool tips
                chkBalloon.ToolTip = Client.Properties.strings.OptionsAlerts_MB_Baloon;
                txtBalloonLevel.ToolTip = Client.Properties.strings.OptionsAlerts_MB_Baloon_level;
                chkSound1.ToolTip = Client.Properties.strings.OptionsAlerts_MB_Sound_1;
                txtSoundLevel1.ToolTip = Client.Properties.strings.OptionsAlerts_MB_Sound_1_level;
                chkSound2.ToolTip = Client.Properties.strings.OptionsAlerts_MB_Sound_2;
                txtSoundLevel2.ToolTip = Client.Properties.strings.OptionsAlerts_MB_Sound_2_level;
                txtFlashLevel.ToolTip = Client.Properties.strings.OptionsAlerts_MB_Flash;
                txtFocusLevel.ToolTip = Client.Properties.strings.OptionsAlerts_MB_Flash_level;
                alertSoundChoice1.ToolTip = Client.Properties.strings.OptionsAlerts_MB_Sound_1_choice;
                alertSoundChoice2.ToolTip = Client.Properties.strings.OptionsAlerts_MB_Sound_2_choice;
                labelControl3.Text = Client.Properties.strings.OptionsAlerts_MB_When_matched_bet_is_above;
            }

            // The third sound row is hidden unless Program.IsArb is set; its controls are still
            // loaded and saved.
            if (!Program.IsArb)
            {
                panelSoundMiddles.Visible = false;
            }
        }

        /// <summary>
        ///   Open
        /// </summary>
        private void AlertFormLoad(object sender, EventArgs e)
        {
            // Initialize dropdown
            CreateDropdowns();

            // Load settings
            LoadSettings();

            // Focus goes to the balloon level box, whose Enter handler selects its text.
            txtBalloonLevel.Focus();
        }

        /// <summary>
        ///   Populate dropdowns
        /// </summary>
        private void CreateDropdowns()
        {
            // Clearing first drops the designer's placeholder items so each list holds only
            // Sound.SoundNames.
            alertSoundChoice1.Properties.Items.Clear();
            alertSoundChoice2.Properties.Items.Clear();
            alertSoundChoice3.Properties.Items.Clear();

            // All three lists get the names in the same order, so a stored SelectedIndex means the
            // same sound in any row; this must run before LoadSettings assigns those indexes.
            foreach (string soundName in Sound.SoundNames)
            {
                alertSoundChoice1.Properties.Items.Add(soundName);
                alertSoundChoice2.Properties.Items.Add(soundName);
                alertSoundChoice3.Properties.Items.Add(soundName);
            }
        }

        //preventLooping handles the fact that the setter of value of sliders checks for false;
        private bool preventLooping;

        #region Slider events for updating the input box

        /// <summary>
        /// Any value change, including ones from LoadSettings or a Leave handler, ticks the balloon
        /// check box, then rewrites the text box unless a nested change is already doing so.
        /// </summary>
        private void alertBalloonLevelSlider_Properties_ValueChanged(object sender, EventArgs e)
        {
            chkBalloon.Checked = true;
            if (!preventLooping)
            {
                preventLooping = true;
                SetSliderValue(txtBalloonLevel, alertBalloonLevelSlider);
            }
            // Reset on every path so the next change is handled again.
            preventLooping = false;
        }

        private void alertSoundSlider_Properties_ValueChanged(object sender, EventArgs e)
        {
            // Falls back to row 1 if the sender matches none of the three sliders.
            int num = 1;
            if (sender == alertSoundLevelSlider1) num = 1;
            if (sender == alertSoundLevelSlider2) num = 2;
            if (sender == alertSoundLevelSlider3) num = 3;
            if (num == 1) chkSound1.Checked = true;
            if (num == 2) chkSound2.Checked = true;
            if (num == 3) chkSound3.Checked = true;

            if (!preventLooping)
            {
                preventLooping = true;
                // Arrays are zero-based, so row num maps to index num - 1.
                SetSliderValue(_sliderTextControls[num - 1], _sliderControls[num - 1]);
            }
            preventLooping = false;
        }

        /// <summary>
        ///   Set the slider's text value
        /// </summary>
        private void SetSliderValue(Controls.RBTextEdit sliderTextControl, TrackBarControl sliderControl)
        {
            // Slider values are tenths: Value 37 gives 37 / 10 = 3 and 37 % 10 = 7, shown as
            // "3.7".
            var decimals = Math.Abs(sliderControl.Value) / 10;
            var reminder = Math.Abs(sliderControl.Value) % 10;
            sliderTextControl.Text = decimals + "." + reminder;
            // Abs was used above so the sign is added once here: Value -15 becomes "1.5", then
            // "-1.5"; Value -5 becomes "-0.5".
            if (sliderControl.Value < 0)
            {
                sliderTextControl.Text = "-" + sliderTextControl.Text;
            }
        }

        /// <summary>
        /// Same pattern as the balloon slider: tick chkFlash, then mirror the value into
        /// txtFlashLevel.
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
        /// Same pattern for the focus slider and txtFocusLevel.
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

        #endregion

        #region Settings

        /// <summary>
        ///   Load settings
        /// </summary>
        public override void LoadSettings()
        {
            try
            {
                // Setting a slider fires its ValueChanged, which ticks the matching check box; the
                // check boxes are therefore assigned after their sliders so the stored flags win.
                alertBalloonLevelSlider.Value = current.UserSettings.CurrentProfile.AlertSettings.AlertBalloonLevel;

                alertSoundLevelSlider1.Value = current.UserSettings.CurrentProfile.AlertSettings.AlertSoundLevel;
                alertSoundLevelSlider2.Value = current.UserSettings.CurrentProfile.AlertSettings.AlertSoundLevel2;
                alertSoundLevelSlider3.Value = current.UserSettings.CurrentProfile.AlertSettings.AlertSoundLevel3;

                // Stored flags are bytes; any value above zero counts as on.
                chkSound1.Checked = current.UserSettings.CurrentProfile.AlertSettings.AlertSound > 0;
                chkSound2.Checked = current.UserSettings.CurrentProfile.AlertSettings.AlertSound2 > 0;
                chkSound3.Checked = current.UserSettings.CurrentProfile.AlertSettings.AlertSound3 > 0;

                alertSoundChoice1.SelectedIndex = current.UserSettings.CurrentProfile.AlertSettings.AlertSoundChoice;
                alertSoundChoice2.SelectedIndex = current.UserSettings.CurrentProfile.AlertSettings.AlertSoundChoice2;
                alertSoundChoice3.SelectedIndex = current.UserSettings.CurrentProfile.AlertSettings.AlertSoundChoice3;

                alertFlashLevelSlider.Value = current.UserSettings.CurrentProfile.AlertSettings.AlertFlashLevel;
                alertFocusLevelSlider.Value = current.UserSettings.CurrentProfile.AlertSettings.AlertFocusLevel;

                chkBalloon.Checked = current.UserSettings.CurrentProfile.AlertSettings.AlertBalloon > 0;
                chkFlash.Checked = current.UserSettings.CurrentProfile.AlertSettings.AlertFlash > 0;
                chkFocus.Checked = current.UserSettings.CurrentProfile.AlertSettings.AlertFocus > 0;

                // The spin editor limits this to 3 through 14 seconds.
                numBalloonSeconds.Text = current.UserSettings.CurrentProfile.AlertSettings.AlertBalloonSeconds.ToString();

                chkHideAlertWhenBetting.Checked = current.UserSettings.CurrentProfile.AlertSettings.HideAlertWhenBetting;
            }
            catch (Exception ex)
            {
                // An exception stops the remaining assignments, leaving the rest of the controls
                // at their previous values.
                Log.Print("Error when loading settings: " + ex, Logging.LogLevel.Error);
            }
        }

        public override bool ValidateSettings()
        {
            // Runs every rule set in InitValidationRules; any failing text box blocks the save.
            if (!dxValidationProvider1.Validate()) return false;
            return true;
        }

        /// <summary>
        ///   Save settings
        /// </summary>
        public override bool SaveSettings()
        {
            try
            {
                // Convert.ToByte turns true into 1 and false into 0, matching the > 0 test in
                // LoadSettings.
                current.UserSettings.CurrentProfile.AlertSettings.AlertBalloon = Convert.ToByte(chkBalloon.Checked);

                current.UserSettings.CurrentProfile.AlertSettings.AlertSound = Convert.ToByte(chkSound1.Checked);
                current.UserSettings.CurrentProfile.AlertSettings.AlertSound2 = Convert.ToByte(chkSound2.Checked);
                current.UserSettings.CurrentProfile.AlertSettings.AlertSound3 = Convert.ToByte(chkSound3.Checked);

                // Sliders hold tenths, so a displayed 2.5 is stored as 25.
                current.UserSettings.CurrentProfile.AlertSettings.AlertSoundLevel = alertSoundLevelSlider1.Value;
                current.UserSettings.CurrentProfile.AlertSettings.AlertSoundLevel2 = alertSoundLevelSlider2.Value;
                current.UserSettings.CurrentProfile.AlertSettings.AlertSoundLevel3 = alertSoundLevelSlider3.Value;

                current.UserSettings.CurrentProfile.AlertSettings.AlertSoundChoice = alertSoundChoice1.SelectedIndex;
                current.UserSettings.CurrentProfile.AlertSettings.AlertSoundChoice2 = alertSoundChoice2.SelectedIndex;
                current.UserSettings.CurrentProfile.AlertSettings.AlertSoundChoice3 = alertSoundChoice3.SelectedIndex;

                current.UserSettings.CurrentProfile.AlertSettings.AlertFlash = Convert.ToByte(chkFlash.Checked);
                current.UserSettings.CurrentProfile.AlertSettings.AlertFocus = Convert.ToByte(chkFocus.Checked);

                current.UserSettings.CurrentProfile.AlertSettings.AlertBalloonLevel = alertBalloonLevelSlider.Value;
                current.UserSettings.CurrentProfile.AlertSettings.AlertFlashLevel = alertFlashLevelSlider.Value;
                current.UserSettings.CurrentProfile.AlertSettings.AlertFocusLevel = alertFocusLevelSlider.Value;

                // int.Parse throws on empty text, which lands in the catch and returns false.
                current.UserSettings.CurrentProfile.AlertSettings.AlertBalloonSeconds = int.Parse(numBalloonSeconds.Text);

                current.UserSettings.CurrentProfile.AlertSettings.HideAlertWhenBetting = chkHideAlertWhenBetting.Checked;

                // Nothing is written by current.Save if an earlier line threw, though fields
                // already assigned above stay changed in memory.
                current.Save();

                return true;
            }
            catch (Exception ex)
            {
                Log.Print("Error when saving settings: " + ex, Logging.LogLevel.Error);
                return false;
            }
        }

        #endregion


        #region Test buttons

        private void btnTestBalloon_Click(object sender, EventArgs e)
        {
            // The tray icon is made visible first, since a tray balloon appears only from a
            // visible notify icon.
            MainForm.Instance.notifyIcon1.Visible = true;
            var balloonTitle = Client.Properties.strings.OptionsAlerts_ExampleBalloonTitle;
            var balloonText = Client.Properties.strings.OptionsAlerts_Example_Balloon;
            MainForm.Instance.ShowBalloon(balloonTitle, balloonText);
        }

        private void btnTestSound_Click(object sender, EventArgs e)
        {
            try
            {
                // If the sender matches none of the buttons, the empty name is passed on.
                var soundName = string.Empty;

                // With no sound selected, SelectedItem is null and ToString throws, so the error
                // is logged and nothing plays.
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
                Log.Print("Error when testing sound: " + ex, Logging.LogLevel.Error);
            }
        }

        #endregion

        /// <summary>
        /// Shared by all level text boxes: Tag holds the last text that parsed as a decimal, and
        /// unparsable text is replaced by it, e.g. after "3.5", clearing the box restores "3.5".
        /// </summary>
        private void txt_TextChanged(object sender, EventArgs e)
        {
            var txt = (TextEdit)sender;

            decimal num;
            if (!decimal.TryParse(txt.Text, out num))
            {
                // Until some parsable text has been seen Tag is null, and the unparsable text is
                // left as it is.
                if (txt.Tag != null)
                {
                    // Unhooked while restoring so the assignment does not re-enter this handler.
                    txt.TextChanged -= txt_TextChanged;
                    txt.Text = (string)txt.Tag;
                    txt.TextChanged += txt_TextChanged;
                }
            }
            else txt.Tag = txt.Text;
        }

        private void txtBalloonLevel_Leave(object sender, EventArgs e)
        {
            // Text becomes tenths and the cast truncates: "2.35" gives 23.5 and then 23; the new
            // slider value fires ValueChanged, which rewrites the text as "2.3".
            var sliderValue = (int)(decimal.Parse(txtBalloonLevel.Text) * 10);
            alertBalloonLevelSlider.Value = sliderValue;
        }

        private void txtSoundLevel_Leave(object sender, EventArgs e)
        {
            // Each box updates only its own slider; a sender matching none of them changes
            // nothing.
            if (sender == txtSoundLevel1)
            {
                var sliderValue = (int)(decimal.Parse(txtSoundLevel1.Text) * 10);
                alertSoundLevelSlider1.Value = sliderValue;
            }
            else if (sender == txtSoundLevel2)
            {
                var sliderValue = (int)(decimal.Parse(txtSoundLevel2.Text) * 10);
                alertSoundLevelSlider2.Value = sliderValue;
            }
            else if (sender == txtSoundLevel3)
            {
                var sliderValue = (int)(decimal.Parse(txtSoundLevel3.Text) * 10);
                alertSoundLevelSlider3.Value = sliderValue;
            }
        }

        /// <summary>
        /// Same tenths conversion for the flash level.
        /// </summary>
        private void txtFlashLevel_Leave(object sender, EventArgs e)
        {
            var sliderValue = (int)(decimal.Parse(txtFlashLevel.Text) * 10);
            alertFlashLevelSlider.Value = sliderValue;
        }

        /// <summary>
        /// Same tenths conversion for the focus level.
        /// </summary>
        private void txtFocusLevel_Leave(object sender, EventArgs e)
        {
            var sliderValue = (int)(decimal.Parse(txtFocusLevel.Text) * 10);
            alertFocusLevelSlider.Value = sliderValue;
        }

        /// <summary>
        ///   Init validation rules for required values and ranges
        /// </summary>
        private void InitValidationRules()
        {
            // One shared not-blank rule is given to every level box.
            var condNotEmpty = new ConditionValidationRule();
            condNotEmpty.ConditionOperator = ConditionOperator.IsNotBlank;
            condNotEmpty.ErrorType = ErrorType.Critical;
            condNotEmpty.ErrorText = Client.Properties.strings.Please_enter_a_value;

            dxValidationProvider1.SetValidationRule(txtBalloonLevel, condNotEmpty);
            // The range is the slider range in tenths: 0 to 100 gives 0 to 10, and the third sound
            // slider's -50 to 100 gives -5 to 10.
            dxValidationProvider1.SetValidationRule(txtBalloonLevel, new BetweenValidationRule(
                    (decimal)alertBalloonLevelSlider.Properties.Minimum / 10,
                    (decimal)alertBalloonLevelSlider.Properties.Maximum / 10
                ));

            dxValidationProvider1.SetValidationRule(txtSoundLevel1, condNotEmpty);
            dxValidationProvider1.SetValidationRule(txtSoundLevel1, new BetweenValidationRule(
                    (decimal)alertSoundLevelSlider1.Properties.Minimum / 10,
                    (decimal)alertSoundLevelSlider1.Properties.Maximum / 10
                ));

            dxValidationProvider1.SetValidationRule(txtSoundLevel2, condNotEmpty);
            dxValidationProvider1.SetValidationRule(txtSoundLevel2, new BetweenValidationRule(
                    (decimal)alertSoundLevelSlider2.Properties.Minimum / 10,
                    (decimal)alertSoundLevelSlider2.Properties.Maximum / 10
                ));

            dxValidationProvider1.SetValidationRule(txtSoundLevel3, condNotEmpty);
            dxValidationProvider1.SetValidationRule(txtSoundLevel3, new BetweenValidationRule(
                    (decimal)alertSoundLevelSlider3.Properties.Minimum / 10,
                    (decimal)alertSoundLevelSlider3.Properties.Maximum / 10
                ));

            dxValidationProvider1.SetValidationRule(txtFlashLevel, condNotEmpty);
            dxValidationProvider1.SetValidationRule(txtFlashLevel, new BetweenValidationRule(
                    (decimal)alertFlashLevelSlider.Properties.Minimum / 10,
                    (decimal)alertFlashLevelSlider.Properties.Maximum / 10
                ));

            dxValidationProvider1.SetValidationRule(txtFocusLevel, condNotEmpty);
            dxValidationProvider1.SetValidationRule(txtFocusLevel, new BetweenValidationRule(
                    (decimal)alertFocusLevelSlider.Properties.Minimum / 10,
                    (decimal)alertFocusLevelSlider.Properties.Maximum / 10
                ));
        }

        private void txt_Enter(object sender, EventArgs e)
        {
            // Only text editors are handled; any other sender is ignored.
            if (!(sender is TextEdit)) return;

            var txt = (TextEdit)sender;
            // Selecting all lets a typed value replace the old one rather than being inserted into
            // it.
            txt.SelectAll();
        }

        private void flowLayoutPanel1_Layout(object sender, System.Windows.Forms.LayoutEventArgs e)
        {
            // Each child is stretched to the panel's client width minus 10 pixels; layout is
            // suspended so the width changes are applied together.
            flowLayoutPanel1.SuspendLayout();
            foreach (System.Windows.Forms.Control c in flowLayoutPanel1.Controls)
            {
                c.Width = flowLayoutPanel1.ClientSize.Width - 10;
            }
            flowLayoutPanel1.ResumeLayout();
        }
    }
}
