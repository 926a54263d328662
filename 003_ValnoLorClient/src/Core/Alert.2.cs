/*
 * Raises user alerts for a found arb or middle by scaling the arb and middle values to tenths and
 * comparing them with per-alert levels in Settings.Current. Each alert kind (balloon, sounds,
 * window flash, focus) is switched on by its own setting being above zero, and fires only when the
 * scaled value reaches its level. At most one sound plays per call. The flash and focus steps
 * first restore a minimized MainForm.Instance. Small helpers wrap sound playback, window flashing
 * and reading the ROI or retention column of an arb row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ValnoLor.Client.Forms;
using ValnoLor.Client.Properties;

namespace ValnoLor.Client.Core
{
    public static class Alert
    {
        /// <summary>
        /// Will fire the configured alerts to notify the user about found arbs and middles.
        /// </summary>
        public static bool FireAlerts(
            decimal highestArb,
            string highestArbId,
            decimal highestMiddle,
            string highestMiddleId,
            string balloonTitle,
            string balloonText)
        {
            // Scales to tenths and truncates, so 2.37 becomes 23 and is compared with integer
            // levels such as 25 for 2.5; values beyond the int range throw OverflowException.
            int intArb = (int)(highestArb * 10);
            int intMiddle = (int)(highestMiddle * 10);

            // Show balloon alert.
            if (Settings.Current.AlertBalloon > 0 && intArb >= Settings.Current.AlertBalloonLevel)
            {
                MainForm mainForm = MainForm.Instance;
                // The balloon is shown only while the main form is visible, and the tray icon is
                // made visible before it.
                if (mainForm.Visible)
                {
                    mainForm.notifyIcon1.Visible = true;
                    mainForm.ShowBalloon(balloonTitle, balloonText, highestArbId);
                }
            }

            //
            // Play sounds.
            //
            SortedList<int, int> SoundsToPlay = new SortedList<int,int>();

            // Sound.
            if (Settings.Current.AlertSound > 0 && intArb >= Settings.Current.AlertSoundLevel)
                SoundsToPlay.Add(1, Settings.Current.AlertSoundLevel);

            // Sound 2.
            if (Settings.Current.AlertSound2 > 0 && intArb >= Settings.Current.AlertSoundLevel2)
                SoundsToPlay.Add(2, Settings.Current.AlertSoundLevel2);

            // Middle
            if (Settings.Current.AlertSound3 > 0 && intMiddle >= Settings.Current.AlertSoundLevel3)
                SoundsToPlay.Add(3, Settings.Current.AlertSoundLevel3);

            //
            // Play the sound with highest level.
            if (SoundsToPlay.Count > 1)
            {
                // Keys are sound numbers and values are their levels; when more than one sound
                // qualifies, the middle sound always wins.
                if (SoundsToPlay.ContainsKey(3))
                    Sound.PlaySoundNr(3);
                else
                {
                    // Key -1 marks that nothing is picked yet. The loop keeps the entry with the
                    // highest level, and on a tie the lower key stays because the comparison is
                    // strict, so levels 20 and 30 play sound 2.
                    KeyValuePair<int,int> pair = new KeyValuePair<int,int>(-1, 0);
                    foreach (KeyValuePair<int, int> p in SoundsToPlay)
                    {
                        if (pair.Key == -1)
                            pair = p;
                        else
                        {
                            if (p.Value > pair.Value)
                                pair = p;
                        }
                    }

                   Sound.PlaySoundNr(pair.Key);
                }
            }
            else if (SoundsToPlay.Count == 1)
            {
                Sound.PlaySoundNr(SoundsToPlay.Keys[0]);
            }

            //
            // Activate
            //
            if (Settings.Current.AlertFlash > 0 && intArb >= Settings.Current.AlertFlashLevel)
            {
                if (MainForm.Instance.WindowState == FormWindowState.Minimized)
                    MainForm.Instance.Normalize();

                FlashWindow(MainForm.Instance.Handle);
            }

            if (Settings.Current.AlertFocus > 0 && intArb >= Settings.Current.AlertFocusLevel)
            {
                if (MainForm.Instance.WindowState == FormWindowState.Minimized)
                    MainForm.Instance.Normalize();

                Helper.SetForegroundWindow(MainForm.Instance);
                MainForm.Instance.Focus();
            }

            // Always returns true.
            return true;
        }

        public static void FlashWindow(IntPtr handle)
        {
            ValnoLor.Client.FlashWindow.Flash(FlashWindowFlags.ALL | FlashWindowFlags.TIMERNOFG, MainForm.Instance.Handle);
        }

        public static void PlaySound()
        {
            Sound.PlaySound();
        }

        public static void PlaySound(System.IO.Stream stream)
        {
            System.Media.SoundPlayer player = new System.Media.SoundPlayer(stream);
            if (player != null)
                player.Play();
        }

        public static decimal GetRoiOrRetentionRate(System.Data.DataRow arb)
        {
            // "MB" reads RetentionRate and any other code reads Arb; the unboxing cast throws if
            // the cell does not hold a decimal, DBNull included.
            if (Program.ApplicationCode == "MB")
                return (decimal) arb["RetentionRate"];
            return (decimal) arb["Arb"];
        }
    }
}
