/*
 * Turns the best arb and middle figures of an update into alerts, each gated by the current
 * profile's alert settings: a tray balloon, one sound, a flashing window and bringing the main
 * window to the front. Each alert fires only when its setting is above zero and the scaled figure
 * reaches that alert's level. Qualifying sounds are collected first so that exactly one of them
 * plays. A helper also reads ROI or value from a bet, depending on which kind of application is
 * running.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ValnoLor.Client.Forms;
using ValnoLor.Client.Service;
using ValnoLor.Common;
using ValnoLor.Client.Properties;
using System.Media;
using System.Collections.Generic;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;

namespace ValnoLor.Client.Core
{
    public static class Alert
    {
        public static bool FireAlerts(decimal highestArb, string highestArbId, decimal highestMiddle, string highestMiddleId, string balloonTitle, string balloonText)
        {
            // Levels are compared in tenths, and the cast truncates toward zero: a highestArb of
            // 2.37 becomes 23, so it meets a level of 23 but not 24.
            int balloonArb = (int)(highestArb * 10);//need 10x extra resolution
            int balloonMid = (int)(highestMiddle * 10);//need 10x extra resolution

            // The balloon shows only while the main form is visible; otherwise this alert is
            // skipped.
            if (Settings.Current.UserSettings.CurrentProfile.AlertSettings.AlertBalloon > 0 && balloonArb >= Settings.Current.UserSettings.CurrentProfile.AlertSettings.AlertBalloonLevel)
            {
                MainForm mf = MainForm.Instance;
                if (mf.Visible)
                {
                    mf.notifyIcon1.Visible = true;
                    mf.ShowBalloon(balloonTitle, balloonText, highestArbId);
                }
            }

            // The key is the sound number and the value is that sound's level. Keys 1 to 3 are
            // each added at most once, so Add cannot hit a duplicate key.
            SortedList<int, int> discoverdSounds = new SortedList<int, int>();

            if (Settings.Current.UserSettings.CurrentProfile.AlertSettings.AlertSound > 0 && balloonArb >= Settings.Current.UserSettings.CurrentProfile.AlertSettings.AlertSoundLevel)
                discoverdSounds.Add(1, Settings.Current.UserSettings.CurrentProfile.AlertSettings.AlertSoundLevel);
            
            if (Settings.Current.UserSettings.CurrentProfile.AlertSettings.AlertSound2 > 0 && balloonArb >= Settings.Current.UserSettings.CurrentProfile.AlertSettings.AlertSoundLevel2)
                discoverdSounds.Add(2, Settings.Current.UserSettings.CurrentProfile.AlertSettings.AlertSoundLevel2);

            // Sound 3 is tested against the middle figure, not the arb figure.
            if (Settings.Current.UserSettings.CurrentProfile.AlertSettings.AlertSound3 > 0 && balloonMid >= Settings.Current.UserSettings.CurrentProfile.AlertSettings.AlertSoundLevel3)
                discoverdSounds.Add(3, Settings.Current.UserSettings.CurrentProfile.AlertSettings.AlertSoundLevel3);

            // When several sounds qualify, sound 3 wins outright. Otherwise the sound with the
            // highest level plays. For example, with levels 10 and 25 and balloonArb 30, both
            // qualify and sound 2 plays. On a tie the lower key stays, because the list iterates
            // in ascending key order and the comparison is strict.
            if (discoverdSounds.Count > 1)
            {
                if (discoverdSounds.ContainsKey(3))
                    Sound.PlaySoundNr(3);
                else
                {
                    // A key of -1 marks that no sound has been picked yet.
                    KeyValuePair<int, int> bestSound = new KeyValuePair<int, int>(-1, 0);
                    foreach (KeyValuePair<int, int> discoverdSound in discoverdSounds)
                    {
                        if (bestSound.Key == -1) //first item
                            bestSound = discoverdSound;
                        else
                        {
                            if (discoverdSound.Value > bestSound.Value)
                                bestSound = discoverdSound;
                        }
                    }
                    Sound.PlaySoundNr(bestSound.Key);
                }
            }
            else if (discoverdSounds.Count == 1)
            {
                Sound.PlaySoundNr(discoverdSounds.Keys[0]);
            }

            // A minimized window is restored first, both for flashing and for taking focus.
            if (Settings.Current.UserSettings.CurrentProfile.AlertSettings.AlertFlash > 0 && balloonArb >= Settings.Current.UserSettings.CurrentProfile.AlertSettings.AlertFlashLevel)
            {
                if (MainForm.Instance.WindowState == FormWindowState.Minimized)
                    MainForm.Instance.Normalize();

                FlashWindow(MainForm.Instance.Handle);
            }

            if (Settings.Current.UserSettings.CurrentProfile.AlertSettings.AlertFocus > 0 && balloonArb >= Settings.Current.UserSettings.CurrentProfile.AlertSettings.AlertFocusLevel)
            {
                if (MainForm.Instance.WindowState == FormWindowState.Minimized)
                    MainForm.Instance.Normalize();
                
                Helper.SetForegroundWindow(MainForm.Instance);
                MainForm.Instance.Focus();
            }

            // The method returns true whichever alerts fired.
            return true;
        }


        public static void FlashWindow(IntPtr handle)
        {
            // The flags name a flash of all window parts that runs until the window comes to the
            // foreground.
            ValnoLor.Client.FlashWindow.Flash(FlashWindowFlags.ALL | FlashWindowFlags.TIMERNOFG, MainForm.Instance.Handle);
        }

        public static void PlaySound()
        {
            Sound.PlaySound();
        }

        public static void PlaySound(Stream stream)
        {
            // SoundPlayer.Play loads and plays the stream on another thread, so this method
            // returns without waiting for the sound.
            SoundPlayer sp = new SoundPlayer(stream);
            if (sp != null)
                sp.Play();
        }

        /// <summary>
        /// The cast assumes the bet matches the running application's data structure. An
        /// application that is neither kind throws, with its application code as the message.
        /// </summary>
        public static decimal GetRoiOrRetentionRate(IBetEntityLight bet)
        {
            if (Program.IsArbDataStructure)
                return ((ArbEntityLight) bet).ROI;

            if (Program.IsVB)
                return ((ValueBetEntityLight) bet).Value;

            throw new NotImplementedException(Program.ApplicationCode);
        }
    }
}
